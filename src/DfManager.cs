using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Manager of the menu scene (scene 0), the menu counterpart of GameManager: coin labels, global
/// notifications, boosters and the server time, the map table and map purchases, and links to the
/// promoted games. Its inspector fields are filled by the scene.
/// </summary>
public class DfManager : MonoBehaviour
{
    private const int MapPrice = 30;

    public Text lblGNotificationText;
    public Button btnCoins;
    public Button btnBuyAdsControl;
    public Button btnNightVisionUGUI;
    public Button btnThermalUGUI;
    public Toggle cbxAds;
    public CameraAudioMainMenu cm;
    public SplashScreen splashScreen;

    public event GameManager.GetTimeReceived onTimeReceived;

    private Shop shop;
    private List<GunClass> pendingBoosts = new List<GunClass>();

    void Start()
    {
        if (Helpers.DataCont == null)
        {
            Helpers.DataCont = (DataContainer)Resources.Load("dataContainer");
        }
        UpdateAllCoinsTextValues(GetShop().Coins);

        // Saved unlocks are applied before the table is built, so it shows the right lock panels.
        Helpers.DataCont.LoadMapData();
        if (GameObject.Find("TablesG").transform.childCount == 0)
        {
            Helpers.DataCont.InstatiateAllChildren();
        }

        // Already owned extras are not offered again.
        if (btnNightVisionUGUI != null && (!Helpers.DataCont.useNightVision || PlayerPrefs.GetInt("NightVision") == 1))
        {
            btnNightVisionUGUI.gameObject.SetActive(false);
        }
        if (btnThermalUGUI != null && (!Helpers.DataCont.useThermal || PlayerPrefs.GetInt("ThermalVision") == 1))
        {
            btnThermalUGUI.gameObject.SetActive(false);
        }
        if (btnBuyAdsControl != null && cbxAds != null && PlayerPrefs.HasKey("AdsControlEnabled"))
        {
            btnBuyAdsControl.enabled = false;
            cbxAds.isOn = true;
        }

        if (cm == null)
        {
            cm = FindObjectOfType<CameraAudioMainMenu>();
        }
        cm.PlayBackgroundMusicMain();
    }

    public Shop GetShop()
    {
        if (shop == null)
        {
            shop = FindObjectOfType<Shop>();
        }
        return shop;
    }

    /// <summary>
    /// Every coin label on the menu's canvas is updated, those on hidden panels too.
    /// </summary>
    public void UpdateAllCoinsTextValues(int coins)
    {
        foreach (CoinsControl c in btnCoins.transform.root.GetComponentsInChildren<CoinsControl>(true))
        {
            c.GetComponent<Text>().text = coins.ToString();
        }
    }

    /// <summary>
    /// Same as GameManager.GlobalNotification: the label's first two BGTweens fade the text in and
    /// out in green (good) or red, and a bad notice also flashes the coin button.
    /// </summary>
    public void GlobalNotification(string text, bool good)
    {
        Color color = good ? Color.green : Color.red;
        Color clear = new Color(color.r, color.g, color.b, 0);
        BGTween[] tweens = lblGNotificationText.GetComponents<BGTween>();
        lblGNotificationText.color = color;
        if (tweens.Length > 1)
        {
            tweens[0].colorValueStart = clear;
            tweens[0].colorValueEnd = color;
            tweens[1].colorValueStart = color;
            tweens[1].colorValueEnd = clear;
        }
        if (!good && btnCoins != null && btnCoins.GetComponent<BGTween>() != null)
        {
            BGTween coinsTween = btnCoins.GetComponent<BGTween>();
            coinsTween.ClearAllEventSubscribers();
            coinsTween.onTweenFinished += () => btnCoins.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            if (btnCoins.gameObject.activeInHierarchy)
            {
                coinsTween.Play();
            }
        }
        lblGNotificationText.transform.parent.gameObject.SetActive(true);
        lblGNotificationText.text = text;
        foreach (BGTween tween in tweens)
        {
            tween.Play();
        }
    }

    /// <summary>
    /// Reached by reflection from Gun.clickBoostYes after the shop took the boost price. The boost
    /// runs BOOST_ACTIVE_DAYS from the server time of the request started here.
    /// </summary>
    public void SetBoosterActivated(int gunID, bool bActive)
    {
        GunClass gun = GunDefinition.FindMyByID(gunID);
        if (gun == null)
        {
            throw new InvalidCastException();
        }
        if (bActive)
        {
            if (!pendingBoosts.Contains(gun))
            {
                pendingBoosts.Add(gun);
            }
        }
        else
        {
            gun.BoostActive = false;
            gun.boostEndTime = string.Empty;
        }
        StartCoroutine(GetTimeDate());
    }

    public void CallGetTimeDate()
    {
        StartCoroutine(GetTimeDate());
    }

