/*
 * Checks the main menu on level 0. It covers the coins, gun cards and map tables on a first start,
 * the notification label, and the more-games buttons. It also checks that a bought gun, a map
 * unlock and the option sliders survive a restart. Restart imitates a new launch inside the same
 * process by clearing the two cached statics before Host.Start, so only what was written to prefs
 * comes back.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    static string Label(string path) => Host.Find(path).GetComponent<Text>().text;

    // The next start of the game in this process: statics that a new process would not have are dropped.
    static void Restart()
    {
        // If these were kept, the next start would reuse the in-memory data and could pass without
        // anything having been saved.
        Helpers.DataCont = null;
        GunDefinition.allMyGuns = null;
        Host.Start(0);
    }

    [Fact]
    public void FirstStartShowsCoinsGunCardsMapTableAndPlaysMusic()
    {
        Boot.Fresh(0);
        // A fresh start shows 50 coins, the amount the cost check below subtracts from.
        Assert.Equal("50", Label("Canvas/pnlTop/btnCoins/lblCoins"));
        Transform cards = Host.Find("Canvas/pnlGuns/GunsGrid").transform;
        // There is one card per gun in allMyGuns and one table row per map.
        Assert.Equal(GunDefinition.allMyGuns.Count, cards.childCount);
        Assert.Equal("Glock", Label("Canvas/pnlGuns/GunsGrid/Glock/lblName"));
        Assert.Equal(Helpers.DataCont.allMapsForGame.MapsForGame.Count, Host.Find("Canvas/pnlMaps/Tables").transform.childCount);
        Assert.False(Host.Find("Canvas/pnlMaps/scrMaps/TablesG/China/pnlLocked").activeSelf);
        Assert.Equal("30", Label("Canvas/pnlMaps/scrMaps/TablesG/Western/pnlLocked/lblPrice"));
        // At least one AudioSource on the main camera must be playing a looping clip.
        Assert.Contains(Camera.main.GetComponents<AudioSource>(), s => s.isPlaying && s.loop && s.clip != null);
    }

    [Fact]
    public void SavedGunsCoinsAndMapUnlocksComeBackOnTheNextStart()
    {
        Boot.Fresh(0);
        Host.Tap("Canvas/pnlGuns/GunsGrid/Glock/btnBuy");
        Helpers.DataCont.allMapsForGame.MapsForGame.Find(m => m.Name == "Subway").Unlocked = true;
        // Only Subway is written back, so Garage keeps its default locked state after the restart.
        Helpers.DataCont.SaveMapDataToPlayerPrefs("Subway");
        Restart();
        // The test treats ID 2 as the bought Glock: the coins must read 50 minus the cost of its
        // first level.
        Assert.Equal((50 - GunDefinition.FindMyByID(2).gunLevels[0].cost).ToString(), Label("Canvas/pnlTop/btnCoins/lblCoins"));
        Assert.True(GunDefinition.FindMyByID(2).Unlocked);
        Assert.False(Host.Find("Canvas/pnlGuns/GunsGrid/Glock/btnBuy").activeSelf);
        Assert.False(Host.Find("Canvas/pnlMaps/Tables/Subway/pnlLocked").activeSelf);
        Assert.True(Host.Find("Canvas/pnlMaps/Tables/Garage/pnlLocked").activeSelf);
    }

    [Fact]
    public void GlobalNotificationShowsItsTextOnTheMenuLabel()
    {
        Boot.Fresh(0);
        Object.FindObjectOfType<DfManager>().GlobalNotification("Hello", true);
        // One frame lets the panel update before its label is read.
        Host.Step();
        Assert.Equal("Hello", Label("Canvas/pnlNotification/lblGNotificationText"));
        Assert.True(Host.Find("Canvas/pnlNotification").activeSelf);
    }

    [Fact]
    public void MoreGamesBannerAndLinkOpenTheStoreLinks()
    {
        Boot.Fresh(0);
        Host.Tap("Canvas/btnMoreGames");
        Host.Tap("Canvas/btnMoreGames/btnLink");
        // The two taps must open exactly these two URLs, in this order.
        Assert.Equal(new[] { "market://details?id=com.example.moregames", "https://www.example.com/games" }, Host.OpenedUrls);
    }

    [Fact]
    public void SoundAndSensitivitySettingsComeBackOnTheNextStart()
    {
        Boot.Fresh(0);
        // Host.Set gives each slider a value as a string. After Restart each slider must come back
        // from prefs, with the sensitivity compared to 3 decimals.
        Host.Set("Canvas/pnlOptions/sldMusic", "0.3");
        Host.Set("Canvas/pnlOptions/sldEffects", "0");
        Host.Set("Canvas/pnlOptions/sldSensitivity", "1.1");
        Restart();
        Host.Step();
        Assert.Equal(0.3f, Host.Find("Canvas/pnlOptions/sldMusic").GetComponent<Slider>().value);
        Assert.Equal(0f, Host.Find("Canvas/pnlOptions/sldEffects").GetComponent<Slider>().value);
        Assert.Equal(1.1f, Host.Find("Canvas/pnlOptions/sldSensitivity").GetComponent<Slider>().value, 3);
    }
}
