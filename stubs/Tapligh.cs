// Plain stand-in for the Tapligh ad SDK. ShowAd stands for showing an ad: it reports one outcome, the ShowAdResult
// named by the TAPLIGH_RESULT environment variable, or a video closed after a full view when it is unset.
using System;
using Tapligh.Unity;

public enum ShowAdResult
{
    BAD_TOKEN_USED, INTERNAL_ERROR, NO_AD_READY, NO_INTERNET_ACSSES, AD_VIEWED_COMPLETELY, AD_CLICKED,
    AD_IMAGE_CLOSED, AD_VIDEO_CLOSED_AFTER_FULL_VIEW, AD_VIDEO_CLOSED_ON_VIEW
}

public class TaplighInterface
{
    static TaplighInterface instance;

    public static TaplighInterface Instance
    {
        get
        {
            if (instance == null)
                instance = new TaplighInterface();
            return instance;
        }
    }

    public ShowAdListener OnShowAdListener;
    public RewardListener OnGetRewardFinishedListener;

    public void InitializeTapligh(string appToken)
    {
    }

    public void ShowAd(string token)
    {
        UnityEngine.Host.Print("ad asked for: tapligh " + token);
        ShowAdResult result = ShowAdResult.AD_VIDEO_CLOSED_AFTER_FULL_VIEW;
        string name = Environment.GetEnvironmentVariable("TAPLIGH_RESULT");
        if (!string.IsNullOrEmpty(name))
            result = (ShowAdResult)Enum.Parse(typeof(ShowAdResult), name);

        if (OnShowAdListener != null)
            OnShowAdListener(result, token);
        if (result == ShowAdResult.AD_VIDEO_CLOSED_AFTER_FULL_VIEW && OnGetRewardFinishedListener != null)
            OnGetRewardFinishedListener(token);
    }
}

namespace Tapligh.Unity
{
    public delegate void ShowAdListener(ShowAdResult result, string token);
    public delegate void RewardListener(string reward);
}
