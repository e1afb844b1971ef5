/*
 * Sends a projectile at 20 units per second toward an assigned crystal transform every frame
 * regardless of game state. It removes the projectile once the player is within 1.3 and more than
 * 0.5 closer to the crystal than it.
 */
using UnityEngine;

public class Projectilelent1 : MonoBehaviour
{
    public Transform cristal;
    public Transform player;
    public float DistC; //distance to crystal
    public float DistP; //distance to player
    public float selfHP;
    public float DistPC;
    private GameObject sphereBlack;

    void Start()
    {

    }
    void OnEnable()
    {
        selfHP = 1;
    }
    void Update()
    {
        DistC = Vector3.Distance(transform.position, cristal.position);
        DistP = Vector3.Distance(transform.position, player.position);
        transform.Translate(0 * Time.deltaTime / DistC, 0, 20 * Time.deltaTime);
        transform.LookAt(cristal.position); // make projectile search target

        DistPC = Vector3.Distance(cristal.position, player.position);

        if (DistP < 1.3f && DistPC + 0.5f < DistC)
        {
            Destroy(gameObject);
        }

    }
}
