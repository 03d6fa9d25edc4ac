// Stand-in for the ad service (AdsManager): records the banner and interstitials that would show, shows no ad.
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    public int interstitialsShown;

    public bool IsBannerVisible { get; private set; }

    public void ShowBottomBanner()
    {
        IsBannerVisible = true;
        Debug.Log("Ads: bottom banner shown");
    }

    public void HideBottomBanner()
    {
        IsBannerVisible = false;
        Debug.Log("Ads: bottom banner hidden");
    }

    public void ShowInterstitial(float delay)
    {
        interstitialsShown++;
        Debug.Log(string.Format("Ads: interstitial in {0}s", delay));
    }
}
