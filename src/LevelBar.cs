/*
 * Bar element that draws its Background over the full rectangle and its Image cut to Level /
 * MaxLevel of the width, centred on the transform position in screen factors. ExecuteInEditMode
 * lets it draw in the editor too.
 */
using UnityEngine;

[ExecuteInEditMode()]
/// <summary>
/// Level bar
/// </summary>
public class LevelBar : Button
{

    public int MaxLevel = 10;
    public int Level;
    // Update is called once per frame
    void OnGUI()
    {
        GUI.depth = Depth;
        if (GlobalContent.MainGlobalContent != null)
        {
            GUI.skin = GlobalContent.MainGlobalContent.Skin1;
        }
        if (Visible)
        {

            Vector2 size = transform.localScale, halfsize = 0.5f * size;
            float x, y;
            Rect rect;
            Texture texture;
            // Position and scale are screen fractions and the rectangle is centred on the
            // position; for example, x 0.5 and width 0.2 on a 1000 px screen start at 400.
            x = (transform.position.x - halfsize.x) * Screen.width;
            y = (transform.position.y - halfsize.y) * Screen.height;
            rect = new Rect(x, y, size.x * Screen.width, size.y * Screen.height);
            float t;

            GUI.color = Color.white;
            if (InActive)
            {
                // Inactive bars are drawn at 30% of their colour.
                GUI.color = ImageColor * 0.3f;
            }
            texture = Background;
            if (texture != null)
            {
                GUI.DrawTexture(rect, texture);
            }

            GUI.color = ImageColor;
            if (InActive)
            {
                GUI.color = ImageColor * 0.3f;
            }

            if (Image != null)
            {
                // Both the rectangle width and the texture coordinates shrink by t, so the image
                // is cropped rather than squashed; Level 3 of 10 shows the left 30%.
                t = (float)Level / (float)MaxLevel;
                rect.width = t * size.x * Screen.width;
                GUI.DrawTextureWithTexCoords(rect, Image, new Rect(0f, 0f, t, 1f));
            }



        }

        GUI.color = Color.white;
    }

}
