/*
 * In-game HUD that each frame shows the ItemMeat, ItemDager and gold counts from
 * Inventory.PlayerInventory and reacts to its buttons. AddLife, Pause and Weapons pause the game
 * and open another menu. The meat button uses one meat without pausing. ShowGoldMessage brings the
 * gold counter on screen for three seconds.
 */
using UnityEngine;

public class InGameMenu : Menu
{
    float ShowGoldTime;
    bool ShowGold = false;
    // Use this for initialization
    void Awake()
    {
        UpdateButtonList();
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        ButtonsList["ItemMeat"].Text = Inventory.PlayerInventory.ItemCount[(int)Items.Meat].ToString();
        ButtonsList["ItemDager"].Text = Inventory.PlayerInventory.ItemCount[4].ToString();
        ButtonsList["ItemGold"].Text = Inventory.PlayerInventory.Gold.ToString();



        if (ButtonsList["AddLife"].Clicked)
        {
            SoundGallery.PlaySound("Menu2");
            // Buttons are reset before the game is paused and another menu is opened over this
            // one.
            ResetAllButtons();
            GameControl.MainGameControl.PauseGame();
            MenuControl.GeneralMenuControl.ShowMenu("WatchVideoMenu");
        }

        if (ButtonsList["ItemMeat"].Clicked)
        {
          GameControl.MainGameControl.PlayerInventory.UseMeat();
        }
        if (ButtonsList["Pause"].Clicked)
        {
            SoundGallery.PlaySound("Menu2");
            ResetAllButtons();
            GameControl.MainGameControl.PauseGame();
            MenuControl.GeneralMenuControl.ShowMenu("PauseMenu");


        }
        if (ButtonsList["Weapons"].Clicked)
        {
            SoundGallery.PlaySound("Menu2");
            ResetAllButtons();
            GameControl.MainGameControl.PauseGame();
            MenuControl.GeneralMenuControl.ShowMenu("WeaponsMenu");
        }

        if (ShowGold)
        {
            // While the message is active the label sits on screen at (0.55, 0.75). After 3
            // seconds it goes back to y 1.7, past the bottom edge in screen factors.
            ButtonsList["ItemGold"].transform.position = new Vector3(0.55f, 0.75f, 0f);
            if (Time.time > ShowGoldTime + 3f)
            {
                ShowGold = false;
            }
        }
        else
        {
            ButtonsList["ItemGold"].transform.position = new Vector3(0.5f, 1.7f, 0f);
        }

    }
    public void ShowGoldMessage()
    {
        // Calling this again while the message is showing restarts the three-second window.
        ShowGoldTime = Time.time;
        ShowGold = true;
    }
    public void ExitGame()
    {
    }
}
