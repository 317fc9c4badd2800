using UnityEngine;

//a collider on a part of a character, the damage it takes goes to Parent
public class ChildCollider : MonoBehaviour
{
    public GameObject Parent;
}
