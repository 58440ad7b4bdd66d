/*
 * Checks the coin store in the main menu. Each active in-app pack gets one tile with its price and
 * coins, and tiles are numbered from 1 in the order of the active packs. An unpaid purchase
 * changes nothing, a paid one adds the pack's coins, and the product request at start lists every
 * SKU.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoreTests
{
    const string Tile3 = "Canvas/pnlCoins/Grid/Item3/";

    static string Label(string path) => Host.Find(path).GetComponent<Text>().text;

    static void OpenCoinsPanel()
    {
        Boot.Fresh(0);
        Host.Tap("Canvas/pnlTop/btnCoins");
        Host.Step();
    }

    [Fact]
    public void CoinsPanelShowsOneTilePerActivePackWithPriceAndCoins()
    {
        OpenCoinsPanel();
        var packs = Helpers.DataCont.inApps.Where(p => p.Active).ToList();
        // Inactive packs get no tile, and seven packs must be active.
        Assert.Equal(7, packs.Count);
        for (int i = 0; i < packs.Count; i++)
        {
            string tile = "Canvas/pnlCoins/Grid/Item" + (i + 1) + "/";
            Assert.Equal(packs[i].Price, Label(tile + "lblPrice"));
            Assert.Equal(packs[i].Coins.ToString(), Label(tile + "lblCoins"));
            // Each tile holds a child named after its SKU that carries a MarketItem.
            Assert.NotNull(Host.Find(tile + packs[i].Sku_item).GetComponent<MarketItem>());
        }
    }

    [Fact]
    public void UnpaidPurchaseLogsTheFailureAndChangesNothing()
    {
        OpenCoinsPanel();
        Host.Tap(Tile3 + "battleoverplanets_item3");
        // With no paid answer, the tap logs a purchase error naming the SKU, and the starting 50
        // coins stay.
        Assert.Contains(Host.Logs, l => l.Contains("purchase error: ") && l.Contains("battleoverplanets_item3"));
        Assert.Equal(50, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("50", Label("Canvas/pnlTop/btnCoins/lblCoins"));
    }

    [Fact]
    public void PaidPurchaseAddsThePacksCoinsToPrefsAndLabels()
    {
        OpenCoinsPanel();
        // The stub answers the next purchase as paid. 50 + 300 = 350, so the third pack gives 300,
        // shown on both labels.
        Prime31.IAP.AnswerPaidOnceForTest();
        Host.Tap(Tile3 + "battleoverplanets_item3");
        Assert.Equal(350, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("350", Label("Canvas/pnlTop/btnCoins/lblCoins"));
        Assert.Equal("350", Label("Canvas/pnlCoins/lblCoins"));
    }

    [Fact]
    public void InAppRequestsTheProductsForAllSkus()
    {
        Boot.Fresh(0);
        // The log line after the one ending in "Product list received" must name each SKU followed
        // by a comma.
        int i = Host.Logs.FindIndex(l => l.EndsWith("Product list received"));
        Assert.True(i >= 0);
        foreach (string sku in Helpers.DataCont.GetAllSKUs())
            Assert.Contains("IAPProduct: " + sku + ",", Host.Logs[i + 1]);
    }
}
