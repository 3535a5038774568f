/*
 * Forwards UI button events to ManagerScript and PlayGamesScript: the point, restart and
 * achievement handlers each make one call into those classes, and UpdatePointsText copies
 * ManagerScript.Counter into the assigned Text. The single instance is published through Instance
 * in Start and kept across scene loads.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIScript : MonoBehaviour {
    // Property

    public static UIScript Instance { get; private set; }

    public Text pointsText;

    /// <summary>
    /// Instance is null until this Start runs, so other scripts must not read it earlier;
    /// DontDestroyOnLoad keeps this object alive when a new scene loads.
    /// </summary>
    private void Start()
    {
        Instance = this;
        DontDestroyOnLoad(this);
    }

    // Method called by the UI element
    [SerializeField]
    public void GetPoint()
    {
        ManagerScript.Instance.IncrementCounter();
    }

    public void Restart()
    {
        ManagerScript.Instance.RestartGame();
    }

    public void Increment()
    {
    }

    public void achievement_cosmos_car() {
        // Each achievement handler passes one fixed achievement key to
        // PlayGamesScript.UnlockAchievement, and the stage handlers below follow the same pattern.
        PlayGamesScript.UnlockAchievement("ACHIEVEMENT_ID_COSMOS_CAR");
    }
    public void achievement_expendition_car()
    {
        PlayGamesScript.UnlockAchievement("ACHIEVEMENT_ID_EXPEDITION_CAR");
    }
    public void achievement_mad_truck()
    {
        PlayGamesScript.UnlockAchievement("ACHIEVEMENT_ID_MAD_TRUCK");
    }
    public void achievement_majestry_car()
    {
        PlayGamesScript.UnlockAchievement("ACHIEVEMENT_ID_MAJESTY_CAR");
    }
    public void achievement_mellenium_car()
    {
        PlayGamesScript.UnlockAchievement("ACHIEVEMENT_ID_MILLENNIUM_CAR");
    }
    public void achievement_temper_car()
    {
        PlayGamesScript.UnlockAchievement("ACHIEVEMENT_ID_TEMPER_CAR");
    }

    ///////////////stages
    public void achievement_stage_2()
    {
        print("unlock stage 2");
        PlayGamesScript.UnlockAchievement("ACHIEVEMENT_ID_STAGE_2");
    }
    public void achievement_stage_3()
    {
        PlayGamesScript.UnlockAchievement("ACHIEVEMENT_ID_STAGE_3");
    }
    public void achievement_stage_4()
    {
        PlayGamesScript.UnlockAchievement("ACHIEVEMENT_ID_STAGE_4");
    }
    public void ShowAchievements()
    {
        PlayGamesScript.ShowAchievementsUI();
    }
    public void ShowLeaderboards()
    {
        print("check 3");
        PlayGamesScript.instance.ShowLeaderboardsUI();
    }
    public void UpdatePointsText()
    {
        // pointsText must be assigned in the Inspector; the counter is shown in its default
        // ToString form, so a counter of 42 displays as 42.
        pointsText.text = ManagerScript.Counter.ToString();
    }

}
