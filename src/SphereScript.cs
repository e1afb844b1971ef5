/*
 * Grows the object uniformly by the given step on each Scaling call, for the first 99 calls only;
 * with step 0.2 from scale 1 it tops out at 20.8.
 */
using UnityEngine;

public class SphereScript : MonoBehaviour
{
    public Vector3 initialScale = new Vector3(1, 1, 1);
    public int counter = 0;
    void Start()
    {
        
    }
    public void Scaling(float step)
    {
        //when you click on spacebar
        
        counter = counter + 1;
        if (counter < 100) 
        {
            transform.localScale = transform.localScale + new Vector3(step, step, step);
        }
    }

    void Update()
    {
        
    }
}
