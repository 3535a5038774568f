/*
 * Plays race scenes through scripted steps and checks the HUD, positions, pause, cameras, tutorial
 * prompts and what follows a race. Tutorial takes a fresh player through saving a profile into
 * level 1. Level2 seeds a returning player on level 2 and plays it from the level screen. Laps
 * runs a number of laps for one car, and the tests order those calls to set who finishes where.
 * The Time.timeScale checks show that the tutorial slows the game to 0.04 while a prompt waits,
 * and that pause nearly stops it.
 */
using UnityEngine;
using Xunit;

public class RaceFlowTests : GameTest
{
    /// <summary>
    /// Parallel arrays: entry t is the focus prompt raised at tutorial trigger t + 1 and the button
    /// that dismisses it.
    /// </summary>
    static readonly string[] Prompts = { "rightFocus", "leftFocus", "boosterFocus", "camFocus", "respawnFocus" };
    static readonly string[] Buttons = { "Right_side", "Left_side", "Booster", "Cameras", "respawn_button" };

    /// <summary>A fresh player saves a profile: the tutorial (level 1) starts.</summary>
    void Tutorial()
    {
        // Saving a profile with a typed name starts the tutorial race, level 1, after the load
        // wait.
        Do("wait 1", "type nameText Alice", "click Userprofiler.saveButton", "wait 4");
        Assert.Contains("active=true", Show("Level1"));
    }

    /// <summary>A returning player who is on level 2 (with car 2 chosen, if asked) plays it from the level screen.</summary>
    void Level2(bool car2 = false)
    {
        // Sets the current level to 2 with level 1 starred; with car2, the saved car choice is 2
        // and that car is unlocked.
        PlayerPrefs.SetInt("currentLevelis", 2);
        PlayerPrefs.SetInt("S_level1", 3);
        if (car2) { PlayerPrefs.SetInt("car_counter_is", 2); PlayerPrefs.SetInt("LockCar2", 0); }
        ReturningPlayer();
        PlayFromLevelScreen();
    }

    void PlayFromLevelScreen()
    {
        // The level screen opens on the saved current level, so play starts it without choosing a
        // button.
        Do("click MenuManager.levels_panel", "wait 1", "click LevelSelection.play", "wait 4");
        Assert.Equal("after", Engine.currentScene);
    }

    /// <summary>
    /// An empty car name gives the bare lap command, which counts a lap for the player.
    /// </summary>
    void Laps(string car, int n) { for (int i = 0; i < n; i++) Do("lap " + car); }

    [Fact]
    public void RaceHudShowsPositionLapAndDriftPoints()
    {
        Level2();
        // PosTextures0 is first place; each rival lap drops the player one place and the player's
        // own lap lifts them back to first.
        Assert.Contains("texture=PosTextures0", Show("playerPos"));
        Assert.Contains("text=\"Lap 1/3\"", Show("lapText"));
        Do("lap AiCar1", "wait 0.1");
        Assert.Contains("texture=PosTextures1", Show("playerPos"));
        Do("lap AiCar2", "wait 0.1");
        Assert.Contains("texture=PosTextures2", Show("playerPos"));
        Do("lap", "wait 0.1");
        Assert.Contains("text=\"Lap 2/3\"", Show("lapText"));
        Assert.Contains("texture=PosTextures0", Show("playerPos"));
        // The drift points shown match the drift amount given.
        Do("drift 250", "wait 0.1");
        Assert.Contains("text=\"250\"", Show("driftPoint"));
    }

    [Fact]
    public void RivalsStopAfterTheirLastLapAndTheFinishCameraFollowsTheNext()
    {
        Level2();
        // After its last lap, AiCar1 still moves at 1.5 seconds and has stopped by 1.7 seconds.
        Laps("AiCar1", 3);
        Do("wait 1.5");
        Assert.Contains("stopped=false", Show("AiCar1"));
        Do("wait 0.2");
        Assert.Contains("stopped=true", Show("AiCar1"));
        // Once the player has finished, the finish camera follows the next unfinished rival,
        // AiCar2, and then AiCar3; l_cam3 turns on only after AiCar3 is done.
        Laps("", 3);
        Do("wait 3.2");
        Assert.Contains("follows=AiCar2", Show("RCC_Camera"));
        Laps("AiCar2", 3);
        Do("wait 0.1");
        Assert.Contains("follows=AiCar3", Show("RCC_Camera"));
        Assert.Contains("active=false", Show("l_cam3"));
        Laps("AiCar3", 3);
        Do("wait 0.1");
        Assert.Contains("active=true", Show("l_cam3"));
    }

