using UnityEngine;
using System.Collections.Generic;

//opens menus from their prefabs, there is one in every scene
public class MenuControl : MonoBehaviour
{
    public static MenuControl GeneralMenuControl;

    //menu prefabs, found by the name of their object
    public Menu[] MenuPrefabs;

    [HideInInspector]
    public Stack<Menu> MenuStack;

    void Awake()
    {
        GeneralMenuControl = this;
        MenuStack = new Stack<Menu>();
    }

    public Menu ShowMenu(string name)
    {
        for (int i = 0; i < MenuPrefabs.Length; i++)
        {
            if (MenuPrefabs[i].gameObject.name == name)
            {
                GameObject menu = (GameObject)Instantiate(MenuPrefabs[i].gameObject);
                return menu.GetComponent<Menu>();
            }
        }
        return null;
    }
}
