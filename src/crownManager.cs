/*
 * Grades a finished level by its drift points, pays cash, animates the crown icons and stores the
 * best crown count for each level. Update waits for gameplayManager's completePanel1 to become
 * active and then calls cowns_system once. That method shows the drift score and adds it once to
 * the saved drifting_experience total. It then finds the first active level group among Levels
 * 1-20, picks 0-3 crowns from that group's thresholds, adds the matching cash to PlayerPrefs and
 * starts a coroutine that lights the filled crowns. Last, it calls crowns_pref_save, which writes
 * the count for the active level only when it is not below the stored value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.HighroadEngine;

public class crownManager : MonoBehaviour
{
    #region singelton

    /// <summary>
    /// Assigned in Start, so it is null until this component's Start has run.
    /// </summary>
    public static crownManager instance;

    #endregion

    [Header("crownImages")]
    [Space(7)]
    public GameObject[] c_empty;
    /// <summary>
    /// The crown coroutines activate c_filled[0], [1] and [2] in that order, so ThreeCrowns needs
    /// at least three elements.
    /// </summary>
    public GameObject[] c_filled;

    /// <summary>
    /// crownCount is the crown count (1-3) picked by the last evaluation. experienceSaved and
    /// rewardGiven are one-shot guards that are reset only in Start, so each fires at most once per
    /// scene load.
    /// </summary>
    int crownCount, experienceSaved = 0, rewardGiven = 0;

    /// <summary>
    /// Set to true by crowns_pref_save when an active level is found. This class only ever sets it
    /// to true.
    /// </summary>
    public bool crown_Anim;

    void Start()
    {
        instance = this;
        rewardGiven = 0;
        experienceSaved = 0;
        drift_counter = 0;
    }


    void Update()
    {
        // Update polls every frame, so rewardGiven stops the reward from being granted again on every
        // frame the panel stays visible.
        if (gameplayManager.instance.completePanel1.activeSelf && rewardGiven == 0)
        {
            cowns_system();
            rewardGiven = 1;
        }
    }

    private int drift_counter, CurrentDrifPoints, PreviousDriftPoints;
    /// <summary>
    /// Does nothing unless completePanel1 is active. The groups are tested in order, and only the
    /// first group with an active level is graded. If no group has an active level, no cash is
    /// paid, crownCount keeps its earlier value (0 on the first call), and crowns_pref_save still
    /// runs.
    /// </summary>
    public void cowns_system()
    {
        if (gameplayManager.instance.completePanel1.activeSelf)
        {
            gameplayManager.instance.show_driftPoints.text = CarBehaviour.instance.drift_points.ToString();
            // experienceSaved keeps drifting_experience from growing again if cowns_system is called a
            // second time.
            if (experienceSaved == 0)
            {
                // PlayerPrefs.GetInt returns 0 for a missing key, so the first completion starts
                // the total from zero.
                PlayerPrefs.SetInt("drifting_experience", PlayerPrefs.GetInt("drifting_experience") + CarBehaviour.instance.drift_points);
                experienceSaved = 1;
            }

            // Levels 1-3 use thresholds of 1300, 1400 and 1600 for 1, 2 and 3 crowns, paying 200,
            // 300 or 400 cash. Anything lower pays 100. Each group tests its highest threshold
            // first, so the first match is the best tier. For example, 1450 points fails 1600 and
            // passes 1400, giving 2 crowns and 300 cash.
            if (gameplayManager.instance.Levels[1].activeSelf || gameplayManager.instance.Levels[2].activeSelf || gameplayManager.instance.Levels[3].activeSelf)
            {
                if (CarBehaviour.instance.drift_points >= 1600)
                {
                    crownCount = 3;
                    // Cash is added each time cowns_system runs this branch. Only Update's
                    // rewardGiven check limits this to once per load.
                    PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") + 400);
                    gameplayManager.instance.cashOnComplete.text = "400";
                    // The coroutine runs on its own, so crowns_pref_save below runs straight away,
                    // before any crown icon appears.
                    StartCoroutine(ThreeCrowns());
                }
                else if (CarBehaviour.instance.drift_points >= 1400)
                {
                    crownCount = 2;
                    PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") + 300);
                    gameplayManager.instance.cashOnComplete.text = "300";
                    StartCoroutine(TwoCrowns());
                }
                else if (CarBehaviour.instance.drift_points >= 1300)
                {
                    crownCount = 1;
                    PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") + 200);
                    gameplayManager.instance.cashOnComplete.text = "200";
                    StartCoroutine(OneCrown());
                }
                else
                {
                    // crownCount is not assigned on this path, so it keeps its prior value, which
                    // is 0 on the first grading since load.
                    PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") + 100);
                    gameplayManager.instance.cashOnComplete.text = "100";
                    StartCoroutine(ZeroCrown());
                }
            }
            else if (gameplayManager.instance.Levels[4].activeSelf || gameplayManager.instance.Levels[5].activeSelf ||
                     gameplayManager.instance.Levels[6].activeSelf || gameplayManager.instance.Levels[7].activeSelf ||
                     gameplayManager.instance.Levels[8].activeSelf)
            {
                // Levels 4-8 use thresholds of 1400, 1600 and 1800, paying 400, 600 or 700 cash,
                // or 100 below them.
                if (CarBehaviour.instance.drift_points >= 1800)
                {
                    crownCount = 3;
                    PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") + 700);
                    gameplayManager.instance.cashOnComplete.text = "700";
                    StartCoroutine(ThreeCrowns());
                }
                else if (CarBehaviour.instance.drift_points >= 1600)
                {
                    crownCount = 2;
                    PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") + 600);
                    gameplayManager.instance.cashOnComplete.text = "600";
                    StartCoroutine(TwoCrowns());
                }
                else if (CarBehaviour.instance.drift_points >= 1400)
                {
                    crownCount = 1;
                    PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") + 400);
                    gameplayManager.instance.cashOnComplete.text = "400";
                    StartCoroutine(OneCrown());
                }
                else
                {
                    PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") + 100);
                    gameplayManager.instance.cashOnComplete.text = "100";
                    StartCoroutine(ZeroCrown());
                }
            }
            else if (gameplayManager.instance.Levels[9].activeSelf || gameplayManager.instance.Levels[10].activeSelf || gameplayManager.instance.Levels[11].activeSelf ||
                     gameplayManager.instance.Levels[12].activeSelf)
            {
                // Levels 9-12 use thresholds of 1600, 1700 and 1900, paying 500, 700 or 900 cash,
                // or 100 below them.
                if (CarBehaviour.instance.drift_points >= 1900)
                {
                    crownCount = 3;
                    PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") + 900);
                    gameplayManager.instance.cashOnComplete.text = "900";
                    StartCoroutine(ThreeCrowns());
                }
                else if (CarBehaviour.instance.drift_points >= 1700)
                {
                    crownCount = 2;
                    PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") + 700);
                    gameplayManager.instance.cashOnComplete.text = "700";
                    StartCoroutine(TwoCrowns());
                }
                else if (CarBehaviour.instance.drift_points >= 1600)
                {
                    crownCount = 1;
                    PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") + 500);
                    gameplayManager.instance.cashOnComplete.text = "500";
                    StartCoroutine(OneCrown());
                }
                else
                {
                    PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") + 100);
                    gameplayManager.instance.cashOnComplete.text = "100";
                    StartCoroutine(ZeroCrown());
                }
            }
            else if (gameplayManager.instance.Levels[13].activeSelf || gameplayManager.instance.Levels[14].activeSelf || gameplayManager.instance.Levels[15].activeSelf ||
                     gameplayManager.instance.Levels[16].activeSelf)
            {
                // Levels 13-16 use lower thresholds of 1200, 1400 and 1600 than the group before
                // them, but pay more: 600, 900 or 1200 cash, or 100 below them.
                if (CarBehaviour.instance.drift_points >= 1600)
                {
                    crownCount = 3;
                    PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") + 1200);
                    gameplayManager.instance.cashOnComplete.text = "1200";
                    StartCoroutine(ThreeCrowns());
                }
                else if (CarBehaviour.instance.drift_points >= 1400)
                {
                    crownCount = 2;
                    PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") + 900);
                    gameplayManager.instance.cashOnComplete.text = "900";
                    StartCoroutine(TwoCrowns());
                }
                else if (CarBehaviour.instance.drift_points >= 1200)
                {
                    crownCount = 1;
                    PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") + 600);
                    gameplayManager.instance.cashOnComplete.text = "600";
                    StartCoroutine(OneCrown());
                }
                else
                {
                    PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") + 100);
                    gameplayManager.instance.cashOnComplete.text = "100";
                    StartCoroutine(ZeroCrown());
                }
            }
            else if (gameplayManager.instance.Levels[17].activeSelf || gameplayManager.instance.Levels[18].activeSelf || gameplayManager.instance.Levels[19].activeSelf ||
                     gameplayManager.instance.Levels[20].activeSelf)
            {

                // Levels 17-20 use thresholds of 1800, 1900 and 2400, paying 1000, 1500 or 1800
                // cash. For example, 2000 points passes only 1900, giving 2 crowns and 1500 cash.
                if (CarBehaviour.instance.drift_points >= 2400)
                {
                    crownCount = 3;
                    PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") + 1800);
                    gameplayManager.instance.cashOnComplete.text = "1800";
                    StartCoroutine(ThreeCrowns());
                }
                else if (CarBehaviour.instance.drift_points >= 1900)
                {
                    crownCount = 2;
                    PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") + 1500);
                    gameplayManager.instance.cashOnComplete.text = "1500";
                    StartCoroutine(TwoCrowns());
                }
                else if (CarBehaviour.instance.drift_points >= 1800)
                {
                    crownCount = 1;
                    PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") + 1000);
                    gameplayManager.instance.cashOnComplete.text = "1000";
                    StartCoroutine(OneCrown());
                }
                else
                {
                    PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") + 100);
                    gameplayManager.instance.cashOnComplete.text = "100";
                    StartCoroutine(ZeroCrown());
                }
            }
            // This must run after the branches above, because it reads the crownCount they set.
            instance.crowns_pref_save();
        }
    }

    /// <summary>
    /// Levels[level-1] is stored under key "C_level"+level. For example, Levels[1] saves to C_level2
    /// and Levels[20] saves to C_level21.
    /// </summary>
    public void crowns_pref_save()
    {
        // Checks keys 2 to 21. If several levels are active, each one is compared and saved with
        // the same crownCount.
        for (int level = 2; level <= 21; level++)
        {
            if (gameplayManager.instance.Levels[level - 1].activeSelf)
            {
                // Logs the stored value and the new crownCount before they are compared.
                print("crownssss out the pref save: " + PlayerPrefs.GetInt("C_level" + level) + "  i's value is: " + crownCount);
                crown_Anim = true;
                // Any crownCount outside 1-3 is saved as 0 crowns.
                int crownsToSave;
                if (crownCount == 1)
                {
                    crownsToSave = 1;
                }
                else if (crownCount == 2)
                {
                    crownsToSave = 2;
                }
                else if (crownCount == 3)
                {
                    crownsToSave = 3;
                }
                else
                {
                    crownsToSave = 0;
                }
                // The comparison is >=, so an equal count is written again and a lower count never
                // replaces a better one. For example, with 2 stored and a crownCount of 1, the 2
                // stays. With a missing key (read as 0) and 0 crowns, 0 is written.
                if (crownsToSave >= PlayerPrefs.GetInt("C_level" + level))
                {
                    print("crownssss in the pref save: " + PlayerPrefs.GetInt("C_level" + level) + "  i's value is: " + crownCount);
                    PlayerPrefs.SetInt("C_level" + level, crownsToSave);
                }
            }
        }
    }

    /// <summary>
    /// Lights the three filled crowns one after another, 0.1 seconds apart, starting 0.1 seconds
    /// after grading. WaitForSeconds uses scaled time, so the reveal pauses while Time.timeScale is
    /// 0.
    /// </summary>
    IEnumerator ThreeCrowns()
    {
        yield return new WaitForSeconds(0.1f);
        c_filled[0].SetActive(true);
        yield return new WaitForSeconds(0.1f);
        c_filled[1].SetActive(true);
        yield return new WaitForSeconds(0.1f);
        c_filled[2].SetActive(true);
    }

    /// <summary>
    /// Same timing as ThreeCrowns, but lights only the first two crowns.
    /// </summary>
    IEnumerator TwoCrowns()
    {
        yield return new WaitForSeconds(0.1f);
        c_filled[0].SetActive(true);
        yield return new WaitForSeconds(0.1f);
        c_filled[1].SetActive(true);
    }

    IEnumerator OneCrown()
    {
        yield return new WaitForSeconds(0.1f);
        c_filled[0].SetActive(true);
    }

    /// <summary>
    /// Waits once and activates nothing, so a zero-crown result shows only the empty icons.
    /// </summary>
    IEnumerator ZeroCrown()
    {
        yield return new WaitForSeconds(0.1f);
    }
}
