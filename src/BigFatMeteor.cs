/*
 * Steers a meteor at 8 units per second toward the crystal transform and removes it when the
 * player blocks its way; hitting a wall deals 4 damage through that wall's WallTextManager.
 */
using UnityEngine;

public class BigFatMeteor : MonoBehaviour
{
    public WallTextManager wallTextManager; //added for creating the text from wall damages
    public Transform cristal;
    public Transform player;
    public Transform self;
    public float DistC; //distance to crystal
    public float DistP; //distance to player
    public float selfHP;
    public float DistPC;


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
        transform.Translate(0 * Time.deltaTime/DistC, 0, 8 * Time.deltaTime);
        transform.LookAt(cristal.position);
        
        DistPC = Vector3.Distance(cristal.position, player.position);
        // Removed when within 1.3 of the player while the player is more than 0.5 closer to the
        // crystal, meaning the player stands between them.
        if (DistP < 1.3f && DistPC + 0.5f < DistC)
        {
            Destroy(gameObject);
        }

    }
    void OnTriggerEnter(Collider other)
    {
        wallTextManager = other.gameObject.GetComponent<WallTextManager>();
        if (other.gameObject.tag == "Wall")
        {
            wallTextManager.Damaged(4, "BigFatMeteor"); //damage to wall and creation of text
        }
    }
}
