using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

//the engine keeps static state, so the tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

//each test plays on a save of its own, and fails if a script threw
public abstract class GameTest : IDisposable
{
    readonly string prefs = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid() + ".txt");

    //starts the game in scene, on a save that holds only the given keys
    protected void Start(string scene = "MainMenu", params (string key, object value)[] save)
    {
        PlayerPrefs.Open(prefs);
        foreach ((string key, object value) in save)
        {
            if (value is int i)
                PlayerPrefs.SetInt(key, i);
            else
                PlayerPrefs.SetString(key, (string)value);
        }
        PlayerPrefs.Save();
        Driver.Start(prefs, false, scene);
    }

    protected static void Press(string button, int times = 1)
    {
        for (int i = 0; i < times; i++)
            Assert.True(Driver.Click(button), "no active button " + button);
    }

    //to the pre-game menu of level 1, from the main menu
    protected static void ToPregame()
    {
        Press("BtnStory");
        Press("Level1");
    }

    //from the pre-game menu: buys the item in that shop slot so many times, and comes back
    protected static void Buy(string slot, int times = 1)
    {
        Press("BtnBuy");
        Press(slot);
        Press("BtnBuy", times);
        Press("BtnBack");
    }

    protected static int Saved(string key)
    {
        return PlayerPrefs.GetInt(key);
    }

    //the active button of that name
    protected static Button Btn(string name)
    {
        return Host.Objects.Where(o => o.activeInHierarchy && o.name == name)
            .Select(o => o.GetComponent<Button>()).LastOrDefault(b => b != null);
    }

    protected static T Find<T>() where T : Component
    {
        return Host.Objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    protected static bool Shown(string text)
    {
        return GUI.Items.Any(i => i.text == text);
    }

    protected static int PrintedCount(string part)
    {
        return Host.Printed.Count(l => l.Contains(part));
    }

    public void Dispose()
    {
        File.Delete(prefs);
        Soomla.Store.StoreInventory.Balances.Clear();
        Environment.SetEnvironmentVariable("TAPLIGH_RESULT", null);
        Assert.DoesNotContain(Host.Printed, l => l.Contains("Exception in"));
    }
}
