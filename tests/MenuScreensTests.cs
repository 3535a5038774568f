/*
 * Drives the menu scene through scripted steps (clicks on named handlers, waits and key presses)
 * and checks the screens, saved preferences and race setup that result. Each test starts from
 * ReturningPlayer and chains Do steps. The waits let panel transitions finish before Show, Active,
 * Int and Pos read the state. Several tests call Scenes.Boot again to prove a value survived
 * through PlayerPrefs rather than staying in memory. Race reuses the garage-to-race path so a test
 * can check what reaches the race scene. The Rules_ tests pin down the level gates and the
 * back-key order with tables of inputs.
 */
using UnityEngine;
using Xunit;

public class MenuScreensTests : GameTest
{
    /// <summary>
    /// Looks an object up by name through Commands.Find and returns its world position; the
    /// selector tests compare two of these for exact equality, so a selector counts as on a button
    /// only when it sits at the same position.
    /// </summary>
    static Vector3 Pos(string name) { return Commands.Find(name).transform.position; }

    /// <summary>
    /// A level button counts as open only when its shown state reports interactable=true; Open(4)
    /// inspects the object named Level4.
    /// </summary>
    static bool Open(int level) { return Show("Level" + level).Contains("interactable=true"); }

    /// <summary>Garage, Go, level n, objective, play, then the race loads.</summary>
    void Race(int level)
    {
        // Each wait lets the previous panel finish switching before the next handler runs; the
        // closing wait 4 covers loading, so callers can assert on the race scene, which is named
        // "after".
        Do("click MenuManager.store_panel", "wait 1", "click MenuManager.Go", "wait 1",
           "click LevelSelection.OnClickLevel " + level, "click LevelSelection.nextToObjective", "wait 1",
           "click LevelSelection.play", "wait 4");
    }

    [Fact]
    public void PaintIsSavedAndAppliedOnTheNextVisitAndInTheRace()
    {
        ReturningPlayer();
        // The paint shop replaces store_out while it is shown, and the back button swaps them
        // again.
        Do("click MenuManager.store_panel", "wait 1", "click MenuManager.paint_car", "wait 1");
        Assert.True(Active("paint_shop"));
        Assert.False(Active("store_out"));
        // Two colours are picked in turn so the checks prove the latest pick wins: the body, the
        // saved index color_selected0 and the selector all follow colour 6, not colour 2.
        Do("click MenuManager.color2_paint");
        Assert.Contains("paint=RGBA(1, 0, 0, 1)", Show("body"));
        Do("click MenuManager.color6_paint");
        Assert.Contains("paint=RGBA(1, 0, 1, 1)", Show("body"));
        Assert.Equal(6, Int("color_selected0"));
        Assert.Equal(Pos("color6"), Pos("selector_color"));
        Do("click MenuManager.back_to_Store_out", "wait 1");
        Assert.False(Active("paint_shop"));
        Assert.True(Active("store_out"));

        // Booting again reloads the menu from saved preferences, so the same body colour here
        // proves the pick was saved; Race(2) then shows it is also applied to the car in the race.
        Scenes.Boot();
        Do("wait 1");
        Assert.Contains("paint=RGBA(1, 0, 1, 1)", Show("body"));
        Race(2);
        Assert.Equal("after", Engine.currentScene);
        Assert.Contains("paint=RGBA(1, 0, 1, 1)", Show("body"));
    }

    [Fact]
    public void ColourPickerAndUpgradeDrawerAlternateOpenAndClose()
    {
        ReturningPlayer();
        Do("click MenuManager.store_panel", "wait 1");
        // The upgrade button toggles anim1: the first press plays the opening state, the second
        // plays upgrade_close.
        Do("click MenuManager.open_close_upgrade_button");
        Assert.Contains("animator=on state=upgrade_animation", Show("anim1"));
        Do("click MenuManager.open_close_upgrade_button");
        Assert.Contains("state=upgrade_close", Show("anim1"));
        // The colour picker toggles anim in the same way; the third press checks that it reopens
        // after being closed.
        Do("click MenuManager.paint_car", "wait 1", "click MenuManager.open_close_color_picker");
        Assert.Contains("animator=on state=colorPicker", Show("anim"));
        Do("click MenuManager.open_close_color_picker");
        Assert.Contains("state=closepicker", Show("anim"));
        Do("click MenuManager.open_close_color_picker");
        Assert.Contains("state=colorPicker", Show("anim"));
    }

