/*
 * Checks in-race rules: the car that starts, steering, the boost tank, checkpoints, hurdles and
 * jumps, lap counting, and the rewards and progress saved at the finish. Race seeds preferences
 * from key and value pairs, boots a returning player and plays a level from the level screen.
 * Finish runs a whole race, with an optional drift first and a chosen number of rivals finishing
 * ahead, so the player places rivalsAhead + 1. The lap count for each level comes from
 * Scenes.Laps. The Rule_ tests loop over tables of cases and call Race for each one.
 */
using System.Linq;
using MoreMountains.HighroadEngine;
using UnityEngine;
using Xunit;

public class RaceTests : GameTest
{
    /// <summary>
    /// Indexed by level - 1, so Laps[1] is the lap count for level 2.
    /// </summary>
    static readonly int[] Laps = Scenes.Laps;

    /// <summary>A returning player with this saved progress (key, value, ...) opens the level screen and plays that level.</summary>
    void Race(int level, params object[] saved)
    {
        // Checked before each setup, so a script that threw during an earlier case of the same
        // test fails here with the captured output.
        Assert.True(Engine.exceptions == 0, "a script threw:\n" + Out);
        // saved alternates a string key and an int value; each value goes through SetInt, and an
        // odd count would leave the last key without a value.
        for (int i = 0; i < saved.Length; i += 2) PlayerPrefs.SetInt((string)saved[i], (int)saved[i + 1]);
        ReturningPlayer();
        Do("click MenuManager.levels_panel", "wait 1", "click LevelSelection.OnClickLevel " + level, "click LevelSelection.play", "wait 4");
        Assert.Equal("after", Engine.currentScene);
    }

    /// <summary>Drifts that many points, lets that many rivals run the whole race first, then drives it and waits for the complete panel.</summary>
    void Finish(int level, int drift = 0, int rivalsAhead = 0)
    {
        // The drift is applied only when a positive amount is given.
        if (drift > 0) Do("drift " + drift);
        // Rivals AiCar1 up to AiCar{rivalsAhead} each run every lap before the player starts; for
        // example, rivalsAhead 2 on level 2 places the player third.
        for (int r = 1; r <= rivalsAhead; r++)
            for (int k = 0; k < Laps[level - 1]; k++) Do("lap AiCar" + r);
        for (int k = 0; k < Laps[level - 1]; k++) Do("lap");
        // The complete panel appears about 4.1 seconds after the finish (1.6 + 2.5 in the laps
        // test), so 4.2 seconds is enough.
        Do("wait 4.2");
        Assert.Contains("active=true", Show("completePanel1"));
    }

    static Transform Player { get { return GameObject.FindWithTag("Player").transform; } }
    /// <summary>
    /// Checkpoints are scene objects named by their number.
    /// </summary>
    static Vector3 Checkpoint(int n) { return GameObject.Find(n.ToString()).transform.position; }
    static float NoS { get { return GamePlayController.instance.NoS; } }

    [Fact]
    public void RaceStartsOnTheChosenLevelWithThePaintedUpgradedCar()
    {
        PlayerPrefs.SetInt("gems", 5);
        PlayerPrefs.SetInt("LockCar3", 0);
        ReturningPlayer();
        // Three next_car presses reach car 3, which is unlocked above; colour 3 paints the body
        // blue.
        Do("click MenuManager.store_panel", "wait 1", "click MenuManager.next_car", "click MenuManager.next_car", "click MenuManager.next_car",
           "click MenuManager.speed_upgrade", "click MenuManager.paint_car", "wait 1", "click MenuManager.color3_paint",
           "click MenuManager.back_to_Store_out", "wait 1", "click MenuManager.Go", "wait 1",
           "click LevelSelection.OnClickLevel 5", "click LevelSelection.play", "wait 4");
        Assert.Equal("after", Engine.currentScene);
        Assert.Contains("active=true", Show("Level5"));
        Assert.Contains("active=false", Show("Level2"));
        var car = GameObject.Find("PlayerCars").transform.GetChild(3);
        Assert.True(car.gameObject.activeSelf);
        // The chosen car is active, sits at player_Pos and shows the upgraded stats and level 5's
        // four laps.
        Assert.Equal(GameObject.Find("player_Pos").transform.position, car.position);
        Assert.Contains("paint=" + Color.blue, Show("body"));
        var stats = Player.GetComponent<CarController>();
        Assert.Equal(new[] { 55.5f, 11f, 4.5f }, new[] { stats.MaximumVelocity, stats.Acceleration, stats.SteeringSpeed });
        Assert.Contains("text=\"Lap 1/4\"", Show("lapDisplay"));
        // Level 5 has 22 checkpoints registered.
        Assert.Equal(22, wrongDirection.instance.checkpoints.Length);
        Assert.Contains("audio=playing", Show("Music"));
    }

