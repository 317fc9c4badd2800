using UnityEngine;

public class MenuHero : MonoBehaviour {
		
	//animations
	public AnimationPack AnimPack;
	
	// Use this for initialization
	void Start () {
		AnimPack.CopyClips(animation);
		StartAnimation("RostamStand1",0.3f,0.1f);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void StartAnimation(string anim,float fadeLength,float spd)
	{
		animation.CrossFade(anim,fadeLength);
		animation[anim].speed=spd;
	}
}
