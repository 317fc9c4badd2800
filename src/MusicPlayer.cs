using UnityEngine;

public class MusicPlayer : MonoBehaviour {
	//Static variables
	public static MusicPlayer CurrentMusicPlayer;
	
	
	// Use this for initialization
	void Awake()
	{
		CurrentMusicPlayer=this;
	}
	
	void Start ()
	{
		if(GlobalContent.MainGlobalContent.DebugOptions.EnableMusic&&GlobalContent.MainGlobalContent.MusicEnable)
		{
			audio.Play();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void StartMusic()
	{
		if(GlobalContent.MainGlobalContent.MusicEnable)
		{
			audio.Play();
		}
	}
}
