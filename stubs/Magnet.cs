// Plain stand-in for the Magnet ad SDK: one plugin whose calls print what they would do. An interstitial
// must be loaded before it can be shown, and showing it uses it up.
public class Magnet
{
    static MagnetPlugin plugin = new MagnetPlugin();

    public static MagnetPlugin GetDefaultPlugin()
    {
        return plugin;
    }
}

public class MagnetPlugin
{
    string loadedInterstitial;

    public void Initialize()
    {
    }

    public void SetTestMode(bool testMode)
    {
    }

    public void SetAdListener(string objectName)
    {
    }

    public void LoadInterstitial(string adUnitId)
    {
        loadedInterstitial = adUnitId;
    }

    public void ShowInterstitial()
    {
        if (loadedInterstitial != null)
        {
            UnityEngine.Host.Print("ad asked for: magnet interstitial " + loadedInterstitial);
            loadedInterstitial = null;
        }
    }
}
