/*
 * Shows six challenges with their progress and lets the player claim a gold reward for each
 * completed one. Progress and claimed flags come from a ChallengeControl that Start loads together
 * with the inventory. UpdateMenu redraws all six rows from them. Update credits a reward, saves
 * both stores and redraws.
 */
using UnityEngine;

public class ChallengeMenu : Menu
{
    Inventory inv;
    ChallengeControl ChControl;
    // Use this for initialization
    void Awake()
    {
        inv = new Inventory();
        ChControl = new ChallengeControl();
        UpdateButtonList();
    }

    void Start()
    {
        inv.LoadInventory();
        ChControl.Load();
        UpdateMenu();
    }

    // Update is called once per frame
    void Update()
    {
        if (ButtonsList["BtnBack"].Clicked)
        {
            SoundGallery.PlaySound("Menu2");
            MenuControl.GeneralMenuControl.ShowMenu("MainMenu");
            Destroy(gameObject);
            return;
        }
        for (int i = 0; i < 6; i++)
        {
            if (ButtonsList["BtnReward" + (i + 1).ToString()].Clicked)
            {
                SoundGallery.PlaySound("Menu6");
                // A reward button is only active for a complete, unclaimed challenge, so each
                // reward is paid once; both stores are saved right away.
                inv.Gold += GlobalContent.MainGlobalContent.ChallengeInfos[i].Reward;
                ChControl.TookReward[i] = true;
                inv.SaveInventory();
                ChControl.Save();
                ButtonsList["BtnReward" + (i + 1).ToString()].Reset();
                UpdateMenu();
            }

        }
    }

    public void UpdateMenu()
    {
        ButtonsList["Gold"].Text = inv.Gold.ToString();
        for (int i = 0; i < 6; i++)
        {
            // The reward button shows only when the count has reached MaxCount and the reward
            // hasn't been taken yet.
            if (ChControl.TookReward[i] || ChControl.ChallengeCounts[i] < GlobalContent.MainGlobalContent.ChallengeInfos[i].MaxCount)
            {
                ButtonsList["BtnReward" + (i + 1).ToString()].gameObject.SetActive(false);
            }
            else
            {
                ButtonsList["BtnReward" + (i + 1).ToString()].gameObject.SetActive(true);
            }
            if (ChControl.ChallengeCounts[i] >= GlobalContent.MainGlobalContent.ChallengeInfos[i].MaxCount)
            {
                // The check mark is only ever turned on here, never off.
                ButtonsList["ChCheck" + (i + 1).ToString()].Selected = true;
            }
            ButtonsList["ChText" + (i + 1).ToString()].Text = GlobalContent.MainGlobalContent.ChallengeInfos[i].Text;
            // Counts above the target are capped for display, so a count of 7 with MaxCount 5
            // shows (5/5).
            int count = Mathf.Clamp(ChControl.ChallengeCounts[i], 0, GlobalContent.MainGlobalContent.ChallengeInfos[i].MaxCount);
            ButtonsList["ChCount" + (i + 1).ToString()].Text = "(" + count.ToString() + "/" + GlobalContent.MainGlobalContent.ChallengeInfos[i].MaxCount.ToString() + ")";
        }
    }
}
