// Stand-in for the ad services: the AdMob banner and interstitial, the Chartboost interstitial and
// the Unity Ads video. No ad is real: the banner shows nothing, each other ad only logs what would
// show, and a closed ad calls back at once.
using UnityEngine;

public class AdsService : Singleton<AdsService>
{
    public static AdsBanner banner;

    protected override void Awake()
    {
        base.Awake();
        banner = new AdsBanner();
    }

    public void ShowCBInterstial(System.Action onClosed)
    {
        Debug.Log("Ad: Chartboost interstitial");
        onClosed?.Invoke();
    }

    public void ShowUnityVideoAd() => Debug.Log("Ad: Unity Ads video");

    public void ShowAdmobInterstial() => Debug.Log("Ad: AdMob interstitial");
}

public class AdsBanner
{
    public void Show()
    {
    }

    public void Hide()
    {
    }
}