    [Fact]
    public void PauseHalvesVolumesShowsTargetsAndNearlyStopsTime()
    {
        PlayerPrefs.SetFloat("menuAudio", 0.8f);
        PlayerPrefs.SetFloat("menuMusic", 0.6f);
        // The race starts at the saved menu volumes; pause halves both, 0.8 to 0.4 and 0.6 to 0.3,
        // and sets the time scale to 0.000001 instead of zero.
        Level2();
        Assert.Contains("volume=0.6", Show("Music"));
        Do("click gameplayManager.pause");
        Assert.Contains("active=true", Show("pausePanel"));
        Assert.Contains("volume=0.4", Show("allAudios0"));
        Assert.Contains("volume=0.3", Show("Music"));
        Assert.Equal(0.000001f, Time.timeScale);
        // The pause panel shows the drift targets, 1300 in DFPauseObj0 and 1600 in DFPauseObj2.
        Assert.Contains("text=\"1300\"", Show("DFPauseObj0"));
        Assert.Contains("text=\"1600\"", Show("DFPauseObj2"));
        // The banner shows one of two sprites, and the link expected from moreGameslinks depends
        // on which one is shown.
        bool first = Show("moreGames").Contains("sprite=moreGamesBanners1");
        Do("click gameplayManager.moreGameslinks", "click gameplayManager.Rate");
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.game" + (first ? "one" : "two"), Out.ToString());
        Assert.Contains("OpenURL: market://details?id=", Out.ToString());
        // Resume restores the time scale to 1, the volumes to their saved levels and hides the
        // pause panel.
        Do("click gameplayManager.resume");
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains("volume=0.8", Show("allAudios0"));
        Assert.Contains("volume=0.6", Show("Music"));
        Assert.Contains("active=false", Show("pausePanel"));
    }

