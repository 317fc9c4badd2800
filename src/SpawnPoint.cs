using UnityEngine;

//a place where the player starts or respawns, tagged RespawnPoint
//when the player passes it, it becomes the last checkpoint
public class SpawnPoint : MonoBehaviour
{
    public int PointId;

    void OnTriggerEnter(Collider coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            GameControl.MainGameControl.LastCheckPointID = PointId;
        }
    }
}
