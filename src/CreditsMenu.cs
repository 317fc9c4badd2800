/*
 * Credits screen that fades in, scrolls the credits text and, after 30 seconds, offers an exit
 * back to the MainMenu scene.
 */
using UnityEngine;

public class CreditsMenu : Menu
{
    // Use this for initialization
    float startTime;
    void Awake()
    {
        UpdateButtonList();
    }

    void Start()
    {
        FadeSystem.CurrentFadeSystem.StartFadeIn(1f);
        ButtonsList["BtnExit"].gameObject.SetActive(false);
        ButtonsList["FinalText"].gameObject.SetActive(false);
        startTime = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        // The exit button and final text are hidden in Start and are shown once 30 seconds have
        // passed since then.
        if (Time.time > startTime + 30)
        {
            ButtonsList["BtnExit"].gameObject.SetActive(true);
            ButtonsList["FinalText"].gameObject.SetActive(true);
        }
        // Lowers the text's y by 0.08 per second, independent of frame rate.
        ButtonsList["Text"].transform.position += Time.deltaTime * new Vector3(0f, -0.08f, 0f);

        if (ButtonsList["BtnExit"].Clicked)
        {
            SoundGallery.PlaySound("Menu2");
            Application.LoadLevel("MainMenu");
            return;
        }

    }
}
