/*
 * Tracks a wall's health, adds score for each hit by meteor type, and swaps the texture on all
 * child renderers when HP changes. HP also drops by one every 15 seconds on its own. Once HP falls
 * below 1, the wall is destroyed about two seconds later. Damaged only changes HP; Update spots
 * the change through oldHP and refreshes the textures.
 */
using UnityEngine;
using TMPro;

public class WallTextManager : MonoBehaviour
{
    public int HP = 4;

    public int oldHP = 4;

    public ScoreManager scoreManager;

    public Texture2D texture1, texture2, texture3, texture4;

    public int pts;
    GameObject otherObject;
    public float EndTimer = 0.0f;
    private Renderer[] renderers;
    public float selfdmgTimer = 0f;

    void Start()
    {
        otherObject = GameObject.Find("StateManager");
        scoreManager = otherObject.GetComponent<ScoreManager>();
        HP = 4;
        renderers = GetComponentsInChildren<Renderer>();

        UpdateAllMaterials();
    }
    /// <summary>
    /// Maps HP to a texture: 4 gives texture1, 3 gives texture2, 2 gives texture3, and 1 or less
    /// gives texture4. Values above 4 keep texture1.
    /// </summary>
    void UpdateAllMaterials()
    {
        Texture neededTexture = texture1;
        if (HP == 4)
        {
             neededTexture = texture1;
        }
        if (HP==3)
        {
            neededTexture = texture2;
        }
        if(HP==2)
        {
            neededTexture = texture3;
        }
        if(HP<=1)
        {
            neededTexture = texture4;
        }
        for (int i = 0; i < renderers.Length; i++)
        {
            renderers[i].material.mainTexture = neededTexture;
        }

    }
    /// <summary>
    /// Hits count only while HP is above 0, and a hit can push HP below zero. Scores are low 30,
    /// fast 20, heavy 40 and BigFatMeteor 100. Other types add nothing.
    /// </summary>
    public void Damaged(int dmg, string Type)
    {
        if(HP > 0)
        {
            HP -= dmg;
            if( Type == "low")
            {
                scoreManager.AddScore(30);
            }
            if (Type == "fast")
            {
                scoreManager.AddScore(20);
            }
            if (Type == "heavy")
            {
                scoreManager.AddScore(40);
            }
            if (Type == "BigFatMeteor")
            {
                scoreManager.AddScore(100);
            }


        }

    }

 
    // Update is called once per frame
    void Update()
    {
        selfdmgTimer += Time.deltaTime;
        // Resetting the timer makes this one point per 15 seconds. An unhit wall goes from 4 to 0
        // after 60 seconds.
        if (selfdmgTimer >15 )
        {
            selfdmgTimer = 0f;
            HP -= 1;
        }
        if(oldHP != HP)
        {
            oldHP = HP;
            UpdateAllMaterials();
        }
        if (HP < 1)
        {
            EndTimer += Time.deltaTime;
        }
        // EndTimer only grows while HP is below 1.
        if (HP < 1 && EndTimer > 2.0f)
        {
            Destroy(gameObject);
        }
    }
}
