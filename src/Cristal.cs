using UnityEngine;

/// <summary>
/// Has no behaviour; CristalTrigger does nothing when called.
/// </summary>
public class Cristal : MonoBehaviour
{

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void CristalTrigger()
    {
       
    }
}
