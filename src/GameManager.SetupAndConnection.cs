/*
 * Builds the in-game HUD and handles the player's join and leave flow. Initialize finds the
 * widgets by path under the "DF2Canvas_Game" canvas, caches them in fields shared with the rest of
 * this partial class, and attaches click handlers, including the thermal and night vision
 * controls. SetUpVisionControl uses feature flags and PlayerPrefs ownership values to decide which
 * vision and shop buttons are shown. Legacy Unity networking callbacks and the server's join
 * replies run the join sequence: JustEnteredRoomOnJoin tells the player database,
 * ServerAllowedJoin starts the round and opens a team or deathmatch panel, and disconnects remove
 * players from allPlayers. GetEnemyForMeExclude picks a random target from these same player
 * lists.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The vision mode chosen in TurnVisionOn and written to the local character's
/// visionControl.visionType.
/// </summary>
public enum VisionType
{
	TermalVision,
	NightVision
}

public partial class GameManager : MonoBehaviour {

    /// <summary>
    /// The order of lookups matters, because later lookups build on fields set earlier in the
    /// method. Transform.Find returns null when a path is missing, so the GetComponent call after
    /// it throws and stops the rest of the method. The lblHealth lookup is the only one wrapped in
    /// a try block.
    /// </summary>
    void Initialize()
	{
		// GameObject.Find only finds active objects, so the canvas must be active when this runs,
		// or HudParent stays null and the next line throws.
		HudParent = GameObject.Find ("DF2Canvas_Game").transform;
		pnlGameOver = HudParent.transform.Find ("pnlGameOver");
		Hud = HudParent.transform.Find ("pnlHud").gameObject;
		pnlOptions = HudParent.transform.Find ("pnlMenuOptions").gameObject;
		pnlMenuOptions = pnlOptions.transform;
		pnlHud = Hud.transform;
		btnFacebook = pnlHud.Find ("btnFacebook").GetComponent<Button> ();
		SetFacebookVisibility ();

		pnlShop = HudParent.transform.Find ("pnlShop");	
		pnlCoins = HudParent.transform.Find ("pnlCoins");
		// Takes the first child of the scroll container, so the grid scaler has to sit on that
		// child and not on the container.
		pnlCoinsScroller = pnlCoins.FindChild ("ScrollPanelContainerPadding/ScrollPanelContainer").GetChild (0).GetComponent<GridChildrenScaler>();
		scrollerGuns = pnlShop.transform.FindChild ("ScrollerGunsContainer").GetChild (0).GetComponent<SetGunsModule> ();
		pnlGunScroller = scrollerGuns.gameObject.GetComponent<GridChildrenScaler> ();
		killStatsParent = Hud.transform.Find ("KillContainer/KillStatistics");

		pnlHitted = Hud.transform.Find ("HitPanel");
		btnFullAmmo = Hud.transform.Find ("btnFulAmmo").GetComponent<Button> ();
		btnVision = Hud.transform.Find("btnVision").GetComponent<Button>();
		pnlVisions = Hud.transform.Find("pnlVisions").gameObject;
		btnVisionOff = pnlVisions.transform.Find("btnVisionOff").GetComponent<Button>();
		btnThermalVision = pnlVisions.transform.Find("btnTermalVision").GetComponent<Button>();
		btnNightVision = pnlVisions.transform.Find("btnNightVision").GetComponent<Button>();
		// Has to run after pnlShop, btnVision and the three vision buttons inside pnlVisions are
		// assigned above, because SetUpVisionControl reads all of them.
		SetUpVisionControl();
		btnFullHP = Hud.transform.Find ("btnHealthMax").GetComponent<Button> ();
		hitDirectionRotator = Hud.transform.Find ("hitDirectionRotator").GetComponent<CanvasGroup> ();
		// The hit direction indicator starts hidden.
		hitDirectionRotator.gameObject.SetActive (false);

		btnBackHudFromCoins = pnlCoins.Find ("btnBackHud").GetComponent<Button> ();
		btnBackShopFromCoins = pnlCoins.Find ("btnBackShop").GetComponent<Button> ();
		lblItemName = Hud.transform.Find ("lblItemName").GetComponent<Text> ();
		// If lblHealth is missing, the error is logged, lblHealth stays unassigned and the rest of
		// the HUD still gets wired.
		try {
			lblHealth = Hud.transform.Find ("lblHealth").GetComponent<Text> ();

		} catch (Exception) {
			Debug.LogError ("Ne mogu da pronadjem lblHealth");
		}
		pnlHitFlash = Hud.transform.Find ("HitFlash");
		pnlDeathEffects = Hud.transform.Find ("DeathEffects");
		iDied = pnlDeathEffects.Find ("IDied").GetComponent<BGTween> ();
		iReincarnate = pnlDeathEffects.Find ("IReincarnate").GetComponent<BGTween> ();
		lblMonstersKilled = Hud.transform.Find ("lblMonstersKilled").GetComponent<Text> ();
		sprtMonsters = Hud.transform.Find ("sprtMonsters").GetComponent<Image> ();
		lblTime = Hud.transform.Find ("lblTime").GetComponent<Text> ();
		sprtTime = Hud.transform.Find ("sprtTime").GetComponent<Image> ();

		pnlAchievementDisplay = HudParent.transform.Find ("pnlDisplayAchievements/sldAchievement").GetComponent<Slider> ();
		txtAchievementDisplayName = pnlAchievementDisplay.transform.Find ("Fill Area/Fill/pnlAchievementSldDisplay/txtName").GetComponent<Text> ();
		txtAchievementDisplayDescription = pnlAchievementDisplay.transform.Find ("Fill Area/Fill/pnlAchievementSldDisplay/txtDescription").GetComponent<Text> ();
		imgAchievementDisplay = pnlAchievementDisplay.transform.Find ("Fill Area/Fill/pnlAchievementSldDisplay/imgIcon").GetComponent<RawImage> ();
		txtAchievementDisplayPoints = pnlAchievementDisplay.transform.Find ("Fill Area/Fill/pnlAchievementSldDisplay/imgPoints/Text").GetComponent<Text> ();
		Achivements.singleton.ResetAllGUIEventListeners ();
		// Achievement grants from this point show up in the slider panel found just above.
		Achivements.singleton.onAchievementGranted += new Achivements.AchievementGranted (DisplayAchievement);
		btnSniper = Hud.transform.Find ("btnSniper").GetComponent<Button> ();
		btnReload = Hud.transform.Find ("btnReload").GetComponent<Button> ();

		pnlLoading = HudParent.transform.Find ("pnlLoading");
		pnlJoystick = Hud.transform.Find ("Left Thumbstick");
		btnShoot = Hud.transform.Find ("btnAttack").GetComponent<Button> ();
		btnJump = Hud.transform.Find ("btnJump").GetComponent<Button> ();
		btnScore = Hud.transform.Find ("btnScore").GetComponent<Button> ();
		btnMenu = Hud.transform.Find ("btnMenu").GetComponent<Button> ();
		spnlWeapons = Hud.transform.Find ("pnlWeapons");
		btnShop = spnlWeapons.Find ("btnShop").GetComponent<Button> ();
		pnlOptionsMenuOptions = pnlOptions.transform.Find ("Options");
		pnlMenuItems = pnlOptionsMenuOptions.transform.Find ("Menu Items"); 
		camOptions = pnlMenuItems.Find ("Sensitivity").Find ("Slider").GetComponent<CameraOptions> ();

        ChatInMenuOptions = pnlMenuItems.Find("Chat1");
        btnChatShowHide = ChatInMenuOptions.Find("btnShowChat").GetComponent<Button>();

        pnlChat = Hud.transform.Find("Chat");
		textLabel = pnlChat.FindChild ("Messages").FindChild ("MessageBox").GetComponent<Text> ();
		tbChat = pnlChat.FindChild ("TextPanel").FindChild ("TextBox").GetComponent<InputField> ();
		btnSend = pnlChat.FindChild ("TextPanel").FindChild ("Send").GetComponent<Button> ();

		lblControls = pnlOptionsMenuOptions.Find ("lblControls").GetComponent<Text> ();
		pnlConfirmExit = pnlOptions.transform.Find ("pnlConfirmExit");
		pnlTeam = HudParent.transform.Find ("pnlTeam").gameObject;
		spnlNeutralTeam = pnlTeam.transform.FindChild ("spnlNeutralTeamContainer").Find ("spnlNeutralTeam");
		spnlRedTeam = pnlTeam.transform.FindChild ("spnlRedTeamContainer").Find ("spnlRedTeam");
		spnlBlueTeam = pnlTeam.transform.FindChild ("spnlBlueTeamContainer").Find ("spnlBlueTeam");

		pnlDeathMatch = HudParent.transform.Find ("pnlDeathMatch").gameObject;
		btnBack = pnlDeathMatch.transform.Find ("btnExitDMTeam").GetComponent<Button> ();
		// This is a prefab loaded from Resources, not a scene object. Resources.Load with "as
		// GameObject" gives null if the asset is missing, and nothing here checks for that.
		lblPNameDM = Resources.Load ("UGUIPrefabs/dmScoreUGUI") as GameObject;
		playerInTeam = pnlTeam.transform.Find ("pnlPlayerInTeam");
		bntJoinDMGame = pnlDeathMatch.transform.Find ("bntJoinDMGame").GetComponent<Button> ();
		bntRestartDMGame = pnlDeathMatch.transform.Find ("bntRestartDMGame").GetComponent<Button> ();
		btnResumeGame = pnlDeathMatch.transform.Find ("btnResumeDMGame").GetComponent<Button>();
		lblRankName = pnlDeathMatch.transform.Find ("lblRankName").GetComponent<Text> ();
		txtSpriteBackground = pnlDeathMatch.transform.Find ("Texture Sprite").GetComponent<RawImage>();
		lblScoreTitle = pnlDeathMatch.transform.Find ("lblScore").GetComponent<Text> ();
		spnlDeathMatch = pnlDeathMatch.transform.FindChild ("spnlDeathMatchContainer").Find ("spnlDeathMatch");
		spnlScoreRed = pnlDeathMatch.transform.FindChild ("spnlScoreRedContainer").Find ("spnlScoreRed");
		spnlScoreBlue = pnlDeathMatch.transform.FindChild ("spnlScoreBlueContainer").Find ("spnlScoreBlue");
		barRed = pnlTeam.transform.FindChild ("spnlRedTeamContainer").Find ("scrlBarRedTeam");
		barBlue = pnlTeam.transform.FindChild ("spnlBlueTeamContainer").Find ("scrlBarBlueTeam");
		barDM = pnlDeathMatch.transform.Find ("scrlBarDeathMatch");
		lblPName = pnlTeam.transform.Find ("lblPlayerName").gameObject;
 		// A global scene lookup, like the canvas lookup, not a search under HudParent.
 		pnlFirst = GameObject.Find ("First").transform;

		pnlWarning = HudParent.transform.Find ("pnlWarning");
		giftSprite = pnlWarning.Find ("sprGift1").GetComponent<Image> ();
		lblWarningText = pnlWarning.Find ("lblWarningText").GetComponent<Text> ();
		lblWarningTitle = pnlWarning.Find ("lblWarning").GetComponent<Text> ();

		pnlGlobalNotification = HudParent.transform.Find ("pnlGNotification");
		lblGNotificationText = pnlGlobalNotification.Find ("lblGNotificationText1").GetComponent<Text> ();



		// This is a prefab template, unlike playerProgressBar below, which is the HUD's own
		// slider.
		progressBar = Resources.Load ("ProgressBar") as GameObject;
		playerProgressBar = Hud.transform.Find ("Health").GetComponent<Slider> ();
		joystick = Hud.transform.Find ("Left Thumbstick").GetComponent<JoystickUGUI> ();
		radarMain = Hud.transform.Find ("Radar").GetComponent<RadarMain> ();
		btnCoins = Hud.transform.Find ("btnCoins").GetComponent<Button>();

        pnlCrossSniper = Hud.transform.Find("CrossSniper");
		sniper = pnlCrossSniper.Find ("Sniper").GetComponent<Image> ();
		cross = pnlCrossSniper.Find ("Cross").GetComponent<Image> ();
		hitCross = pnlCrossSniper.Find ("HitCross").GetComponent<CanvasGroup> ();

		lblTime = Hud.transform.Find ("lblTime").GetComponent<Text> ();
		btnCoins = Hud.transform.Find ("btnCoins").GetComponent<Button>();
		sniper = Hud.transform.Find ("CrossSniper").Find ("Sniper").GetComponent<Image> ();
		dinoInfoPanel = Hud.transform.Find ("DinoPanelDetails");
		dinoInfoButton = Resources.Load ("prefabs/dinoInfoButton") as GameObject;
		// The detail widgets are found under the panel's first child, so that child must keep the
		// "Image", "Name" and "Desc" children.
		panelDino = dinoInfoPanel.GetChild (0);
		imgDinoDetails = panelDino.FindChild ("Image").GetComponent<Image>();
		m_nameDinoDetails = panelDino.FindChild ("Name").GetComponent<Text> ();
		descDinoDetails = panelDino.FindChild ("Desc").GetComponent<Text>();
		trophyPanelContainer = Hud.transform.Find ("DinoPanelContainer").transform;
		trophyPanelContainerCatched = Hud.transform.Find ("DinoPanelContainerCatched").transform;
		trophyPanelPrefab  = Resources.Load("Trophies/Prefabs/DinoPanel", typeof(GameObject)) as GameObject;
		
		pnlGunXPReward = HudParent.transform.Find ("pnlGunXPReward").gameObject;
		btnCloseXPRewardPanel = pnlGunXPReward.transform.Find ("btnCloseXPRewardPanel").GetComponent<Button>();
		btnCloseXPRewardPanel.onClick.AddListener(() => {
				CloseXPRewardPanel();
		});
		xpGunPanelTween = pnlGunXPReward.transform.Find ("Gun").GetComponent<BGTween> ();
		xpGunImage = xpGunPanelTween.transform.Find ("gunImage").GetComponent<RawImage> ();
		xpGunName = xpGunPanelTween.transform.Find ("gunName").GetComponent<Text> ();
		xpGunSlider = xpGunPanelTween.transform.Find ("gunXPSlider").GetComponent<Slider> ();
		xpGunXPText = xpGunPanelTween.transform.Find ("gunXPText").GetComponent<Text> ();
		xpGunRandomAmmount = xpGunPanelTween.transform.Find ("gunRandomXPAmmount").GetComponent<Text> ();

        // The three mode buttons live inside pnlVisions, and btnVision opens and closes that
        // panel.
        btnVision.onClick.AddListener(
            () => {
                OpenAndClosePnlVisions();
            }
        );

        btnThermalVision.onClick.AddListener(
            () => {
                TurnVisionOn(VisionType.TermalVision);
            }
        );

        btnNightVision.onClick.AddListener(
            () => {
                TurnVisionOn(VisionType.NightVision);
            }
        );

        btnVisionOff.onClick.AddListener(
            () => {
                TurnOffVision();
            }
        );

        pnlScrollerGuns = pnlShop.transform.FindChild("ScrollerGunsContainer").GetChild(0).gameObject;


	// Invoke calls the method by its string name after 0.5 s, so renaming
	// GetAvailableCollectableSuplements stops this call without any compile error.
	Invoke ("GetAvailableCollectableSuplements", 0.5f);
	}

    /// <summary>
    /// Each vision type follows the same rules. If its feature flag is off, the HUD button is
    /// hidden. If it is on, the PlayerPrefs value 1 means owned: the HUD button is shown and the
    /// shop button is hidden. Any other value leaves the shop button wired to the purchase.
    /// Finally, btnVision is shown only when a flag is on and at least one type is owned. For
    /// example, with useThermal on, useNightVision off and ThermalVision=1, the thermal HUD button
    /// and btnVision are shown.
    /// </summary>
    public void SetUpVisionControl()
    {
        // The handlers added below look up this Shop instance once, here, and keep it. If no Shop
        // exists, it is null and a purchase click will throw.
        Shop shop = FindObjectOfType(typeof(Shop)) as Shop;

        if (Helpers.DataCont.useThermal)
        {
            btnThermalUGUI = pnlShop.transform.Find("scrlPnlFunctionalityContainer/scrlPnlFunctionality/btnThermalUGUI").GetComponent<Button>();
            // When the key exists, the shop button is not activated here, so the button keeps
            // whatever active state it already has when the player does not own thermal vision.
            if (PlayerPrefs.HasKey("ThermalVision"))
            {
                if (PlayerPrefs.GetInt("ThermalVision") != 1)
                {
                    btnThermalUGUI.onClick.AddListener(
                    () =>
                    {
                        shop.BuyThermalVision();
                    }
                    );
                }
                else
                {
                    btnThermalUGUI.gameObject.SetActive(false);
                }
                btnThermalVision.gameObject.SetActive(PlayerPrefs.GetInt("ThermalVision") == 1 ? true : false);
            }
            else
            {
                // Creates the key with 0, so a first run counts as not owned and the HasKey branch
                // handles later runs.
                PlayerPrefs.SetInt("ThermalVision", 0);
                btnThermalUGUI.onClick.AddListener(
                () =>
                {
                    shop.BuyThermalVision();
                }
                );
                btnThermalUGUI.gameObject.SetActive(true);
                btnThermalVision.gameObject.SetActive(PlayerPrefs.GetInt("ThermalVision") == 1 ? true : false);
            }
        }
        else
        {
            btnThermalVision.gameObject.SetActive(false);
        }

        if (Helpers.DataCont.useNightVision)
        {
            btnNightVisionUGUI = pnlShop.transform.Find("scrlPnlFunctionalityContainer/scrlPnlFunctionality/btnNightVisionUGUI").GetComponent<Button>();
            if (PlayerPrefs.HasKey("NightVision"))
            {
                if (PlayerPrefs.GetInt("NightVision") != 1)
                {
                    btnNightVisionUGUI.onClick.AddListener(
                    () =>
                    {
                        shop.BuyNightVision();
                    }
                    );
                }
                else
                {
                    btnNightVisionUGUI.gameObject.SetActive(false);
                }
                btnNightVision.gameObject.SetActive(PlayerPrefs.GetInt("NightVision") == 1 ? true : false);
            }
            else
            {
                PlayerPrefs.SetInt("NightVision", 0);
                btnNightVisionUGUI.onClick.AddListener(
                () =>
                {
                    shop.BuyNightVision();
                }
                );
                btnNightVisionUGUI.gameObject.SetActive(true);
                btnNightVision.gameObject.SetActive(PlayerPrefs.GetInt("NightVision") == 1 ? true : false);
            }
        }
        else
        {
            btnNightVision.gameObject.SetActive(false);
        }

        if (Helpers.DataCont.useThermal || Helpers.DataCont.useNightVision)
        {
            // PlayerPrefs.GetInt returns 0 for a missing key, so a vision type whose flag is off,
            // and whose key was never written, counts as not owned here.
            if (PlayerPrefs.GetInt("NightVision") == 1 || PlayerPrefs.GetInt("ThermalVision") == 1)
            {
                btnVision.gameObject.SetActive(true);
            }
            else
            {
                btnVision.gameObject.SetActive(false);
            }
        }
        else
        {
            btnVision.gameObject.SetActive(false);
        }
    }

    public void OpenAndClosePnlVisions()
    {
        // Uses activeInHierarchy, so if a parent is inactive the panel reads as closed and this
        // sets it active.
        pnlVisions.SetActive(!pnlVisions.activeInHierarchy);
    }

    /// <summary>
    /// Other players get the vision skin, and the local character gets the new type. btnVision's
    /// icon is then copied from the chosen mode's button.
    /// </summary>
    public void TurnVisionOn(VisionType type)
    {
        Debug.LogError("Click na " + type.ToString());
        character.visionControl.visionType = type;
        for (int i = 0; i < allPlayers.Count; i++)
        {
            // UnityEngine.Object's bool conversion also treats destroyed objects as false, so
            // entries whose player object is gone are skipped.
            if (!allPlayers.ElementAt(i).Value)
            {
                continue;
            }
            CharConnector ch = allPlayers.ElementAt(i).Value.GetComponent<CharConnector>();
            // The local character is left out. Only the other players switch to the vision skin.
            if (ch == character)
            {
                continue;
            }
            ch.SetVisonSkin(true);
        }

        // Toggling enabled off and on makes Unity call OnDisable and then OnEnable on the vision
        // component after visionType has changed. TurnOffVision instead leaves it disabled.
        character.visionControl.enabled = false;
        switch (type)
        {
            case VisionType.TermalVision:
                btnVision.transform.GetChild(0).GetComponent<Image>().sprite = btnThermalVision.transform.GetChild(0).GetComponent<Image>().sprite;
                break;
            case VisionType.NightVision:
                btnVision.transform.GetChild(0).GetComponent<Image>().sprite = btnNightVision.transform.GetChild(0).GetComponent<Image>().sprite;
                break;
        }
        character.visionControl.enabled = true;

        // The mode buttons sit inside pnlVisions, so this toggle usually closes the panel the
        // click came from.
        OpenAndClosePnlVisions();
    }

    /// <summary>
    /// Reverses TurnVisionOn: removes the vision skin from the other players, shows the "off" icon
    /// on btnVision and leaves visionControl disabled.
    /// </summary>
    public void TurnOffVision()
    {
        for (int i = 0; i < allPlayers.Count; i++)
        {
            if (!allPlayers.ElementAt(i).Value)
            {
                continue;
            }
            CharConnector ch = allPlayers.ElementAt(i).Value.GetComponent<CharConnector>();
            if (ch == character)
            {
                continue;
            }
            ch.SetVisonSkin(false);
        }

        btnVision.transform.GetChild(0).GetComponent<Image>().sprite = btnVisionOff.transform.GetChild(0).GetComponent<Image>().sprite;
        character.visionControl.enabled = false;
        OpenAndClosePnlVisions();
    }

    /// <summary>
    /// TimeSpent grows while timerRunning is set, whatever the mode. Timer only grows in single
    /// player. With a fixed step of 0.02 s, the 50 steps in one second add 1.0 to each.
    /// </summary>
    void FixedUpdate()
	{
		if (timerRunning) {
			TimeSpent += Time.fixedDeltaTime;
			if (Constants.IS_SINGLE_PLAYER) {
				Timer += Time.fixedDeltaTime;
			}
		}
	}

	void Update () {
	}
	/// <summary>
	/// A read-only view of guiHudActivated. The field is set elsewhere in the class.
	/// </summary>
	public bool GuiHudActivated{
		get { return guiHudActivated; }
	}

	/// <summary>
	/// OnFailedToConnect, OnConnectedToServer and OnDisconnectedFromServer are message callbacks of
	/// Unity's legacy Network API, which Unity calls by name.
	/// </summary>
	void OnFailedToConnect(NetworkConnectionError error)
	{
		Debug.Log(("Could not connect to server: " + error));
	}


	void OnConnectedToServer(){
		Connected = true;
	}

	void OnDisconnectedFromServer(){
		Connected = false;
		// In hunter mode, a disconnect clears trophies for a null player, which differs from the
		// per-player call in PlayerDisconnected.
		if (Constants.HUNTER) {
			ClearAllTrophyIfIHave (null);
		}
	}

	/// <summary>
	/// charId comes from the "AvatarSkin" preference and is 0 if it was never saved. pDatabase and
	/// serverCtrl are fetched once from the object tagged "ServerCore" and then reused.
	/// </summary>
	public void JustEnteredRoomOnJoin()
	{
		int charId=PlayerPrefs.GetInt("AvatarSkin");
		//find player db
		if (pDatabase == null) {
			pDatabase=GameObject.FindGameObjectWithTag("ServerCore").GetComponent<PlayerDatabase>();
		}
		if (serverCtrl == null) {
			serverCtrl=GameObject.FindGameObjectWithTag("ServerCore").GetComponent<ServerControl>();
		}
		
		Characters chars = (Characters)Resources.Load ("charactersData");
		if (Constants.MORE_CHARACTERS) {
			charData = chars.GetCharDataById (charId);
		} else {
			// When MORE_CHARACTERS is off, the character is always allCharacters[4]. The saved
			// charId is still sent to the server next to it.
			charData = chars.allCharacters [4];
		}
		// The rank name is derived from the total achievement points and sent with the join
		// request.
		string rank = GetRankFromPoints (Achivements.singleton.GetTotalAchivementPoints ());
		pDatabase.TellServerIJoined (this, playerName, Constants.TEAM_PLAYER, charId, charData.ID, charData.isCharacter,rank);
	}

	/// <summary>
	/// The join setup inside runs only when the reply is about this machine's own player.
	/// RefreshPlayers at the end runs for every reply.
	/// </summary>
	public void ServerAllowedJoin(NetworkPlayer netPlayer){

		if (netPlayer == UnityEngine.Network.player) {

			// Only the server starts the round timer and schedules StopGame: after 240 s in team
			// mode, or 180 s in deathmatch.
			if (UnityEngine.Network.isServer) {
				StartMyTDMTimer ();
				if (!Constants.DEATHMACH) {
					Invoke ("StopGame", 4 * 60);
				} else {
					Invoke ("StopGame", 3 * 60);
				}
			}
			// In team mode the server host joins automatically after 0.5 s, and clients get the
			// team panel so they can pick a side. In deathmatch everyone joins automatically. The
			// joinedGame check stops a second scheduled join.
			if (!Constants.DEATHMACH) {
				pnlLoading.gameObject.SetActive (false);
				SetTeamMembers ();
				if (UnityEngine.Network.isServer) {
					if (!joinedGame) {
						Invoke ("JoinGame", 0.5f);
					}
				} else {
					pnlTeam.SetActive (true);
				}
			} else {
				pnlLoading.gameObject.SetActive (false);
				SetDMPanel ();
				if (!joinedGame) {

					Invoke ("JoinDMGame", 0.5f);
				}
			}
			// Active supplements are requested from the server once, and only when there are
			// collectable supplements and isInitSupplement is still false.
			if (collSuplementsList.Count > 0 && !isInitSupplement) {
				serverCtrl.GetAllActiveSupplements ();
			}
		}

		RefreshPlayers ();
	}

	/// <summary>
	/// RefreshPlayers runs first so allPlayers can contain the new id. NewEnemyArrived is called
	/// only if the id is found there.
	/// </summary>
	public void PlayerArrived(string netViewID){
		RefreshPlayers ();
		SetTeamMembers ();
		if (allPlayers.ContainsKey (netViewID)) {

			NewEnemyArrived (allPlayers [netViewID].transform);
		}
	}

	public void PlayerDisconnected(NetworkPlayer discoPlayer){
		// One NetworkPlayer can own several ids. Each one is removed from allPlayers before the
		// enemyDisconnected event is raised for it.
		List<string> allDiscPlayers = pDatabase.GetAllDiscPlayers (discoPlayer);
		foreach (var item in allDiscPlayers) {
			if (allPlayers.ContainsKey( item)) {
				GameObject enemy = allPlayers [item];
				allPlayers.Remove (item);
				PlayerLeaved (enemy.transform);
				if (Constants.HUNTER) {
					ClearAllTrophyIfIHave (enemy);
				}
			}
		}
		RefreshPlayers ();
		// An AI player is spawned only when there are 8 or 9 connections. At 7 or 10 connections,
		// none is spawned.
		if (UnityEngine.Network.connections.Length > 7 && UnityEngine.Network.connections.Length < 10) {
			EnemyGenerator enemyGenerator = FindObjectOfType<EnemyGenerator> ();
			enemyGenerator.SpawnAIPlayer ();
		}
	}

	/// <summary>
	/// Raises enemyDisconnected. When there are no subscribers the event is null and nothing
	/// happens.
	/// </summary>
	public void PlayerLeaved(Transform enemy){
		if (enemyDisconnected != null) {
			enemyDisconnected(enemy);
		}
	}

	/// <summary>
	/// The player lists are refreshed first, through the single-player or the networked method. In
	/// deathmatch, up to 10 draws from GetEnemyForMe are tried. The first draw that is neither
	/// enemy nor the guard's transform is returned. If all 10 fail, the last draw is returned
	/// anyway. In team mode, a team value of 1 picks from allBluePlayers and any other value picks
	/// from allRedPlayers. An empty list returns null at once.
	/// </summary>
	public Transform GetEnemyForMeExclude(Transform enemy , CharConnector myGuard , int team){
		if (!Constants.IS_SINGLE_PLAYER) {
			RefreshPlayers ();
		} else {
			RefreshPlayersSinglePlayer();
		
		}
		if (Constants.DEATHMACH) {
			Transform chooseEnemy = enemy;
			int attemptsLeft = 10;
			do {
				chooseEnemy = GetEnemyForMe ();
				if (myGuard) {
					if (chooseEnemy != enemy && chooseEnemy != myGuard.transform) {
						return chooseEnemy;
					}
				} else {
					if (chooseEnemy != enemy) {
						return chooseEnemy;
					}
				}

				attemptsLeft--;
			} while(attemptsLeft > 0);
			return chooseEnemy;

		} else {
			string candidateId = string.Empty;

			int attemptsLeft = 10;
			do {
				if (team == 1) {
					if (allBluePlayers.Count > 0) {
						int myChoice = UnityEngine.Random.Range (0, allBluePlayers.Count);
						candidateId = allBluePlayers [myChoice];

						if (myGuard) {
							if (allPlayers.ContainsKey (candidateId) && myGuard.transform == allPlayers [candidateId].transform) {
								// If the random pick is the guard, the next index is used,
								// wrapping round. For example, with 3 entries, choice 2 becomes
								// (2+1)%3 = 0. The new id is not checked against the guard again.
								myChoice = (myChoice + 1) % allBluePlayers.Count;
								candidateId = allBluePlayers [myChoice];
							}
						}
					} else {
						return null;
					}
				} else {
					if (allRedPlayers.Count > 0) {
						int myChoice = UnityEngine.Random.Range (0, allRedPlayers.Count);
						candidateId = allRedPlayers [myChoice];
						if (myGuard) {
							if (allPlayers.ContainsKey (candidateId) && myGuard.transform == allPlayers [candidateId].transform) {
								myChoice = (myChoice + 1) % allRedPlayers.Count;
								candidateId = allRedPlayers [myChoice];
							}
						}
					} else {
						return null;
					}
				}
				
				// Only an id that also appears in allPlayers yields a target. Otherwise the loop
				// retries, up to 10 times in all, and then returns null.
				if (allPlayers.ContainsKey (candidateId)) {
					// The enemy parameter is overwritten with the chosen target and returned.
					enemy = allPlayers [candidateId].transform;
					return enemy;
				} 
				attemptsLeft--;
			} while(attemptsLeft >0);
			return null;
			
		}
	}
}
