/*
 * Opens and closes the daily reward and spinner panels with DOTween transitions. Each public
 * button method smoothly rewinds all tweens. After 0.5 seconds, a private method called by name
 * through Invoke toggles the panel and restarts every tween. Opening a panel also logs an
 * analytics event, may show an interstitial depending on an AdsManager flag, and shows or hides
 * the banner.
 */
using UnityEngine;
using DG.Tweening;

public class dailyReward : MonoBehaviour
{
    #region singelton

    public static dailyReward instance;

    #endregion

    public GameObject daily_Reward;
    public GameObject spinner_panel;

    void Start()
    {
        instance = this;
    }

    public void daily_reward_btn()
    {
        DOTween.SmoothRewindAll();
        // Invoke finds the method by its string name, so renaming the target stops it from being
        // called. The 0.5 second delay lets the rewind play first.
        Invoke("daily_reward_btn_rewind", 0.5f);
    }
    void daily_reward_btn_rewind()
    {
        daily_Reward.SetActive(true);
        DOTween.RestartAll(true);
        AdsManager.instance.LogEvent("Daily Reward Screen open");
        if (AdsManager.instance._BoleanValues[8].value)
        {
            AdsManager.instance.ShowInterstitial();
        }
        AdsManager.instance.ShowBanner();
    }
    public void Close_daily_reward_btn()
    {
        DOTween.SmoothRewindAll();
        Invoke("Close_daily_reward_btn_rewind", 0.5f);
    }
    void Close_daily_reward_btn_rewind()
    {
        daily_Reward.SetActive(false);
        DOTween.RestartAll(true);
        AdsManager.instance.HideBanner();
    }
    public void spinner_reward_btn()
    {
        DOTween.SmoothRewindAll();
        Invoke("spinner_reward_btn_rewind", 0.5f);
    }
    void spinner_reward_btn_rewind()
    {
        AdsManager.instance.LogEvent("Spinner Screen open");
        if (AdsManager.instance._BoleanValues[5].value)
        {
            AdsManager.instance.ShowInterstitial();
        }
        // Loads the saved cash into the wheel before the panel is shown.
        FortuneWheelManager.instance.CurrentCoinsAmount = PlayerPrefs.GetInt("cash");
        spinner_panel.SetActive(true);
        profile_report.instance.profile_report_panel.SetActive(false);
        settings.instance.settingPanel.SetActive(false);
        DOTween.RestartAll(true);
    }
    public void Close_spinner_reward_btn()
    {
        DOTween.SmoothRewindAll();
        Invoke("Close_spinner_reward_btn_rewind", 0.5f);
    }
    void Close_spinner_reward_btn_rewind()
    {
        spinner_panel.SetActive(false);
        DOTween.RestartAll(true);
    }
}
