/*
 * Draws a small health bar two units above the centre of the owner's collider. It converts that
 * point to fractions of the screen each frame and hides the bar while the game is paused.
 */
using UnityEngine;

//the class to show a life bar in the top of enemy soldiers
public class SmallLifeBar : LifeBar
{
    void OnGUI()
    {
        GUI.depth = 5;

        Vector3 pos = new Vector3(0.5f, 0.5f, 0.0f);
        //transform the world coordinates to screen coordinates
        if (CameraControl.MainCamera != null)
        {
            pos = CameraControl.MainCamera.camera.WorldToScreenPoint(collider.bounds.center + new Vector3(0, 2, 0));
            // Screen points count y up from the bottom, while GUI counts down from the top. For
            // example, y 700 on a 1000-pixel screen becomes 300, then 0.3 after the division.
            pos.y = Screen.height - pos.y;
            pos = new Vector3(pos.x / Screen.width, pos.y / Screen.height, pos.z);
        }

        Vector2 ppos = pos; //the position of the lifebar in the screen
        Vector2 p;

        //if game is not paused draw the life bar
        if (GameControl.MainGameControl == null || !GameControl.MainGameControl.Paused)
        {
            p = ppos - (0.5f * new Vector2(Size.x, Size.y));

            GUI.DrawTexture(new Rect(p.x * Screen.width, p.y * Screen.height, Size.x * Screen.width, Size.y * Screen.height), LifeBarBack1);

            GUI.color = LifeEndColor;
            // Width and texture coordinates both scale by TempLifeFactor. At 0.4, the left 40% of
            // the texture fills 40% of the bar instead of the whole texture being squeezed.
            GUI.DrawTextureWithTexCoords(new Rect(p.x * Screen.width, p.y * Screen.height, Size.x * TempLifeFactor * Screen.width, Size.y * Screen.height),
                                    LifeBar1, new Rect(0, 0, TempLifeFactor, 1));
            GUI.color = Color.white;
        }
    }
}
