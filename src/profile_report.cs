/*
 * Shows or hides the profile report panel. Each button rewinds every DOTween tween, waits half a
 * second, then toggles the panel and restarts all tweens from the start.
 */
using UnityEngine;
using DG.Tweening;

public class profile_report : MonoBehaviour
{
    public static profile_report instance;

    public GameObject profile_report_panel;

    void Awake()
    {
        instance = this;
    }

    public void profile_report_btn()
    {
        DOTween.SmoothRewindAll();
        // Invoke finds the method by its name string, so renaming the rewind method breaks this
        // call.
        Invoke("profile_report_btn_rewind", 0.5f);
    }
    void profile_report_btn_rewind()
    {
        profile_report_panel.SetActive(true);
        DOTween.RestartAll(true);
    }
    public void Close_profile_report_btn()
    {
        DOTween.SmoothRewindAll();
        Invoke("Close_profile_report_btn_rewind", 0.5f);
    }
    void Close_profile_report_btn_rewind()
    {
        profile_report_panel.SetActive(false);
        DOTween.RestartAll(true);
    }
}
