using UnityEngine;
using System.Collections.Generic;

//base class of every menu, keeps the buttons of the menu by their names
public class Menu : MonoBehaviour
{
    [HideInInspector]
    public Dictionary<string, Button> ButtonsList;

    //finds every button under this menu, hidden ones too
    public void UpdateButtonList()
    {
        ButtonsList = new Dictionary<string, Button>();
        foreach (Button b in GetComponentsInChildren<Button>(true))
        {
            ButtonsList[b.gameObject.name] = b;
            b.MotherMenu = this;
        }
        ArrangeButtons();
    }

    public virtual void ArrangeButtons()
    {
    }

    public void ResetAllButtons()
    {
        foreach (Button b in ButtonsList.Values)
        {
            b.Reset();
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }
}
