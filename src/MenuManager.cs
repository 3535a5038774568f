/*
 * Runs the main menu scene. It seeds and reads PlayerPrefs for each car's lock, parts, colour and
 * stat upgrades, shows earned stars and crowns on the level buttons, and lets the player pick,
 * paint and upgrade cars with gems. Update does most of the work every frame: it shows the car at
 * car_counter, syncs that car's CarController stats and sliders with saved upgrades, and sets the
 * buy, lock and upgrade buttons from PlayerPrefs. Panel changes share one pattern: a public method
 * calls DOTween.SmoothRewindAll and Invokes a private _rewind method after a short delay, which
 * swaps the active panels and calls DOTween.RestartAll. PlayerPrefs and car_counter carry the
 * state between these steps.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using MoreMountains.HighroadEngine;
using UnityEngine.SceneManagement;
using Firebase;
using Firebase.Analytics;
using Firebase.RemoteConfig;
public class MenuManager : MonoBehaviour

{
 

    /// <summary>
    /// Set in Start rather than Awake, so it stays null until this component's Start has run;
    /// buy_steering reads videoNotAvail and rewadedint through it.
    /// </summary>
    public static MenuManager instance;


    [Space(5)]
    [Header("Daily Reward Related")]
    [Space(5)]
    public GameObject goDailyRewadPanel;
    /// <summary>
    /// Update overwrites this every frame with the daily rewards interface's textTimeDue text, and
    /// showRewardAvailable compares it word for word with the ready message.
    /// </summary>
    public Text Reward_time;
    /// <summary>
    /// Interactable only while the selected car is unlocked; Update sets it every frame from that
    /// car's LockCar key.
    /// </summary>
    public GameObject GoButton;

    /// <summary>
    /// Update sets this every frame to the name of the GameObject tagged Player, so an object with
    /// that tag has to exist in the scene for FindWithTag to return it.
    /// </summary>
    public Text carNames;
 

    [Space(10)]
    [Header("Store")]
    public GameObject speed_up_slider;
    public GameObject mass_up_slider;
    public GameObject engin_up_slider;

    /// <summary>
    /// Update shows this only when all four parts of the current car are bought and the car is
    /// still locked, and only while store and store_out are both active.
    /// </summary>
    public GameObject openit;
    public GameObject next;
    public GameObject previous;
    public GameObject back;
    /// <summary>
    /// Animators of the colour picker (anim) and the upgrade panel (anim1). The open_close methods
    /// enable them and play their open or close clips, and store_panel_rewind disables anim1's
    /// Animator.
    /// </summary>
    public GameObject anim;
    public GameObject anim1;
    int color_btn;

    public GameObject paintButton;
    public int speedUpgrade_counter; // counter is created to track the quantity of upgradation is done by the player
    public int brakeUpgrade_counter;
    public int angleUpgrade_counter;
    public int enginUpgrade_counter;
    /// <summary>
    /// Awake reads this from the myGraphics key. GetInt gives 0 when the key is missing, so a first
    /// run starts at quality 0.
    /// </summary>
    public int graphicsQuality;
    public GameObject car_locked;
    /// <summary>
    /// Sum of the S_level1 to S_level21 values. starsonLevels adds onto whatever is already here,
    /// while totalStarOnleveComplete zeroes it first. total_crowns works the same way with the
    /// C_level keys.
    /// </summary>
    public int total_stars;
    public int total_crowns;


    /// <summary>
    /// These four sliders show the actual stat values of the current car: speed_slider shows
    /// MaximumVelocity, Mass_slider shows Acceleration and engin_slider shows SteeringSpeed, as
    /// Update and the upgrade methods set them.
    /// </summary>
    public GameObject speed_slider;
    public GameObject Mass_slider;
    public GameObject angle_slider;
    public GameObject engin_slider;
    /// <summary>
    /// The part buy methods and stat upgrade methods show not_enough_gems when the gem balance is
    /// below the price.
    /// </summary>
    public GameObject not_enough_cash;
    public GameObject not_enough_gems;


    /// <summary>
    /// Update turns these upgrade buttons off once a stat counter reaches 3, or while the car is
    /// locked.
    /// </summary>
    public GameObject speed_upgrade_btn;
    public GameObject mass_upgarde_btn;
    public GameObject engin_upgrade_btn;
    /// <summary>
    /// buy_confirm opens this panel for one part. After a successful gem purchase,
    /// finalPurchasedPanel replaces it and closes itself 3 seconds later.
    /// </summary>
    public GameObject buyConfirmPanel;
    public GameObject partImg;
    public GameObject finalPurchasedPanel;

    /// <summary>
    /// Each buyFocusN pairs with the scene button named BuyN. Update turns the marker on when that
    /// part is owned, or when car 0 is shown, and off otherwise.
    /// </summary>
    public GameObject buyFocus1;
    public GameObject buyFocus2;
    public GameObject buyFocus3;
    public GameObject buyFocus4;

    /// <summary>
    /// Update writes the current car's Steeringvideo count here every frame.
    /// </summary>
    public Text steeringVideoCounter;
    public bool watchSteering;
    /// <summary>
    /// buy_steering sets this to 1 when it asks for a rewarded video for the steering part. It
    /// drops back to 0 when no video is available, or at the end of
    /// rewarded_video_callback_buySteering.
    /// </summary>
    public int rewadedint;
    /// <summary>
    /// Colour choice from 1 to 6, in the order green, red, blue, yellow, gray, magenta.
    /// selectedColor stores it per car, and getColor maps it back to a colour and to a child of
    /// color_preset.
    /// </summary>
    public int color_code;
    public GameObject selector_color;
    public GameObject color_preset;

    [Space(10)]
    [Header("Main Screens Objects")]
    public GameObject menu;
    public GameObject levels;
    public GameObject store;
    /// <summary>
    /// In-app shop panel, opened through inAppPanelFunc and closed through inAppPanelClose or the
    /// back key.
    /// </summary>
    public GameObject inappPanel;
    public GameObject rotating_block;
    /// <summary>
    /// Parent of the car models. The child index equals car_counter, and Update keeps only that
    /// child active; the code indexes children 0 to 7.
    /// </summary>
    public GameObject cars;
    public GameObject store_out;
    public GameObject paint_shop;
    public GameObject buy_color;
    public GameObject select_color;
    /// <summary>
    /// The back key opens this on the main menu; quitNo hides it and quitYes quits the application.
    /// </summary>
    public GameObject quitPanel;
    /// <summary>
    /// buy_steering shows this when no rewarded video is available, and close_videoNotAvail hides
    /// it.
    /// </summary>
    public GameObject videoNotAvail;


    [Space(10)]
    [Header("Mad Truck Objects")]
    public GameObject base_for_truck;
    public GameObject cars_properties;
    public GameObject upgrade_btn;
    public GameObject truck_desc;

    [Space(10)]
    [Header("Car Parts Prics Texts")]
    public Text engin_price;
    public Text turbo_price;
    public Text tier_price;
    public Text steering_price;

    /// <summary>
    /// Part icons indexed 0 to 3 for partNo 1 to 4. buy_confirm and finalPurchasedPanel_open_rewind
    /// read them, so the array needs four entries.
    /// </summary>
    public Sprite[] partsImg;



    [Space(10)]
    [Header("Integers,Float and Texts")]
    public int car_counter;
    public Text fps;
    public Text gems;
    public Text cash;
    /// <summary>
    /// Click counters for the two toggle animations: a count of 1 plays the open clip, and 2 plays
    /// the close clip and resets the count to 0.
    /// </summary>
    int open_close;
    int open_close1;
    /// <summary>
    /// Part chosen in buy_confirm. buy_part_rewind sends 1 to buy_engin, 2 to buy_turbo, 3 to
    /// buy_tiers and 4 to buy_steering; 0 calls nothing.
    /// </summary>
    public int partNo;


    [Header("Loading Screen Objects")]
    [Space(10)]
    public GameObject loadingImage;
    public Sprite[] loadingSprites;
    int loadingnum;


    [Header("Objective Screen Ibjects")]
    [Space(10)]
    public GameObject totallLaps;
    public GameObject CarName;

    [Space(10)]
    [Header("Inapp Packages")]


    public GameObject[] inappPackages;

    public Text gemsinappText;
    public Text coinsinappText;
    public Text RecommendedinappText;
    /// <summary>
    /// Normalised position, 0 to 1, given to the ScrollbarVertical_inapp scrollbar when the in-app
    /// panel opens.
    /// </summary>
    public float inappScrololerValue;
    /// <summary>
    /// True when a top-menu gem or coin button opened the in-app panel, so inAppPanelFunc_rewind
    /// keeps that button's scroll position and tab colours. inAppPanelFunc_rewind clears it after
    /// use.
    /// </summary>
    public bool IsTopinappbtns;
    // Start is called before the first frame update
    private void Awake() //Use for the graphic quality
    {
        // Caps the frame rate at 70, then reapplies the saved quality. OnGraphicChange writes the
        // value back to myGraphics and tab2, and writes nothing for an unknown value.
        Application.targetFrameRate = 70;
        graphicsQuality = PlayerPrefs.GetInt("myGraphics");
        OnGraphicChange(graphicsQuality);
    }
    void Start()
    {
        System.GC.Collect();
        AdsManager.instance.LogEvent("Main Menu Scene");
        AdsManager.instance.HideBanner();
        // The scene starts with no steering video request raised.
        rewadedint = 0;
        random_loading();
        // When isSave is 1, the reward check waits 2 seconds. By then Update has copied the daily
        // reward text into Reward_time, which showRewardAvailable compares.
        if (PlayerPrefs.GetInt("isSave") == 1)
        {
            Invoke("showRewardAvailable", 2f);

        }

        // IsNext and IsUpgradePanel are one-shot flags: each opens its panel once and is cleared
        // straight away, so the next scene load shows the plain menu.
        if (PlayerPrefs.GetInt("IsNext") == 1)
        {
            levels_panel();
            PlayerPrefs.SetInt("IsNext", 0);
        }
        if (PlayerPrefs.GetInt("IsUpgradePanel") == 1)
        {
            store_panel();
            PlayerPrefs.SetInt("IsUpgradePanel", 0);
        }


        // These run before instance is assigned, so they use this object directly. They tint the
        // earned stars and crowns and add up total_stars and total_crowns.
        starsonLevels();
        crownonLevels();
        Time.timeScale = 1;
        instance = this;
        // The saved car is restored only if it is unlocked; otherwise car 0 is shown. LockCar0 is
        // never written in this file, so GetInt returns 0 and car 0 counts as unlocked. On a first
        // run savedCar is also 0.
        int savedCar = PlayerPrefs.GetInt("car_counter_is");

        if (PlayerPrefs.GetInt("LockCar" + savedCar) == 0)
        {
            car_counter = PlayerPrefs.GetInt("car_counter_is");
        }
        else
        {
            car_counter = 0;
        }


        // First-run defaults: level 1, and zero gems, cash and crowns. The HasKey checks leave
        // existing values untouched.
        if (!PlayerPrefs.HasKey("currentLevelis"))
        {
            PlayerPrefs.SetInt("currentLevelis", 1);
        }

        if (!PlayerPrefs.HasKey("gems"))
        {
            PlayerPrefs.SetInt("gems", 0);
        }
        if (!PlayerPrefs.HasKey("cash"))
        {
            PlayerPrefs.SetInt("cash", 0);
        }

        if (!PlayerPrefs.HasKey("crowns"))
        {
            PlayerPrefs.SetInt("crowns", 0);
        }
        #region speedup slider logic
        // The nine loops below seed per-car keys for cars 0 to 7, and only when a key is missing.
        // A counter of 0 tells Update to show the car's own CarController stat. A higher counter
        // makes Update load the saved SpeedUpgraded, MassUpgraded or EnginUpgraded value into the
        // car.
        for (int k = 0; k < 8; k++)
        {

            if (!PlayerPrefs.HasKey("speedupslider" + k)) // yeh speed up sldier ki value store kr rhi ha.
            {
                PlayerPrefs.SetInt("speedupslider" + k, 0);
            }
        }
        #endregion
        #region massup slider logic
        for (int k = 0; k < 8; k++)
        {

            if (!PlayerPrefs.HasKey("massupslider" + k))
            {
                PlayerPrefs.SetInt("massupslider" + k, 0);
            }
        }
        #endregion
        #region enginupslider logic
        for (int k = 0; k < 8; k++)
        {
            if (!PlayerPrefs.HasKey("enginupslider" + k))
            {
                PlayerPrefs.SetInt("enginupslider" + k, 0);
            }
        }
        #endregion
        #region speed upgrade counter 
        for (int k = 0; k < 8; k++)
        {
            if (!PlayerPrefs.HasKey("SpeedUpgradeCounter" + k))
            {
                PlayerPrefs.SetInt("SpeedUpgradeCounter" + k, 0);
            }
        }
        #endregion
        #region mass upgrade
        for (int k = 0; k < 8; k++)
        {
            if (!PlayerPrefs.HasKey("MassUpgradeCounter" + k))
            {
                PlayerPrefs.SetInt("MassUpgradeCounter" + k, 0);
            }
        }
        #endregion
        #region engin upgrade counter save
        for (int k = 0; k < 8; k++)
        {
            if (!PlayerPrefs.HasKey("EnginUpgradeCounter" + k))
            {
                PlayerPrefs.SetInt("EnginUpgradeCounter" + k, 0);
            }
        }
        #endregion
        #region speed upgrade logic save
        for (int k = 0; k < 8; k++)
        {
            if (!PlayerPrefs.HasKey("SpeedUpgraded" + k))
            {
                PlayerPrefs.SetFloat("SpeedUpgraded" + k, 0);
            }
        }
        #endregion
        #region mass upgrade logic save
        for (int k = 0; k < 8; k++)
        {
            if (!PlayerPrefs.HasKey("MassUpgraded" + k))
            {
                PlayerPrefs.SetFloat("MassUpgraded" + k, 0);
            }
        }
        #endregion
        #region engin upgrade logic save
        for (int k = 0; k < 8; k++)
        {
            if (!PlayerPrefs.HasKey("EnginUpgraded" + k))
            {
                PlayerPrefs.SetFloat("EnginUpgraded" + k, 0);
            }
        }
        #endregion
        #region engin part logic
        // Part keys for cars 1 to 7 start at 1, meaning not bought; a buy method sets 2. Car 0
        // gets no part keys, and Update treats its four parts as owned.
        for (int k = 1; k < 8; k++)
        {
            if (!PlayerPrefs.HasKey("engin" + k))
            {
                PlayerPrefs.SetInt("engin" + k, 1);
            }
        }
        #endregion

        #region turbo part logic
        for (int k = 1; k < 8; k++)
        {
            if (!PlayerPrefs.HasKey("turbo" + k))
            {
                PlayerPrefs.SetInt("turbo" + k, 1);
            }
        }
        #endregion

        #region tiers part logic
        for (int k = 1; k < 8; k++)
        {
            if (!PlayerPrefs.HasKey("tiers" + k))
            {
                PlayerPrefs.SetInt("tiers" + k, 1);
            }
        }
        #endregion

        #region steering part logic
        for (int k = 1; k < 8; k++)
        {
            if (!PlayerPrefs.HasKey("steering" + k))
            {
                PlayerPrefs.SetInt("steering" + k, 1);
            }
        }
        #endregion

        #region LockCar
        // Cars 1 to 7 start locked (1); buyCar writes 0 to unlock one.
        for (int k = 1; k < 8; k++)
        {
            if (!PlayerPrefs.HasKey("LockCar" + k))
            {
                PlayerPrefs.SetInt("LockCar" + k, 1);
            }
        }


        #endregion


        #region car colors
        // Colour keys are seeded for indices 0 through 8 inclusive: BuyColor, Green, Red, Blue and
        // origional start at 1, and NowSelected at 0.
        for (int k = 0; k <= 8; k++)
        {
            if (!PlayerPrefs.HasKey("BuyColor" + k))
            {
                PlayerPrefs.SetInt("BuyColor" + k, 1);

            }

            if (!PlayerPrefs.HasKey("Green" + k))
            {
                PlayerPrefs.SetInt("Green" + k, 1);
            }

            if (!PlayerPrefs.HasKey("Red" + k))
            {
                PlayerPrefs.SetInt("Red" + k, 1);
            }

            if (!PlayerPrefs.HasKey("Blue" + k))
            {
                PlayerPrefs.SetInt("Blue" + k, 1);
            }

            if (!PlayerPrefs.HasKey("origional" + k))
            {
                PlayerPrefs.SetInt("origional" + k, 1);
            }

            if (!PlayerPrefs.HasKey("NowSelected" + k))
            {
                PlayerPrefs.SetInt("NowSelected" + k, 0);
            }

        }


        // Starting values for the stat mirror keys. Update overwrites velocityIs, accelerationIs
        // and steeringSpeedIs for the shown car every frame.
        for(int k = 0; k <= 8; k++)
        {
            if (!PlayerPrefs.HasKey("velocityIs" + k))
            {
                PlayerPrefs.SetFloat("velocityIs" + k,0);
            }
            if (!PlayerPrefs.HasKey("accelerationIs" + k))
            {
                PlayerPrefs.SetFloat("accelerationIs" + k, 0);
            }
            if (!PlayerPrefs.HasKey("steeringSpeedIs" + k))
            {
                PlayerPrefs.SetFloat("steeringSpeedIs" + k, 0);
            }

        }

        #endregion

    }



    /// <summary>
    /// For each level 1 to 21, the level button is child i-1 of the first child of the first child
    /// of the first child of levels. Its children 0 to 2 are star images, tinted white for an
    /// earned count of 1, 2 or 3. Example: S_level4 = 2 whitens children 0 and 1 of button 3. Any
    /// other value tints nothing but is still added to total_stars.
    /// </summary>
    public void starsonLevels()
    {
        for (int i = 1; i <= 21; i++)
        {
            if (PlayerPrefs.GetInt("S_level" + i) == 1)
            {
                levels.transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).transform.GetChild(i - 1).transform.GetChild(0).GetComponent<Image>().color = Color.white;

            }
            else if (PlayerPrefs.GetInt("S_level" + i) == 2)
            {
                levels.transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).transform.GetChild(i - 1).transform.GetChild(0).GetComponent<Image>().color = Color.white;
                levels.transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).transform.GetChild(i - 1).transform.GetChild(1).GetComponent<Image>().color = Color.white;
            }
            else if (PlayerPrefs.GetInt("S_level" + i) == 3)
            {
                levels.transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).transform.GetChild(i - 1).transform.GetChild(0).GetComponent<Image>().color = Color.white;
                levels.transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).transform.GetChild(i - 1).transform.GetChild(1).GetComponent<Image>().color = Color.white;
                levels.transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).transform.GetChild(i - 1).transform.GetChild(2).GetComponent<Image>().color = Color.white;

            }

            total_stars = total_stars + PlayerPrefs.GetInt("S_level" + i);
        }
    }



    /// <summary>
    /// Recomputes total_stars from 0 over the same 21 keys, without touching any images.
    /// </summary>
    public void totalStarOnleveComplete()
    {
        total_stars = 0;
        for (int i = 1; i <= 21; i++)
        {
            total_stars = total_stars + PlayerPrefs.GetInt("S_level" + i);
        }
    }
    /// <summary>
    /// Works like starsonLevels, but crowns use children 3 to 5 of each level button and read the
    /// C_level keys.
    /// </summary>
    public void crownonLevels()
    {
        for (int i = 1; i <= 21; i++)
        {
            if (PlayerPrefs.GetInt("C_level" + i) == 1)
            {
                levels.transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).transform.GetChild(i - 1).transform.GetChild(3).GetComponent<Image>().color = Color.white;

            }
            else if (PlayerPrefs.GetInt("C_level" + i) == 2)
            {
                levels.transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).transform.GetChild(i - 1).transform.GetChild(3).GetComponent<Image>().color = Color.white;
                levels.transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).transform.GetChild(i - 1).transform.GetChild(4).GetComponent<Image>().color = Color.white;
            }
            else if (PlayerPrefs.GetInt("C_level" + i) == 3)
            {
                levels.transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).transform.GetChild(i - 1).transform.GetChild(3).GetComponent<Image>().color = Color.white;
                levels.transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).transform.GetChild(i - 1).transform.GetChild(4).GetComponent<Image>().color = Color.white;
                levels.transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).transform.GetChild(i - 1).transform.GetChild(5).GetComponent<Image>().color = Color.white;

            }

            total_crowns = total_crowns + PlayerPrefs.GetInt("C_level" + i);
        }
    }
    /// <summary>
    /// Recomputes total_crowns from 0 without touching any images.
    /// </summary>
    public void totalCrownOnleveComplete()
    {
        total_crowns = 0;
        for (int i = 1; i <= 21; i++)
        {
            total_crowns = total_crowns + PlayerPrefs.GetInt("C_level" + i);
        }
    }


    /// <summary>
    /// Forwards to UIScript.Instance to show achievements; showTopPlayers does the same for
    /// leaderboards.
    /// </summary>
    public void showAchievments()
    {
        UIScript.Instance.ShowAchievements();
    }

    public void showTopPlayers()
    {
        UIScript.Instance.ShowLeaderboards();
    }

    public void goDailyRewardPanleClose()
    {
        goDailyRewadPanel.SetActive(false);
    }

    /// <summary>
    /// Hides the prompt and hands over to dailyReward's own reward button handler.
    /// </summary>
    public void goDailyRewardPanleReward()
    {
        goDailyRewadPanel.SetActive(false);
        dailyReward.instance.daily_reward_btn();
    }
    /// <summary>
    /// Opens the daily reward prompt only when Reward_time holds exactly the ready message; any
    /// other text, such as a countdown, leaves it closed. Popups are closed before the prompt
    /// opens.
    /// </summary>
    public void showRewardAvailable()
    {
       
            if (Reward_time.text == "Congratulations! You can get your Today's reward")
            {
            inappCallingFunc.instance.closePopups();
            goDailyRewadPanel.SetActive(true);

            }
   
       
       
    }

    /// <summary>
    /// Random.Range with int arguments excludes the upper bound, so loadingnum is 0 to 3 and
    /// loadingSprites must hold at least four sprites.
    /// </summary>
    public void random_loading()
    {
        loadingnum = Random.Range(0, 4);
        loadingImage.GetComponent<Image>().sprite = loadingSprites[loadingnum];

    }
    public void quitYes()
    {
        Application.Quit();
    }

    public void quitNo()
    {
        quitPanel.SetActive(false);
    }

    /// <summary>
    /// The four escape_*Rewind methods run 0.4 seconds after Update's DOTween.SmoothRewindAll. Each
    /// hides its panel, then RestartAll replays the tweens of whatever stays visible.
    /// </summary>
    void escape_spinnerRewind()
    {
        dailyReward.instance.spinner_panel.SetActive(false);
        DOTween.RestartAll();
    }
    void escape_settingRewind()
    {
        settings.instance.settingPanel.SetActive(false);
        DOTween.RestartAll();
    }
    void escape_profileRewind()
    {
        profile_report.instance.profile_report_panel.SetActive(false);
        DOTween.RestartAll();
    }
    void escape_inappRewind()
    {
        inappPanel.SetActive(false);
        DOTween.RestartAll();
   
    }

    // Update is called once per frame
    void Update()
    {
        // The back key is handled on Android only. Each press acts on the first open panel in this
        // chain: spinner (unless the wheel is turning), settings, profile, in-app panel, popups,
        // main menu quit prompt, purchased panel, buy confirm, store, paint shop, levels,
        // objective.
        if (Application.platform == RuntimePlatform.Android)
        {          
            // IsEscape is a latch kept in PlayerPrefs. It is set to 1 once a press is handled and
            // back to 0 when the key is released, so no second back action runs until then.
            if (Input.GetKeyDown(KeyCode.Escape)&&PlayerPrefs.GetInt("IsEscape")==0)
            {
                if (dailyReward.instance.spinner_panel.activeSelf&& !FortuneWheelManager.instance.isturn)
                {
                    DOTween.SmoothRewindAll();
                    Invoke("escape_spinnerRewind", 0.4f);

                }
                else if (settings.instance.settingPanel.activeSelf)
                {
                    DOTween.SmoothRewindAll();
                    Invoke("escape_settingRewind", 0.4f);

                }
               else if (profile_report.instance.profile_report_panel.activeSelf)
                {
                    DOTween.SmoothRewindAll();
                    Invoke("escape_profileRewind", 0.4f);

                }               
                else if (inappPanel.activeSelf)
                {
                    DOTween.SmoothRewindAll();
                    Invoke("escape_inappRewind", 0.4f);

                }
                else if (inappCallingFunc.instance.popups.activeSelf)
                {
                    inappCallingFunc.instance.closePopups();
                }
                else if (menu.activeSelf)
                {
                    quitPanel.SetActive(true);
                }
                else if (finalPurchasedPanel.activeSelf)
                {
                    finalPurchasedPanel.SetActive(false);
                }
                else if (buyConfirmPanel.activeSelf)
                {
                    buyConfirmPanel.SetActive(false);
                }

                else if (store.activeSelf && store_out.activeSelf)
                {
                    back_menu();
                }
                else if (paint_shop.activeSelf)
                {
                    back_to_Store_out();
                }
                else if (levels.activeSelf)
                {
                    back_store();
                }
                else if (totallLaps.activeSelf)
                {
                    LevelSelection.instance.closeObjective();
                }

                PlayerPrefs.SetInt("IsEscape", 1);

            }
        }

        // Runs on every platform and clears the latch set above.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            PlayerPrefs.SetInt("IsEscape", 0);
        }



        // While the menu is shown, a locked current car steps car_counter down by one each frame
        // until an unlocked car is reached. Example: cars 5 and 4 locked, car 3 unlocked,
        // car_counter 5 becomes 4 on the next frame, then 3. Car 0 reads as unlocked, so the walk
        // stops there at the latest.
        if (menu.activeSelf && PlayerPrefs.GetInt("LockCar" + car_counter) == 1)
        {
            car_counter--;
        }

        // GameObject.Find returns only active objects, so topMenuCrownText has to be active every
        // frame. The main menu star and crown texts are looked up only while menu is active.
        GameObject.Find("topMenuCrownText").GetComponent<Text>().text = total_crowns.ToString();
        if (menu.activeSelf)
        {
            GameObject.Find("MainMenuStarText").GetComponent<Text>().text = total_stars.ToString();
            GameObject.Find("MainMenuCrownText").GetComponent<Text>().text = total_crowns.ToString();
        }
        // Refreshes the daily reward timer every frame and mirrors its text into Reward_time for
        // showRewardAvailable.
        NiobiumStudios.DailyRewardsInterface.instance.CheckTimeDifference();
        Reward_time.text = NiobiumStudios.DailyRewardsInterface.instance.textTimeDue.text;
        carNames.text = GameObject.FindWithTag("Player").gameObject.name;
        // The currency texts read straight from PlayerPrefs, so a purchase shows on the next
        // frame.
        gems.text = PlayerPrefs.GetInt("gems").ToString();
        cash.text = PlayerPrefs.GetInt("cash").ToString();
        // Store view layout by car. Car 0 disables Previous and all four Buy buttons. Cars 1 to 6
        // enable both arrows and show the stats panel. Car 7 disables Next and swaps in the truck
        // layout. These button states are what keep next_car and previous_car inside 0 to 7.
        if (store.activeSelf && store_out.activeSelf)
        {


            if (car_counter == 0)
            {
                GameObject.Find("Previous").GetComponent<Button>().interactable = false;
                GameObject.Find("Next").GetComponent<Button>().interactable = true;
                car_locked.SetActive(false);
                openit.SetActive(false);

                GameObject.Find("Buy1").GetComponent<Button>().interactable = false;
                GameObject.Find("Buy2").GetComponent<Button>().interactable = false;
                GameObject.Find("Buy3").GetComponent<Button>().interactable = false;
                GameObject.Find("Buy4").GetComponent<Button>().interactable = false;

                GoButton.GetComponent<Button>().interactable = true;
                paintButton.GetComponent<Button>().interactable = true;
            }
            if (car_counter != 0 && car_counter != 7)
            {
                base_for_truck.SetActive(false);
                cars_properties.SetActive(true);
                upgrade_btn.SetActive(true);
                truck_desc.SetActive(false);
                GameObject.Find("Previous").GetComponent<Button>().interactable = true;
                GameObject.Find("Next").GetComponent<Button>().interactable = true;
            }
            if (car_counter == 7)
            {
                base_for_truck.SetActive(true);
                cars_properties.SetActive(false);
                upgrade_btn.SetActive(false);
                truck_desc.SetActive(true);
                GameObject.Find("Next").GetComponent<Button>().interactable = false;
                GameObject.Find("Previous").GetComponent<Button>().interactable = true;

            }
        }


        // Activates only the child at car_counter and deactivates every other car child in the
        // same pass.
        for (int i = 0; i < 8; i++)
        {
            if (i == car_counter)
            {
                steeringVideoCounter.text = PlayerPrefs.GetInt("Steeringvideo" + i).ToString();
                cars.transform.GetChild(car_counter).gameObject.SetActive(true);

                #region acceleration

                // A counter of 0 means no upgrade yet: the slider shows the car's own
                // MaximumVelocity, and that value is recorded in velocityIs. Otherwise the saved
                // SpeedUpgraded value is pushed into the CarController every frame, so an upgrade
                // outlives scene reloads. Example: SpeedUpgradeCounter3 = 2 and SpeedUpgraded3 =
                // 21 set car 3's MaximumVelocity to 21.
                if (PlayerPrefs.GetInt("SpeedUpgradeCounter" + i) == 0)
                {

                    speed_slider.GetComponent<Slider>().value = cars.transform.GetChild(car_counter).gameObject.GetComponent<CarController>().MaximumVelocity;
                    PlayerPrefs.SetFloat("velocityIs" + i,cars.transform.GetChild(car_counter).gameObject.GetComponent<CarController>().MaximumVelocity);
                   speed_up_slider.GetComponent<Slider>().value = PlayerPrefs.GetFloat("speedupslider" + i);
                }
                else
                {
                    speed_slider.GetComponent<Slider>().value = PlayerPrefs.GetFloat("SpeedUpgraded" + i);
                    cars.transform.GetChild(car_counter).gameObject.GetComponent<CarController>().MaximumVelocity = PlayerPrefs.GetFloat("SpeedUpgraded" + i);
                    speed_up_slider.GetComponent<Slider>().value = PlayerPrefs.GetFloat("speedupslider" + i);
                    PlayerPrefs.SetFloat("velocityIs" + i,PlayerPrefs.GetFloat("SpeedUpgraded" + i));
                }
                #endregion

                #region mass

                // Same scheme for Acceleration, using MassUpgradeCounter, MassUpgraded,
                // massupslider and accelerationIs.
                if (PlayerPrefs.GetInt("MassUpgradeCounter" + i) == 0)
                {

                    Mass_slider.GetComponent<Slider>().value = cars.transform.GetChild(car_counter).gameObject.GetComponent<CarController>().Acceleration;
                    PlayerPrefs.SetFloat("accelerationIs" + i, cars.transform.GetChild(car_counter).gameObject.GetComponent<CarController>().Acceleration);
                    mass_up_slider.GetComponent<Slider>().value = PlayerPrefs.GetFloat("massupslider" + i);
                }
                else
                {
                    Mass_slider.GetComponent<Slider>().value = PlayerPrefs.GetFloat("MassUpgraded" + i);
                    cars.transform.GetChild(car_counter).gameObject.GetComponent<CarController>().Acceleration = PlayerPrefs.GetFloat("MassUpgraded" + i);
                    mass_up_slider.GetComponent<Slider>().value = PlayerPrefs.GetFloat("massupslider" + i);
                    PlayerPrefs.SetFloat("accelerationIs" + i, PlayerPrefs.GetFloat("MassUpgraded" + i));
                }
                #endregion

                #region turn

                // Same scheme for SteeringSpeed, using the Engin keys and steeringSpeedIs.
                if (PlayerPrefs.GetInt("EnginUpgradeCounter" + i) == 0)
                {

                    engin_slider.GetComponent<Slider>().value = cars.transform.GetChild(car_counter).gameObject.GetComponent<CarController>().SteeringSpeed;
                    PlayerPrefs.SetFloat("steeringSpeedIs" + i, cars.transform.GetChild(car_counter).gameObject.GetComponent<CarController>().SteeringSpeed);
                    engin_up_slider.GetComponent<Slider>().value = PlayerPrefs.GetFloat("enginupslider" + i);
                }
                else
                {
                    engin_slider.GetComponent<Slider>().value = PlayerPrefs.GetFloat("EnginUpgraded" + i);
                    cars.transform.GetChild(car_counter).gameObject.GetComponent<CarController>().SteeringSpeed = PlayerPrefs.GetFloat("EnginUpgraded" + i);
                    engin_up_slider.GetComponent<Slider>().value = PlayerPrefs.GetFloat("enginupslider" + i);
                    PlayerPrefs.SetFloat("steeringSpeedIs" + i, PlayerPrefs.GetFloat("EnginUpgraded" + i));
                }
                #endregion

                #region Upgrade Button
                // A counter of 3 or more disables its upgrade button. The unlocked branch below
                // re-enables only counters other than 3, so a maxed stat stays disabled.
                if (PlayerPrefs.GetInt("SpeedUpgradeCounter" + i) >= 3)
                {
                    speed_upgrade_btn.GetComponent<Button>().interactable = false;
                }
                if (PlayerPrefs.GetInt("MassUpgradeCounter" + i) >= 3)
                {
                    mass_upgarde_btn.GetComponent<Button>().interactable = false;
                }
                if (PlayerPrefs.GetInt("EnginUpgradeCounter" + i) >= 3)
                {
                    engin_upgrade_btn.GetComponent<Button>().interactable = false;
                }
                #endregion


                #region locig to check the status of car for the car is locked or not
                // A locked car disables Go and paint and, except for the truck, the three upgrade
                // buttons. An unlocked car gets its saved colour back through getColor every
                // frame, and Go and paint are enabled.
                if (PlayerPrefs.GetInt("LockCar" + i) == 1)
                {
                    car_locked.SetActive(true);
                    GoButton.GetComponent<Button>().interactable = false;
                    paintButton.GetComponent<Button>().interactable = false;
                    if (car_counter != 7)
                    {

                        speed_upgrade_btn.GetComponent<Button>().interactable = false;
                        mass_upgarde_btn.GetComponent<Button>().interactable = false;
                        engin_upgrade_btn.GetComponent<Button>().interactable = false;
                    }

                }
                else
                {
                    getColor();
                    openit.SetActive(false);
                    car_locked.SetActive(false);
                    GoButton.GetComponent<Button>().interactable = true;
                    back.SetActive(true);
                    openit.SetActive(false);
                    paintButton.GetComponent<Button>().interactable = true;
                    if (PlayerPrefs.GetInt("SpeedUpgradeCounter" + i) != 3)
                    {
                        speed_upgrade_btn.GetComponent<Button>().interactable = true;
                    }
                    if (PlayerPrefs.GetInt("MassUpgradeCounter" + i) != 3)
                    {
                        mass_upgarde_btn.GetComponent<Button>().interactable = true;
                    }
                    if (PlayerPrefs.GetInt("EnginUpgradeCounter" + i) != 3)
                    {
                        engin_upgrade_btn.GetComponent<Button>().interactable = true;
                    }
                }

                #endregion


                #region Store manipulation

                // For each part button: if the part is owned (value 2), or car 0 is shown, BuyN is
                // disabled and its focus marker shown; otherwise the button is enabled and the
                // marker hidden.
                if (store.activeSelf && store_out.activeSelf)
                {
                    if (PlayerPrefs.GetInt("engin" + car_counter) == 2)
                    {
                        GameObject.Find("Buy1").GetComponent<Button>().interactable = false;
                        buyFocus1.SetActive(true);
                    }
                    else if (car_counter == 0)
                    {
                        GameObject.Find("Buy1").GetComponent<Button>().interactable = false;
                        buyFocus1.SetActive(true);
                    }
                    else
                    {
                        GameObject.Find("Buy1").GetComponent<Button>().interactable = true;
                        buyFocus1.SetActive(false);
                    }


                    if (PlayerPrefs.GetInt("turbo" + car_counter) == 2)
                    {
                        GameObject.Find("Buy2").GetComponent<Button>().interactable = false;
                        buyFocus2.SetActive(true);
                    }
                    else if (car_counter == 0)
                    {
                        GameObject.Find("Buy2").GetComponent<Button>().interactable = false;
                        buyFocus2.SetActive(true);
                    }
                    else
                    {
                        GameObject.Find("Buy2").GetComponent<Button>().interactable = true;
                        buyFocus2.SetActive(false);
                    }


                    if (PlayerPrefs.GetInt("tiers" + car_counter) == 2)
                    {
                        GameObject.Find("Buy3").GetComponent<Button>().interactable = false;
                        buyFocus3.SetActive(true);

                    }
                    else if (car_counter == 0)
                    {
                        GameObject.Find("Buy3").GetComponent<Button>().interactable = false;
                        buyFocus3.SetActive(true);

                    }
                    else
                    {
                        GameObject.Find("Buy3").GetComponent<Button>().interactable = true;
                        buyFocus3.SetActive(false);

                    }


                    if (PlayerPrefs.GetInt("steering" + car_counter) == 2)
                    {
                        GameObject.Find("Buy4").GetComponent<Button>().interactable = false;
                        buyFocus4.SetActive(true);

                    }
                    else if (car_counter == 0)
                    {
                        GameObject.Find("Buy4").GetComponent<Button>().interactable = false;
                        buyFocus4.SetActive(true);

                    }
                    else
                    {
                        GameObject.Find("Buy4").GetComponent<Button>().interactable = true;
                        buyFocus4.SetActive(false);

                    }

                    #region ok it
                    // openit appears only when engine, turbo, tiers and steering are all 2 and
                    // LockCar is still 1. It hides once buyCar writes 0.
                    if (PlayerPrefs.GetInt("engin" + car_counter) == 2 && PlayerPrefs.GetInt("turbo" + car_counter) == 2 && PlayerPrefs.GetInt("tiers" + car_counter) == 2 && PlayerPrefs.GetInt("steering" + car_counter) == 2)
                    {

                        if (PlayerPrefs.GetInt("LockCar" + car_counter) == 0)
                        {
                            openit.SetActive(false);
                        }
                        else
                        {
                            openit.SetActive(true);
                        }


                    }
                    else
                    {
                        openit.SetActive(false);
                    }
                    #endregion

                }
                else
                {
                    openit.SetActive(false);
                }


                #endregion
            }
            else
            {
                cars.transform.GetChild(i).gameObject.SetActive(false);
            }

        }//end of for loop
        // Saved every frame, so the selection survives a scene change and Start can restore it.
        PlayerPrefs.SetInt("car_counter_is", car_counter);

        // Price texts per car. Example: car 4 shows 13, 12, 12 and 13. No branch covers car 7, so
        // its texts keep the previous car's values.
        if (car_counter == 0)
        {
            engin_price.text = "5";
            turbo_price.text = "5";
            tier_price.text = "4";
            steering_price.text = "3";

        }
        if (car_counter == 1)
        {
            engin_price.text = "6";
            turbo_price.text = "4";
            tier_price.text = "3";
            steering_price.text = "2";
        }
        if (car_counter == 2)
        {
            engin_price.text = "7";
            turbo_price.text = "6";
            tier_price.text = "6";
            steering_price.text = "6";
        }
        if (car_counter == 3)
        {
            engin_price.text = "9";
            turbo_price.text = "9";
            tier_price.text = "9";
            steering_price.text = "8";
        }
        if (car_counter == 4)
        {
            engin_price.text = "13";
            turbo_price.text = "12";
            tier_price.text = "12";
            steering_price.text = "13";
        }
        if (car_counter == 5)
        {
            engin_price.text = "16";
            turbo_price.text = "17";
            tier_price.text = "16";
            steering_price.text = "16";
        }
        if (car_counter == 6)
        {
            engin_price.text = "20";
            turbo_price.text = "20";
            tier_price.text = "20";
            steering_price.text = "20";
        }




    }
    /// <summary>
    /// Starts a smooth rewind of all tweens; levels_panel_rewind swaps the panels 0.4 seconds
    /// later.
    /// </summary>
    public void levels_panel()
    {
        DOTween.SmoothRewindAll();
        Invoke("levels_panel_rewind", 0.4f);

    }
    /// <summary>
    /// levels is activated before levelSelectionLogic because that method's GameObject.Find calls
    /// see only active objects. RestartAll then replays the entry tweens, and entry 7 of
    /// AdsManager._BoleanValues decides whether an interstitial follows.
    /// </summary>
    void levels_panel_rewind()
    {
        AdsManager.instance.LogEvent("Levels Screen Open");
        levels.SetActive(true);
        levelSelectionLogic();
        menu.SetActive(false);
        DOTween.RestartAll();
        if (AdsManager.instance._BoleanValues[7].value == true)
        {
            AdsManager.instance.ShowInterstitial();
        }

    }
    public void store_panel()
    {
        DOTween.SmoothRewindAll();

      // Adds layer 9 to MainCamera's culling mask straight away, before the delayed panel switch,
      // so objects on that layer render from this point on.
      GameObject.Find("MainCamera").GetComponent<Camera>().cullingMask |= 1 << 9;
        Invoke("store_panel_rewind", 0.5f);
    }
    /// <summary>
    /// Disables anim1's Animator so the upgrade panel starts without a clip playing;
    /// open_close_upgrade_button enables it again. Entry 6 of _BoleanValues gates an interstitial.
    /// </summary>
    void store_panel_rewind()
    {
        AdsManager.instance.LogEvent("Store screen open");
        anim1.GetComponent<Animator>().enabled = false;
        store.SetActive(true);

        rotating_block.SetActive(true);
        menu.SetActive(false);
        DOTween.RestartAll();
        if (AdsManager.instance._BoleanValues[6].value == true)
        {
            AdsManager.instance.ShowInterstitial();
        }
    }

    public void back_menu()
    {
        DOTween.SmoothRewindAll();
        Invoke("back_menu_rewind", 0.4f);
    }
    /// <summary>
    /// Hides levels, store and the spinner, profile and settings panels, shows the menu, then asks
    /// inappCallingFunc to show its popups.
    /// </summary>
    void back_menu_rewind()
    {
        levels.SetActive(false);
        store.SetActive(false);
        dailyReward.instance.spinner_panel.SetActive(false);
        profile_report.instance.profile_report_panel.SetActive(false);
        settings.instance.settingPanel.SetActive(false);
        menu.SetActive(true);
        DOTween.RestartAll();
        inappCallingFunc.instance.showPopups();

    }

    public void back_store()
    {
        DOTween.SmoothRewindAll();

        Invoke("back_store_rewind", 0.4f);
    }
    /// <summary>
    /// Re-enables the Rotatewings spin on the cars object, which buy_confirm stops, and returns
    /// from the level list to the store.
    /// </summary>
    void back_store_rewind()
    {
        GameObject.Find("cars").GetComponent<Rotatewings>().enabled = true;
        levels.SetActive(false);
        store.SetActive(true);
        menu.SetActive(false);
        DOTween.RestartAll();
    }

    /// <summary>
    /// No bounds check here. Update disables Previous at car 0 and Next at car 7, and its menu walk
    /// steps back from locked cars.
    /// </summary>
    public void next_car()
    {
        car_counter++;

    }

    public void previous_car()
    {
        car_counter--;
    }





    /// <summary>
    /// Writes 0 to LockCar for the current car, then reports an achievement for cars 1 and 3 to 7;
    /// cars 0 and 2 have none.
    /// </summary>
    public void buyCar()
    {
        PlayerPrefs.SetInt("LockCar" + car_counter, 0);
        if (car_counter == 1)
        {
            UIScript.Instance.achievement_temper_car();
        }
        else if (car_counter == 3)
        {
            UIScript.Instance.achievement_cosmos_car();
        }
        else if (car_counter == 4)
        {
            UIScript.Instance.achievement_expendition_car();
        }
        else if (car_counter == 5)
        {
            UIScript.Instance.achievement_mellenium_car();
        }
        else if (car_counter == 6)
        {
            UIScript.Instance.achievement_majestry_car();
        }
        else if (car_counter == 7)
        {
            UIScript.Instance.achievement_mad_truck();
        }
    }


    #region paint_car
    public void paint_car()
    {
        DOTween.SmoothRewindAll();
        Invoke("paint_car_rewind", 0.4f);
    }
    /// <summary>
    /// Opens the paint shop in place of the store view; entry 12 of _BoleanValues gates an
    /// interstitial.
    /// </summary>
    void paint_car_rewind()
    {
        AdsManager.instance.LogEvent("Paint Screen open");
        DOTween.RestartAll();
        paint_shop.SetActive(true);
        store_out.SetActive(false);
        print("value of 12th bolean: " + AdsManager.instance._BoleanValues[12].value);
        if (AdsManager.instance._BoleanValues[12].value == true)
        {
            print("paint car ads");
            AdsManager.instance.ShowInterstitial();
        }
    }
    public void back_to_Store_out()
    {
        DOTween.SmoothRewindAll();
        Invoke("back_store_out_rewind", 0.4f);
    }
    /// <summary>
    /// Returns from the paint shop to the store view and asks inappCallingFunc to show its popups.
    /// </summary>
    void back_store_out_rewind()
    {
        paint_shop.SetActive(false);
        store_out.SetActive(true);
        DOTween.RestartAll();
        inappCallingFunc.instance.showPopups();
    }
    /// <summary>
    /// Maps the current car's color_selected value to a preset child and a material colour: 1 to
    /// child 0 and green, 2 to child 1 and red, then blue, yellow, gray and magenta for 3 to 6. A 0
    /// or a missing key changes nothing, leaving the model's own material. Renderer.material gives
    /// the renderer its own material instance, so only this car is tinted.
    /// </summary>
    public void getColor()
    {
        if (PlayerPrefs.GetInt("color_selected" + car_counter) == 1)
        {
            selector_color.transform.position = (color_preset.transform.GetChild(0)).gameObject.transform.position;
            cars.transform.GetChild(car_counter).gameObject.transform.GetChild(0).GetComponent<Renderer>().material.color = Color.green;
        }
        else if (PlayerPrefs.GetInt("color_selected" + car_counter) == 2)
        {
            print("check3");
            selector_color.transform.position = (color_preset.transform.GetChild(1)).gameObject.transform.position;
            cars.transform.GetChild(car_counter).gameObject.transform.GetChild(0).GetComponent<Renderer>().material.color = Color.red;
        }
        else if (PlayerPrefs.GetInt("color_selected" + car_counter) == 3)
        {
            selector_color.transform.position = (color_preset.transform.GetChild(2)).gameObject.transform.position;
            cars.transform.GetChild(car_counter).gameObject.transform.GetChild(0).GetComponent<Renderer>().material.color = Color.blue;
        }
        else if (PlayerPrefs.GetInt("color_selected" + car_counter) == 4)
        {
            selector_color.transform.position = (color_preset.transform.GetChild(3)).gameObject.transform.position;
            cars.transform.GetChild(car_counter).gameObject.transform.GetChild(0).GetComponent<Renderer>().material.color = Color.yellow;
        }

        else if (PlayerPrefs.GetInt("color_selected" + car_counter) == 5)
        {
            selector_color.transform.position = (color_preset.transform.GetChild(4)).gameObject.transform.position;
            cars.transform.GetChild(car_counter).gameObject.transform.GetChild(0).GetComponent<Renderer>().material.color = Color.gray;
        }

        else if (PlayerPrefs.GetInt("color_selected" + car_counter) == 6)
        {
            selector_color.transform.position = (color_preset.transform.GetChild(5)).gameObject.transform.position;
            cars.transform.GetChild(car_counter).gameObject.transform.GetChild(0).GetComponent<Renderer>().material.color = Color.magenta;
        }
    }




    /// <summary>
    /// Stores color_code for the current car. For 1 to 6 this writes color_code itself; any other
    /// value writes nothing.
    /// </summary>
    public void selectedColor()
    {

        if (color_code == 1)
        {
            PlayerPrefs.SetInt("color_selected" + car_counter, 1);
        }

        else if (color_code == 2)
        {
            PlayerPrefs.SetInt("color_selected" + car_counter, 2);
            print("chekc2" + PlayerPrefs.GetInt("color_selected" + car_counter));
        }

        else if (color_code == 3)
        {
            PlayerPrefs.SetInt("color_selected" + car_counter, 3);
        }
        else if (color_code == 4)
        {
            PlayerPrefs.SetInt("color_selected" + car_counter, 4);
        }

        else if (color_code == 5)
        {
            PlayerPrefs.SetInt("color_selected" + car_counter, 5);
        }

        else if (color_code == 6)
        {
            PlayerPrefs.SetInt("color_selected" + car_counter, 6);
        }





    }
    /// <summary>
    /// Each colorN_paint tints child 0 of the current car at once and stores the choice; getColor
    /// then reapplies it every frame.
    /// </summary>
    public void color1_paint()
    {
        cars.transform.GetChild(car_counter).gameObject.transform.GetChild(0).GetComponent<Renderer>().material.color = Color.green;
        color_code = 1;
        selectedColor();

    }
    public void color2_paint()
    {

        print("chekc1");
        cars.transform.GetChild(car_counter).gameObject.transform.GetChild(0).GetComponent<Renderer>().material.color = Color.red;
        color_code = 2;
        selectedColor();
    }
    public void color3_paint()
    {
        cars.transform.GetChild(car_counter).gameObject.transform.GetChild(0).GetComponent<Renderer>().material.color = Color.blue;
        color_code = 3;
        selectedColor();
    }

    public void color4_paint()
    {
        cars.transform.GetChild(car_counter).gameObject.transform.GetChild(0).GetComponent<Renderer>().material.color = Color.yellow;
        color_code = 4;
        selectedColor();
    }
    public void color5_paint()
    {
        cars.transform.GetChild(car_counter).gameObject.transform.GetChild(0).GetComponent<Renderer>().material.color = Color.gray;
        color_code = 5;
        selectedColor();
    }
    public void color6_paint()
    {
        cars.transform.GetChild(car_counter).gameObject.transform.GetChild(0).GetComponent<Renderer>().material.color = Color.magenta;
        color_code = 6;
        selectedColor();
    }
    #endregion

    #region not enough
    /// <summary>
    /// Also closes buyConfirmPanel; both panels hide 0.5 seconds after the rewind starts.
    /// </summary>
    public void Close_not_enough_gems() // for close not enough causes you have less amount in your cash
    {
        DOTween.SmoothRewindAll();
        Invoke("close_not_enough_gems_rewind", 0.5f);
    }
    void close_not_enough_gems_rewind()
    {
        not_enough_gems.SetActive(false);
        buyConfirmPanel.SetActive(false);
        DOTween.RestartAll();
    }

    /// <summary>
    /// Closes the warning and opens the spinner through dailyReward.
    /// </summary>
    public void goTOSpinnerFromNotEnoughGems()
    {
        Close_not_enough_gems();
        dailyReward.instance.spinner_reward_btn();
        
    }

    /// <summary>
    /// Sets the scroll target to 1 before opening. The close finishes at 0.5 seconds and
    /// inAppPanelFunc_rewind runs at 0.6 seconds; every path there also leads to 1.
    /// </summary>
    public void goTOInappShopFromNotEnoughGems()
    {
        Close_not_enough_gems();
        inappScrololerValue = 1;
        inAppPanelFunc();
    }
    #endregion
    /// <summary>
    /// Hides all four part focus markers at once.
    /// </summary>
    void buyFocus_func()
    {
        buyFocus1.SetActive(false);
        buyFocus2.SetActive(false);
        buyFocus3.SetActive(false);
        buyFocus4.SetActive(false);
    }
    /// <summary>
    /// Stops the turntable and sets fixed rotations so the current car is posed for the confirm
    /// panel, then records partNo and shows the part icon. A k outside 1 to 4 still opens the
    /// panel, but partNo and the icon keep their old values.
    /// </summary>
    public void buy_confirm(int k)
    {
        DOTween.RestartAll();
        GameObject.Find("cars").GetComponent<Rotatewings>().enabled = false;
        GameObject.Find("cars").transform.rotation = Quaternion.Euler(0, 180, 0);
        GameObject.Find("cars").transform.GetChild(car_counter).transform.rotation = Quaternion.Euler(0, -90, 0);
        buyConfirmPanel.SetActive(true);
        if (k == 1)
        {
            partNo = 1;
            partImg.GetComponent<Image>().sprite = partsImg[0];
            // eng in 

        }
        if (k == 2)
        {
            partNo = 2;
            partImg.GetComponent<Image>().sprite = partsImg[1];
            // turbo 

        }
        if (k == 3)
        {
            partNo = 3;
            partImg.GetComponent<Image>().sprite = partsImg[2];
            // steering wheel

        }
        if (k == 4)
        {
            partNo = 4;

            partImg.GetComponent<Image>().sprite = partsImg[3];
            // tire 

        }


    }
    /// <summary>
    /// Confirms the chosen part; 0.2 seconds later buy_part_rewind calls the buy method for partNo.
    /// </summary>
    public void buy_part()
    {
        DOTween.SmoothRewindAll();
        Invoke("buy_part_rewind", 0.2f);
    }

    void buy_part_rewind()
    {
        if (partNo == 1)
        {
            buy_engin();
        }
        if (partNo == 2)
        {
            buy_turbo();
        }
        if (partNo == 3)
        {
            buy_tiers();
        }
        if (partNo == 4)
        {
            buy_steering();
        }
    }

    public void buy_panel_close()
    {
        DOTween.SmoothRewindAll();
        Invoke("buy_panel_close_riwind", 0.4f);
    }
    /// <summary>
    /// Restarts the turntable and closes the confirm panel.
    /// </summary>
    void buy_panel_close_riwind()
    {
        GameObject.Find("cars").GetComponent<Rotatewings>().enabled = true;
        buyConfirmPanel.SetActive(false);
        DOTween.RestartAll();
    }
    /// <summary>
    /// Opens the success panel 0.1 seconds after the rewind. The gem buy methods call this and
    /// schedule finalPurchasedPanel_close 3 seconds later. Timeline from buy_part: dispatch at 0.2
    /// s, panel opens at 0.3 s, close rewind at 3.2 s, panel hidden at 3.8 s.
    /// </summary>
    void finalPurchasedPanel_open()
    {
        DOTween.SmoothRewindAll();
        Invoke("finalPurchasedPanel_open_rewind", 0.1f);
    }
    void finalPurchasedPanel_open_rewind()
    {

        // The panel is activated before GameObject.Find looks up partofcar, since Find skips
        // inactive objects.
        finalPurchasedPanel.SetActive(true);
        buyConfirmPanel.SetActive(false);
        DOTween.RestartAll();
        if (partNo == 1)
        {
            GameObject.Find("partofcar").GetComponent<Image>().sprite = partsImg[0];
        }
        if (partNo == 2)
        {
            GameObject.Find("partofcar").GetComponent<Image>().sprite = partsImg[1];
        }
        if (partNo == 3)
        {
            GameObject.Find("partofcar").GetComponent<Image>().sprite = partsImg[2];
        }
        if (partNo == 4)
        {
            GameObject.Find("partofcar").GetComponent<Image>().sprite = partsImg[3];
        }


    }
    void finalPurchasedPanel_close()
    {
        DOTween.SmoothRewindAll();
        Invoke("finalPurchasedPanel_close_rewind", 0.6f);
    }
    /// <summary>
    /// Hides the success panel and restarts the turntable stopped by buy_confirm.
    /// </summary>
    void finalPurchasedPanel_close_rewind()
    {
        finalPurchasedPanel.SetActive(false);
        GameObject.Find("cars").GetComponent<Rotatewings>().enabled = true;
        DOTween.RestartAll();
    }


    /// <summary>
    /// Starts the in-app purchase of the truck through iap_purchaser.
    /// </summary>
    public void buy_inapp_truck()
    {
        iap_purchaser.instance.P_madtruck();
    }







    /// <summary>
    /// Engine gem cost by car: 1 costs 6, 2 costs 7, 3 costs 9, 4 costs 13, 5 costs 16, 6 costs 20,
    /// 7 costs 25. Car 0 has no branch, so nothing happens for it. With enough gems the method
    /// deducts the cost, sets engin to 2, disables Buy1, shows its marker and runs the success
    /// panel. Example: 10 gems on car 3 leaves 1. Otherwise only not_enough_gems opens, and the
    /// &gt;= check keeps the balance from going below 0.
    /// </summary>
    public void buy_engin()
    {

        if (car_counter == 1)
        {
            if (PlayerPrefs.GetInt("gems") >= 6)
            {
                PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") - 6);
                PlayerPrefs.SetInt("engin" + car_counter, 2);
                GameObject.Find("Buy1").GetComponent<Button>().interactable = false;
                buyFocus1.SetActive(true);
                finalPurchasedPanel_open();
                Invoke("finalPurchasedPanel_close", 3f);

            }
            else
            {
                not_enough_gems.SetActive(true);
            }


        }
        if (car_counter == 2)
        {
            if (PlayerPrefs.GetInt("gems") >= 7)
            {
                PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") - 7);
                PlayerPrefs.SetInt("engin" + car_counter, 2);
                GameObject.Find("Buy1").GetComponent<Button>().interactable = false;
                buyFocus1.SetActive(true);
                finalPurchasedPanel_open();
                Invoke("finalPurchasedPanel_close", 3f);

            }
            else
            {
                not_enough_gems.SetActive(true);
            }
        }
        if (car_counter == 3)
        {
            if (PlayerPrefs.GetInt("gems") >= 9)
            {
                PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") - 9);
                PlayerPrefs.SetInt("engin" + car_counter, 2);
                GameObject.Find("Buy1").GetComponent<Button>().interactable = false;
                buyFocus1.SetActive(true);
                finalPurchasedPanel_open();
                Invoke("finalPurchasedPanel_close", 3f);

            }
            else
            {
                not_enough_gems.SetActive(true);
            }
        }
        if (car_counter == 4)
        {
            if (PlayerPrefs.GetInt("gems") >= 13)
            {
                PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") - 13);
                PlayerPrefs.SetInt("engin" + car_counter, 2);
                GameObject.Find("Buy1").GetComponent<Button>().interactable = false;
                buyFocus1.SetActive(true);
                finalPurchasedPanel_open();
                Invoke("finalPurchasedPanel_close", 3f);

            }
            else
            {
                not_enough_gems.SetActive(true);
            }
        }
        if (car_counter == 5)
        {
            if (PlayerPrefs.GetInt("gems") >= 16)
            {
                PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") - 16);
                PlayerPrefs.SetInt("engin" + car_counter, 2);
                GameObject.Find("Buy1").GetComponent<Button>().interactable = false;
                buyFocus1.SetActive(true);
                finalPurchasedPanel_open();
                Invoke("finalPurchasedPanel_close", 3f);

            }
            else
            {
                not_enough_gems.SetActive(true);
            }
        }
        if (car_counter == 6)
        {
            if (PlayerPrefs.GetInt("gems") >= 20)
            {
                PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") - 20);
                PlayerPrefs.SetInt("engin" + car_counter, 2);
                GameObject.Find("Buy1").GetComponent<Button>().interactable = false;
                buyFocus1.SetActive(true);
                buyFocus1.SetActive(true);
                finalPurchasedPanel_open();
                Invoke("finalPurchasedPanel_close", 3f);

            }
            else
            {
                not_enough_gems.SetActive(true);
            }
        }

        if (car_counter == 7)
        {
            if (PlayerPrefs.GetInt("gems") >= 25)
            {
                PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") - 25);
                PlayerPrefs.SetInt("engin" + car_counter, 2);
                GameObject.Find("Buy1").GetComponent<Button>().interactable = false;
                buyFocus1.SetActive(true);
                finalPurchasedPanel_open();
                Invoke("finalPurchasedPanel_close", 3f);

            }
            else
            {
                not_enough_gems.SetActive(true);
            }

        }


    }
    /// <summary>
    /// Same flow as buy_engin for the turbo, with key turbo and button Buy2. Costs: car 1 4, car 2
    /// 6, car 3 9, car 4 12, car 5 17, cars 6 and 7 20.
    /// </summary>
    public void buy_turbo()
    {

        if (car_counter == 1)
        {
            if (PlayerPrefs.GetInt("gems") >= 4)
            {
                PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") - 4);
                PlayerPrefs.SetInt("turbo" + car_counter, 2);
                GameObject.Find("Buy2").GetComponent<Button>().interactable = false;
                buyFocus2.SetActive(true);
                finalPurchasedPanel_open();
                Invoke("finalPurchasedPanel_close", 3f);
            }
            else
            {
                not_enough_gems.SetActive(true);
            }


        }

        if (car_counter == 2)
        {
            if (PlayerPrefs.GetInt("gems") >= 6)
            {
                PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") - 6);
                PlayerPrefs.SetInt("turbo" + car_counter, 2);
                GameObject.Find("Buy2").GetComponent<Button>().interactable = false;
                buyFocus2.SetActive(true);
                finalPurchasedPanel_open();
                Invoke("finalPurchasedPanel_close", 3f);
            }
            else
            {
                not_enough_gems.SetActive(true);
            }


        }
        if (car_counter == 3)
        {
            if (PlayerPrefs.GetInt("gems") >= 9)
            {
                PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") - 9);
                PlayerPrefs.SetInt("turbo" + car_counter, 2);
                GameObject.Find("Buy2").GetComponent<Button>().interactable = false;
                buyFocus2.SetActive(true);
                finalPurchasedPanel_open();
                Invoke("finalPurchasedPanel_close", 3f);
            }
            else
            {
                not_enough_gems.SetActive(true);
            }


        }
        if (car_counter == 4)
        {
            if (PlayerPrefs.GetInt("gems") >= 12)
            {
                PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") - 12);
                PlayerPrefs.SetInt("turbo" + car_counter, 2);
                GameObject.Find("Buy2").GetComponent<Button>().interactable = false;
                buyFocus2.SetActive(true);
                finalPurchasedPanel_open();
                Invoke("finalPurchasedPanel_close", 3f);
            }
            else
            {
                not_enough_gems.SetActive(true);
            }


        }
        if (car_counter == 5)
        {
            if (PlayerPrefs.GetInt("gems") >= 17)
            {
                PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") - 17);
                PlayerPrefs.SetInt("turbo" + car_counter, 2);
                GameObject.Find("Buy2").GetComponent<Button>().interactable = false;
                buyFocus2.SetActive(true);
                finalPurchasedPanel_open();
                Invoke("finalPurchasedPanel_close", 3f);
            }
            else
            {
                not_enough_gems.SetActive(true);
            }


        }
        if (car_counter == 6)
        {
            if (PlayerPrefs.GetInt("gems") >= 20)
            {
                PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") - 20);
                PlayerPrefs.SetInt("turbo" + car_counter, 2);
                GameObject.Find("Buy2").GetComponent<Button>().interactable = false;
                buyFocus2.SetActive(true);
                finalPurchasedPanel_open();
                Invoke("finalPurchasedPanel_close", 3f);
            }
            else
            {
                not_enough_gems.SetActive(true);
            }


        }
        if (car_counter == 7)
        {
            if (PlayerPrefs.GetInt("gems") >= 20)
            {
                PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") - 20);
                PlayerPrefs.SetInt("turbo" + car_counter, 2);
                GameObject.Find("Buy2").GetComponent<Button>().interactable = false;
                buyFocus2.SetActive(true);
                finalPurchasedPanel_open();
                Invoke("finalPurchasedPanel_close", 3f);
            }
            else
            {
                not_enough_gems.SetActive(true);
            }


        }

    }

    /// <summary>
    /// Same flow for the tyres, with key tiers and button Buy3. Costs: car 1 3, car 2 6, car 3 9,
    /// car 4 12, car 5 16, car 6 20, car 7 27.
    /// </summary>
    public void buy_tiers()
    {

        if (car_counter == 1)
        {
            if (PlayerPrefs.GetInt("gems") >= 3)
            {
                PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") - 3);
                PlayerPrefs.SetInt("tiers" + car_counter, 2);
                GameObject.Find("Buy3").GetComponent<Button>().interactable = false;
                buyFocus3.SetActive(true);
                finalPurchasedPanel_open();
                Invoke("finalPurchasedPanel_close", 3f);
            }
            else
            {
                not_enough_gems.SetActive(true);
            }
        }
        if (car_counter == 2)
        {
            if (PlayerPrefs.GetInt("gems") >= 6)
            {
                PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") - 6);
                PlayerPrefs.SetInt("tiers" + car_counter, 2);
                GameObject.Find("Buy3").GetComponent<Button>().interactable = false;
                buyFocus3.SetActive(true);
                finalPurchasedPanel_open();
                Invoke("finalPurchasedPanel_close", 3f);
            }
            else
            {
                not_enough_gems.SetActive(true);
            }
        }
        if (car_counter == 3)
        {
            if (PlayerPrefs.GetInt("gems") >= 9)
            {
                PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") - 9);
                PlayerPrefs.SetInt("tiers" + car_counter, 2);
                GameObject.Find("Buy3").GetComponent<Button>().interactable = false;
                buyFocus3.SetActive(true);
                finalPurchasedPanel_open();
                Invoke("finalPurchasedPanel_close", 3f);
            }
            else
            {
                not_enough_gems.SetActive(true);
            }
        }
        if (car_counter == 4)
        {
            if (PlayerPrefs.GetInt("gems") >= 12)
            {
                PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") - 12);
                PlayerPrefs.SetInt("tiers" + car_counter, 2);
                GameObject.Find("Buy3").GetComponent<Button>().interactable = false;
                buyFocus3.SetActive(true);
                finalPurchasedPanel_open();
                Invoke("finalPurchasedPanel_close", 3f);
            }
            else
            {
                not_enough_gems.SetActive(true);
            }
        }
        if (car_counter == 5)
        {
            if (PlayerPrefs.GetInt("gems") >= 16)
            {
                PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") - 16);
                PlayerPrefs.SetInt("tiers" + car_counter, 2);
                GameObject.Find("Buy3").GetComponent<Button>().interactable = false;
                buyFocus3.SetActive(true);
                finalPurchasedPanel_open();
                Invoke("finalPurchasedPanel_close", 3f);
            }
            else
            {
                not_enough_gems.SetActive(true);
            }
        }
        if (car_counter == 6)
        {
            if (PlayerPrefs.GetInt("gems") >= 20)
            {
                PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") - 20);
                PlayerPrefs.SetInt("tiers" + car_counter, 2);
                GameObject.Find("Buy3").GetComponent<Button>().interactable = false;
                buyFocus3.SetActive(true);
                finalPurchasedPanel_open();
                Invoke("finalPurchasedPanel_close", 3f);
            }
            else
            {
                not_enough_gems.SetActive(true);
            }
        }
        if (car_counter == 7)
        {
            if (PlayerPrefs.GetInt("gems") >= 27)
            {
                PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") - 27);
                PlayerPrefs.SetInt("tiers" + car_counter, 2);
                GameObject.Find("Buy3").GetComponent<Button>().interactable = false;
                buyFocus3.SetActive(true);
                finalPurchasedPanel_open();
                Invoke("finalPurchasedPanel_close", 3f);
            }
            else
            {
                not_enough_gems.SetActive(true);
            }

        }

    }
    /// <summary>
    /// The steering part costs a rewarded video instead of gems. rewadedint is raised before the ad
    /// request; with no video available, the method shows videoNotAvail and drops rewadedint back
    /// to 0.
    /// </summary>
    public void buy_steering()
    {
        rewadedint = 1;
        if (AdsManager.instance.isRewardedVideoAvailable())
        {
            AdsManager.instance.ShowRewardedVideoAd();
        }
        else
        {
            instance.videoNotAvail.SetActive(true);
            instance.rewadedint = 0;
        }


    }

    /// <summary>
    /// Runs after a rewarded video for the current car, cars 1 to 7. The first video, when that
    /// car's Steeringvideo is 0, sets steering to 2 and updates Buy4 and its marker; every call
    /// adds 1 to the car's Steeringvideo count. Example: Steeringvideo4 = 0 grants the part and
    /// sets the count to 1, and a later call only raises it to 2. Car 0 has no branch. Update
    /// rewrites steeringVideoCounter from the current car's key on the next frame.
    /// </summary>
    public void rewarded_video_callback_buySteering()
    {
        if (car_counter == 1)
        {
            if (PlayerPrefs.GetInt("Steeringvideo1") == 0)
            {

                PlayerPrefs.SetInt("steering" + car_counter, 2);
                GameObject.Find("Buy4").GetComponent<Button>().interactable = false;
                        buyFocus4.SetActive(true);
                        
                        
                        PlayerPrefs.SetInt("Steeringvideo1", PlayerPrefs.GetInt("Steeringvideo1") + 1);
                        steeringVideoCounter.text = PlayerPrefs.GetInt("Steeringvideo1").ToString();

            }
            else
            {
                PlayerPrefs.SetInt("Steeringvideo1", PlayerPrefs.GetInt("Steeringvideo1") + 1);
                steeringVideoCounter.text = PlayerPrefs.GetInt("Steeringvideo1").ToString();
            }
        }
        if (car_counter == 2)
        {
            if (PlayerPrefs.GetInt("Steeringvideo2") == 0)
            {

                PlayerPrefs.SetInt("steering" + car_counter, 2);
                GameObject.Find("Buy4").GetComponent<Button>().interactable = false;
                buyFocus4.SetActive(true);
                
                PlayerPrefs.SetInt("Steeringvideo2", PlayerPrefs.GetInt("Steeringvideo2") + 1);
                steeringVideoCounter.text = PlayerPrefs.GetInt("Steeringvideo1").ToString();
            }
            else
            {
                PlayerPrefs.SetInt("Steeringvideo2", PlayerPrefs.GetInt("Steeringvideo2") + 1);
                steeringVideoCounter.text = PlayerPrefs.GetInt("Steeringvideo1").ToString();
            }
        }
        if (car_counter == 3)
        {
            if (PlayerPrefs.GetInt("Steeringvideo3") == 0)
            {

                PlayerPrefs.SetInt("steering" + car_counter, 2);
                GameObject.Find("Buy4").GetComponent<Button>().interactable = false;
                buyFocus4.SetActive(true);
                
                PlayerPrefs.SetInt("Steeringvideo3", PlayerPrefs.GetInt("Steeringvideo3") + 1);
                steeringVideoCounter.text = PlayerPrefs.GetInt("Steeringvideo1").ToString();
            }
            else
            {
                PlayerPrefs.SetInt("Steeringvideo3", PlayerPrefs.GetInt("Steeringvideo3") + 1);
                steeringVideoCounter.text = PlayerPrefs.GetInt("Steeringvideo1").ToString();
            }
        }
        if (car_counter == 4)
        {
            if (PlayerPrefs.GetInt("Steeringvideo4") == 0)
            {

                PlayerPrefs.SetInt("steering" + car_counter, 2);
                GameObject.Find("Buy4").GetComponent<Button>().interactable = false;
                buyFocus4.SetActive(true);
                
                PlayerPrefs.SetInt("Steeringvideo4", PlayerPrefs.GetInt("Steeringvideo4") + 1);
                steeringVideoCounter.text = PlayerPrefs.GetInt("Steeringvideo1").ToString();
            }
            else
            {
                PlayerPrefs.SetInt("Steeringvideo4", PlayerPrefs.GetInt("Steeringvideo4") + 1);
                steeringVideoCounter.text = PlayerPrefs.GetInt("Steeringvideo1").ToString();
            }
        }
        if (car_counter == 5)
        {
            if (PlayerPrefs.GetInt("Steeringvideo5") == 0)
            {

                PlayerPrefs.SetInt("steering" + car_counter, 2);
                GameObject.Find("Buy4").GetComponent<Button>().interactable = false;
                buyFocus4.SetActive(true);
                
                PlayerPrefs.SetInt("Steeringvideo5", PlayerPrefs.GetInt("Steeringvideo5") + 1);
                steeringVideoCounter.text = PlayerPrefs.GetInt("Steeringvideo1").ToString();
            }
            else
            {
                PlayerPrefs.SetInt("Steeringvideo5", PlayerPrefs.GetInt("Steeringvideo5") + 1);
                steeringVideoCounter.text = PlayerPrefs.GetInt("Steeringvideo1").ToString();
            }
        }
        if (car_counter == 6)
        {
            if (PlayerPrefs.GetInt("Steeringvideo6") == 0)
            {

                PlayerPrefs.SetInt("steering" + car_counter, 2);
                GameObject.Find("Buy4").GetComponent<Button>().interactable = false;
                buyFocus4.SetActive(true);
                
                PlayerPrefs.SetInt("Steeringvideo6", PlayerPrefs.GetInt("Steeringvideo6") + 1);
                steeringVideoCounter.text = PlayerPrefs.GetInt("Steeringvideo1").ToString();
            }
            else
            {
                PlayerPrefs.SetInt("Steeringvideo6", PlayerPrefs.GetInt("Steeringvideo6") + 1);
                steeringVideoCounter.text = PlayerPrefs.GetInt("Steeringvideo1").ToString();
            }
        }
        if (car_counter == 7)
        {
            if (PlayerPrefs.GetInt("Steeringvideo7") == 0)
            {

                PlayerPrefs.SetInt("steering" + car_counter, 2);
                GameObject.Find("Buy4").GetComponent<Button>().interactable = false;
                buyFocus4.SetActive(true);
               
                PlayerPrefs.SetInt("Steeringvideo7", PlayerPrefs.GetInt("Steeringvideo7") + 1);
                steeringVideoCounter.text = PlayerPrefs.GetInt("Steeringvideo1").ToString();
            }
            else
            {
                PlayerPrefs.SetInt("Steeringvideo7", PlayerPrefs.GetInt("Steeringvideo7") + 1);
                steeringVideoCounter.text = PlayerPrefs.GetInt("Steeringvideo1").ToString();
            }
        }
       
        rewadedint = 0;

    }



    /// <summary>
    /// Up to three speed upgrades per car at 5 gems each. Each adds 0.5 to MaximumVelocity, saves
    /// the new value as SpeedUpgraded, and steps the counter and the progress slider. Example: a
    /// car at 20 reaches 21.5 after three upgrades. The != 3 check and Update's button rules stop a
    /// fourth, and Update disables the button while the car is locked.
    /// </summary>
    public void speed_upgrade()
    {
        if (PlayerPrefs.GetInt("SpeedUpgradeCounter" + car_counter) != 3)
        {
            if (PlayerPrefs.GetInt("gems") >= 5)
            {
                speedUpgrade_counter = PlayerPrefs.GetInt("SpeedUpgradeCounter" + car_counter);
                speedUpgrade_counter++;
                PlayerPrefs.SetInt("SpeedUpgradeCounter" + car_counter, speedUpgrade_counter);
                cars.transform.GetChild(car_counter).gameObject.GetComponent<CarController>().MaximumVelocity = cars.transform.GetChild(car_counter).gameObject.GetComponent<CarController>().MaximumVelocity + 0.5f;
                speed_slider.GetComponent<Slider>().value = cars.transform.GetChild(car_counter).gameObject.GetComponent<CarController>().MaximumVelocity;
                PlayerPrefs.SetFloat("SpeedUpgraded" + car_counter, cars.transform.GetChild(car_counter).gameObject.GetComponent<CarController>().MaximumVelocity);
                speed_up_slider.GetComponent<Slider>().value = speed_up_slider.GetComponent<Slider>().value + 1;
                PlayerPrefs.SetFloat("speedupslider" + car_counter, speed_up_slider.GetComponent<Slider>().value);
                PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") - 5);
            }
            else
            {
                not_enough_gems.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Same scheme for acceleration: MassUpgradeCounter, +1 Acceleration per step saved as
    /// MassUpgraded, at 3 gems each.
    /// </summary>
    public void brake_upgrade()
    {
        if (PlayerPrefs.GetInt("MassUpgradeCounter" + car_counter) != 3)
        {
            if (PlayerPrefs.GetInt("gems") >= 3)
            {
                brakeUpgrade_counter = PlayerPrefs.GetInt("MassUpgradeCounter" + car_counter);
                brakeUpgrade_counter++;
                PlayerPrefs.SetInt("MassUpgradeCounter" + car_counter, brakeUpgrade_counter);
                cars.transform.GetChild(car_counter).gameObject.GetComponent<CarController>().Acceleration = cars.transform.GetChild(car_counter).gameObject.GetComponent<CarController>().Acceleration + 1;
                Mass_slider.GetComponent<Slider>().value = cars.transform.GetChild(car_counter).gameObject.GetComponent<CarController>().Acceleration;
                PlayerPrefs.SetFloat("MassUpgraded" + car_counter, cars.transform.GetChild(car_counter).gameObject.GetComponent<CarController>().Acceleration);
                mass_up_slider.GetComponent<Slider>().value = mass_up_slider.GetComponent<Slider>().value + 1;
                PlayerPrefs.SetFloat("massupslider" + car_counter, mass_up_slider.GetComponent<Slider>().value);
                PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") - 3);
            }
            else
            {
                not_enough_gems.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Same scheme for steering: EnginUpgradeCounter, +0.5 SteeringSpeed per step saved as
    /// EnginUpgraded, at 2 gems each.
    /// </summary>
    public void engin_upgrade()
    {
        if (PlayerPrefs.GetInt("EnginUpgradeCounter" + car_counter) != 3)
        {
            if (PlayerPrefs.GetInt("gems") >= 2)
            {
                enginUpgrade_counter = PlayerPrefs.GetInt("EnginUpgradeCounter" + car_counter);
                enginUpgrade_counter++;
                PlayerPrefs.SetInt("EnginUpgradeCounter" + car_counter, enginUpgrade_counter);
                cars.transform.GetChild(car_counter).gameObject.GetComponent<CarController>().SteeringSpeed = cars.transform.GetChild(car_counter).gameObject.GetComponent<CarController>().SteeringSpeed + 0.5f;
                engin_slider.GetComponent<Slider>().value = cars.transform.GetChild(car_counter).gameObject.GetComponent<CarController>().SteeringSpeed;
                PlayerPrefs.SetFloat("EnginUpgraded" + car_counter, cars.transform.GetChild(car_counter).gameObject.GetComponent<CarController>().SteeringSpeed);
                engin_up_slider.GetComponent<Slider>().value = engin_up_slider.GetComponent<Slider>().value + 1;
                PlayerPrefs.SetFloat("enginupslider" + car_counter, engin_up_slider.GetComponent<Slider>().value);
                PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") - 2);
            }

            else
            {
                not_enough_gems.SetActive(true);
            }

        }



    }
    /// <summary>
    /// Accepts 0, 1 or 2 and writes it to both myGraphics and tab2; any other value leaves both
    /// keys unchanged.
    /// </summary>
    public void OnGraphicChange(int quality)
    {
        switch (quality)
        {
            case 0:
           PlayerPrefs.SetInt("myGraphics", 0);
                PlayerPrefs.SetInt("tab2", 0);
                break;
            case 1:
                PlayerPrefs.SetInt("myGraphics", 1);
                PlayerPrefs.SetInt("tab2", 1);
                break;

            case 2:
                PlayerPrefs.SetInt("myGraphics", 2);
                PlayerPrefs.SetInt("tab2", 2);
                break;
        }
    }



    /// <summary>
    /// The first call plays colorPicker, the second plays closepicker and resets the count, so
    /// calls alternate open and close. The Animator is enabled before each Play.
    /// </summary>
    public void open_close_color_picker()
    {
        open_close++;
        anim.GetComponent<Animator>().enabled = true;
        if (open_close == 1)
        {
            anim.GetComponent<Animator>().Play("colorPicker");
        }
        else if (open_close == 2)
        {
            anim.GetComponent<Animator>().Play("closepicker");
            open_close = 0;
        }
    }
    /// <summary>
    /// Same toggle for the upgrade panel; enabling anim1's Animator here undoes store_panel_rewind
    /// disabling it.
    /// </summary>
    public void open_close_upgrade_button()
    {
        open_close1++;
        anim1.GetComponent<Animator>().enabled = true;
        if (open_close1 == 1)
        {
            anim1.GetComponent<Animator>().Play("upgrade_animation");
        }
        else if (open_close1 == 2)
        {
            anim1.GetComponent<Animator>().Play("upgrade_close");
            open_close1 = 0;
        }
    }
    /// <summary>
    /// Opens the in-app panel after a 0.6 second rewind.
    /// </summary>
    public void inAppPanelFunc()
    {
        DOTween.SmoothRewindAll();
        Invoke("inAppPanelFunc_rewind", 0.6f);
    }
    /// <summary>
    /// Unless a top-menu button chose the position, opening from the spinner, profile, settings or
    /// bare menu scrolls to 1 and highlights Recommended. Any other context, such as the store,
    /// keeps the current inappScrololerValue.
    /// </summary>
    void inAppPanelFunc_rewind()
    {
        AdsManager.instance.LogEvent("Inapp Panel Screen");
        inappPanel.SetActive(true);
        if(IsTopinappbtns==false)
        {
            if (dailyReward.instance.spinner_panel.activeSelf)
            {

                inappScrololerValue = 1;
                RecommendedinappText.color = Color.yellow;
                gemsinappText.color = Color.white;
                coinsinappText.color = Color.white;
            }
            else if (profile_report.instance.profile_report_panel.activeSelf)
            {
                inappScrololerValue = 1;
                RecommendedinappText.color = Color.yellow;
                gemsinappText.color = Color.white;
                coinsinappText.color = Color.white;
            }
            else if (settings.instance.settingPanel.activeSelf)
            {
                inappScrololerValue = 1;
                RecommendedinappText.color = Color.yellow;
                gemsinappText.color = Color.white;
                coinsinappText.color = Color.white;
            }
            else if (menu.activeSelf && !dailyReward.instance.spinner_panel.activeSelf && !settings.instance.settingPanel.activeSelf && !profile_report.instance.profile_report_panel.activeSelf)
            {
                inappScrololerValue = 1;
                RecommendedinappText.color = Color.yellow;
                gemsinappText.color = Color.white;
                coinsinappText.color = Color.white;
            }
        }

        
        // Applied after inappPanel is activated, because GameObject.Find returns only active
        // objects.
        GameObject.Find("ScrollbarVertical_inapp").GetComponent<Scrollbar>().value = inappScrololerValue;

        // The side panels close after the context checks above, which read their active state.
        dailyReward.instance.spinner_panel.SetActive(false);
        profile_report.instance.profile_report_panel.SetActive(false);
        settings.instance.settingPanel.SetActive(false);



        DOTween.RestartAll();

        // Package 0's Animator is enabled on every open. The top-menu flag is then cleared so the
        // next open follows the context rules again.
        inappPackages[0].GetComponent<Animator>().enabled = true;
       IsTopinappbtns = false;
        if (AdsManager.instance._BoleanValues[4].value == true)
        {
            AdsManager.instance.ShowInterstitial();
        }
    }

    /// <summary>
    /// Stops all three package animators, then after 0.6 seconds resets the scroll to 1 and hides
    /// the panel.
    /// </summary>
    public void inAppPanelClose()
    {
        inappPackages[0].GetComponent<Animator>().enabled = false;
        inappPackages[1].GetComponent<Animator>().enabled = false;
        inappPackages[2].GetComponent<Animator>().enabled = false;

        DOTween.SmoothRewindAll();
       
        Invoke("inAppPanelClose_rewind", 0.6f);


    }
    void inAppPanelClose_rewind()
    {
        GameObject.Find("ScrollbarVertical_inapp").GetComponent<Scrollbar>().value = 1f;
        inappPanel.SetActive(false);
        DOTween.RestartAll();
    }
    /// <summary>
    /// recommend_anim, gems_anim and coins_anim each disable the other two package animators and
    /// highlight the matching tab text in yellow.
    /// </summary>
    void recommend_anim()
    {
        inappPackages[1].GetComponent<Animator>().enabled = false;
        inappPackages[2].GetComponent<Animator>().enabled = false;
        RecommendedinappText.color = Color.yellow;
        gemsinappText.color = Color.white;
        coinsinappText.color = Color.white;

    }
    void gems_anim()
    {
        inappPackages[0].GetComponent<Animator>().enabled = false;
        inappPackages[2].GetComponent<Animator>().enabled = false;
        RecommendedinappText.color = Color.white;
        gemsinappText.color = Color.yellow;
        coinsinappText.color = Color.white;

    }
    void coins_anim()
    {
        inappPackages[0].GetComponent<Animator>().enabled = false;
        inappPackages[1].GetComponent<Animator>().enabled = false;
        RecommendedinappText.color = Color.white;
        gemsinappText.color = Color.white;
        coinsinappText.color = Color.yellow;
    }
    /// <summary>
    /// The tab buttons scroll to a fixed position, enable that package's Animator and highlight its
    /// tab; they leave the other animators as they are.
    /// </summary>
    public void recommended_btn()
    {
        GameObject.Find("ScrollbarVertical_inapp").GetComponent<Scrollbar>().value = 1;
        inappPackages[0].GetComponent<Animator>().enabled = true;
        RecommendedinappText.color = Color.yellow;
        gemsinappText.color = Color.white;
        coinsinappText.color = Color.white;

    }
    public void gems_btn()
    {
        GameObject.Find("ScrollbarVertical_inapp").GetComponent<Scrollbar>().value = 0.516f;
        inappPackages[1].GetComponent<Animator>().enabled = true;
        RecommendedinappText.color = Color.white;
        gemsinappText.color = Color.yellow;
        coinsinappText.color = Color.white;

    }
    public void coins_btn()
    {
        GameObject.Find("ScrollbarVertical_inapp").GetComponent<Scrollbar>().value = 0.01553369f;
        inappPackages[2].GetComponent<Animator>().enabled = true;
        RecommendedinappText.color = Color.white;
        gemsinappText.color = Color.white;
        coinsinappText.color = Color.yellow;
    }
    /// <summary>
    /// Sets the flag, the scroll target and the highlight before opening, so inAppPanelFunc_rewind
    /// skips its context reset and lands on the gems section; coins_btn_topMenu does the same for
    /// coins.
    /// </summary>
    public void gems_btn_topMenu()
    {
        IsTopinappbtns = true;
        inappScrololerValue = 0.516f;
        inappPackages[1].GetComponent<Animator>().enabled = true;        
        RecommendedinappText.color = Color.white;
        gemsinappText.color = Color.yellow;
        coinsinappText.color = Color.white;
        inAppPanelFunc();
    }
    public void coins_btn_topMenu()
    {
        IsTopinappbtns = true;
        inappScrololerValue = 0.06018066f;
        inappPackages[2].GetComponent<Animator>().enabled = true;
        RecommendedinappText.color = Color.white;
        gemsinappText.color = Color.white;
        coinsinappText.color = Color.yellow;
        inAppPanelFunc();
    }

    public void Go()
    {
        DOTween.SmoothRewindAll();
      
        Invoke("Go_rewind", 0.4f);
    }

    /// <summary>
    /// Goes from the store to the level list. levels is activated before levelSelectionLogic so
    /// that method's Find calls succeed, and entry 1 of _BoleanValues gates an interstitial.
    /// </summary>
    void Go_rewind()
    {
        AdsManager.instance.LogEvent("Levels screen open");
        store.SetActive(false);
        levels.SetActive(true);

        DOTween.RestartAll();
        levelSelectionLogic();
        if (AdsManager.instance._BoleanValues[1].value == true)
        {
            AdsManager.instance.ShowInterstitial();
        }
    }
    /// <summary>
    /// Copies currentLevelis into LevelSelection and moves its selector onto level button
    /// currentLevelis - 1, so that value has to be a valid child index; Start seeds it as 1. The
    /// scrollbar jumps to one of six fixed positions by level group. The groups are not runs of
    /// numbers: level 7 shares the 9 to 11 position and level 17 the 19 to 21 one.
    /// </summary>
    public void levelSelectionLogic()
    {
        LevelSelection.instance.currentLevel = PlayerPrefs.GetInt("currentLevelis");
       
        LevelSelection.instance.selectorLevels.transform.position = LevelSelection.instance.levels.transform.GetChild(PlayerPrefs.GetInt("currentLevelis") - 1).transform.position;
        if (LevelSelection.instance.currentLevel >= 1 && LevelSelection.instance.currentLevel <= 4)
        {
            levels.transform.GetChild(1).GetComponent<Scrollbar>().value = 0.0f;
        }
        else if (LevelSelection.instance.currentLevel == 5 || LevelSelection.instance.currentLevel == 6 || LevelSelection.instance.currentLevel == 8)
        {
            levels.transform.GetChild(1).GetComponent<Scrollbar>().value = 0.2142411f;
        }
        else if ((LevelSelection.instance.currentLevel >= 9 && LevelSelection.instance.currentLevel <= 11) || LevelSelection.instance.currentLevel == 7)
        {
            levels.transform.GetChild(1).GetComponent<Scrollbar>().value = 0.4262947f;
        }
        else if (LevelSelection.instance.currentLevel >= 12 && LevelSelection.instance.currentLevel <= 14)
        {
            levels.transform.GetChild(1).GetComponent<Scrollbar>().value = 0.6363372f;
        }
        else if (LevelSelection.instance.currentLevel == 15 || LevelSelection.instance.currentLevel == 16 || LevelSelection.instance.currentLevel == 18)
        {
            levels.transform.GetChild(1).GetComponent<Scrollbar>().value = 0.8539634f;
        }
        else if ((LevelSelection.instance.currentLevel >= 19 && LevelSelection.instance.currentLevel <= 21) || LevelSelection.instance.currentLevel == 17)
        {
            levels.transform.GetChild(1).GetComponent<Scrollbar>().value = 1f;
        }

        #region top menu level screen
        // Each stage text shows total_stars capped at that stage's threshold of 13, 26 or 40.
        // Example: total_stars 30 shows 13, 26 and 30. Crowns use 9, 20 and 34 the same way.
        if (total_stars >= 13)
        {
            GameObject.Find("stage1StarsText").GetComponent<Text>().text = "13";
        }
        else
        {
            GameObject.Find("stage1StarsText").GetComponent<Text>().text = total_stars.ToString();
        }

        if (total_stars >= 26)
        {
            GameObject.Find("stage2StarsText").GetComponent<Text>().text = "26";
        }
        else
        {
            GameObject.Find("stage2StarsText").GetComponent<Text>().text = total_stars.ToString();
        }

        if (total_stars >= 40)
        {
            GameObject.Find("stage3StarsText").GetComponent<Text>().text = "40";
        }
        else
        {
            GameObject.Find("stage3StarsText").GetComponent<Text>().text = total_stars.ToString();
        }



        if (total_crowns >= 9)
        {
            GameObject.Find("stage1CrownText").GetComponent<Text>().text = "9";
        }
        else
        {
            GameObject.Find("stage1CrownText").GetComponent<Text>().text = total_crowns.ToString();
        }

        if (total_crowns >= 20)
        {
            GameObject.Find("stage2CrownText").GetComponent<Text>().text = "20";
        }
        else
        {
            GameObject.Find("stage2CrownText").GetComponent<Text>().text = total_crowns.ToString();
        }

        if (total_crowns >= 34)
        {
            GameObject.Find("stage3CrownText").GetComponent<Text>().text = "34";
        }
        else
        {
            GameObject.Find("stage3CrownText").GetComponent<Text>().text = total_crowns.ToString();
        }
        #endregion

    }




    /// <summary>
    /// Hides the notice that buy_steering shows when no rewarded video is available.
    /// </summary>
    public void close_videoNotAvail()
    {
        videoNotAvail.SetActive(false);
    }









}
