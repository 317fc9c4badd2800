using UnityEngine;

public class HintInfo:MonoBehaviour {
    public Texture HintPic1;
    public string HintText;
    public string HintTitle;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

	//the player walked in: show this hint
	void OnTriggerEnter (Collider coll) {
		if(coll.gameObject.tag=="Player")
			((HintMessage)MenuControl.GeneralMenuControl.ShowMenu("HintMessage")).SetHintInfo(this);
	}
}
