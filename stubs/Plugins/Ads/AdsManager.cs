// Stand-in for the ad SDK wrapper (AdsManager) the car game calls. A plain stand-in, not an ad
// network: no rewarded video is ever loaded, so a show request ends at once without a reward;
// interstitials and the banner only log.
using UnityEngine;

/// <summary>
/// Rewarded video, interstitial and banner. The reward result is what a rewarded video ended with:
/// 0 nothing shown yet, 1 watched to the end (rewarded), 2 ended without a reward. Here no video is
/// loaded, so every ShowRewardVideo ends with 2.
/// </summary>
public class AdsManager
{
    private static AdsManager instance;

    /// <summary>
    /// Made on first use; needs no object in the scene.
    /// </summary>
    public static AdsManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new AdsManager();
            }
            return instance;
        }
    }

    private int rewardResult = 0;

    /// <summary>
    /// Whether the banner is up. It starts shown and only SwitchBanner changes it.
    /// </summary>
    public bool BannerShown { get; private set; } = true;

    /// <summary>
    /// Never true: no video is loaded.
    /// </summary>
    public bool IsRewardVideoLoaded()
    {
        return false;
    }

    /// <summary>
    /// With no video loaded the show fails at once: the result becomes 2 (no reward).
    /// </summary>
    public void ShowRewardVideo()
    {
        Debug.Log("AdsManager: no reward video loaded, nothing shown");
        rewardResult = 2;
    }

    /// <summary>
    /// The result of the last rewarded video: 0 none yet, 1 rewarded, 2 ended without a reward.
    /// </summary>
    public int GetRewardResult()
    {
        return rewardResult;
    }

    /// <summary>
    /// Only logs; there is no interstitial to load.
    /// </summary>
    public void LoadInterstitialAd(bool show)
    {
        Debug.Log("AdsManager: load interstitial (show " + show + ")");
    }

    /// <summary>
    /// Only logs; nothing is displayed.
    /// </summary>
    public void ShowInterstitialAd()
    {
        Debug.Log("AdsManager: show interstitial");
    }

    /// <summary>
    /// Shows or hides the banner; only remembered and logged.
    /// </summary>
    public void SwitchBanner(bool show)
    {
        BannerShown = show;
        Debug.Log("AdsManager: banner " + (show ? "shown" : "hidden"));
    }
}
