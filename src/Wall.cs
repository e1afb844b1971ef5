using UnityEngine;

public class Wall : MonoBehaviour
{
    public GameObject cristal;
    public Vector3 lookatthis;
    // Start is called before the first frame update
    void Start()
    {
        cristal = GameObject.FindGameObjectWithTag("Crystal");
        // Needs an object tagged "Crystal" to exist already, otherwise cristal is null and this
        // throws.
        transform.LookAt(cristal.transform);
        // The extra 90 degree yaw turns the wall's side-facing mesh toward the crystal.
        transform.Rotate(0, 90, 0);
    }

    // Update is called once per frame
    void Update()
    {
 

    }
}
