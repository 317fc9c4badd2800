/*
 * Draws the in-game HUD with OnGUI: a life bar, a power bar, a full-screen overlay for death, low
 * life or recent damage, and a pulsing reticle on the hero's aim target. Each frame, Update
 * samples the hero's Damage/MaxDamage ratio, eases a display value toward it and advances the
 * pulse phases. OnGUI then draws from those fields. Nothing is drawn while the game is paused or
 * when DebugOptions.ShowHud is off.
 */
using UnityEngine;

public class HUDControl:MonoBehaviour {
    public Texture Square;
    public Texture LifeBarBack1;
    public Texture LifeBar1;
    public Texture LifeIcon1;
    public Texture PowerIcon1;
    /// <summary>
    /// Displayed life ratio. It lags behind lifeFactor so that drops animate.
    /// </summary>
    float TempLifeFactor;
    public Texture DeathEff1;
    public Texture Reticle1;

    float lifeFactor;

    public Color LifeStartColor = Color.white;
    public Color LifeEndColor = Color.white;
    float reticleSizeArc = 0;
    float damageEffArc=0;

    float DeathEffAlpha=0;

    // Use this for initialization
    void Start()
    {
        // Seeding the displayed value here keeps the bar from animating in from zero.
        lifeFactor = Hero.MainHero.damage.Damage / Hero.MainHero.damage.MaxDamage;
        TempLifeFactor = lifeFactor;
    }

    // Update is called once per frame
    void Update()
    {
        lifeFactor = Hero.MainHero.damage.Damage/Hero.MainHero.damage.MaxDamage;
        // Closes 4*deltaTime of the gap each frame. Going from 1.0 toward 0.5 with deltaTime 0.02,
        // the step is -0.04, giving 0.96.
        TempLifeFactor += 4 * Time.deltaTime * (lifeFactor - TempLifeFactor);

        reticleSizeArc+= 10*Time.deltaTime;

        if (GameControl.MainGameControl.gameState == GameStates.GameOver)
        {
            // Rises by 1 per second while GameOver lasts and resets otherwise, which fades the
            // death overlay in.
            DeathEffAlpha += Time.deltaTime;
        }
        else
        {
            DeathEffAlpha = 0;
        }

        // The overlay pulse phase advances only while an overlay is shown.
        if (lifeFactor <= 0.3f || lifeFactor<TempLifeFactor-0.01f)
        {
            damageEffArc += 10 * Time.deltaTime;
        }
    }


    void OnGUI()
    {
        // A higher depth draws beneath GUI that has a lower depth.
        GUI.depth = 10;
        if (GameControl.MainGameControl.Paused == false && GlobalContent.MainGlobalContent.DebugOptions.ShowHud)
        {
            if (GameControl.MainGameControl.gameState == GameStates.GameOver)
            {
                GUI.color = DeathEffAlpha * Color.white;
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), DeathEff1);
                GUI.color = Color.white;
            }
            else
            {
                // At low life the overlay alpha pulses between 0.4 and 0.8. While the lagging bar
                // catches up after a hit, it pulses between 0.2 and 0.6.
                if (lifeFactor <= 0.3f)
                {
                    GUI.color = (0.6f + 0.2f * Mathf.Sin(damageEffArc)) * Color.white;
                    GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), DeathEff1);
                    GUI.color = Color.white;
                }
                else
                {
                    if (lifeFactor < TempLifeFactor - 0.01f)
                    {
                        GUI.color = (0.4f + 0.2f * Mathf.Sin(damageEffArc)) * Color.white;
                        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), DeathEff1);
                        GUI.color = Color.white;
                    }
                }
            }

            Vector2 pos;
            // Each upgrade level widens the life bar by 3% of the screen and the power bar by 2%.
            // At power upgrade level 2 the power bar is 0.14 of the screen width.
            float healthUpgrade = 0.03f * Inventory.PlayerInventory.Upgrades[(int)UpgradeType.LifeUpgrade];
            pos = new Vector2(0.09f * Screen.width, 0.046f * Screen.height);
            float powerFactor = Hero.MainHero.PowerAmount / Hero.MainHero.MaxPowerAmount;
            float powerUpgrade = 0.02f * Inventory.PlayerInventory.Upgrades[(int)UpgradeType.AirStompUpgrage];
            GUI.DrawTexture(new Rect(pos.x, pos.y, (0.1f + powerUpgrade) * Screen.width, 0.06f * Screen.height), LifeBarBack1);
            GUI.color = Color.blue;
            // The texture coordinates use the same fraction as the width, so the bar texture is
            // cropped rather than squeezed.
            GUI.DrawTextureWithTexCoords(new Rect(pos.x, pos.y, (0.1f + powerUpgrade) * powerFactor * Screen.width, 0.06f * Screen.height), LifeBar1,
                new Rect(0, 0, powerFactor, 1));
            GUI.color = Color.white;


            pos = new Vector2(0.04f * Screen.width, 0.02f * Screen.height);
            GUI.DrawTexture(new Rect(pos.x, pos.y, (0.2f + healthUpgrade) * Screen.width, 0.06f * Screen.height), LifeBarBack1);
            GUI.color = LifeEndColor;
            // The life bar shows the eased value, not the current one.
            GUI.DrawTextureWithTexCoords(new Rect(pos.x, pos.y, (0.2f + healthUpgrade) * TempLifeFactor * Screen.width, 0.06f * Screen.height), LifeBar1,
                new Rect(0, 0, TempLifeFactor, 1));
            GUI.color = Color.white;
            GUI.DrawTexture(new Rect(0, 0, 0.1f * Screen.width, 0.15f * Screen.height), LifeIcon1);

            if (Hero.MainHero.BestAimTarget != null)
            {
                Vector2 aimPoint=CameraControl.MainCamera.camera.WorldToScreenPoint(Hero.MainHero.BestAimTarget.collider.bounds.center);
                // WorldToScreenPoint counts y from the bottom while GUI counts from the top, so y
                // is flipped.
                aimPoint.y=Screen.height-aimPoint.y;

                // The reticle pulses between 0.8 and 1.2 times a base size of 6% by 10% of the
                // screen.
                GeneralHelper.DrawCenterTexture(aimPoint, (1 + 0.2f * Mathf.Sin (reticleSizeArc)) * new Vector2(0.06f, 0.1f),Reticle1);
            }
        }
    }
}
