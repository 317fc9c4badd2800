/*
 * Static drawing and math helpers for OnGUI code and gameplay scripts: a timer formatter, labels
 * with a drop shadow, textures centered on a point, and a distance that ignores height. The Factor
 * variants take positions and sizes as fractions of the screen and multiply them by Screen.width
 * and Screen.height. The plain variants take pixel positions. Every text helper leaves GUI.color
 * set to white when it returns.
 */
using UnityEngine;

public class GeneralHelper:MonoBehaviour {
    public static float DeltaTime;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    /// <summary>
    /// Builds "mm : ss : cc" from the minutes, seconds and hundredths components, so hours are not
    /// shown. Example: 1 min 5 s 347 ms gives "1", "5" and "34", which are padded to "01 : 05 :
    /// 34".
    /// </summary>
    public static string TimeToString(System.TimeSpan t) {

        string min, sec, mil;

        min = t.Minutes.ToString();

        sec = t.Seconds.ToString();

        mil = (t.Milliseconds / 10).ToString();

        if (min.Length < 2) {
            min = "0" + min;
        }
        if (sec.Length < 2) {
            sec = "0" + sec;
        }
        if (mil.Length < 2) {
            mil = "0" + mil;
        }

        return min + " : " + sec + " : " + mil;
    }

    public static void DrawShadowText(Rect rect, string text, Color color) {

        // The shadow is drawn first, 3 pixels right and down, so the coloured label covers it.
        // Multiplying black by the text alpha makes the shadow fade along with the text.
        GUI.color=Color.black*color.a;
        GUI.Label(new Rect(rect.x+3,rect.y+3,rect.width,rect.height),text);
        GUI.color = color;
        GUI.Label(rect,text);

        // Reset so later GUI calls are not tinted by the text colour.
        GUI.color = Color.white;
    }

    public static void DrawShadowTextFactor(Rect rect, string text, Color color) {

        GUI.color = Color.black * color.a;
        // Rect fields are screen fractions, so x 0.5 on a 1920-wide screen becomes 960 px. The
        // shadow offset stays a fixed 3 px.
        GUI.Label(new Rect(rect.x * Screen.width + 3, rect.y * Screen.height + 3, rect.width * Screen.width, rect.height * Screen.height), text);
        GUI.color = color;
        GUI.Label(new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height), text);

        GUI.color = Color.white;
    }

    public static void DrawShadowTextFactor(Vector2 pos,Vector2 size, string text, Color color) {

        GUI.color = Color.black * color.a;
        GUI.Label(new Rect(pos.x * Screen.width + 3, pos.y * Screen.height + 3, size.x * Screen.width, size.y * Screen.height), text);
        GUI.color = color;
        GUI.Label(new Rect(pos.x*Screen.width, pos.y*Screen.height, size.x * Screen.width, size.y * Screen.height), text);

        GUI.color = Color.white;
    }

    public static void DrawCenterTexture(Vector2 pos, Vector2 size, Texture t) {
        // pos is in pixels but size is a screen fraction. Half the pixel size is subtracted to
        // center the texture on pos: size.x 0.06 on a 1000 px screen is 60 px wide and starts 30
        // px left of pos.x.
        GUI.DrawTexture(new Rect(pos.x - 0.5f * size.x * Screen.width,
         pos.y - 0.5f * size.y * Screen.height, size.x * Screen.width, size.y * Screen.height), t);
    }

    public static void DrawCenterTextureFactor(Vector2 posFactor, Vector2 size, Texture t) {
        // Both center and size are fractions, and the half-size offset is subtracted before
        // scaling. Center 0.5 with width 0.2 gives a left edge at 0.4 of the screen.
        GUI.DrawTexture(new Rect((posFactor.x - 0.5f * size.x) * Screen.width, (posFactor.y - 0.5f * size.y) * Screen.height, size.x * Screen.width, size.y * Screen.height), t);
    }

    public static void DropItems() {
    
    }

    public static float HDistance(Vector3 v1,Vector3 v2) {
        // Vector3 is a struct, so zeroing y changes only these copies. For example, (0,5,0) and
        // (3,0,4) are 5 apart.
        v1.y = 0;
        v2.y = 0;
        return Vector3.Distance(v1, v2);
    }
}
