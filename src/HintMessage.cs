/*
 * Popup that shows a hint's picture, title and text, filled in by SetHintInfo, and destroys itself
 * when Close is clicked.
 */
using UnityEngine;

public class HintMessage : Menu
{
    // Use this for initialization
    void Awake()
    {
        UpdateButtonList();
    }

    void Start()
    {

    }
    void Update()
    {

        if (ButtonsList["Close"].Clicked)
        {
            SoundGallery.PlaySound("Menu2");
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// ButtonsList is filled in Awake, so this works only after the popup has been created.
    /// </summary>
    public void SetHintInfo(HintInfo hint)
    {
        ButtonsList["HintImage"].Image = hint.HintPic1;
        ButtonsList["HintTitle"].Text = hint.HintTitle;
        ButtonsList["HintText"].Text = hint.HintText;
    }
}
