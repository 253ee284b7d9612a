// Stand-in for the ad and analytics service, which can't be had here: each call writes one line
// saying what the service would show or record, and does nothing else.
using UnityEngine;

public class RioAdsManager
{
    public static RioAdsManager Instance = new RioAdsManager();

    public void ShowBanner()
    {
        Debug.Log("ads: banner shown");
    }

    public void ShowInsert()
    {
        Debug.Log("ads: interstitial shown");
    }

    public void ActiveHuTui()
    {
        Debug.Log("ads: cross-promotion shown");
    }

    public void CloseHuTui()
    {
        Debug.Log("ads: cross-promotion closed");
    }

    public void EnableCommentPanel()
    {
        Debug.Log("ads: rating prompt shown");
    }

    public static void Event(string name, string key, string value)
    {
        Debug.Log(("analytics: event " + name + " " + key + " " + value).Trim());
    }
}