    [Fact]
    public void SteeringButtonsSetTheInputAndTurnTheWheel()
    {
        Race(2);
        var wheel = Player.GetChild(0);
        // Holding left sets the steering input to -1 and turns the wheel to a yaw between 330 and
        // 359, which is a left turn wrapped below 360.
        Do("click GamePlayController.steeringleftdown", "wait 0.1");
        Assert.Equal(-1f, GamePlayController.instance.mobileSteering);
        Assert.InRange(wheel.eulerAngles.y, 330f, 359f);
        Do("click GamePlayController.steeringleftup");
        Assert.Equal(0f, GamePlayController.instance.mobileSteering);
        // Releasing resets the input to 0 and returns the wheel to 0 within three decimal places.
        Assert.Equal(0f, wheel.eulerAngles.y, 3);
        Do("click GamePlayController.steeringrightdown", "wait 0.1");
        Assert.Equal(1f, GamePlayController.instance.mobileSteering);
        Assert.InRange(wheel.eulerAngles.y, 1f, 30f);
        Do("click GamePlayController.steeringrightup");
        Assert.Equal(0f, wheel.eulerAngles.y, 3);
    }

    [Fact]
    public void BoostDrainsTheTankWithFlameAndSound()
    {
        Race(2);
        // One second of boost brings NoS to between 55 and 60 and the bar to 0.49, with flame,
        // sound and forward force.
        Do("hold NOS", "wait 1");
        Assert.InRange(NoS, 55f, 60f);
        Assert.Contains("fill=0.49", Show("NOSREDUCE"));
        Assert.Contains("active=true", Show("NosFlame"));
        Assert.Contains("audio=playing", Show("booster"));
        Assert.True(Player.GetComponent<Rigidbody>().force.z > 0);
        // Releasing the boost turns the flame and sound off.
        Do("release NOS");
        Assert.Contains("active=false", Show("NosFlame"));
        Assert.Contains("audio=stopped", Show("booster"));
    }

    [Fact]
    public void CheckpointsCountInOrderAndRespawnTheCar()
    {
        Race(2);
        // Entering 4 after 2 skips 3, so the missing message shows and, 1.1 seconds later, the car
        // is put back at checkpoint 2 and the text clears.
        Do("enter 1", "enter 2", "enter 4");
        Assert.Contains("\"CheckPoint is Missing\"", Show("wrongDirectionText"));
        Do("wait 1.1");
        Assert.Equal(Checkpoint(2), Player.position);
        Assert.Contains("text=\" \"", Show("wrongDirectionText"));
        // Twenty-nine entries of checkpoint 1 show nothing, but the next entry into 2 shows Wrong
        // Direction and again respawns the car at 2.
        for (int k = 0; k < 29; k++) Do("enter 1");
        Assert.Contains("text=\" \"", Show("wrongDirectionText"));
        Do("enter 2");
        Assert.Contains("\"Wrong Direction\"", Show("wrongDirectionText"));
        Do("wait 1.1");
        Assert.Equal(Checkpoint(2), Player.position);
        // The respawn button moves the car to the last checkpoint entered, 3.
        Do("enter 3", "click gameplayManager.respawnFunc");
        Assert.Equal(Checkpoint(3), Player.position);
    }

