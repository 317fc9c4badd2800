/*
 * Gives the player 5 gold for watching an advert. Start loads the saved inventory and starts both
 * ad SDKs. ShowAd asks Tapligh for a video, and Tapligh reports the outcome to checkTapligh. A
 * full view, a click or a close after a full view pays out through rewardtapligh. Once Tapligh has
 * reported that no ad is ready, ShowAd shows Magnet interstitials instead and pays the gold
 * itself. The static MainAdPlayControl points at the most recent instance so other scripts can
 * reach it.
 */
using UnityEngine;
using Tapligh.Unity;

public class AdPlayControl : MonoBehaviour
{
/// <summary>
/// Created in Awake and filled from storage in Start and again before each reward, so AddGold adds
/// to the saved gold and SaveInventory keeps the total.
/// </summary>
private Inventory inve;
private static int coinnum;
	public static AdPlayControl MainAdPlayControl;
public string adids;
	public int taplighcompletelyshown;
	/// <summary>
	/// Stays at 1 while Tapligh is taken to have ads. checkTapligh sets it to 0 on NO_AD_READY, and
	/// rewardtapligh sets it back to 1.
	/// </summary>
	public int AvailableTapligh=1;


	void Awake(){
		inve = new Inventory ();
		MainAdPlayControl = this;
	}

	void Start ()
	{
		inve.LoadInventory ();
		
		TaplighInterface.Instance.InitializeTapligh(
			"YOUR_TAPLIGH_APP_TOKEN"
			);
	Magnet.GetDefaultPlugin().Initialize();
		Magnet.GetDefaultPlugin().SetTestMode(false);
		Magnet.GetDefaultPlugin().SetAdListener("AdPlayControl");
		
		Magnet.GetDefaultPlugin().LoadInterstitial("YOUR_MAGNET_AD_UNIT_ID");
	


	}
	void Update () {
	
	}
	public void TaplighShowVideo()
	{
		// The listeners are assigned again on every call, so this instance's handlers always
		// receive the result.
		TaplighInterface.Instance.OnShowAdListener = checkTapligh;
		
		TaplighInterface.Instance.OnGetRewardFinishedListener = onGetRewardFinished;
		
		TaplighInterface.Instance.ShowAd(
			"YOUR_TAPLIGH_AD_TOKEN"
			);
		
		
	}
	public void checkTapligh(ShowAdResult result, string token)
	{
		Debug.Log("The Token is : " + token);
		
		switch(result)
		{
		case ShowAdResult.BAD_TOKEN_USED: //the token you passed to ShowAd is wrong
			Debug.Log ("UNITY :  SHOW AD RESULT : BAD TOKEN ");
			break;
		case ShowAdResult.INTERNAL_ERROR:  // Internal SDK error happened
			
			Debug.Log ("UNITY :  SHOW AD RESULT : INTERNAL ERROR");
			break;
		case ShowAdResult.NO_AD_READY: //There is no ADs to be Shown.
			
			Debug.Log ("UNITY :  SHOW AD RESULT : NO ADD READY ");
			AvailableTapligh=0;
			break;
		case ShowAdResult.NO_INTERNET_ACSSES: //No internet connection available
			
			Debug.Log ("UNITY :  SHOW AD RESULT : NO INTERNET ACCESS");
			break;
		case ShowAdResult.AD_VIEWED_COMPLETELY: //When AD finishes completely, if the type is Video
			Debug.Log ("UNITY :  SHOW AD RESULT : AD VIEW COMPLETELTY");
			rewardtapligh();
			break;
		case ShowAdResult.AD_CLICKED:  //When AD is clicked
			Debug.Log ("UNITY :  SHOW AD RESULT : AD CLICKED");
			rewardtapligh();
			break;
		case ShowAdResult.AD_IMAGE_CLOSED: // When Image ad is closed.
			Debug.Log ("UNITY :  SHOW AD RESULT : AD IMAGE CLOSED");
			break;
		case ShowAdResult.AD_VIDEO_CLOSED_AFTER_FULL_VIEW: // When Video ad is closed after it has been watched completely
			
			Debug.Log ("UNITY :  SHOW AD RESULT : AD CLOSED AFTRE FULL VIEW");
			rewardtapligh();
			break;
		case ShowAdResult.AD_VIDEO_CLOSED_ON_VIEW:  // When Video ad is closed before it has been watched completely
			Debug.Log ("UNITY :  SHOW AD RESULT : AD VIDEO CLOSED ON VIEW");
			break;
		}
		
	}
	public void ShowAd()
	{

		TaplighShowVideo();
		Debug.Log("HHHHHHHHHHHHHHHHHHHHHHHHHH");
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			// Only taken after a Tapligh result has set the flag to 0 and no later reward has set
			// it back to 1.
			if(AvailableTapligh==0){
				for(int i=0; i<100; i++){

					Magnet.GetDefaultPlugin().ShowInterstitial();
				}
				inve.LoadInventory();
				inve.AddGold(5);
				inve.SaveInventory();}
		}
	
	}
	/// <summary>
	/// Every rewarded view adds 5 gold, saves at once and marks Tapligh as available again.
	/// </summary>
	public void rewardtapligh(){
 AvailableTapligh=1; 
				inve.LoadInventory();
				inve.AddGold(5);
				inve.SaveInventory();
		}
	
 private void onGetRewardFinished(string reward)
	{
		Debug.Log ("the reward is ->" + reward);
	}
}
