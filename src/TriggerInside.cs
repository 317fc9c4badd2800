/*
 * sets PlayerIsInside when an object tagged Player enters this trigger and clears it when one
 * leaves, so the exit of any Player-tagged collider clears it
 */
using UnityEngine;

//tells whether the player is inside this trigger
public class TriggerInside : MonoBehaviour
{
    [HideInInspector]
    public bool PlayerIsInside = false;

    void OnTriggerEnter(Collider coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            PlayerIsInside = true;
        }
    }

    void OnTriggerExit(Collider coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            PlayerIsInside = false;
        }
    }
}
