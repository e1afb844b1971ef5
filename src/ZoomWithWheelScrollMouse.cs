/*
 * Zooms a camera found among game's children with the mouse wheel. Each frame, the wheel axis is
 * scaled by ScrollSpeed and subtracted from the orthographic size or the field of view. The result
 * is clamped between MinZoomIn and MaxZoomOut.
 */
using UnityEngine;
public class ZoomWithWheelScrollMouse : MonoBehaviour
{
    public GameObject game;
    private float ScrollSpeed = 10;
    public float MaxZoomOut = 75;
    public float MinZoomIn = 30;

    Camera zoomCamera;

    void Start()
    {
        if (zoomCamera == null)
        {
            zoomCamera = game.GetComponentInChildren<Camera>();
        }
        if (zoomCamera != null)
        {
            Debug.Log("PlayerCamera found!");
        }
        else
        {
            Debug.Log("PlayerCamera not found.");
        }
    }

    void Update()
    {
        // by storing the axis in a variable instead of reading it twice
        // we ensure all the operations use the same value

        float MouseWheelAxis = Input.GetAxis ("Mouse ScrollWheel") * ScrollSpeed;

        if (zoomCamera.orthographic)
        {
            zoomCamera.orthographicSize = Mathf.Clamp(
                zoomCamera.orthographicSize - MouseWheelAxis, MinZoomIn, MaxZoomOut);
        }
        else
        {
            // For example, FOV 60 with a wheel axis of 0.1 becomes 60 − 1 = 59. Scrolling up
            // narrows the view, and the result stays within 30 to 75.
            zoomCamera.fieldOfView = Mathf.Clamp(
                zoomCamera.fieldOfView - MouseWheelAxis, MinZoomIn, MaxZoomOut);
        }
    }
}
