// Stand-in for the ad service (AdsController): banners are a flag, a rewarded video is watched at once.
using UnityEngine;
using UnityEngine.Events;

public class AdsController : MonoBehaviour
{
    public bool banner;

    public void ShowBanner()
    {
        if (!banner) Debug.Log("Ads: banner shown");
        banner = true;
    }
    public void HideBanner()
    {
        if (banner) Debug.Log("Ads: banner hidden");
        banner = false;
    }
    public void ShowRewardedVideo(UnityAction _onReward)
    {
        Debug.Log("Ads: rewarded video watched");
        _onReward();
    }
}
