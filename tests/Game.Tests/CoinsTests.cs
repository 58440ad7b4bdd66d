/*
 * Drives the shop scene (scene 0) through taps and direct calls and checks how coins are spent.
 * Each test starts from a fresh PlayerPrefs file, and the expected values assume 50 coins at that
 * start. After each purchase, upgrade or boost, the tests read the balance from PlayerPrefs and
 * compare it with label texts and button states. Dispose restores the Constants modes after each
 * test, because the last test switches single player off.
 */
using System;
using System.Globalization;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CoinsTests : IDisposable
{
    public void Dispose() => Boot.Modes();
    const string Cards = "Canvas/pnlGuns/GunsGrid/", Note = "Canvas/pnlNotification/lblGNotificationText";
    static string Label(string path) => Host.Find(path).GetComponent<Text>().text;
    static int Coins => PlayerPrefs.GetInt("Coins");

    [Fact]
    public void BuyingALockedGunTakesItsCostAndIsKeptTooFewCoinsChangesNothing()
    {
        Boot.Fresh(0);
        GunClass glock = GunDefinition.FindMyByID(2);
        Host.Tap("Canvas/pnlTop/btnCoins");
        Host.Tap("Canvas/pnlCoins/btnClose");
        Host.Tap(Cards + "Glock/btnBuy");
        Assert.Equal(50 - glock.gunLevels[0].cost, Coins);
        Assert.Equal((50 - glock.gunLevels[0].cost).ToString(), Label("Canvas/pnlTop/btnCoins/lblCoins"));
        Assert.Equal(Label("Canvas/pnlTop/btnCoins/lblCoins"), Label("Canvas/pnlCoins/lblCoins"));
        Assert.Equal("You have purchased Glock", Label(Note));
        // Once the gun is owned, its card offers the next level, so the price label moves from
        // level 0's cost to level 1's.
        Assert.Equal(glock.gunLevels[1].cost.ToString(), Label(Cards + "Glock/lblPrice"));
        // Dropping the shared data and restarting the scene makes everything load again from
        // PlayerPrefs. The next asserts therefore show the purchase was saved, not just held in
        // memory.
        Helpers.DataCont = null;
        GunDefinition.allMyGuns = null;
        Host.Start(0);
        Assert.True(GunDefinition.FindMyByID(2).Unlocked);
        Assert.Equal(0, GunDefinition.FindMyByID(2).GunLevel);

        // With only 3 coins the AK47 purchase fails. The notification appears, the balance stays
        // 3, and gun ID 8 stays locked.
        PlayerPrefs.SetInt("Coins", 3);
        Host.Tap(Cards + "AK47/btnBuy");
        Assert.Equal("You don't have enough Coins. Get some!", Label(Note));
        Assert.Equal(3, Coins);
        Assert.False(GunDefinition.FindMyByID(8).Unlocked);
    }

    [Fact]
    public void UpgradingAnOwnedGunTakesTheNextLevelsCostAndTheCardFollows()
    {
        Boot.Fresh(0);
        GunClass knife = GunDefinition.FindMyByID(1);
        // The knife starts owned with its buy button hidden. The tap below only reaches the button
        // if adding 500 experience has made it active.
        Assert.False(Host.Find(Cards + "Knife/btnBuy").activeSelf);
        Host.Find(Cards + "Knife").GetComponent<Gun>().AddExpirience(500);
        Host.Tap(Cards + "Knife/btnBuy");
        Assert.Equal(50 - knife.gunLevels[1].cost, Coins);
        Assert.Equal(1, knife.GunLevel);
        // The level label, the upgrade slider and the XP line all follow the new level 1.
        Assert.Equal("Level:  1", Label(Cards + "Knife/lblLevel"));
        Assert.Equal(1f, Host.Find(Cards + "Knife/spnlUpgrades").GetComponent<Slider>().value);
        Assert.Equal("XP: 500 / 700", Label(Cards + "Knife/pnlExperience/lblExperience"));
    }

    [Fact]
    public void ABoughtBoostCountsDownAndIsOfferedAgainOnceItEnds()
    {
        Boot.Fresh(0);
        // The variable is set only for this test and cleared in finally, so later tests run
        // without it.
        Environment.SetEnvironmentVariable("GAME_HOSTS", "time-service.example=127.0.0.1");
        try
        {
            GunClass knife = GunDefinition.FindMyByID(1);
            Host.Tap(Cards + "Knife/btnBoost");
            Host.Tap(Cards + "Knife/pnlBoost/btnYes");
            Host.Step(2);
            Assert.Equal(50 - knife.BoostCost, Coins);
            Assert.True(knife.BoostActive);
            DateTime end = Convert.ToDateTime(knife.boostEndTime);
            // The end time must fall within a day either side of BOOST_ACTIVE_DAYS from now. This
            // leaves room for clock and rounding differences.
            Assert.InRange((end - DateTime.Now).TotalDays, Constants.BOOST_ACTIVE_DAYS - 1, Constants.BOOST_ACTIVE_DAYS + 1);

            SetGunsModule module = Host.Find("Canvas/pnlGuns/GunsGrid").GetComponent<SetGunsModule>();
            // Passing a time directly, one day before the end, makes the card show exactly
            // 1d:00h:00m:00s left. The boost button stays hidden while the boost runs.
            module.SetBoosterDataAftherGetTimeResponce(end.AddDays(-1).ToString("MM/dd/yyyy h:mm:ss tt", CultureInfo.InvariantCulture));
            Assert.Equal("1d:00h:00m:00s", Label(Cards + "Knife/txtBoostTime"));
            Assert.False(Host.Find(Cards + "Knife/btnBoost").activeSelf);

            // One second past the end the boost counts as over, so the button comes back. A second
            // purchase then takes the boost cost again, giving 50 − 2 × cost.
            module.SetBoosterDataAftherGetTimeResponce(end.AddSeconds(1).ToString("MM/dd/yyyy h:mm:ss tt", CultureInfo.InvariantCulture));
            Assert.True(Host.Find(Cards + "Knife/btnBoost").activeSelf);
            Host.Tap(Cards + "Knife/btnBoost");
            Host.Tap(Cards + "Knife/pnlBoost/btnYes");
            Assert.Equal(50 - 2 * knife.BoostCost, Coins);
        }
        finally { Environment.SetEnvironmentVariable("GAME_HOSTS", null); }
    }

    [Fact]
    public void CoinItemsAreBoughtSavedAndTheirButtonsStopOffering()
    {
        Boot.Fresh(0);
        Assert.False(Host.Find("Canvas/pnlGuns/btnRadar").activeSelf); // no radar in single player
        // In multiplayer mode a restarted scene shows the radar button. Dispose restores the mode
        // afterwards.
        Constants.IS_SINGLE_PLAYER = false;
        Host.Start(0);
        Host.Tap("Canvas/pnlGuns/btnRadar");
        // 50 coins less the radar's price leaves 15, so the radar costs 35.
        Assert.Equal(15, Coins);
        Assert.Equal(1, PlayerPrefs.GetInt("Radar"));
        Assert.False(Host.Find("Canvas/pnlGuns/btnRadar").activeSelf);
        Shop shop = Host.Find("Shop").GetComponent<Shop>();
        shop.BuyNightVision();
        // With 15 coins night vision cannot be bought, so its pref stays 0.
        Assert.Equal("You don't have enough Coins. Get some!", Label(Note));
        Assert.Equal(0, PlayerPrefs.GetInt("NightVision"));

        // From 300 coins, night vision, thermal vision and ads control together cost 270 and leave
        // 30.
        PlayerPrefs.SetInt("Coins", 300);
        shop.BuyNightVision();
        shop.BuyThermalVision();
        Host.Tap("Canvas/pnlOptions/btnBuyAdsControl");
        Assert.Equal(30, Coins);
        Assert.Equal(1, PlayerPrefs.GetInt("NightVision"));
        Assert.Equal(1, PlayerPrefs.GetInt("ThermalVision"));
        Assert.True(PlayerPrefs.HasKey("AdsControlEnabled"));
        // After ads control is bought, its button is disabled and the ads toggle is on.
        Assert.False(Host.Find("Canvas/pnlOptions/btnBuyAdsControl").GetComponent<Button>().enabled);
        Assert.True(Host.Find("Canvas/pnlOptions/cbxAds").GetComponent<Toggle>().isOn);
    }
}
