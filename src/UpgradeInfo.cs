using UnityEngine;

//info images of one upgrade track, one for each level
public class UpgradeInfo : MonoBehaviour
{
    public Texture[] Infos;
}
