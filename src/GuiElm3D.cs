/*
 * Floating label anchored to a world position and drawn through the immediate-mode GUI. Update
 * advances Life and blends scale and text colour from their start values to their end values by
 * Life / LifeTime. It also moves the object by Velocity and destroys it once LifeTime is reached.
 * OnGUI projects the position to screen factors and draws the optional background and text.
 */
using UnityEngine;

public class GuiElm3D : MonoBehaviour
{
    public Texture Background;
    public string Text = string.Empty;
    public float LifeTime = 2f;
    public Vector2 StartSize = new Vector2(0.2f, 0.1f);
    public float FontSize = 0.04f;
    public float StartScale = 1;
    public float EndScale = 1;
    // Scale of GUI
    public float Life = 0;
    float Scale = 0;//Current scale

    public Color StartTextColor = Color.white;
    public Color EndTextColor = Color.white;
    Color TextColor;

    public Vector3 Velocity = Vector3.zero;
    // Use this for initialization
    void Start()
    {
        Life = 0f;
    }


    // Update is called once per frame
    void Update()
    {
        Life += Time.deltaTime;
        if (Life >= LifeTime)
        {
            Destroy(gameObject);
        }

        // t runs from 0 to 1; with LifeTime 2 and Life 0.5, t is 0.25.
        float t = Life / LifeTime;

        Scale = Mathf.Lerp(StartScale, EndScale, t);

        TextColor = Color.Lerp(StartTextColor, EndTextColor, t);

        transform.position += Time.deltaTime * Velocity;
    }
    void OnGUI()
    {
        GUI.depth = 10;
        if (GlobalContent.MainGlobalContent != null)
        {
            GUI.skin = GlobalContent.MainGlobalContent.Skin1;
        }
        // Font size scales with screen width: Scale 1 and FontSize 0.04 on a 1000 px wide screen
        // give 40 px.
        GUI.skin.label.fontSize = (int)(Scale * FontSize * Screen.width);
        GUI.skin.label.alignment = TextAnchor.MiddleCenter;

        Vector3 pos = CameraControl.MainCamera.camera.WorldToScreenPoint(transform.position);
        // Pixels become 0–1 factors, with y flipped because screen points count up from the bottom
        // while GUI coordinates count down from the top.
        pos = new Vector3(pos.x / Screen.width, 1f - pos.y / Screen.height, 0f);

        if (Background != null)
        {
            GUI.color = TextColor;
            GeneralHelper.DrawCenterTextureFactor(pos, Scale * transform.localScale, Background);
        }

        if (Text != null && Text != string.Empty)
        {
            // Shifting by half of localScale turns the centre point into the top-left corner of
            // the text box.
            GeneralHelper.DrawShadowTextFactor(pos - 0.5f * transform.localScale, transform.localScale, Text, TextColor);
        }
    }
}