    [Fact]
    public void LevelScreenShowsProgressAndMovesTheSelector()
    {
        // Saved progress: three levels reached, current level 3, 3 stars on level 1, 2 stars on
        // level 2 and 1 crown on level 1.
        PlayerPrefs.SetInt("levels", 3);
        PlayerPrefs.SetInt("currentLevelis", 3);
        PlayerPrefs.SetInt("S_level1", 3);
        PlayerPrefs.SetInt("S_level2", 2);
        PlayerPrefs.SetInt("C_level1", 1);
        ReturningPlayer();
        Do("click MenuManager.store_panel", "wait 1", "click MenuManager.Go", "wait 1");
        Assert.True(Active("levels"));
        Assert.False(Active("store"));
        Assert.Equal(Pos("Level3"), Pos("selectorLevels"));
        Assert.Equal(3, LevelSelection.instance.currentLevel);
        // The stage totals add up the saved values: stars 3 + 2 = 5, crowns 1.
        Assert.Contains("text=\"5\"", Show("stage1StarsText"));
        Assert.Contains("text=\"1\"", Show("stage1CrownText"));
        var level2 = LevelSelection.instance.levels.transform.GetChild(1);
        // With 2 stars saved for level 2, that button's child at index 1 is white and its child at
        // index 2 is gray.
        Assert.Equal(Color.white, level2.GetChild(1).GetComponent<UnityEngine.UI.Image>().color);
        Assert.Equal(Color.gray, level2.GetChild(2).GetComponent<UnityEngine.UI.Image>().color);
        // With levels at 3, button 4 (one past the saved progress) opens and button 5 stays shut.
        Assert.True(Open(4));
        Assert.False(Open(5));

        Do("click LevelSelection.OnClickLevel 2");
        Assert.Equal(Pos("Level2"), Pos("selectorLevels"));
        Do("click MenuManager.back_store", "wait 1");
        Assert.True(Active("store"));
        Assert.False(Active("levels"));

        // The level screen can also be reached from the main menu, and it then replaces the menu.
        Do("click MenuManager.back_menu", "wait 1", "click MenuManager.levels_panel", "wait 1");
        Assert.True(Active("levels"));
        Assert.False(Active("menu"));
    }

    [Fact]
    public void ObjectiveShowsLapsAndCarNameAndClosesBack()
    {
        ReturningPlayer();
        // Level 5 is chosen and its objective is shown without playing.
        Do("click MenuManager.store_panel", "wait 1", "click MenuManager.Go", "wait 1",
           "click LevelSelection.OnClickLevel 5", "click LevelSelection.nextToObjective", "wait 1");
        Assert.True(Active("Objective5"));
        Assert.False(Active("levels"));
        // The objective reports 4 laps for level 5 and names Skid as the car when no other car was
        // chosen.
        Assert.Contains("active=true text=\"4\"", Show("totallLaps"));
        Assert.Contains("active=true text=\"Skid\"", Show("CarName"));
        // Closing the objective hides its lap text as well and returns to the level screen.
        Do("click LevelSelection.closeObjective", "wait 1");
        Assert.False(Active("Objective5"));
        Assert.False(Active("totallLaps"));
        Assert.True(Active("levels"));
    }

    [Fact]
    public void PlayLoadsTheRaceOfThatLevelAndCar()
    {
        // Unlocking car 1 lets next_car move to it, so the race checks the second car rather than
        // the default.
        PlayerPrefs.SetInt("LockCar1", 0);
        ReturningPlayer();
        Do("click MenuManager.store_panel", "wait 1", "click MenuManager.next_car", "click MenuManager.Go", "wait 1",
           "click LevelSelection.OnClickLevel 3", "click LevelSelection.nextToObjective", "wait 1",
           "click LevelSelection.play", "wait 1");
        // After only one second the loading screen is up and currentLevelis already holds 3, so
        // the level is saved before the race scene loads.
        Assert.True(Active("loading"));
        Assert.Equal(3, Int("currentLevelis"));
        Do("wait 3");
        Assert.Equal("after", Engine.currentScene);
        // The race shows Level3 with Temper active and Skid hidden, and level 3 counts 2 laps.
        Assert.True(Active("Level3"));
        Assert.True(Active("Temper"));
        Assert.False(Active("Skid"));
        Assert.Contains("text=\"Lap 1/2\"", Show("lapText"));
    }