    [Fact]
    public void HomeGrants1000CashOnlyTheFirstTimeAndPauseHomeLeaves()
    {
        Tutorial();
        // Home after the tutorial returns to the menu, grants 1000 cash and sets isSave to 1.
        Do("click tutorial.p1_off", "enter indicator", "click gameplayManager.Home", "wait 1");
        Assert.Equal("Menu", Engine.currentScene);
        Assert.Equal(1000, Int("cash"));
        Assert.Equal(1, Int("isSave"));

        PlayFromLevelScreen();
        // Leaving through the pause panel resets the time scale to 1, and cash stays at 1000, so
        // the grant is paid only once.
        Do("click gameplayManager.pause", "click gameplayManager.Home_pause", "wait 1");
        Assert.Equal("Menu", Engine.currentScene);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1000, Int("cash"));
    }

    [Fact]
    public void AfterALossOrAWinRetryReplaysTheSameLevelAndNextGoesOn()
    {
        Level2();
        // All three rivals finish before the player, so the race is lost and finishedfail shows.
        foreach (var car in new[] { "AiCar1", "AiCar2", "AiCar3", "" }) Laps(car, 3);
        Do("wait 1");
        Assert.Contains("active=true", Show("finishedfail"));
        // complete_Panel swaps the fail view for the complete panel, and the upgrade panel follows
        // about 9.5 seconds later.
        Do("click gameplayManager.complete_Panel");
        Assert.Contains("active=false", Show("finishedfail"));
        Assert.Contains("active=true", Show("completePanel1"));
        Do("wait 9.5");
        Assert.Contains("active=true", Show("upgrade_panel"));
        Do("click gameplayManager.CloseupgradePanel");
        Assert.Contains("active=false", Show("upgrade_panel"));

        // Lost: the same level again; won: the level moved on, and Retry steps back to it.
        for (int race = 0; race < 2; race++)
        {
            // On the first pass Retry replays the lost level 2; a win then moves the level to 3,
            // and on the second pass Retry steps back to 2.
            Do("click gameplayManager.Retry", "wait 0.1");
            Assert.Contains("active=true", Show("Level2"));
            Assert.Equal(2, LevelSelection.instance.currentLevel);
            Laps("", 3);
            Do("wait 4.5");
            Assert.Contains("interactable=true", Show("NextBtn"));
            Assert.Equal(3, LevelSelection.instance.currentLevel);
        }
    }

    [Fact]
    public void CameraChangerCyclesThreePresets()
    {
        Level2();
        // Four presses cover the three presets and wrap back to the first, each in FIXED mode.
        foreach (var preset in new[] { "distance=19 height=14", "distance=17 height=9", "distance=25 height=20", "distance=19 height=14" })
        {
            Do("click gameplayManager.camChanger");
            Assert.Contains(preset + " mode=FIXED", Show("RCC_Camera"));
        }
    }

    [Fact]
    public void TutorialPromptsInOrderThenFinishingOpensLevel2()
    {
        Tutorial();
        Assert.Contains("active=true", Show("panel1"));
        // The opening panel waits with time slowed to 0.04, and p1_off restores it to 1.
        Assert.Equal(0.04f, Time.timeScale);
        Do("click tutorial.p1_off", "wait 0.1");
        Assert.Equal(1f, Time.timeScale);

        Do("exit tutorialTrigger1");
        // After trigger 1 only the right arrow is highlighted, and the left arrow and camera
        // changer are disabled.
        Assert.Contains("color=RGBA(0.337, 0.835, 1, 1)", Show("ArrowRight"));
        Assert.Contains("interactable=false", Show("ArrowLeft"));
        Assert.Contains("interactable=false", Show("CamChanger"));
        for (int t = 0; t < 5; t++)
        {
            // Prompt t is raised by trigger t + 1, and the first trigger was already exited before
            // the loop.
            if (t > 0) Do("exit tutorialTrigger" + (t + 1));
            Assert.Contains("active=true", Show(Prompts[t]));
            Assert.Equal(0.04f, Time.timeScale);
            Do("click tutorial." + Buttons[t], "wait 0.1");
            Assert.Contains("active=false", Show(Prompts[t]));
            Assert.Equal(1f, Time.timeScale);
            // The respawn button stays usable after each prompt is dismissed.
            Assert.Contains("interactable=true", Show("Respawn"));
        }

        // The indicator finishes the tutorial: the complete panel replaces the HUD, the current
        // level is saved as 2, and Next opens the level screen on level 2.
        Do("enter indicator", "wait 0.2");
        Assert.Contains("active=true", Show("tutorialCompletePanel"));
        Assert.Contains("active=false", Show("HUD"));
        Assert.Equal(2, Int("currentLevelis"));
        Do("click gameplayManager.next", "wait 1.5");
        Assert.Contains("active=true", Show("levels"));
        Assert.Equal(2, LevelSelection.instance.currentLevel);
    }

    [Fact]
    public void SoundsWheelsAndTheChosenCar()
    {
        // With car 2 chosen, Umbra is the active car and Skid is hidden.
        Level2(car2: true);
        Assert.Contains("active=true", Show("Umbra"));
        Assert.Contains("active=false", Show("Skid"));
        Do("click gameplayManager.skidPlay");
        Assert.Contains("audio=playing", Show("skidmark_sound"));
        Do("click gameplayManager.skidStop");
        Assert.Contains("audio=stopped", Show("skidmark_sound"));
        Do("click gameplayManager.starHitAudio", "click gameplayManager.crownHitAudio", "click gameplayManager.tickHitAudio");
        for (int i = 0; i < 3; i++) Assert.Contains("audio=playing", Show("onlevelCompleteAudios" + i));
        // seed 1 fixes the random pick of the loading picture; only the sprite name prefix is
        // checked.
        Do("seed 1", "click gameplayManager.random_loading");
        Assert.Contains("sprite=loadingSprites", Show("loadingImage"));

        // The wheel's shown state changes within 0.02 seconds while racing, but stays the same
        // over 0.1 seconds once paused.
        var wheel = Show("wheel");
        Do("wait 0.02");
        Assert.NotEqual(wheel, Show("wheel"));
        Do("click gameplayManager.pause");
        wheel = Show("wheel");
        Do("wait 0.1");
        Assert.Equal(wheel, Show("wheel"));
    }

    [Fact]
    public void TutorialTriggersOutOfOrderRaiseNothing()
    {
        Tutorial();
        // Triggers 2 and 5 exited before trigger 1 raise no prompt, and time keeps running at 1.
        Do("click tutorial.p1_off", "exit tutorialTrigger2", "exit tutorialTrigger5", "wait 0.1");
        Assert.Contains("active=false", Show("leftFocus"));
        Assert.Contains("active=false", Show("respawnFocus"));
        Assert.Contains("interactable=true", Show("ArrowRight"));
        Assert.Equal(1f, Time.timeScale);

        // Re-entering trigger 1 after its prompt was dismissed raises nothing, and neither does
        // trigger 3 exited before trigger 2.
        Do("exit tutorialTrigger1", "click tutorial.Right_side", "exit tutorialTrigger1", "exit tutorialTrigger3", "wait 0.1");
        Assert.Contains("active=false", Show("rightFocus"));
        Assert.Contains("active=false", Show("boosterFocus"));
        Assert.Equal(1f, Time.timeScale);

        // The sequence goes on from where it was.
        Do("exit tutorialTrigger2", "wait 0.1");
        // Trigger 2 now raises its prompt, so out-of-order triggers did not reset the sequence.
        Assert.Contains("active=true", Show("leftFocus"));
        Assert.Equal(0.04f, Time.timeScale);
    }

    [Fact]
    public void TutorialAdvancesTheLevelOnlyOnce()
    {
        Tutorial();
        // Reaching the indicator twice moves the current level only once, from 1 to 2.
        Do("click tutorial.p1_off", "enter indicator", "enter indicator");
        Assert.Equal(2, Int("currentLevelis"));
        Assert.Equal(2, LevelSelection.instance.currentLevel);

        // Played again from the level screen: finishing it leaves the level where it is.
        Do("click gameplayManager.Home", "wait 1", "click MenuManager.levels_panel", "wait 1", "click LevelSelection.OnClickLevel 1");
        Do("click LevelSelection.play", "wait 4");
        // Replaying level 1 by hand and finishing it leaves the current level at 1 and keeps level
        // 1's 3 stars.
        Assert.Contains("active=true", Show("Level1"));
        Do("click tutorial.p1_off", "enter indicator");
        Assert.Contains("active=true", Show("tutorialCompletePanel"));
        Assert.Equal(1, Int("currentLevelis"));
        Assert.Equal(1, LevelSelection.instance.currentLevel);
        Assert.Equal(3, Int("S_level1"));
    }
}
