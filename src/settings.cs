/*
 * Runs the settings panel and keeps two volume levels, menuMusic and menuAudio, in PlayerPrefs.
 * Opening and closing use a half-second wait: all DOTween tweens rewind, the panel toggles, then
 * every tween restarts. The sliders write each change straight back.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class settings : MonoBehaviour
{
    public static settings instance;

    public GameObject settingPanel;
    public Slider musicSlider;
    public Slider audioSlider;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// A new player hears the race at full volume: the race reads menuMusic and menuAudio.
    /// </summary>
    void Start()
    {
        if (!PlayerPrefs.HasKey("menuMusic"))
        {
            PlayerPrefs.SetFloat("menuMusic", 1);
        }
        if (!PlayerPrefs.HasKey("menuAudio"))
        {
            PlayerPrefs.SetFloat("menuAudio", 1);
        }
    }

    public void setting_btn()
    {
        DOTween.SmoothRewindAll();
        Invoke("setting_btn_rewind", 0.5f);
    }
    void setting_btn_rewind()
    {
        // The sliders take the saved levels before the panel appears, so they open where the
        // player left them. Start has already created both keys.
        musicSlider.value = PlayerPrefs.GetFloat("menuMusic");
        audioSlider.value = PlayerPrefs.GetFloat("menuAudio");
        settingPanel.SetActive(true);
        DOTween.RestartAll(true);
    }
    public void Close_setting_btn()
    {
        DOTween.SmoothRewindAll();
        Invoke("Close_setting_btn_rewind", 0.5f);
    }
    void Close_setting_btn_rewind()
    {
        settingPanel.SetActive(false);
        DOTween.RestartAll(true);
    }

    // The sliders call these with their value, 0 to 1.
    public void OnMusicChange(float value)
    {
        PlayerPrefs.SetFloat("menuMusic", value);
    }
    public void OnAudioChange(float value)
    {
        PlayerPrefs.SetFloat("menuAudio", value);
    }
}