    [Fact]
    public void BackKeyOnTheMenuAsksToQuit_NoStays_YesEnds()
    {
        ReturningPlayer();
        // Popups are closed first, because an open popup takes the Escape press before the quit
        // prompt does.
        Do("click inappCallingFunc.closePopups", "key Escape");
        Assert.True(Active("quitPanel"));
        Do("click MenuManager.quitNo");
        Assert.False(Active("quitPanel"));
        // No hides the prompt and requests nothing; only Yes sets quitRequested.
        Assert.False(Engine.quitRequested);
        Do("key Escape", "click MenuManager.quitYes");
        Assert.True(Engine.quitRequested);
    }

    [Fact]
    public void GraphicsChoiceIsSavedAndKeptOnRestart()
    {
        ReturningPlayer();
        // A valid choice is written to both myGraphics and tab2.
        Do("click MenuManager.OnGraphicChange 2");
        Assert.Equal(2, Int("myGraphics"));
        Assert.Equal(2, Int("tab2"));
        // Choice 7 leaves the saved value at 2, so out-of-range choices are not stored.
        Do("click MenuManager.OnGraphicChange 7");
        Assert.Equal(2, Int("myGraphics"));
        Application.persistentDataPath = Application.persistentDataPath; // a new process reads the saved file
        Scenes.Boot();
        Do("wait 1");
        Assert.Equal(2, Int("myGraphics"));
        Assert.Equal(2, Int("tab2"));
    }

    [Fact]
    public void UpgradeFromALostRaceOpensTheGarage_NextFromAWonRaceOpensTheLevels()
    {
        ReturningPlayer();
        Race(2);
        // All three rivals run their three laps before the player does, so the player places
        // fourth and loses; the 16-second wait lets the finish sequence reach the upgrade panel.
        Do("lap AiCar1", "lap AiCar1", "lap AiCar1", "lap AiCar2", "lap AiCar2", "lap AiCar2",
           "lap AiCar3", "lap AiCar3", "lap AiCar3", "lap", "lap", "lap", "wait 16");
        Assert.True(Active("upgrade_panel"));
        // Upgrade goes back to the Menu scene straight into the garage, and IsUpgradePanel reads 0
        // afterwards.
        Do("click gameplayManager.upgradeButton", "wait 4");
        Assert.Equal("Menu", Engine.currentScene);
        Assert.True(Active("store"));
        Assert.False(Active("menu"));
        Assert.Equal(0, Int("IsUpgradePanel"));

        Race(2);
        // The player finishes alone, so Next is enabled; it opens the level screen with the
        // selector on level 3, and IsNext reads 0 afterwards.
        Do("lap", "lap", "lap", "wait 5");
        Assert.Contains("interactable=true", Show("NextBtn"));
        Do("click gameplayManager.next", "wait 4");
        Assert.Equal("Menu", Engine.currentScene);
        Assert.True(Active("levels"));
        Assert.False(Active("menu"));
        Assert.Equal(0, Int("IsNext"));
        Assert.Equal(Pos("Level3"), Pos("selectorLevels"));
    }

    /// <summary>
    /// Reports whether the child at index 3 of the lerpCamera Managers object is active; nothing
    /// else about it is read.
    /// </summary>
    static bool EffectsManagerOn { get { return lerpCamera.instance.Managers.transform.GetChild(3).gameObject.activeSelf; } }

