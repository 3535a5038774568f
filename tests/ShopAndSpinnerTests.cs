/*
 * Drives the menu's spinner wheel, daily-reward prompt, in-app shop, offer popups, video rewards
 * and play-services buttons through scripted commands, then checks saved player values, widget
 * state and log output. Each test seeds prefs, starts the game with ReturningPlayer or
 * Scenes.Boot, and issues Do steps whose waits let panel animations and the wheel finish before
 * Show, Int or Count inspect the result. A "seed" command placed before a spin or a menu return
 * makes the outcome repeatable, so each seed maps to a fixed sector or popup.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ShopAndSpinnerTests : GameTest
{
    /// <summary>
    /// Show prints colours in this form, and the shop test checks that the selected section title
    /// has Yellow and the others have White.
    /// </summary>
    const string Yellow = "color=RGBA(1, 0.922, 0.016, 1)";
    const string White = "color=RGBA(1, 1, 1, 1)";

    /// <summary>
    /// These are method names on inappCallingFunc, clicked one by one in the unpaid-purchase test,
    /// which expects one "answered unpaid" line for each of them plus one for the truck.
    /// </summary>
    static readonly string[] ShopButtons = { "removeAds", "gemPack1", "gemPack2", "coinPack1", "coinPack2", "coisnOffer",
        "madTruck", "gemsOffer", "unlockALlLevels", "unlockAllCars", "unlockAllGame" };

    /// <summary>Opens the spinner panel from the menu.</summary>
    void OpenSpinner() { Do("click dailyReward.spinner_reward_btn", "wait 0.6"); }

    /// <summary>Turns the wheel with that seed and waits until the wheel has stopped and announced its sector.</summary>
    void Spin(int seed) { Do("seed " + seed, "click FortuneWheelManager.TurnWheel", "wait 11"); }

    /// <summary>
    /// The 1.5 second wait lets the win panel close before the caller reads the prize, since gems
    /// and coins are only granted on closing.
    /// </summary>
    void ClosePrize() { Do("click FortuneWheelManager.CloseWinPanel", "wait 1.5"); }

    /// <summary>
    /// Regex.Escape makes the text match literally, so this counts its occurrences anywhere in the
    /// output logged so far in the test.
    /// </summary>
    int Count(string text) { return Regex.Matches(Out.ToString(), Regex.Escape(text)).Count; }

    [Fact]
    public void SpinnerChargesOnceThenGrantsTheSectorOnClose()
    {
        // 2500 pays for one 1000-coin spin, leaving 1500, which shows the second tap is not
        // charged.
        PlayerPrefs.SetInt("cash", 2500);
        ReturningPlayer();
        OpenSpinner();
        Assert.Contains("active=true", Show("spinner_panel"));
        // The short wait reads the -1000 delta while the wheel is still turning, before the 11
        // second wait that lets it stop.
        Do("seed 1", "click FortuneWheelManager.TurnWheel", "wait 0.1");
        Assert.Contains("text=\"-1000\"", Show("CoinsDeltaText"));
        Do("click FortuneWheelManager.TurnWheel", "wait 11");   // a second tap while turning charges nothing
        Assert.Equal(1500, Int("cash"));
        // The win text already names the prize while gems are still 0, and the 2 gems arrive only
        // through ClosePrize.
        Assert.Contains("\"CONGRATULATION! YOU GOT 2 GEM\"", Show("winningText"));
        Assert.Equal(0, Int("gems"));
        ClosePrize();
        Assert.Equal(2, Int("gems"));
        Do("click dailyReward.Close_spinner_reward_btn", "wait 0.6");
        Assert.Contains("active=false", Show("spinner_panel"));
    }

    [Fact]
    public void SpinnerWithoutCashOffersTheShopOrAFreeSpinByVideo()
    {
        // Starting the counter at 2 lets the test check both that it is shown and that watching a
        // video raises it to 3.
        PlayerPrefs.SetInt("spinnerRewaredVideoCounter", 2);
        ReturningPlayer();
        OpenSpinner();
        Do("click FortuneWheelManager.TurnWheel");
        Assert.Contains("active=true", Show("CoinsEndedPanel"));
        Assert.Contains("text=\"2\"", Show("SpinnerRewardedVideoCounter"));
        // Seed 1 is set before the free spin so it lands on the 2-gem sector, and cash stays 0
        // because this spin charges nothing.
        Do("seed 1", "click FortuneWheelManager.watchRewardedVideoForSpinner");
        Assert.Contains("active=false", Show("CoinsEndedPanel"));
        Assert.Equal(3, Int("spinnerRewaredVideoCounter"));
        Do("wait 11");
        ClosePrize();
        Assert.Equal(2, Int("gems"));
        Assert.Equal(0, Int("cash"));

        // With no cash, each TurnWheel opens CoinsEndedPanel again, so both exits are tested:
        // closing it, and going to the shop, which also hides the spinner.
        Do("click FortuneWheelManager.TurnWheel", "click FortuneWheelManager.coinsendpanelClose");
        Assert.Contains("active=false", Show("CoinsEndedPanel"));
        Do("click FortuneWheelManager.TurnWheel", "click FortuneWheelManager.coinsendpanelGOtoInapp", "wait 0.7");
        Assert.Contains("active=true", Show("inappPanel"));
        Assert.Contains("active=false", Show("spinner_panel"));
    }

    [Fact]
    public void DailyRewardPromptOpensTheRewardPanel()
    {
        ReturningPlayer();
        Assert.Contains("active=false", Show("goDailyRewadPanel"));
        // The reward prompt is hidden at start and shown after about 2 seconds.
        Do("wait 2");
        Assert.Contains("active=true", Show("goDailyRewadPanel"));
        Do("click MenuManager.goDailyRewardPanleReward", "wait 0.6");
        Assert.Contains("active=false", Show("goDailyRewadPanel"));
        Assert.Contains("active=true", Show("daily_Reward"));
        Do("click dailyReward.Close_daily_reward_btn", "wait 0.6");
        Assert.Contains("active=false", Show("daily_Reward"));
    }

    [Fact]
    public void InAppShopScrollsToAndHighlightsEachSection()
    {
        ReturningPlayer();
        Do("click MenuManager.coins_btn_topMenu", "wait 0.7");
        Assert.Contains("active=true", Show("inappPanel"));
        // Each section button scrolls the shop to a fixed value: coins 0.06, gems 0.516,
        // recommended 1.
        Assert.Contains("value=0.06", Show("ScrollbarVertical_inapp"));
        Assert.Contains(Yellow, Show("coinsinappText"));
        Assert.Contains(White, Show("RecommendedinappText"));

        Do("click MenuManager.gems_btn");
        Assert.Contains("value=0.516", Show("ScrollbarVertical_inapp"));
        Assert.Contains(Yellow, Show("gemsinappText"));
        Assert.Contains(White, Show("coinsinappText"));
        Do("click MenuManager.recommended_btn");
        Assert.Contains("value=1", Show("ScrollbarVertical_inapp"));
        Assert.Contains(Yellow, Show("RecommendedinappText"));

        Do("click MenuManager.inAppPanelClose", "wait 0.7");
        Assert.Contains("active=false", Show("inappPanel"));
        Assert.Contains("animator=off", Show("inappPackage0"));
    }

    [Fact]
    public void EveryPurchaseIsAnsweredUnpaidAndGrantsNothing()
    {
        PlayerPrefs.SetInt("cash", 300);
        PlayerPrefs.SetInt("gems", 4);
        ReturningPlayer();
        // The keys cover currency, ad removal, a car, levels, level unlocks and parts, and are
        // read before and after so any grant would show up as a change.
        var keys = new[] { "cash", "gems", "Removeads", "LockCar7", "levels", "unlockAllLevels", "engin1", "steering7" };
        var before = keys.Select(Int).ToArray();
        Do("click MenuManager.inAppPanelFunc", "wait 0.7");
        foreach (var b in ShopButtons) Do("click inappCallingFunc." + b);
        Do("click MenuManager.buy_inapp_truck");
        Assert.Equal(ShopButtons.Length + 1, Count("answered unpaid"));
        Assert.Equal(0, Count("Purchase done"));
        Assert.Equal(before, keys.Select(Int).ToArray());
        // Level21 stays locked because unlockAllLevels never went through.
        Assert.Contains("interactable=false", Show("Level21"));
    }

    [Fact]
    public void WatchingVideosAddsGemsAndCash()
    {
        ReturningPlayer();
        // One gem video and one coin video from zero give 2 gems and 250 cash, and the top-bar
        // text updates at once.
        Do("click inappCallingFunc.gemsWatch", "click inappCallingFunc.coinsWatch", "wait 0.1");
        Assert.Equal(2, Int("gems"));
        Assert.Equal(250, Int("cash"));
        Assert.Contains("text=\"250\"", Show("cash"));
        Assert.Equal(0, MenuManager.instance.rewadedint);
    }

    [Fact]
    public void OfferPopupShowsOnReturningToTheMenuAndCloses()
    {
        ReturningPlayer();
        Assert.Contains("active=true", Show("popup3"));      // a returning player's start
        Do("wait 2", "click MenuManager.goDailyRewardPanleClose");
        Assert.Contains("active=false", Show("popups"));     // the reward prompt closed it
        // Seed 0 before back_menu makes the menu return pick popup4.
        Do("click MenuManager.store_panel", "wait 0.6", "seed 0", "click MenuManager.back_menu", "wait 0.5");
        Assert.Contains("active=true", Show("popups"));
        Assert.Contains("active=true", Show("popup4"));
        Do("click inappCallingFunc.closePopups");
        Assert.Contains("active=false", Show("popups"));
        Assert.Contains("active=false", Show("popup4"));
    }

    [Fact]
    public void AchievementsLeaderboardAndPoints()
    {
        PlayerPrefs.SetInt("isSave", 1);
        Scenes.Boot();
        Do("click AA.show_acheivments", "wait 1");              // from the loading screen
        Do("click MenuManager.showAchievments", "click MenuManager.showTopPlayers");
        // Two show-achievements lines come from the loading-screen button and the menu button, and
        // one leaderboard line comes from showTopPlayers.
        Assert.Equal(2, Count("PlayGames: show achievements"));
        Assert.Equal(1, Count("PlayGames: show leaderboards"));

        // Two GetPoint calls give 2 points, and the next Restart reports that score to the
        // leaderboard and resets the display to 0.
        Do("click UIScript.Restart", "click UIScript.GetPoint", "click UIScript.GetPoint");
        Assert.Contains("text=\"2\"", Show("pointsText"));
        Do("click UIScript.Restart");
        Assert.Contains("score 2 to leaderboard YOUR_LEADERBOARD_ID", Out.ToString());
        Assert.Contains("text=\"0\"", Show("pointsText"));
    }

    [Fact]
    public void Wheel_EachSectorKindGrantsItsPrize()
    {
        // 4000 pays for four 1000-coin spins: 3000 after the turbo, 2000 after the gems, 1000 then
        // 1750 after the coin prize, and 750 after the empty spin.
        PlayerPrefs.SetInt("cash", 4000);
        ReturningPlayer();
        OpenSpinner();

        // Car part (seed 0, turbo): granted at once to the first car whose turbo is due.
        Spin(0);
        // turbo1 goes from 1 to 2 while turbo2 stays 1, so only the first car due gets the part.
        Assert.Equal(2, Int("turbo1"));
        Assert.Equal(1, Int("turbo2"));
        Assert.Contains("\"CONGRATULATION! YOU GOT TURBO\"", Show("winningText"));
        Assert.Contains("\"Temper\"", Show("winCarpartName"));
        Assert.Contains("\"Umbra\"", Show("turbo"));
        ClosePrize();
        Assert.Equal(3000, Int("cash"));
        Assert.Equal(0, Int("gems"));

        // Gems (seed 1, 2 gems): only on closing the panel, and once.
        Spin(1);
        Assert.Equal(0, Int("gems"));
        ClosePrize();
        // The second close grants nothing more, so gems stay at 2.
        ClosePrize();
        Assert.Equal(2, Int("gems"));
        Assert.Equal(2000, Int("cash"));

        // Coins (seed 2, 750): on closing the panel, shown on the wheel and in the top bar.
        Spin(2);
        Assert.Equal(1000, Int("cash"));
        ClosePrize();
        Assert.Equal(1750, Int("cash"));
        Assert.Contains("text=\"1750\"", Show("CurrentCoinsText"));
        Assert.Contains("text=\"1750\"", Show("cash"));

        // Empty (seed 3): no panel, nothing granted.
        Spin(3);
        Assert.Contains("active=false", Show("winPanel"));
        // Closing after an empty sector changes neither cash nor gems.
        ClosePrize();
        Assert.Equal(750, Int("cash"));
        Assert.Equal(2, Int("gems"));
        // Only turbo1 was raised, and every other tracked part is still 1.
        Assert.Equal(new[] { 2, 1, 1, 1, 1 }, new[] { "turbo1", "turbo2", "engin1", "tiers1", "steering1" }.Select(Int).ToArray());
    }

    [Fact]
    public void PaidUnlockAllGameGrantsLevelsCarsCashGemsAndRemovesAds()
    {
        PlayerPrefs.SetInt("cash", 100);
        PlayerPrefs.SetInt("gems", 5);
        ReturningPlayer();
        Do("click MenuManager.inAppPanelFunc", "wait 0.7");
        // Billing.Store now answers purchases as paid, so the same unlockAllGame click completes
        // and logs "Purchase done".
        Billing.Store.answerPaid = true;
        Do("click inappCallingFunc.unlockAllGame");
        Assert.Equal(1, Count("Purchase done: unlockallgame"));
        Assert.Equal(20, Int("levels"));
        Assert.Equal(1, Int("unlockAllLevels"));
        Assert.Contains("interactable=true", Show("Level21"));
        foreach (var part in new[] { "engin", "turbo", "tiers", "steering" })
            for (int car = 1; car <= 7; car++) Assert.Equal(2, Int(part + car));
        // The purchase adds 45000 cash to the starting 100 and 200 gems to the starting 5.
        Assert.Equal(45100, Int("cash"));
        Assert.Equal(205, Int("gems"));
        Assert.Equal(1, Int("Removeads"));
    }
}
