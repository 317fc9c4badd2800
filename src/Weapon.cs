using UnityEngine;

//shop and fight data of one weapon, the component of each weapon prefab
public class Weapon : MonoBehaviour
{
    public Texture Icon1;
    public string Title;
    public string Info;
    public int Price = 100;
    public float Damage = 1f;
    public float AIDamage = 0.5f;
    public string HitSound1 = "Hit1";
}