    /// <summary>
    /// Without an answer the device time is handed on and the player is told there is no connection.
    /// </summary>
    private IEnumerator GetTimeDate()
    {
        WWW www = new WWW("http://time-service.example:11148/Service/UserService/GetTimeAndDate");
        yield return www;
        string response = ReadResponse(www.text);
        bool answered = response != string.Empty;
        DateTime now = answered ? Helpers.GetTimeFromString(response) : DateTime.Now;
        if (answered)
        {
            PlayerPrefs.SetString("timeAndDateNow", now.ToString());
        }
        if (pendingBoosts.Count > 0)
        {
            PlayerPrefs.SetString("boostActivated", now.ToString());
            foreach (GunClass gun in pendingBoosts)
            {
                gun.boostEndTime = now.AddDays(Constants.BOOST_ACTIVE_DAYS).ToString();
                gun.BoostActive = true;
            }
            pendingBoosts.Clear();
            Helpers.DataCont.SaveGunDataToPlayerPrefs();
        }
        foreach (SetGunsModule module in FindObjectsOfType<SetGunsModule>())
        {
            module.SetBoosterDataAftherGetTimeResponce(now.ToString("MM/dd/yyyy h:mm:ss tt", System.Globalization.CultureInfo.InvariantCulture));
        }
        if (onTimeReceived != null)
        {
            onTimeReceived(now.ToString());
        }
        if (!answered)
        {
            GlobalNotification("There is no internet connection!", false);
        }
    }

    /// <summary>
    /// The service answers with XML whose first "string" element holds the time; anything else
    /// gives an empty string.
    /// </summary>
    private static string ReadResponse(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return string.Empty;
        }
        try
        {
            XmlDocument xml = new XmlDocument();
            xml.XmlResolver = null;
            xml.LoadXml(text);
            XmlNodeList nodes = xml.GetElementsByTagName("string");
            return nodes.Count > 0 ? nodes[0].InnerText : string.Empty;
        }
        catch (XmlException)
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Bound by name to the locked maps' buy buttons. Buys the tapped locked map, else the locked map
    /// centred in the map table's snapping scroller, or the first locked map when there is no such scroller.
    /// </summary>
    public void BuyMap()
    {
        Map map = MapToBuy();
        if (map == null)
        {
            return;
        }
        Shop s = GetShop();
        if (s.Coins < MapPrice)
        {
            GlobalNotification("You don't have enough Coins. Get some!", false);
            return;
        }
        s.Coins -= MapPrice;
        map.Unlocked = true;
        foreach (string table in new string[] { "TablesG", "Tables" })
        {
            Transform entry = GameObject.Find(table).transform.Find(map.Name);
            if (entry != null)
            {
                entry.Find("pnlLocked").gameObject.SetActive(false);
            }
        }
        Helpers.DataCont.SaveMapDataToPlayerPrefs(map.Name);
        cm.PlayEffect("Kasa");
        GlobalNotification("You have unlocked " + map.Name, true);
    }

    private Map MapToBuy()
    {
        List<Map> maps = Helpers.DataCont.allMapsForGame.MapsForGame;
        Map tapped = TappedMap();
        if (tapped != null && !tapped.Unlocked)
        {
            return tapped;
        }
        foreach (ScrollRectSnap snap in FindObjectsOfType<ScrollRectSnap>())
        {
            Transform items = snap.transform.childCount > 0 ? snap.transform.GetChild(0) : null;
            if (items != null && (items.name == "TablesG" || items.name == "Tables") && snap.currentSelectedIndex < items.childCount)
            {
                string name = items.GetChild(snap.currentSelectedIndex).name;
                Map selected = maps.Find(m => m.Name == name);
                if (selected != null && !selected.Unlocked)
                {
                    return selected;
                }
            }
        }
        return maps.Find(m => !m.Unlocked);
    }

    /// <summary>
    /// Bound by name to the map entries: a tapped unlocked map starts the loading screen, which
    /// loads scene n for map n.
    /// </summary>
    public void PlayMap()
    {
        Map map = TappedMap();
        if (map != null && map.Unlocked)
        {
            splashScreen.transform.parent.gameObject.SetActive(true);
            splashScreen.StartSplash(Helpers.DataCont.allMapsForGame.MapsForGame.IndexOf(map) + 1);
        }
    }

    /// <summary>
    /// The map of the entry (a child of "TablesG" or "Tables") that holds the button just pressed.
    /// </summary>
    private Map TappedMap()
    {
        GameObject pressed = EventSystem.current != null ? EventSystem.current.currentSelectedGameObject : null;
        for (Transform t = pressed != null ? pressed.transform : null; t != null && t.parent != null; t = t.parent)
        {
            if (t.parent.name == "TablesG" || t.parent.name == "Tables")
            {
                return Helpers.DataCont.allMapsForGame.MapsForGame.Find(m => m.Name == t.name);
            }
        }
        return null;
    }

    /// <summary>
    /// Opens the promoted game in this build's store; without a store link the binder's own URL is
    /// opened.
    /// </summary>
    public void GameClickHandler(BlockGame game, BlockGameBinder blockGameBinder)
    {
        DataContainer.RatingPlatform platform = Helpers.DataCont.ratingPlatform;
        string link = platform == DataContainer.RatingPlatform.AppleStore ? game.iTunesStoreLink : game.AndroidBundleStore;
        if (string.IsNullOrEmpty(link))
        {
            blockGameBinder.OpenURL();
            return;
        }
        if (platform != DataContainer.RatingPlatform.AppleStore && !link.Contains("://"))
        {
            link = (platform == DataContainer.RatingPlatform.Amazon ? "amzn://apps/android?p=" : "market://details?id=") + link;
        }
        Application.OpenURL(link);
    }
}