    [Fact]
    public void HurdlesTurnOrRespawnTheCarAndJumpsSlowTime()
    {
        Race(2);
        var body = Player.GetComponent<Rigidbody>();
        // Touching the hurdle while steering right applies 1050 torque on y; steering left instead
        // gives 200.
        Do("enter 1", "click GamePlayController.steeringrightdown", "hit hurdle", "stay hurdle");
        Assert.Equal(1050f, body.torque.y);
        Do("click GamePlayController.steeringrightup", "click GamePlayController.steeringleftdown", "stay hurdle", "click GamePlayController.steeringleftup");
        Assert.Equal(200f, body.torque.y);
        // After leaving the hurdle, the car stays at the origin; 51 more stay steps then respawn
        // it at checkpoint 1, the last one entered.
        for (int k = 0; k < 50; k++) Do("stay hurdle");
        Do("leave hurdle", "stay hurdle", "wait 0.2");
        Assert.Equal(new Vector3(0, 0, 0), Player.position);
        for (int k = 0; k < 51; k++) Do("stay hurdle");
        Do("wait 0.2");
        Assert.Equal(Checkpoint(1), Player.position);

        // A car entering the obstacle gives it 500 torque on y.
        Do("enter obstacle HardleCar");
        Assert.Equal(500f, GameObject.Find("obstacle").GetComponent<Rigidbody>().torque.y);

        // A jump switches to the jump camera and slows time to 0.6; both revert within two
        // seconds.
        Do("enter jump");
        Assert.Contains("active=true", Show("jumpCamera"));
        Assert.Equal(0.6f, Time.timeScale);
        Do("wait 2");
        Assert.Contains("active=false", Show("jumpCamera"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void LapsEndInFinishedAndTheCompletePanel()
    {
        Race(2);
        // The final lap bar appears only once the last lap, 3 of 3, begins.
        Do("lap");
        Assert.Contains("\"Lap 2/3\"", Show("lapDisplay"));
        Assert.Contains("active=false", Show("final_lap_bar"));
        Do("lap");
        Assert.Contains("active=true", Show("final_lap_bar"));
        // The third lap finishes the race: Finished, HUD hidden, finishing camera, Next enabled;
        // one capture is taken by 1.6 seconds, and the complete panel is up 2.5 seconds later with
        // 3 stars saved.
        Do("wait 2", "lap");
        Assert.Contains("\"Finished\"", Show("lapText"));
        Assert.Contains("active=false", Show("HUD"));
        Assert.Contains("active=true", Show("finishingCam1"));
        Assert.Contains("active=true", Show("finished"));
        Assert.Contains("interactable=true", Show("NextBtn"));
        Do("wait 1.6");
        Assert.Equal(1, captureandshare_evrilix.instance.captures);
        Assert.Contains("active=false", Show("completePanel1"));
        Do("wait 2.5");
        Assert.Contains("active=true", Show("completePanel1"));
        Assert.Equal(3, Int("S_level2"));
    }

    [Fact]
    public void FirstPlacePaysGemsAndUnlocksTheNextLevel()
    {
        Race(2);
        // First place on level 2 pays 5 gems and raises levels to 2.
        Finish(2);
        Assert.Contains("text=\"5\"", Show("gemsOnComplete"));
        Assert.Equal(5, Int("gems"));
        Assert.Equal(2, Int("levels"));
    }

    [Fact]
    public void DriftPointsBecomeCrownsAndCash()
    {
        Race(2);
        // 1450 drift points earn two of three crowns and 300 cash on level 2, and C_level2 is
        // saved as 2.
        Finish(2, drift: 1450);
        Do("wait 0.3");
        Assert.Contains("text=\"1450\"", Show("show_driftPoints"));
        Assert.Equal(new[] { true, true, false }, new[] { "c_filled0", "c_filled1", "c_filled2" }.Select(c => Show(c).Contains("active=true")));
        Assert.Contains("text=\"300\"", Show("cashOnComplete"));
        Assert.Equal(300, Int("cash"));
        Assert.Equal(2, Int("C_level2"));
    }

    [Fact]
    public void Rule_TheFinishCountsOnlyAfterEveryCheckpointOfTheLap()
    {
        Race(3);
        // After one lap, entering checkpoints 1 to 21 and the indicator still does not end the
        // race: the HUD stays and no complete panel appears within 5 seconds.
        Do("lap");
        for (int c = 1; c <= 21; c++) Do("enter " + c);
        Do("enter indicator", "wait 5");
        Assert.DoesNotContain("Finished", Show("lapText"));
        Assert.Contains("active=true", Show("HUD"));
        Assert.Contains("active=false", Show("completePanel1"));
    }

    [Fact]
    public void Rule_PlacesOneToThreeWinStarsAndNextWhilePlaceFourFails()
    {
        Race(2);
        // Third place still wins: 1 star, levels raised to 2, 2 gems and Next enabled.
        Finish(2, rivalsAhead: 2);
        Assert.Contains("text=\"3\"", Show("finishedPosition"));
        Assert.Contains("active=true", Show("position_image2"));
        Assert.Contains("interactable=true", Show("NextBtn"));
        Assert.Equal(new[] { 1, 2, 2 }, new[] { Int("S_level2"), Int("levels"), Int("gems") });

        Do("click gameplayManager.Retry", "wait 1");
        Assert.Contains("active=true", Show("Level2"));
        // Fourth place fails: Next is disabled, the stars stay at 1, gems reach 3 and cash reaches
        // 300; the upgrade panel appears only after a 6-second wait.
        Finish(2, rivalsAhead: 3);
        Assert.Contains("text=\"4\"", Show("finishedPosition"));
        Assert.Contains("sprite=positions_img3", Show("pos_img"));
        Assert.Contains("interactable=false", Show("NextBtn"));
        Assert.Equal(new[] { 1, 2, 3, 100 + 100 + 100 }, new[] { Int("S_level2"), Int("levels"), Int("gems"), Int("cash") });
        Assert.Contains("active=false", Show("upgrade_panel"));
        Do("wait 6");
        Assert.Contains("active=true", Show("upgrade_panel"));
    }

    [Fact]
    public void Rule_GemsFollowTheLevelGroupAndPlace()
    {
        // level, place, gems: the last level of a group and the first of the next.
        var cases = new[] { (4, 1, 5), (5, 2, 6), (9, 3, 4), (10, 1, 9), (13, 2, 7), (14, 3, 6), (17, 1, 12), (18, 2, 15), (21, 3, 10) };
        // Each case reboots with all levels unlocked and gems reset to 0, so the saved gems equal
        // that one race's award.
        foreach (var (level, place, gems) in cases)
        {
            Race(level, "unlockAllLevels", 1, "levels", 20, "gems", 0);
            Finish(level, rivalsAhead: place - 1);
            Assert.Equal(gems.ToString(), GameObject.Find("gemsOnComplete").GetComponent<UnityEngine.UI.Text>().text);
            Assert.Equal(gems, Int("gems"));
        }
    }

    [Fact]
    public void Rule_CrownThresholdsByLevelGroupAndTheBestCrownsKept()
    {
        // level, drift points, crowns, cash: each group's thresholds met or missed by one.
        var cases = new[] { (2, 1600, 3, 400), (9, 1599, 1, 400), (10, 1699, 1, 500), (14, 1199, 0, 100), (21, 1900, 2, 1500), (2, 1300, 1, 200) };
        // Cash is reset to 0 for each case, so it shows one race's pay; level 2 is played twice,
        // 1600 points then 1300.
        foreach (var (level, drift, crowns, cash) in cases)
        {
            Race(level, "unlockAllLevels", 1, "levels", 20, "cash", 0);
            Finish(level, drift);
            Do("wait 0.3");
            Assert.Equal(crowns, new[] { "c_filled0", "c_filled1", "c_filled2" }.Count(c => Show(c).Contains("active=true")));
            Assert.Equal(cash, Int("cash"));
        }
        // The saved crowns keep the best result: level 2's 3 crowns survive the later 1-crown
        // race.
        Assert.Equal(new[] { 3, 1, 1, 0, 2 }, new[] { 2, 9, 10, 14, 21 }.Select(l => Int("C_level" + l)));
    }

    [Fact]
    public void Rule_StageGatesAtLevelsSixElevenAndSixteen()
    {
        // gate level, stars and crowns it needs; the player has them all, or one crown too few.
        foreach (var (gate, stars, crowns) in new[] { (6, 13, 9), (11, 26, 20), (16, 40, 34) })
            foreach (int shortBy in new[] { 0, 1 })
            {
                // Stars are spread over the levels below the gate, and crowns start at level 2,
                // less shortBy; for example, gate 6 with crowns 9 and shortBy 1 saves 3, 3, 2 on
                // levels 2 to 4, a total of 8.
                PlayerPrefs.DeleteAll();
                for (int l = 1; l < gate; l++)
                {
                    PlayerPrefs.SetInt("S_level" + l, System.Math.Max(0, System.Math.Min(3, stars - 3 * (l - 1))));
                    if (l > 1) PlayerPrefs.SetInt("C_level" + l, System.Math.Max(0, System.Math.Min(3, crowns - shortBy - 3 * (l - 2))));
                }
                Race(gate, "levels", gate - 1);
                Finish(gate);
                // Winning the gate level always raises levels to the gate, but the current level
                // moves past it only when the gate is met.
                Assert.Equal(gate, Int("levels"));
                Assert.Equal(shortBy == 0 ? gate + 1 : gate, Int("currentLevelis"));
                // After Next, the button for the following level is usable only when no crown was
                // missing.
                Do("click gameplayManager.next", "wait 2");
                Assert.Contains("interactable=" + (shortBy == 0 ? "true" : "false"), Show("Level" + (gate + 1)));
            }
    }

    [Fact]
    public void Rule_AfterTheLastLevelRetryReplaysItAndNextWrapsToLevelOne()
    {
        // After the last level, Retry keeps 21, and Next wraps to level 1.
        Race(21, "levels", 20, "unlockAllLevels", 1);
        Finish(21);
        Do("click gameplayManager.Retry", "wait 1");
        Assert.Equal(21, LevelSelection.instance.currentLevel);
        Assert.Contains("active=true", Show("Level21"));
        Finish(21);
        Do("click gameplayManager.next", "wait 2");
        Assert.Equal(1, LevelSelection.instance.currentLevel);
    }

    [Fact]
    public void Rule_BoostStopsAtTheTankFloorAndRefillsOnlyWhileDrifting()
    {
        Race(2);
        // Three seconds of boost empty the tank to its floor of 4 to 5; the flame and sound stop
        // even though the boost is still held.
        Do("hold NOS", "wait 3");
        Assert.InRange(NoS, 4f, 5f);
        Assert.Contains("fill=0.02", Show("NOSREDUCE"));
        Assert.Contains("active=false", Show("NosFlame"));
        Assert.Contains("audio=stopped", Show("booster"));
        float floor = NoS;
        // Without drifting, the tank does not refill whether or not boost is held.
        Do("wait 1", "release NOS", "wait 1");
        Assert.Equal(floor, NoS);
        // Drifting for two seconds adds about 25 and lifts the bar to 0.33; with drift 0 the level
        // stays put.
        Do("drift 50", "wait 2");
        Assert.InRange(NoS, floor + 24f, floor + 26f);
        Assert.Contains("fill=0.33", Show("NOSREDUCE"));
        float refilled = NoS;
        Do("drift 0", "wait 1");
        Assert.Equal(refilled, NoS);
    }
}