    [Fact]
    public void SettingsSaveTheVolumesThatTheNextRacePlaysAt()
    {
        ReturningPlayer();
        Do("click inappCallingFunc.closePopups", "click settings.setting_btn", "wait 1");
        Assert.True(Active("settingPanel"));
        Assert.Contains("value=1", Show("musicSlider"));
        // Music is set to 0.4 and audio to 0.2, then Escape closes the settings panel.
        Do("click settings.OnMusicChange 0.4", "click settings.OnAudioChange 0.2", "key Escape", "wait 1");
        Assert.False(Active("settingPanel"));
        Race(2);
        // The next race plays at the saved volumes, and with audio at 0.2 the effects manager
        // stays off.
        Assert.Contains("volume=0.4", Show("Music"));
        Assert.Contains("volume=0.2", Show("allAudios0"));
        Assert.False(EffectsManagerOn);

        // After a reboot the audio slider shows the saved 0.2; raising it to 0.8 and closing with
        // the close button turns the effects manager on in the next race.
        Scenes.Boot();
        Do("wait 1", "click settings.setting_btn", "wait 1");
        Assert.Contains("value=0.2", Show("audioSlider"));
        Do("click settings.OnAudioChange 0.8", "click settings.Close_setting_btn", "wait 1");
        Assert.False(Active("settingPanel"));
        Race(2);
        Assert.True(EffectsManagerOn);
    }

    [Fact]
    public void ProfileReportOpensAndTheBackKeyClosesIt()
    {
        ReturningPlayer();
        // One Escape closes the profile report and does not also open the quit prompt.
        Do("click inappCallingFunc.closePopups", "click profile_report.profile_report_btn", "wait 1");
        Assert.True(Active("profile_report_panel"));
        Do("key Escape", "wait 1");
        Assert.False(Active("profile_report_panel"));
        Assert.False(Active("quitPanel"));
    }

    /// <summary>
    /// Level buttons 1-6 open with progress alone; 7-11, 12-16 and 17-21 need both the stars and
    /// the crowns of their gate (13/9, 26/20, 40/34); nothing past the saved progress opens;
    /// unlocking all levels skips the gates; a stage's achievement comes only when its buttons open.
    /// </summary>
    [Fact]
    public void Rules_LevelButtonsOpenByProgressAndTheStarAndCrownGates()
    {
        // Clears all preferences and then spreads the star and crown totals three per level from
        // level 1; for example, 13 stars gives levels 1 to 4 three stars each, level 5 one, and
        // the rest 0. It then opens the level screen from the menu.
        void Boot(int levels, int stars, int crowns, int all = 0)
        {
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetInt("levels", levels);
            PlayerPrefs.SetInt("unlockAllLevels", all);
            for (int i = 1; i <= 21; i++)
            {
                PlayerPrefs.SetInt("S_level" + i, System.Math.Min(3, System.Math.Max(0, stars - 3 * (i - 1))));
                PlayerPrefs.SetInt("C_level" + i, System.Math.Min(3, System.Math.Max(0, crowns - 3 * (i - 1))));
            }
            ReturningPlayer();
            Do("click MenuManager.levels_panel", "wait 1");
        }

        // 12 stars is one short of the first gate's 13, so level 7 stays shut even though progress
        // allows it, and no stage 2 achievement is given.
        Boot(20, 12, 9);
        Assert.True(Open(6));
        Assert.False(Open(7));
        Assert.DoesNotContain("ACHIEVEMENT_ID_STAGE_2", PlayGamesScript.unlockedAchievements);
        // 13 stars but only 8 crowns: one crown short of 9 keeps level 7 shut.
        Boot(20, 13, 8);
        Assert.False(Open(7));
        // 25 stars meets the first gate but is one short of the second gate's 26, so 7 to 11 open
        // and 12 does not.
        Boot(20, 25, 30);
        Assert.True(Open(7) && Open(11));
        Assert.False(Open(12));
        // 26 stars and 20 crowns open up to 16 and give the stage 3 achievement, but not the stage
        // 4 one.
        Boot(20, 26, 20);
        Assert.True(Open(16));
        Assert.False(Open(17));
        Assert.Contains("ACHIEVEMENT_ID_STAGE_3", PlayGamesScript.unlockedAchievements);
        Assert.DoesNotContain("ACHIEVEMENT_ID_STAGE_4", PlayGamesScript.unlockedAchievements);
        // 40 stars and 34 crowns meet the last gate, opening 21 and giving the stage 4
        // achievement.
        Boot(20, 40, 34);
        Assert.True(Open(21));
        Assert.Contains("ACHIEVEMENT_ID_STAGE_4", PlayGamesScript.unlockedAchievements);
        // Ample stars cannot pass saved progress: with levels at 9, button 10 opens and 11 does
        // not.
        Boot(9, 60, 60);
        Assert.True(Open(10));
        Assert.False(Open(11));
        // unlockAllLevels opens every button with no stars at all, while the stage star text still
        // shows the real total of 0.
        Boot(20, 0, 0, 1);
        Assert.True(Open(21));
        Assert.Contains("text=\"0\"", Show("stage1StarsText"));
    }

