/*
 * Checks the main menu's two map tables: the fixed one under T and the scrolled one under G. Every
 * map must appear in both, and each locked map shows a lock panel and a price. Buying a map with
 * enough coins unlocks it in both tables and across a restart, while too few coins change nothing.
 * Choosing an unlocked map runs the loading screen and then joins the match. Paths are built as
 * table prefix + map name + child path.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MapsTests
{
    const string T = "Canvas/pnlMaps/Tables/", G = "Canvas/pnlMaps/scrMaps/TablesG/";

    static string Label(string path) => Host.Find(path).GetComponent<Text>().text;
    /// <summary>
    /// A map counts as locked while its own pnlLocked child is active; activeSelf ignores whether
    /// any parent is shown.
    /// </summary>
    static bool Locked(string table, string map) => Host.Find(table + map + "/pnlLocked").activeSelf;

    [Fact]
    public void TableShowsEveryMapWithPriceOnLockedOnes()
    {
        Boot.Fresh(0);
        foreach (Map m in Helpers.DataCont.allMapsForGame.MapsForGame)
            foreach (string table in new[] { T, G })
            {
                Assert.Equal(m.Name, Label(table + m.Name + "/MapName"));
                Assert.Equal(!m.Unlocked, Locked(table, m.Name));
                if (!m.Unlocked) Assert.Equal("30", Label(table + m.Name + "/pnlLocked/lblPrice"));
            }
        PlayerPrefs.SetString("BallTexture", "Subway"); // the picker's saved choice, kept until a drag
        // The picker takes the saved name only on the next frame, so one step runs before the
        // index is read. The test expects Subway at index 2.
        Host.Step();
        Assert.Equal(2, Object.FindObjectOfType<ScrollRectSnap>().currentSelectedIndex);
    }

    [Fact]
    public void BuyingTheTappedLockedMapUnlocksItForGoodAndTooFewCoinsKeepItLocked()
    {
        Boot.Fresh();
        PlayerPrefs.SetInt("Coins", 70);
        Host.Start(0);
        Host.Tap(T + "Western/pnlLocked/bntLocked");
        Host.Tap(T + "Garage/pnlLocked/bntLocked");
        // 70 coins buy Western and then Garage at 30 each: 70 - 30 - 30 = 10 remain.
        Assert.Equal(10, PlayerPrefs.GetInt("Coins"));
        // Each table has its own row object per map, so an unlock must show in both.
        Assert.False(Locked(T, "Garage") || Locked(G, "Garage") || Locked(T, "Western"));
        Assert.True(Locked(T, "Subway"));
        Assert.DoesNotContain(Host.Logs, l => l.Contains("Exception:"));

        // Dropping the cached data makes Host.Start rebuild it from prefs, so Garage stays
        // unlocked only if the purchase was saved.
        Helpers.DataCont = null;
        Host.Start(0);
        Assert.False(Locked(T, "Garage") || Locked(G, "Garage"));
        Assert.True(Helpers.DataCont.allMapsForGame.MapsForGame.Single(m => m.Name == "Garage").Unlocked);

        // 10 coins are short of the 30 price, so this tap shows the notification and leaves the
        // locks and the coins unchanged.
        Host.Tap(G + "Subway/pnlLocked/bntLocked");
        Assert.Equal("You don't have enough Coins. Get some!", Label("Canvas/pnlNotification/lblGNotificationText"));
        Assert.True(Locked(T, "Subway") && Locked(G, "Subway"));
        Assert.Equal(10, PlayerPrefs.GetInt("Coins"));
    }

    [Fact]
    public void ChoosingAnUnlockedMapShowsTheLoadingScreenAndJoinsItsMatch()
    {
        Boot.Fresh(0);
        // Western is still locked on a fresh start, so tapping its row must not bring up the
        // loading camera.
        Host.Tap(T + "Western");
        Assert.False(Host.Find("SplashScreenCamera").activeSelf);

        Host.Tap(T + "China");
        Host.Step();
        SplashScreen splash = Object.FindObjectOfType<SplashScreen>();
        // Maps each weapon ID listed for a medium map to its gun's name. An ID with no matching
        // gun gives null through ?. and matches no label.
        string[] names = splash.weponsForMediumMap.Select(id => Helpers.DataCont.allGunsAvailable.Find(g => g.ID == id)?.Name).ToArray();
        Assert.Equal(3, splash.gunNames.Select(t => t.text).Where(names.Contains).Distinct().Count());
        Assert.Equal("Loading...", Label("SplashScreenCamera/Canvas/splashText"));

        Host.Wait(1.2f);
        Assert.Equal("100 %", Label("SplashScreenCamera/Canvas/lblProgress"));
        Host.Wait(1f);
        // After 1.2 s the bar reads full, and one more second loads level 1. By then the splash
        // camera is gone and the GameManager has joined.
        Assert.Equal(1, Application.loadedLevel);
        Assert.Null(Host.Find("SplashScreenCamera"));
        Assert.True(Object.FindObjectOfType<GameManager>().joined);
    }
}
