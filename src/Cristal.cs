using UnityEngine;

/// <summary>
/// Ends the run lost when a meteor of the waves reaches the crystal.
/// </summary>
public class Cristal : MonoBehaviour
{
    private GameObject otherObject;
    public SpawnManager spawnManager;

    void Start()
    {
        otherObject = GameObject.Find("StateManager");
        spawnManager = otherObject.GetComponent<SpawnManager>();
    }

    void Update()
    {
        
    }

    public void CristalTrigger()
    {
        spawnManager.SpawnManagement(false);
        StateMachine.instance.SetState(State.GAMEOVER);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "CannonBall" || other.gameObject.tag == "Sword" || other.gameObject.tag == "Arrow")
        {
            CristalTrigger();
        }
    }
}
