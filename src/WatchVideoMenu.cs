/*
 * Pause overlay that either resumes the game or plays a video ad. TaplighShowVideo registers
 * checkTapligh as the result listener before showing the ad. checkTapligh logs each result and
 * heals the hero for the two video-closed results.
 */
using UnityEngine;

public class WatchVideoMenu : MainMenu
{
	void Awake()
	{
		UpdateButtonList();
	}
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{	
		// Resume undoes the pause and removes this menu.
		if (ButtonsList["Resume"].Clicked)
		{
			SoundGallery.PlaySound("Menu2");
			GameControl.MainGameControl.ResumeGame();
			Destroy(gameObject);
		}	
		
		if (ButtonsList["WatchVideoBtn"].Clicked)
		{
			SoundGallery.PlaySound("Menu2");
            TaplighShowVideo();
		}			
	}



    public void TaplighShowVideo()
    {
        // The listener is assigned, not added, so it replaces any earlier listener. It is set
        // before ShowAd so the result reaches this menu.
        TaplighInterface.Instance.OnShowAdListener = checkTapligh;
        TaplighInterface.Instance.ShowAd("YOUR_TAPLIGH_VIDEO_UNIT_TOKEN");
    }


    public void checkTapligh(ShowAdResult result, string token)
    {
        Debug.Log("The Token is : " + token);
        switch (result)
        {
            case ShowAdResult.BAD_TOKEN_USED:
                Debug.Log("UNITY :  SHOW AD RESULT : BAD TOKEN ");
                break;
            case ShowAdResult.INTERNAL_ERROR:
                Debug.Log("UNITY :  SHOW AD RESULT : INTERNAL ERROR");
                break;
            case ShowAdResult.NO_AD_READY:
                Debug.Log("UNITY :  SHOW AD RESULT : NO ADD READY ");
                break;
            case ShowAdResult.NO_INTERNET_ACSSES:
                Debug.Log("UNITY :  SHOW AD RESULT : NO INTERNET ACCESS");
                break;
            case ShowAdResult.AD_VIEWED_COMPLETELY:
                Debug.Log("UNITY :  SHOW AD RESULT : AD VIEW COMPLETELTY");
                break;
            case ShowAdResult.AD_CLICKED:
                Debug.Log("UNITY :  SHOW AD RESULT : AD CLICKED");                
                break;
            case ShowAdResult.AD_IMAGE_CLOSED:
                Debug.Log("UNITY :  SHOW AD RESULT : AD IMAGE CLOSED");
                break;
            // Closing after a full view and closing during the view both lead to the heal; other
            // results are only logged.
            case ShowAdResult.AD_VIDEO_CLOSED_AFTER_FULL_VIEW:
                Debug.Log("UNITY :  SHOW AD RESULT : AD CLOSED AFTRE FULL VIEW");
                TaplighAdCompletelyShowed();
                break;
            case ShowAdResult.AD_VIDEO_CLOSED_ON_VIEW:
                Debug.Log("UNITY :  SHOW AD RESULT : AD VIDEO CLOSED ON VIEW");
                TaplighAdCompletelyShowed();
                break;
        }
    }


    public void TaplighAdCompletelyShowed()
    {
        // Heals the current hero with a factor of 0.3.
        Hero.MainHero.HealFactor(0.3f);
    }
};
