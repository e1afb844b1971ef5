/*
 * Drives the large end-of-wave enemy: each frame while the Game object is active it advances at 5
 * units per second toward the crystal, turning to face it. Touching a wall starts a three-second
 * ending in which it shrinks to nothing. It then stops the spawner, destroys itself and switches
 * the state machine to SIDEENDING. The crystal, player, Game object and spawner are all found by
 * name or tag in Start.
 */
using TMPro;
using UnityEngine;

public class BigFat : MonoBehaviour
{
    private GameObject otherObject;
    public SpawnManager spawnManager; 
    private Vector3 initialScale;
    public float timer;
    public bool ender = false;
    public GameObject GameScene;
    public WallTextManager wallTextManager;
    public GameObject cristal;
    public GameObject player;
    public Transform self;
    public float DistC; //distance to crystal
    public float DistP; //distance to player
    public float selfHP;
    public float DistPC;
    
    public float duration = 3f;
    public float initialscale = 0.4f;


    void Start()
    {
        GameScene = GameObject.Find("Game");
        cristal =GameObject.FindGameObjectWithTag("Crystal");
        player =GameObject.FindGameObjectWithTag("Player");

        otherObject = GameObject.Find("StateManager");
        spawnManager = otherObject.GetComponent<SpawnManager>(); // Access the script component on the other GameObject

    }
    void OnEnable()
    {
        selfHP = 1;
    }
    void Update()
    {
        // Movement stops once the ending timer reaches 2, so the shrinking object holds its place.
        if (GameScene.activeSelf && timer < 2)
        {
            DistC = Vector3.Distance(transform.position, cristal.transform.position);
        transform.Translate(0 * Time.deltaTime/DistC, 0, 5 * Time.deltaTime);
        transform.LookAt(cristal.transform.position);

        DistPC = Vector3.Distance(cristal.transform.position, player.transform.position);

        }

        if (ender == true)
        {
            timer += Time.deltaTime;

            if (timer < 2)
            {
                // Scale falls linearly from 0.4 to 0 over two seconds; at timer 1 it is 0.2 on
                // each axis.
                transform.localScale = new Vector3(0.2f*(2-timer), 0.2f*(2-timer), 0.2f*(2-timer));
            }

            if (timer > 2)
            {
                transform.localScale = new Vector3(0, 0, 0);
            }

            if (timer > 3)
            {
                // Destroy takes effect at the end of the frame, so the two calls below still run.
                Destroy(gameObject); // Destroy the GameObject after a certain delay
                spawnManager.SpawnManagement(false);
                StateMachine.instance.SetState(State.SIDEENDING);
            }

        }

    }
    void OnTriggerEnter(Collider other)
    {
        wallTextManager = other.gameObject.GetComponent<WallTextManager>();
        if (other.gameObject.tag == "Wall")
        {
            
            ender = true;
        }
    }
}
