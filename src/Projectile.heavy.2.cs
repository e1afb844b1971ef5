/*
 * Guides a projectile at 2 units per second toward the crystal while the Game object is active,
 * re-aiming every frame. A wall hit deals 2 damage labelled "heavy" and destroys it; touching the
 * player destroys it only when the player is between it and the crystal.
 */
using TMPro;
using UnityEngine;

public class ProjectileHeavy : MonoBehaviour
{
    public GameObject GameScene;
    public WallTextManager wallTextManager; //added for creating the text from wall damages
    public GameObject cristal;
    public GameObject player;
    public Transform self;
    public float DistC; //distance to crystal
    public float DistP; //distance to player
    public float selfHP;
    public float DistPC;

    void Start()
    {
        GameScene = GameObject.Find("Game");
        cristal = GameObject.FindGameObjectWithTag("Crystal");
        player = GameObject.FindGameObjectWithTag("Player");
        transform.LookAt(cristal.transform);
        // The extra 90 degree turn lasts only until the first active Update, where LookAt re-aims
        // at the crystal.
        transform.Rotate(0f, 90f, 0f);
    }
    void OnEnable()
    {
        selfHP = 1;
    }
    void Update()
    {
        if (GameScene.activeSelf == true)
        {
            DistC = Vector3.Distance(transform.position, cristal.transform.position);
            transform.Translate(0 * Time.deltaTime / DistC, 0, 2 * Time.deltaTime);
            transform.LookAt(cristal.transform.position); // make projectile search target
            DistPC =Vector3.Distance(cristal.transform.position, player.transform.position);
        }
        
    }
    void OnTriggerEnter(Collider other)
    {
        
        wallTextManager = other.gameObject.GetComponent<WallTextManager>();
        if (other.gameObject.tag == "Wall")
        {
            wallTextManager.Damaged(2, "heavy"); //damage to wall and creation of text
            Destroy(gameObject);
        }
        // Uses distances from the last active Update; the player must be over 0.5 closer to the
        // crystal than the projectile.
        if (other.gameObject.tag == "Player" && DistPC +0.5<DistC)
        {
            Destroy(gameObject);
        }
    }
}
