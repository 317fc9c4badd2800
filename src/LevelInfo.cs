using UnityEngine;

public class LevelInfo : MonoBehaviour
{
	public Texture LevelImage;
	public Texture LoadingImage;
	public int LevelID;
	public bool ResetOnDeath;
	public int FeatherNum=2;
	public string StoryName=string.Empty;
	
	public bool Active=true;
	public int RewardWeapon=-1;
		
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
