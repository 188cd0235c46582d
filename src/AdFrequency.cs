using UnityEngine;
using ChartboostSDK;

/// <summary>
/// Asks the ad service for rewarded videos.
/// </summary>
public class AdFrequency : MonoBehaviour
{
    public static AdFrequency pInstance;

    void Awake()
    {

        if (pInstance == null)
        {
            pInstance = this;
        }
    }

    public void ShowRewardedAds()
    {
        Chartboost.ShowRewardedVideo();
    }
}
