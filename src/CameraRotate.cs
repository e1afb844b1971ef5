/*
 * Locks the cursor, then each frame turns this object by mouse motion, vertical motion pitching
 * about x and horizontal yawing about y.
 */
using UnityEngine;

public class CameraRotate : MonoBehaviour
{ 
    public float sensitivity = -1;
    float x;
    float y;
    float z;
    Vector3 rotate;
    void Awake()
    {
        Cursor.lockState=CursorLockMode.Locked;
    }
    void Update()
    {
        y = Input.GetAxis("Mouse X");
        x = Input.GetAxis("Mouse Y");
        rotate = new Vector3(x,y*sensitivity,z);
        transform.eulerAngles = transform.eulerAngles-rotate;
    }
}
