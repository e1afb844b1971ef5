/*
 * When a cannon ball enters the trigger, destroys the ball and makes every Rigidbody on this
 * object and its children non-kinematic so physics moves them.
 */
using UnityEngine;


public class Destruction1 : MonoBehaviour
{

    void DestructionObject()
    {
        Rigidbody[] rigidbodies = GetComponentsInChildren<Rigidbody>();
        //disable physics/release/isKinematic on original object

        foreach (Rigidbody rigidbody in rigidbodies)
        {
            rigidbody.isKinematic = false;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "CannonBall")
        {
            Destroy(other.gameObject);
            DestructionObject();
        }
    }
}
