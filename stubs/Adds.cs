// Stand-in for the ad manager over the ad services: it shows no ad and logs each request.
using UnityEngine;

public class Adds
{
    public static readonly Adds instance = new Adds();
    public void HideAdmobBannerAd() => Debug.Log("Ad: HideAdmobBannerAd (no ad here)");
    public void ShowChartboost() => Debug.Log("Ad: ShowChartboost (no ad here)");
    public void ShowUnityAd() => Debug.Log("Ad: ShowUnityAd (no ad here)");
    public void ShowAdmobInterstitialAd() => Debug.Log("Ad: ShowAdmobInterstitialAd (no ad here)");
}
