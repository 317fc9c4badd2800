/*
 * Plays the story named by the CurrentStory preference as a slide show, then loads the next scene.
 * Update steps a small state machine for each slide (fade in, hold, fade out). OnGUI draws the
 * current slide with the shared alpha over a fixed background.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

//the class used to show stories on pre level screen
public class StoryViewer : Menu
{
    /// <summary>
    /// 0 is fade in, 1 is hold, 2 is fade out, and 3 is the wait before loading the next scene.
    /// </summary>
    private int state;

    private float alpha;
    private float timer;

    public Texture Background;

    public StoryInfo[] Stories;
    private string NextLevel = "Level1";

    private StoryInfo CurrentStory;

    private int imgNum;

    public Dictionary<string, StoryInfo> StoryList;

    void Awake()
	{
		UpdateButtonList();
	}

	// Use this for initialization
	void Start ()
    {
        Time.timeScale = 1;
        StoryList = new Dictionary<string, StoryInfo>();

        // Keys are the story GameObject names. A duplicate name throws on Add, and a CurrentStory
        // value with no match throws on lookup.
        for (int i = 0; i < Stories.Length; i++)
			StoryList.Add(Stories[i].gameObject.name, Stories[i]);

        FadeSystem.CurrentFadeSystem.Clear();
        FadeSystem.CurrentFadeSystem.StartFadeIn(2);

		CurrentStory = StoryList[PlayerPrefs.GetString("CurrentStory")];

        int num = PlayerPrefs.GetInt("LevelNum");
        // A zero-based LevelNum of 0 gives Level1; this is used only when the story has no
        // NextScene.
        NextLevel = "Level" + (num + 1).ToString();

		ButtonsList["BtnSkip"].gameObject.SetActive(false);
	}

    void Update()
    {
		switch(state)
		{
		case 0:
			// At 0.8 per second, each fade takes 1.25 seconds.
			alpha += 0.8f * Time.deltaTime;
			if(alpha >= 1)
			{
				alpha = 1;
				state = 1;
				timer = 0;
				ButtonsList["BtnSkip"].gameObject.SetActive(true);
			}
			break;
		case 1:

			timer += Time.deltaTime;

			if(timer >= 10 || ButtonsList["BtnSkip"].Clicked)
			{
				timer = 0;
				state = 2;
				ButtonsList["BtnSkip"].Reset();
				ButtonsList["BtnSkip"].gameObject.SetActive(false);
			}
			break;
		case 2:
			alpha -= 0.8f * Time.deltaTime;
			if(alpha <= 0)
			{
				// After the last slide, the screen fade out starts and state 3 waits 3 seconds
				// before loading.
				if(imgNum >= CurrentStory.images.Length - 1)
				{
					alpha = 0;
					state = 3;
					timer = 0;
					imgNum = 0;
					FadeSystem.CurrentFadeSystem.StartFadeOut(3);
				}
				else
				{
					alpha = 0;
					state = 0;
					imgNum++;
				}
			}
			break;
		case 3:
			timer += Time.deltaTime;
			if(timer >= 3)
			{
				if(CurrentStory.NextScene == string.Empty)
					Application.LoadLevel(NextLevel);
				else
					Application.LoadLevel(CurrentStory.NextScene);
			}
			break;
		}
    }


    void OnGUI()
    {
		GUI.depth = 5;

		// Scaling white by alpha dims both colour and opacity; 0.5 gives (0.5, 0.5, 0.5, 0.5).
		Color tempc = alpha * Color.white;

		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Background);
		if(state != 3)
		{
			GUI.color = tempc;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), CurrentStory.images[imgNum]);
			GUI.color = Color.white;
		}
    }
}
