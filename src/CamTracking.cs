/*
 * Keeps this object at a fixed offset from the player each frame; Start resets the offset to (10,
 * 16, -10).
 */
using UnityEngine;

public class CamTracking: MonoBehaviour
{
    public Transform player;
    public Vector3 CamOffset =new Vector3(10, 16, -10);
    void Start(){
        CamOffset= new Vector3(10, 16, -10);
    }
    void Update(){
          transform.position = player.transform.position+CamOffset;
    }
}