    /// <summary>
    /// On the menu with every overlay open, each press closes one, in the code's order: spinner,
    /// settings, profile report, shop, popups, then the quit prompt; a turning wheel is skipped.
    /// </summary>
    [Fact]
    public void Rules_BackKeyClosesMenuOverlaysInTheCodeOrder()
    {
        PlayerPrefs.SetInt("cash", 5000);
        ReturningPlayer();
        // Opens the shop, the spinner, settings, the profile report and the popups, so every
        // overlay is up at once.
        Do("click MenuManager.inAppPanelFunc", "wait 1", "click dailyReward.spinner_reward_btn", "wait 1",
           "click settings.setting_btn", "wait 1", "click profile_report.profile_report_btn", "wait 1", "click inappCallingFunc.showPopups");
        string[] order = { "spinner_panel", "settingPanel", "profile_report_panel", "inappPanel", "popups" };
        for (int i = 0; i < order.Length; i++)
        {
            // Before press i, the overlays from index i on are still active and the earlier ones
            // are closed; at i = 2, for example, the spinner and settings are shut and the rest
            // are open.
            foreach (var name in order) Assert.Equal(System.Array.IndexOf(order, name) >= i, Active(name));
            Assert.False(Active("quitPanel"));
            Do("key Escape", "wait 1");
        }
        // Once every overlay is closed, the next Escape opens the quit prompt.
        Do("key Escape");
        Assert.True(Active("quitPanel"));
        Do("click MenuManager.quitNo");

        // seed 1 fixes the random outcome of the wheel; while the wheel turns, Escape leaves the
        // spinner open and goes on to the quit prompt.
        Do("click dailyReward.spinner_reward_btn", "wait 1", "seed 1", "click FortuneWheelManager.TurnWheel", "key Escape", "wait 1");
        Assert.True(Active("spinner_panel"));
        Assert.True(Active("quitPanel"));
    }

    /// <summary>
    /// Off the menu: purchased panel, buy panel, then the garage (to the menu); the paint shop
    /// back to the garage; the objective back to the levels, the levels back to the garage.
    /// </summary>
    [Fact]
    public void Rules_BackKeyClosesGarageScreensInTheCodeOrder()
    {
        PlayerPrefs.SetInt("gems", 50);
        ReturningPlayer();
        // Buying the car and then a part leaves the purchased panel on top of the buy-confirm
        // panel.
        Do("click inappCallingFunc.closePopups", "click MenuManager.store_panel", "wait 1", "click MenuManager.next_car",
           "click MenuManager.buy_confirm 1", "click MenuManager.buy_part", "wait 0.5", "click MenuManager.buy_confirm 2");
        Assert.True(Active("finalPurchasedPanel") && Active("buyConfirmPanel"));
        // Each Escape closes only the top panel: first the purchased panel, then buy-confirm, then
        // the garage itself, which returns to the menu.
        Do("key Escape");
        Assert.False(Active("finalPurchasedPanel"));
        Assert.True(Active("buyConfirmPanel"));
        Do("key Escape");
        Assert.False(Active("buyConfirmPanel"));
        Assert.True(Active("store"));
        Do("key Escape", "wait 1");
        Assert.False(Active("store"));
        Assert.True(Active("menu"));

        // From the paint shop, Escape returns to store_out.
        Do("click inappCallingFunc.closePopups", "click MenuManager.store_panel", "wait 1", "click MenuManager.paint_car", "wait 1", "key Escape", "wait 1");
        Assert.False(Active("paint_shop"));
        Assert.True(Active("store_out"));
        // From the objective, Escape returns to the level screen, and from there it returns to the
        // garage.
        Do("click inappCallingFunc.closePopups", "click MenuManager.Go", "wait 1", "click LevelSelection.nextToObjective", "wait 1");
        Assert.True(Active("totallLaps"));
        Do("key Escape", "wait 1");
        Assert.False(Active("totallLaps"));
        Assert.True(Active("levels"));
        Do("key Escape", "wait 1");
        Assert.False(Active("levels"));
        Assert.True(Active("store"));
    }
}
