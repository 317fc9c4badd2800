using UnityEngine;

//while the player stays inside, the camera takes this offset
public class CameraTrigger : MonoBehaviour
{
    public Vector3 CamOffsetPos = new Vector3(0, 18, -20);

    void OnTriggerStay(Collider coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            CameraControl.MainCamera.CurrentCamTrigger = this;
        }
    }
}
