using UnityEngine;

public class Wall1 : MonoBehaviour
{
    public GameObject cristal;
    public Vector3 lookatthis;
    // Start is called before the first frame update
    void Start()
    {
        // Finds the crystal by exact object name rather than tag; a renamed or cloned object will
        // not match.
        cristal = GameObject.Find("crystal06");
        transform.LookAt(cristal.transform);
        transform.Rotate(0, 90, 0);
    }

    // Update is called once per frame
    void Update()
    {
 

    }
}
