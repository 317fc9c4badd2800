/*
 * Keeps six challenge counters and six reward flags in PlayerPrefs, under keys numbered 0 to 5.
 * Load reads the saved values, then overwrites counter 3 with the current gold and counter 4 with
 * the number of weapons at level 10 or higher. Inventory.PlayerInventory and GlobalContent must
 * therefore already hold current data when Load runs. Save writes all twelve values and flushes
 * them to storage.
 */
using UnityEngine;

public class ChallengeControl
	{
	public int[] ChallengeCounts;
	public bool[] TookReward;
	public static ChallengeControl MainChallengeControl;

		public ChallengeControl(){
			MainChallengeControl=this;
			}
		public void Load(){
			ChallengeCounts=new int[6];
			TookReward=new bool[6];
			
			for(int i=0; i<6; i++){
			ChallengeCounts[i]=PlayerPrefs.GetInt("ChallengeCounts"+i.ToString());
			TookReward[i]=PlayerPrefs.GetInt("TookReward"+i.ToString())==1;
				}
				
				ChallengeCounts[3]=Inventory.PlayerInventory.Gold;
				ChallengeCounts[4]=0;
				for(int i=0; i<GlobalContent.MainGlobalContent.WeaponPrefabs.Length; i++){
					if(Inventory.PlayerInventory.WeaponsLevel[i]>=10)
						ChallengeCounts[4]++;
					}

				
			}
		
		public void ResetChallenges(){
		ChallengeCounts=new int[6];
			TookReward=new bool[6];
		
		// The fresh arrays already hold zeros and false; the reset only reaches storage when Save
		// is called.
		for(int i=0; i<6; i++){
			ChallengeCounts[i]=0;
			TookReward[i]=false;
			}
			
			
		}
		public void Save(){
			for(int i=0; i<6; i++){
			PlayerPrefs.SetInt("ChallengeCounts"+i.ToString(),ChallengeCounts[i]);
					if(TookReward[i])
			PlayerPrefs.SetInt("TookReward"+i.ToString(), 1);
			else
			PlayerPrefs.SetInt("TookReward"+i.ToString(), 0);
					
				}
			
			PlayerPrefs.Save();
			}
	}
