/*
 * Spawns the waves of a run. While spawning is active and not paused, it places one of three
 * projectile prefabs on a radius-25 circle after each delay, with delays shrinking over time.
 * After 280 seconds it places one sphere at the origin, and after 300 seconds one large enemy.
 * SpawnManagement starts a run by resetting its counters or ends it by destroying tagged objects,
 * and Pause freezes the clocks.
 */
using UnityEngine;

public class SpawnManager : MonoBehaviour
{
    public GameObject ball;
    public GameObject sword;
    public GameObject arrow;
    public GameObject bigFat;
    public GameObject sphere;
    public float spawnDelay;
    public float currentDelay = 0;
    public float angle;
    public float totalTime;
    public int bigSpawn;
    public int sphereSpawn;
    public float height = 1.2f; //shpere to spawn = ball.transform.localScale.y/2+0.1
    public bool spawnActive = false;
    public bool onPause = false;

    void Start()
    {
        spawnDelay = delayCalcul(0);
    }
    void Update()
    {
        if (spawnActive == true && onPause == false)
        {
            totalTime += Time.deltaTime;
            currentDelay += Time.deltaTime;

           if (totalTime < 280)
           {
                if (currentDelay > spawnDelay)
               { 
                   // The next delay comes from the run time at this spawn: 5 at 0 s, 4 at 100 s,
                   // 2.21 at 279 s.
                   spawnDelay = delayCalcul(totalTime);
                   currentDelay = 0;
                   angle = UnityEngine.Random.Range(0, 2 * 3.1415f);
       
                   // The integer overload excludes its upper bound, so randint is 1, 2 or 3.
                   int randint = UnityEngine.Random.Range(1, 4);
            
                    if (randint == 1)
                    {
                        // At angle 0 the prefab appears at (25, 1.2, 0), 25 units from the origin.
                        Instantiate(ball, new Vector3(25 * Mathf.Cos(angle), height, 25 * Mathf.Sin(angle)), Quaternion.identity);
                    }
                    if (randint == 2)
                    {
                        Instantiate(sword, new Vector3(25 * Mathf.Cos(angle), height, 25 * Mathf.Sin(angle)), Quaternion.identity);
                    }
                    if (randint == 3)
                    {
                        Instantiate(arrow, new Vector3(25 * Mathf.Cos(angle), height, 25 * Mathf.Sin(angle)), Quaternion.identity);
                        return;
                    }
                }
            }
            else {
                if(totalTime > 280 && sphereSpawn == 0)
                {
                    Instantiate(sphere, new Vector3(0, 0, 0), Quaternion.identity);
                    // Flags keep the sphere and the large enemy to one instance per run;
                    // SpawnManagement(true) clears them.
                    sphereSpawn = 1;
                }
                if(totalTime > 300 && bigSpawn == 0)
                {
                    Instantiate(bigFat, new Vector3(50, 30, 50), Quaternion.identity);
                    bigSpawn = 1;
                }
            }
        }
    }
    public void SpawnManagement(bool activation) {
        spawnActive = activation;
        if (activation == true)
        {
            sphereSpawn = 0;
            bigSpawn = 0;
            totalTime = 0;
            currentDelay = 0;
            // Restarts the delay at 5 seconds for the first spawn.
            spawnDelay = delayCalcul(totalTime);
        }

        if (activation == false)
        {
            // Ending a run clears every wall and projectile found by these five tags.
            GameObject[] walls = GameObject.FindGameObjectsWithTag("Wall");
            foreach (GameObject wall in walls) { Destroy(wall); }
            GameObject[] cannonball = GameObject.FindGameObjectsWithTag("CannonBall");
            foreach (GameObject oneball in cannonball) { Destroy(oneball); }
            GameObject[] sword = GameObject.FindGameObjectsWithTag("Sword");
            foreach (GameObject onesword in sword) { Destroy(onesword); }
            GameObject[] arrow = GameObject.FindGameObjectsWithTag("Arrow");
            foreach (GameObject onearrow in arrow) { Destroy(onearrow); }
            GameObject[] bigball = GameObject.FindGameObjectsWithTag("BigFatBullet");
            foreach (GameObject bigfatball in bigball) { Destroy(bigfatball); }
        }
    }
    public void Pause(bool pausestate) {
            onPause = pausestate;
    }
    /// <summary>
    /// Delay drops by 0.01 second per second of run time; the parameter shadows the field of the
    /// same name.
    /// </summary>
    public float delayCalcul(float totalTime)
    {
        return 5-0.01f * totalTime;
    }
}
