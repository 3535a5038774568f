// Stand-in for the ad network and the analytics service. No such service runs here: every place
// where an ad would show or an event would be sent writes a log line instead, and a rewarded
// video counts as watched at once.
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    public static AdsManager instance;

    /// <summary>
    /// Remote flags choosing where interstitials show. AA sets every one of them to true.
    /// </summary>
    public BooleanValue[] _BoleanValues = new BooleanValue[16];

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
        for (int i = 0; i < _BoleanValues.Length; i++)
        {
            if (_BoleanValues[i] == null)
            {
                _BoleanValues[i] = new BooleanValue();
            }
        }
    }

    // Interstitials and banners are skipped once the remove-ads purchase has set Removeads.
    void showAd(string ad)
    {
        if (PlayerPrefs.GetInt("Removeads") == 1)
        {
            return;
        }
        Debug.Log("Ad: " + ad + " shown");
    }

    public void LogEvent(string eventName)
    {
        Debug.Log("Analytics event: " + eventName);
    }

    public void ShowInterstitial()
    {
        showAd("interstitial");
    }

    public void ShowBanner()
    {
        showAd("banner");
    }

    public void HideBanner()
    {
        Debug.Log("Ad: banner hidden");
    }

    public void ShowRectBanner()
    {
        showAd("rect banner");
    }

    public void HideRectBanner()
    {
        Debug.Log("Ad: rect banner hidden");
    }

    public bool isRewardedVideoAvailable()
    {
        return true;
    }

    /// <summary>
    /// The callers set MenuManager.instance.rewadedint before calling this; the video counts as
    /// watched at once and the reward goes by that code.
    /// </summary>
    public void ShowRewardedVideoAd()
    {
        Debug.Log("Ad: rewarded video watched");
        switch (MenuManager.instance.rewadedint)
        {
            case 1:
                MenuManager.instance.rewarded_video_callback_buySteering();
                break;
            case 2:
                FortuneWheelManager.instance.spinnerRewaredVideoCallback();
                PlayerPrefs.SetInt("spinnerRewaredVideoCounter", PlayerPrefs.GetInt("spinnerRewaredVideoCounter") + 1);
                break;
            case 3:
                PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") + 2);
                break;
            case 4:
                PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") + 250);
                break;
        }
        MenuManager.instance.rewadedint = 0;
    }
}

[System.Serializable]
public class BooleanValue
{
    public bool value;
}
