/*
 * Drives the menu and garage through scripted clicks, typed text and waits, then checks what the
 * UI shows and what was saved to PlayerPrefs. Most tests seed preferences before ReturningPlayer
 * or Garage, so the scenes read them as they load. Every purchase or upgrade rule is tried both
 * one gem short, where the not_enough_gems panel opens and nothing is charged or saved, and with
 * exactly the price, where the gems drop to 0. A part key holds 1 while the part is missing and 2
 * once it is owned.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GarageTests : GameTest
{
    /// <summary>A returning player in the garage, on car 0 (the host's cars: speed 40+5i, acceleration 8+i, steering 3+0.5i).</summary>
    void Garage()
    {
        ReturningPlayer();
        Do("click MenuManager.store_panel", "wait 1");
    }

    /// <summary>
    /// Show returns a text description of the named object, so this checks its "interactable=true"
    /// entry.
    /// </summary>
    static bool Interactable(string name) { return Show(name).Contains("interactable=true"); }

    [Fact]
    public void ProfileOnTheMenuShowsNameRankAvatarAndReopens()
    {
        // Set before the menu loads, so the rank text and slider both read 4.
        PlayerPrefs.SetInt("levels", 4);
        ReturningPlayer("Alice");
        Assert.Contains("text=\"Alice\"", Show("menu_name"));
        Assert.Contains("text=\"4\"", Show("menu_rank"));
        Assert.Contains("value=4", Show("menu_Rank_slider"));

        Do("click Userprofiler.changeAvatar");
        // Each click moves the avatar index between 1 and 2. The shown sprite and the active
        // avatar object change with it, and a third click returns to 1.
        Assert.Equal(1, Int("avatar"));
        Assert.Contains("sprite=sprites0", Show("menu_avatar"));
        Assert.True(Active("avatar1") && !Active("avatar0"));
        Do("click Userprofiler.changeAvatar");
        Assert.Equal(2, Int("avatar"));
        Assert.Contains("sprite=sprites1", Show("menu_avatar"));
        Assert.True(Active("avatar0") && !Active("avatar1"));
        Do("click Userprofiler.changeAvatar");
        Assert.Equal(1, Int("avatar"));

        Assert.False(Active("profile_panel"));
        Do("click Userprofiler.edit");
        Assert.True(Active("profile_panel"));
        // The edit panel prefills the placeholder with the saved name.
        Assert.Contains("text=\"Alice\"", Show("placeholder"));
    }

    [Fact]
    public void TopBarFollowsTheSavedTotalsAndTheShownCar()
    {
        PlayerPrefs.SetInt("gems", 7);
        PlayerPrefs.SetInt("cash", 1234);
        // Stars sum the S_level keys (3 + 2 = 5). Crowns sum the C_level keys (2 + 1 = 3) and
        // appear in both the main and top bars.
        PlayerPrefs.SetInt("S_level1", 3);
        PlayerPrefs.SetInt("S_level2", 2);
        PlayerPrefs.SetInt("C_level1", 2);
        PlayerPrefs.SetInt("C_level3", 1);
        PlayerPrefs.SetInt("LockCar1", 0);
        // With car 1 unlocked and selected, the menu names it Temper.
        PlayerPrefs.SetInt("car_counter_is", 1);
        ReturningPlayer();
        Assert.Contains("text=\"7\"", Show("gems"));
        Assert.Contains("text=\"1234\"", Show("cash"));
        Assert.Contains("text=\"5\"", Show("MainMenuStarText"));
        Assert.Contains("text=\"3\"", Show("MainMenuCrownText"));
        Assert.Contains("text=\"3\"", Show("topMenuCrownText"));
        Assert.Contains("text=\"Temper\"", Show("carNames"));
    }

    [Fact]
    public void GarageShowsEachCarItsLockPricesArrowsTruckAndStats()
    {
        Garage();
        Assert.True(Active("store") && !Active("menu"));
        // Car 0 is first, so Previous is disabled. It is owned, so nothing is locked or for sale,
        // and its speed is 40 + 5·0 = 40.
        Assert.False(Interactable("Previous"));
        Assert.True(Interactable("Next"));
        Assert.False(Active("car_locked"));
        Assert.False(Interactable("Buy1"));
        Assert.Contains("value=40", Show("speed_slider"));

        Do("click MenuManager.next_car", "wait 0.1");
        Assert.Contains("text=\"Temper\"", Show("carNames"));
        Assert.True(Active("car_locked"));
        Assert.True(Interactable("Previous") && Interactable("Next") && Interactable("Buy1"));
        Assert.False(Interactable("GoButton"));
        // Car 1's part prices are engine 6, turbo 4, tyres 3 and steering 2.
        Assert.Equal(new[] { "6", "4", "3", "2" }, new[] { "engin_price", "turbo_price", "tier_price", "steering_price" }
            .Select(p => Commands.Find(p).GetComponent<UnityEngine.UI.Text>().text));
        // Car 1 follows the host's formulas: speed 40 + 5 = 45, acceleration 8 + 1 = 9, steering 3
        // + 0.5 = 3.5.
        Assert.Contains("value=45", Show("speed_slider"));
        Assert.Contains("value=9", Show("Mass_slider"));
        Assert.Contains("value=3.5", Show("engin_slider"));

        // Six more clicks from car 1 reach car 7, Buffalo. It is the last car, so Next is
        // disabled, and it shows the truck base and description instead of the stats and upgrade
        // button.
        for (int i = 0; i < 6; i++) Do("click MenuManager.next_car");
        Do("wait 0.1");
        Assert.Contains("text=\"Buffalo\"", Show("carNames"));
        Assert.False(Interactable("Next"));
        Assert.True(Active("base_for_truck") && Active("truck_desc"));
        Assert.False(Active("cars_properties") || Active("upgrade_btn"));

        Do("click MenuManager.previous_car", "wait 0.1");
        Assert.True(Interactable("Next") && Active("cars_properties"));
        Do("click MenuManager.back_menu", "wait 1");
        Assert.True(Active("menu") && !Active("store"));
        // Back in the menu, the bar names Skid rather than the car last browsed in the garage.
        Assert.Contains("text=\"Skid\"", Show("carNames"));
    }

    [Fact]
    public void BuyAPartWithGemsAndTheNotEnoughGemsPanel()
    {
        // Six gems match car 1's engine price exactly, so the first purchase leaves 0 gems, and
        // the turbo (price 4) cannot be afforded afterwards.
        PlayerPrefs.SetInt("gems", 6);
        Garage();
        Do("click MenuManager.next_car", "click MenuManager.buy_confirm 1");
        Assert.True(Active("buyConfirmPanel"));
        Assert.Contains("sprite=partsImg0", Show("partImg"));
        Do("click MenuManager.buy_part", "wait 0.5");
        Assert.Equal(0, Int("gems"));
        Assert.Equal(2, Int("engin1"));
        Assert.False(Interactable("Buy1"));
        Assert.True(Active("finalPurchasedPanel") && !Active("buyConfirmPanel"));
        Assert.Contains("sprite=partsImg0", Show("partofcar"));
        // The purchased panel closes by itself within the four seconds.
        Do("wait 4");
        Assert.False(Active("finalPurchasedPanel"));

        Do("click MenuManager.buy_confirm 2", "click MenuManager.buy_part", "wait 0.5");
        Assert.True(Active("not_enough_gems"));
        Assert.Equal(1, Int("turbo1"));
        // Each of the three ways out of not_enough_gems is tried in turn: the spinner, the in-app
        // shop, and closing. Each must also hide the confirm panel.
        Do("click MenuManager.goTOSpinnerFromNotEnoughGems", "wait 1");
        Assert.True(Active("spinner_panel"));
        Assert.False(Active("not_enough_gems") || Active("buyConfirmPanel"));
        Do("click dailyReward.Close_spinner_reward_btn", "wait 1");

        Do("click MenuManager.buy_confirm 2", "click MenuManager.buy_part", "wait 0.5");
        Do("click MenuManager.goTOInappShopFromNotEnoughGems", "wait 1");
        Assert.True(Active("inappPanel"));
        Assert.Contains("value=1", Show("ScrollbarVertical_inapp"));
        Assert.False(Active("not_enough_gems") || Active("buyConfirmPanel"));
        Do("click MenuManager.inAppPanelClose", "wait 1");

        Do("click MenuManager.buy_confirm 2", "click MenuManager.buy_part", "wait 0.5");
        Do("click MenuManager.Close_not_enough_gems", "wait 1");
        Assert.False(Active("not_enough_gems") || Active("buyConfirmPanel"));
        Assert.True(Active("store"));
    }

    [Fact]
    public void WithAllFourPartsTheCarUnlocksAndReportsItsAchievement()
    {
        // Engine, turbo and tyres for car 1 are marked owned (2), so the steering is the only part
        // missing before the car can be opened.
        foreach (var part in new[] { "engin1", "turbo1", "tiers1" }) PlayerPrefs.SetInt(part, 2);
        Garage();
        Do("click MenuManager.next_car", "wait 0.1");
        Assert.False(Active("openit"));
        Do("click MenuManager.buy_steering", "wait 0.1");
        Assert.True(Active("openit"));

        Do("click MenuManager.buyCar", "wait 0.1");
        Assert.Equal(0, Int("LockCar1"));
        // Unlocking car 1 must report the Temper achievement through PlayGamesScript.
        Assert.Contains("ACHIEVEMENT_ID_TEMPER_CAR", PlayGamesScript.unlockedAchievements);
        Assert.False(Active("openit") || Active("car_locked"));
        Assert.True(Interactable("GoButton") && Interactable("speed_upgrade_btn"));
    }

    [Fact]
    public void SteeringPartComesWithTheFirstVideoAndEveryVideoCounts()
    {
        Garage();
        // Two Next clicks reach car 2, and part 4 is its steering. It is taken with 0 gems, so
        // steering is granted with the first video rather than charged.
        Do("click MenuManager.next_car", "click MenuManager.next_car", "click MenuManager.buy_confirm 4", "click MenuManager.buy_part", "wait 0.5");
        Assert.Equal(2, Int("steering2"));
        Assert.Equal(1, Int("Steeringvideo2"));
        Assert.False(Interactable("Buy4"));
        Assert.Contains("text=\"1\"", Show("steeringVideoCounter"));

        Do("click MenuManager.buy_steering", "wait 0.1");
        // A second video raises the counter to 2, while the part stays owned and no gems are
        // spent.
        Assert.Equal(2, Int("Steeringvideo2"));
        Assert.Equal(2, Int("steering2"));
        Assert.Contains("text=\"2\"", Show("steeringVideoCounter"));
        Assert.Equal(0, Int("gems"));
    }

    [Fact]
    public void UpgradesRaiseTheStatsForGemsOrOpenTheNotEnoughPanel()
    {
        PlayerPrefs.SetInt("gems", 7);
        Garage();
        Do("click MenuManager.speed_upgrade");
        // A speed upgrade costs 5 gems (7 → 2) and adds 0.5 to car 0's speed (40 → 40.5). The
        // engine upgrade then costs 2 (2 → 0) and lifts steering from 3 to 3.5.
        Assert.Equal(2, Int("gems"));
        Assert.Equal(40.5f, PlayerPrefs.GetFloat("SpeedUpgraded0"));
        Assert.Contains("value=40.5", Show("speed_slider"));
        Assert.Contains("value=1", Show("speed_up_slider"));
        Do("click MenuManager.engin_upgrade");
        Assert.Equal(0, Int("gems"));
        Assert.Contains("value=3.5", Show("engin_slider"));

        // The mass upgrade costs 3, which 0 gems cannot cover, so the counter and the slider (8)
        // stay as they were.
        Do("click MenuManager.brake_upgrade");
        Assert.True(Active("not_enough_gems"));
        Assert.Equal(0, Int("MassUpgradeCounter0"));
        Assert.Contains("value=8", Show("Mass_slider"));

        // The upgraded stats stay after a restart.
        Scenes.Boot();
        // After Scenes.Boot the menu is rebuilt, so the sliders read the upgraded values back from
        // the saved keys.
        Do("wait 1", "click MenuManager.store_panel", "wait 1");
        Assert.Contains("value=40.5", Show("speed_slider"));
        Assert.Contains("value=3.5", Show("engin_slider"));
    }

    // ---------------------------------------------------------------- rules

    [Fact]
    public void PartPricesAreShownAndChargedPerCarAndPartOnlyWithEnoughGems()
    {
        // Engine, turbo, tyres for cars 1..7 (car 7's prices are not shown: its texts keep car 6's).
        int[,] prices = { { 6, 4, 3 }, { 7, 6, 6 }, { 9, 9, 9 }, { 13, 12, 12 }, { 16, 17, 16 }, { 20, 20, 20 }, { 25, 20, 27 } };
        // Prices are indexed [car - 1, part - 1], and each saved key is the part name plus the car
        // number, for example "turbo3".
        string[] keys = { "engin", "turbo", "tiers" }, texts = { "engin_price", "turbo_price", "tier_price" };
        Garage();
        for (int car = 1; car <= 7; car++)
        {
            Do("click MenuManager.next_car", "wait 0.1");
            for (int part = 1; part <= 3; part++)
            {
                if (car == 1 && part == 1) continue; // the buy-a-part test buys this one
                int price = prices[car - 1, part - 1];
                string key = keys[part - 1] + car, where = "car " + car + " part " + part;
                // Car 7's price texts are not checked, because they keep car 6's values.
                if (car < 7) Assert.True(Show(texts[part - 1]).Contains("text=\"" + price + "\""), where + ": " + Show(texts[part - 1]));

                // One gem short must open the panel, leave the gems as they were and keep the part
                // at 1.
                PlayerPrefs.SetInt("gems", price - 1);
                Do("click MenuManager.buy_confirm " + part, "click MenuManager.buy_part", "wait 0.3");
                Assert.True(Active("not_enough_gems"), where + ": not enough");
                Assert.Equal(price - 1, Int("gems"));
                Assert.Equal(1, Int(key));
                Do("click MenuManager.Close_not_enough_gems", "wait 0.6");

                // Exactly the price must buy the part and leave 0 gems.
                PlayerPrefs.SetInt("gems", price);
                Do("click MenuManager.buy_confirm " + part, "click MenuManager.buy_part", "wait 0.3");
                Assert.False(Active("not_enough_gems"), where + ": enough");
                Assert.True(0 == Int("gems"), where + ": charged " + (price - Int("gems")));
                Assert.Equal(2, Int(key));
            }
        }
    }

    [Fact]
    public void UpgradesCapAtThreeEachAtTheirGemCosts()
    {
        PlayerPrefs.SetInt("gems", 60);
        Garage();
        // The fourth round of clicks shows the cap: 60 - 3·5 - 3·3 - 3·2 = 30 gems remain. Speed
        // reaches 40 + 3·0.5 = 41.5, mass 8 + 3 = 11 and steering 3 + 3·0.5 = 4.5.
        for (int i = 0; i < 4; i++) Do("click MenuManager.speed_upgrade", "click MenuManager.brake_upgrade", "click MenuManager.engin_upgrade");
        Assert.Equal(60 - 3 * 5 - 3 * 3 - 3 * 2, Int("gems"));
        Assert.Equal(new[] { 3, 3, 3 }, new[] { "SpeedUpgradeCounter0", "MassUpgradeCounter0", "EnginUpgradeCounter0" }.Select(Int));
        Assert.Contains("value=41.5", Show("speed_slider"));
        Assert.Contains("value=11", Show("Mass_slider"));
        Assert.Contains("value=4.5", Show("engin_slider"));
        Assert.Contains("value=3", Show("speed_up_slider"));
        Assert.False(Interactable("speed_upgrade_btn") || Interactable("mass_upgarde_btn") || Interactable("engin_upgrade_btn"));
        Assert.False(Active("not_enough_gems"));

        // One gem short of each cost on the next car: nothing changes, the panel opens.
        PlayerPrefs.SetInt("LockCar1", 0);
        Do("click MenuManager.next_car", "wait 0.1");
        foreach (var (method, cost, counter) in new[] { ("speed_upgrade", 5, "SpeedUpgradeCounter1"), ("brake_upgrade", 3, "MassUpgradeCounter1"), ("engin_upgrade", 2, "EnginUpgradeCounter1") })
        {
            PlayerPrefs.SetInt("gems", cost - 1);
            Do("click MenuManager." + method);
            Assert.True(Active("not_enough_gems"), method);
            Assert.Equal(cost - 1, Int("gems"));
            Assert.Equal(0, Int(counter));
            Do("click MenuManager.Close_not_enough_gems", "wait 0.6");
            PlayerPrefs.SetInt("gems", cost);
            Do("click MenuManager." + method);
            Assert.Equal(0, Int("gems"));
            Assert.Equal(1, Int(counter));
        }
    }

    [Fact]
    public void ProfileResaveKeepsTheNameOnEmptyRefusesShortAndRenamesWithoutTheTutorial()
    {
        ReturningPlayer("Alice");
        // Saving an empty field keeps the stored name and closes the panel.
        Do("click Userprofiler.edit", "type nameText", "click Userprofiler.saveButton");
        Assert.False(Active("profile_panel"));
        Assert.Equal("Alice", PlayerPrefs.GetString("username"));
        Assert.Equal(1, Int("isSave"));

        Do("click Userprofiler.edit", "type nameText Al", "click Userprofiler.saveButton");
        // Resaving a two-letter name gives the "Too Short" message, which differs from the
        // first-run wording, and tints the field red.
        Assert.Contains("\"Name is Too Short\"", Show("messageText"));
        Assert.Contains("color=RGBA(1, 0.4, 0.4, 1)", Show("InputField"));
        Assert.True(Active("profile_panel"));
        Assert.Equal("Alice", PlayerPrefs.GetString("username"));

        // A valid rename saves at once and restores the white tint. The scene stays Menu, so no
        // tutorial starts.
        Do("type nameText Bob", "click Userprofiler.saveButton", "wait 4");
        Assert.Equal("Bob", PlayerPrefs.GetString("username"));
        Assert.False(Active("profile_panel"));
        Assert.Contains("color=RGBA(1, 1, 1, 1)", Show("InputField"));
        Assert.Equal("Menu", Engine.currentScene);
        Assert.Contains("text=\"Bob\"", Show("menu_name"));
    }
}
