/*
 * Runs the player: reads the spawner's elapsed time to choose between two phases, moves the player
 * from the Z, Q, S and D keys and keeps it inside a ring around the origin. Before 280 seconds a
 * three-second charge lets Space drop the objToSpawn prefab at the player; after 280 seconds Space
 * grows the spawned sphere and the prompt text blinks. The spawner is found through the
 * StateManager object in Start.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour
{

    public TextMeshProUGUI wallrdy;
    public GameObject objToSpawn;
    public float Charge;
    public Vector3 playerPos;
    public Quaternion PlayerDir;
    public float a;
    public float b;
    public float thc;
    public float ths;
    public Vector3 Eangle;
    private GameObject StateManager_;
    private SpawnManager spawnManager_;
    private GameObject sphere;
    private SphereScript SphereScript_;
    private float localtime;
    // Start is called before the first frame update
    void Start()
    {
        StateManager_ = GameObject.Find("StateManager");
        spawnManager_ = StateManager_.GetComponent<SpawnManager>();
        Charge = 0;
        // Replaced each frame by GetPositionAndRotation in Update.
        PlayerDir = new Quaternion(0, 0, 0, 0);
    }

    // Update is called once per frame
    void Update()
    {
        localtime = spawnManager_.totalTime;
        transform.GetPositionAndRotation(out playerPos, out PlayerDir);

        if (localtime < 280)
        {
            // Charge only grows while below 3, so it stops just past it, for example 2.99 plus a
            // 0.02 frame gives 3.01.
            if (Charge < 3)
            {
                Charge += Time.deltaTime;
                wallrdy.text = "Wall not ready";
            }

            if (Charge > 3)
            {
                wallrdy.text = "Wall ready : SpaceBar";
            }

            if (Charge > 3 && Input.GetKey(KeyCode.Space))
            {
                Charge = 0;
                Instantiate(objToSpawn, transform.position, Quaternion.identity);
            }
        }

        if (localtime > 280)
        {
            wallrdy.text = "Big meteor coming on your right, prepare yourself !";
            Charge += Time.deltaTime;
            // Space acts at most once per 0.1 seconds of charge, each time adding 0.2 to the scale
            // of the object named Sphere(Clone) through SphereScript.Scaling.
            if (Charge > 0.1 && Input.GetKey(KeyCode.Space))
            {
                Charge = 0;
                sphere = GameObject.Find("Sphere(Clone)");
                SphereScript_ = sphere.GetComponent<SphereScript>();
                SphereScript_.Scaling(0.2f);

            }
            // Blinks with a 0.4 second period: at 280.3 seconds, 700.75 mod 1 is 0.75, so the text
            // is red.
            if (localtime*2.5%1 > 0.5)
            {
                wallrdy.color = Color.red;
            }
            else 
            {
                wallrdy.color = Color.black;
            }
        }

        a = 0;
        b = 0;
        if (Input.GetKey(KeyCode.Z))
        {
            a++;
        }
        if (Input.GetKey(KeyCode.S))
        {
            a--;
        }
        if (Input.GetKey(KeyCode.Q))
        {
            b--;
        }
        if (Input.GetKey(KeyCode.D))
        {
            b++;
        }
        // Keys map to eight headings 45 degrees apart; for example Z with D gives a 1, b 1 and yaw
        // 0, while Z alone gives 315.
        if (a == -1)
        {
            if (b == -1)
            {
                Eangle = new Vector3(0, 180, 0);
            }
            if (b == 0)
            {
                Eangle = new Vector3(0, 135, 0);
            }
            if (b == 1)
            {
                Eangle = new Vector3(0, 90, 0);
            }
        }
        if (a == 1)
        {
            if (b == -1)
            {
                Eangle = new Vector3(0, 270, 0);
            }
            if (b == 0)
            {
                Eangle = new Vector3(0, 315, 0);
            }
            if (b == 1)
            {
                Eangle = new Vector3(0, 0, 0);
            }
        }
        // With a and b both 0, for example Z and S held together, Eangle keeps its last value and
        // the player still moves along it.
        if (a == 0)
        {
            if (b == -1)
            {
                Eangle = new Vector3(0, 225, 0);
            }
            if (b == 1)
            {
                Eangle = new Vector3(0, 45, 0);
            }
        }
        if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.Z) || Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.Q))
        {
            transform.eulerAngles = Eangle;
            transform.Translate(0, 0, 8 * Time.deltaTime);
        }

        if (Math.Sqrt(Math.Pow(transform.position.x, 2) + Math.Pow(transform.position.z, 2)) > 20)
        {   //security for avoid player go out of the delimited zone
            // Projects the position back onto the radius-20 circle in the XZ plane, keeping
            // height; from (30, y, 40) it becomes (12, y, 16).
            transform.position = 20 * Vector3.Normalize(new Vector3(transform.position.x, 0, transform.position.z)) + new Vector3(0, transform.position.y, 0);
        }
        if (Math.Sqrt(Math.Pow(transform.position.x, 2) + Math.Pow(transform.position.z, 2)) < 4)
        {
            transform.position = 4 * Vector3.Normalize(new Vector3(transform.position.x, 0, transform.position.z)) + new Vector3(0, transform.position.y, 0);
        }

        if (Input.GetKey(KeyCode.Q)) { }
        if (Input.GetKey(KeyCode.E)) { }
    }
}
