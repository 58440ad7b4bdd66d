/*
 * Manages the in-game HUD of the GameManager partial class: pooled score rows for deathmatch and
 * both teams, the health slider and crosshair tweens, a network time fetch that sets gun booster
 * state, trophy panels for characters that are owned or carried as raid loot, and pooled
 * collectable supplements. Score rows, trophy timer labels and supplements are pooled the same
 * way: a fixed number of inactive copies is made up front, the first inactive copy is handed out,
 * and the list grows by one when none is free. SetTrophyData names each trophy panel after its
 * character ID and finds panels by that name. It builds its counts from the player database and
 * from lootList. SetLootsFromServer refills lootList from a server snapshot, attaches timers and
 * then calls SetTrophyData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public partial class GameManager : MonoBehaviour
{
	/// <summary>
	/// Hides the HUD panels in one pass, so only panels that a later step turns on are visible. The
	/// notification is hidden through the parent of its label.
	/// </summary>
	private void TurnOffUnsusedPanels()
	{
		this.pnlGameOver.gameObject.SetActive(false);
		this.pnlOptions.SetActive(false);
		this.pnlTeam.SetActive(false);
		this.pnlDeathMatch.SetActive(false);
		this.pnlShop.gameObject.SetActive(false);
		this.pnlWarning.gameObject.SetActive(false);
		this.pnlLoading.gameObject.SetActive(false);
		this.pnlCoins.gameObject.SetActive(false);
		this.lblGNotificationText.transform.parent.gameObject.SetActive(false);
		this.pnlHitFlash.gameObject.SetActive(false);
		this.sniper.gameObject.SetActive(false);

		this.spnlWeapons.gameObject.SetActive(false);
		this.radarMain.gameObject.SetActive(false);

	}

	/// <summary>
	/// Makes ten inactive rows from the lblPNameDM prefab under the deathmatch list. This must run
	/// before GetFreeDeathMatchScore or TurnOffAllScoreElements, which read deathMatchScorePool.
	/// </summary>
	private void PoolDeathMatchScore()
	{
		this.deathMatchScorePool = new List<GameObject>();
		for (int i = 0; i < 10; i++)
		{
			GameObject row = UnityEngine.Object.Instantiate<GameObject>(this.lblPNameDM);
			row.transform.SetParent(this.spnlDeathMatch);
			row.transform.localScale = Vector3.one;
			row.SetActive(false);
			this.deathMatchScorePool.Add(row);
		}
	}

	/// <summary>
	/// Returns the first row that is inactive in the hierarchy, after turning it on. When every row
	/// is in use, one more row is made and added, so the pool grows by one for each overflow and
	/// never shrinks.
	/// </summary>
	private GameObject GetFreeDeathMatchScore()
	{
		GameObject row = null;
		for (int i = 0; i < this.deathMatchScorePool.Count; i++)
		{
			if (!this.deathMatchScorePool[i].activeInHierarchy)
			{
				row = this.deathMatchScorePool[i];
				row.SetActive(true);
				return row;
			}
		}
		// Always true at this point, because the loop returns as soon as it finds a free row.
		if (row == null)
		{
			GameObject newRow = UnityEngine.Object.Instantiate<GameObject>(this.lblPNameDM);
			newRow.transform.SetParent(this.spnlDeathMatch);
			newRow.transform.localScale = Vector3.one;
			newRow.SetActive(false);
			this.deathMatchScorePool.Add(newRow);
			row = newRow;
			row.SetActive(true);
			return row;
		}
		return row;
	}

	/// <summary>
	/// Builds the same ten-row pool as the deathmatch list, from the same lblPNameDM prefab, but
	/// parents it under the red team list.
	/// </summary>
	private void PoolRedTeamScore()
	{
		this.redScorePool = new List<GameObject>();
		for (int i = 0; i < 10; i++)
		{
			GameObject row = UnityEngine.Object.Instantiate<GameObject>(this.lblPNameDM);
			row.transform.SetParent(this.spnlScoreRed);
			row.transform.localScale = Vector3.one;
			row.SetActive(false);
			this.redScorePool.Add(row);
		}
	}

	/// <summary>
	/// Uses the same find-or-grow lookup as GetFreeDeathMatchScore; new rows go under spnlScoreRed.
	/// </summary>
	private GameObject GetFreeRedScore()
	{
		GameObject row = null;
		for (int i = 0; i < this.redScorePool.Count; i++)
		{
			if (!this.redScorePool[i].activeInHierarchy)
			{
				row = this.redScorePool[i];
				row.SetActive(true);
				return row;
			}
		}
		if (row == null)
		{
			GameObject newRow = UnityEngine.Object.Instantiate<GameObject>(this.lblPNameDM);
			newRow.transform.SetParent(this.spnlScoreRed);
			newRow.transform.localScale = Vector3.one;
			newRow.SetActive(false);
			this.redScorePool.Add(newRow);
			row = newRow;
			row.SetActive(true);
			return row;
		}
		return row;
	}

	/// <summary>
	/// Builds the blue team pool of ten rows, again from lblPNameDM.
	/// </summary>
	private void PoolBlueTeamScore()
	{
		this.blueScorePool = new List<GameObject>();
		for (int i = 0; i < 10; i++)
		{
			GameObject row = UnityEngine.Object.Instantiate<GameObject>(this.lblPNameDM);
			row.transform.SetParent(this.spnlScoreBlue);
			row.transform.localScale = Vector3.one;
			row.SetActive(false);
			this.blueScorePool.Add(row);
		}
	}

	/// <summary>
	/// Uses the same find-or-grow lookup; new rows go under spnlScoreBlue.
	/// </summary>
	private GameObject GetFreeBlueScore()
	{
		GameObject row = null;
		for (int i = 0; i < this.blueScorePool.Count; i++)
		{
			if (!this.blueScorePool[i].activeInHierarchy)
			{
				row = this.blueScorePool[i];
				row.SetActive(true);
				return row;
			}
		}
		if (row == null)
		{
			GameObject newRow = UnityEngine.Object.Instantiate<GameObject>(this.lblPNameDM);
			newRow.transform.SetParent(this.spnlScoreBlue);
			newRow.transform.localScale = Vector3.one;
			newRow.SetActive(false);
			this.blueScorePool.Add(newRow);
			row = newRow;
			row.SetActive(true);
			return row;
		}
		return row;
	}

	/// <summary>
	/// Frees every row in all three pools and sets its Name and Score text back to black, so a row
	/// handed out later starts black whatever color it had before. Each row needs children named
	/// "Name" and "Score".
	/// </summary>
	private void TurnOffAllScoreElements()
	{
		for (int i = 0; i < this.blueScorePool.Count; i++)
		{
			this.blueScorePool[i].transform.FindChild("Name").GetComponent<Text>().color = Color.black;
			this.blueScorePool[i].transform.FindChild("Score").GetComponent<Text>().color = Color.black;
			this.blueScorePool[i].SetActive(false);
		}
		for (int j = 0; j < this.redScorePool.Count; j++)
		{
			this.redScorePool[j].transform.FindChild("Name").GetComponent<Text>().color = Color.black;
			this.redScorePool[j].transform.FindChild("Score").GetComponent<Text>().color = Color.black;
			this.redScorePool[j].SetActive(false);
		}
		for (int k = 0; k < this.deathMatchScorePool.Count; k++)
		{
			this.deathMatchScorePool[k].transform.FindChild("Name").GetComponent<Text>().color = Color.black;
			this.deathMatchScorePool[k].transform.FindChild("Score").GetComponent<Text>().color = Color.black;
			this.deathMatchScorePool[k].SetActive(false);
		}
	}

	/// <summary>
	/// Creates all three score pools. It must run before any GetFree call or
	/// TurnOffAllScoreElements, since those read the lists.
	/// </summary>
	private void PoolScores()
	{
		this.PoolDeathMatchScore();
		this.PoolRedTeamScore();
		this.PoolBlueTeamScore();
	}

	/// <summary>
	/// The slider runs from 0 to MaxHealth and cannot be dragged by the player. The label reads,
	/// for example, "75/100" for Health 75 and MaxHealth 100.
	/// </summary>
	public void SetHealthSlider()
	{
		this.playerProgressBar.interactable = false;
		this.playerProgressBar.minValue = 0f;
		this.playerProgressBar.maxValue = this.MaxHealth;
		this.playerProgressBar.value = this.Health;
		if (this.lblHealth != null)
		{
			this.lblHealth.text = this.Health + "/" + this.MaxHealth;
		}
	}

	/// <summary>
	/// Needs at least two BGTween components on cross, in order: index 0 is used here, index 1 by
	/// ScaleCrossDown. Stop is called before Play so that a tween already running is halted before
	/// it starts again.
	/// </summary>
	public void ScaleCrossUp()
	{
		BGTween[] components = this.cross.GetComponents<BGTween>();
		components[0].Stop();
		components[0].Play();
	}

	public void ScaleCrossDown()
	{
		BGTween[] components = this.cross.GetComponents<BGTween>();
		components[1].Stop();
		components[1].Play();
	}

	/// <summary>
	/// Depends on the hierarchy: the ActiveGuns component sits on the first child of the first
	/// child of spnlWeapons.
	/// </summary>
	public ActiveGuns GetActiveGuns()
	{
		return this.spnlWeapons.transform.GetChild(0).GetChild(0).GetComponent<ActiveGuns>();
	}

	/// <summary>
	/// Jump stays true from press until JumpDown clears it on release.
	/// </summary>
	public void JumpUp()
	{
		this.Jump = true;
	}

	public void JumpDown()
	{
		this.Jump = false;
	}

	/// <summary>
	/// While chickShow is inactive, moves it to the position of the end object of its second tween.
	/// </summary>
	private void HideNotificationOnDisable()
	{
		if (this.chickShow != null && !this.chickShow.gameObject.activeInHierarchy)
		{
			Vector3 localPosition = this.chickShow.tweens[1].gameObjectEnd.transform.localPosition;
			this.chickShow.gameObject.transform.localPosition = localPosition;
		}
	}

	/// <summary>
	/// The time fetch is only started here, yet hadResponse and the stored "timeAndDateNow" are
	/// read right away. The values used therefore come from an earlier GetTimeDate run that has
	/// finished. An unknown gunID throws InvalidCastException.
	/// </summary>
	public void SetBoosterActivated(int gunID, bool bActive)
	{
		base.StartCoroutine(this.GetTimeDate(true));
		GunClass gunClass = GunDefinition.FindMyByID(gunID);
		if (gunClass == null)
		{
			throw new InvalidCastException();
		}
		int num = -1;
		if (this.hadResponse)
		{
			string b = PlayerPrefs.GetString("timeAndDateNow");
			DateTime timeFromString = Helpers.GetTimeFromString(b);
			if (bActive)
			{
				PlayerPrefs.SetString("boostActivated", b);
				string b2 = PlayerPrefs.GetString("boostActivated");
				DateTime timeFromString2 = Helpers.GetTimeFromString(b2);
				// num is the day of the year on which the boost ends. For a stored time on day
				// 100, num is 100 plus BOOST_ACTIVE_DAYS.
				num = timeFromString2.DayOfYear + Constants.BOOST_ACTIVE_DAYS;
			}
			if (num != 0)
			{
				if (timeFromString.DayOfYear == num)
				{
					gunClass.BoostActive = false;
					gunClass.boostEndTime = string.Empty;
				}
				else
				{
					// The end time is the fetched time plus BOOST_ACTIVE_DAYS, stored as a string
					// on the gun together with BoostActive.
					timeFromString = timeFromString.AddDays((double)Constants.BOOST_ACTIVE_DAYS);
					gunClass.boostEndTime = timeFromString.ToString();
					gunClass.BoostActive = true;
				}
			}
		}
	}

	/// <summary>
	/// Public entry point that starts a fetch saved under "timeAndDateNow".
	/// </summary>
	public void CallGetTimeDate()
	{
		base.StartCoroutine(this.GetTimeDate(true));
	}

	/// <summary>
	/// Waits for the web request, pulls the date text out of the response with GetStringForResponse
	/// and parses it. Now chooses the PlayerPrefs key: "timeAndDateNow" when true,
	/// "lastPlayedDateTime" when false. The time string is then passed to scrollerGuns and to any
	/// onTimeReceived listener.
	/// </summary>
	private IEnumerator GetTimeDate(bool Now)
	{
		WWW www = new WWW("http://time-service.example:11148/Service/UserService/GetTimeAndDate");
		yield return www;
		string response = this.GetStringForResponse(www.text);
		DateTime dt = Helpers.GetTimeFromString(response);
		if (dt.ToString() != null)
		{
			this.hadResponse = true;
			if (Now)
			{
				PlayerPrefs.SetString("timeAndDateNow", dt.ToString());
			}
			else
			{
				PlayerPrefs.SetString("lastPlayedDateTime", dt.ToString());
			}

			this.scrollerGuns.SetBoosterDataAftherGetTimeResponce(dt.ToString());
			if (this.onTimeReceived != null)
			{
				this.onTimeReceived(dt.ToString());
			}
		}
		else
		{
			// This branch gives listeners the device's local time and shows a notice that there is
			// no internet connection.
			if (this.onTimeReceived != null)
			{
				this.onTimeReceived(DateTime.Now.ToString());
			}
			this.GlobalNotification("There is no internet connection!", false);
		}
		yield break;
	}

	public void ShootOver()
	{
	}

	/// <summary>
	/// Passes the released state on to shootEnabled subscribers, if there are any.
	/// </summary>
	public void BtnAttackReleased(bool val)
	{
		if (this.shootEnabled != null)
		{
			this.shootEnabled(val);
		}
	}

	/// <summary>
	/// Loads every sprite under Resources "Trophies/Icons" once. GetTrophyImageSprite searches this
	/// array, so this must run first.
	/// </summary>
	private void LoadAllTrophySprites()
	{
		this.trophySprites = Resources.LoadAll<Sprite>("Trophies/Icons");
	}

	/// <summary>
	/// Linear search for a sprite named name + "_" + state; for example, name "A" and state "b"
	/// look for "A_b". Returns null when no sprite matches.
	/// </summary>
	private Sprite GetTrophyImageSprite(string name, string state)
	{
		Sprite result = null;
		string spriteName = name + "_" + state;
		for (int i = 0; i < this.trophySprites.Length; i++)
		{
			if (this.trophySprites[i].name == spriteName)
			{
				result = this.trophySprites[i];
				return result;
			}
		}
		return result;
	}

	/// <summary>
	/// Makes a trophy panel named after the character's Name, not its ID. The count label is shown
	/// only when count is above 1 and left empty otherwise.
	/// </summary>
	private void MakeTrophyInfoButtons(int id, string desc, int count)
	{
		CharacterData monsterForID = this.charContainer.GetMonsterForID(id);
		string name = monsterForID.Name;
		GameObject tmpPanel = UnityEngine.Object.Instantiate(this.trophyPanelPrefab);
		tmpPanel.transform.SetParent(this.trophyPanelContainer);
		tmpPanel.name = name;
		this.trophyPanelList.Add(tmpPanel.transform);
		Button infoButton = tmpPanel.GetComponentInChildren<Button>();
		if(count>1)
			infoButton.transform.FindChild("dinoLeft").GetComponent<Text>().text = count.ToString();
		else
			infoButton.transform.FindChild("dinoLeft").GetComponent<Text>().text = string.Empty;

		infoButton.image.overrideSprite = this.GetTrophyImageSprite(name, "potraga");
		DinoButtonInfo dinoButtonInfo = infoButton.GetComponent<DinoButtonInfo>();
		dinoButtonInfo.Name = name;
		dinoButtonInfo.Description = desc;
	}

	/// <summary>
	/// Rebuilds trophy panels in four steps: count owned monsters per character ID, add each loot
	/// ID with count 0, hide panels that are neither counted nor carried as loot, then update or
	/// create one panel per counted ID. For example, two owned monsters of ID 5 and loot of ID 7
	/// give {5:2, 7:0}.
	/// </summary>
	public void SetTrophyData()
	{
		List<PlayerDataClass> ownedMonsters = new List<PlayerDataClass>(this.pDatabase.GetAllMonsters());
		Dictionary<int, int> countById = new Dictionary<int, int>();
		foreach (PlayerDataClass monster in ownedMonsters)
		{
			if (!countById.ContainsKey(monster.idCharacter))
			{
				countById.Add(monster.idCharacter, 1);
			}
			else
			{
				countById[monster.idCharacter]++;
			}
		}
		// Adding loot IDs with a count of 0 gives a character that is only carried as loot its own
		// panel.
		foreach (RaidLoot loot in this.lootList.Values)
		{
			if (!countById.ContainsKey(loot.id))
			{
				countById.Add(loot.id, 0);
			}
		}
		// A snapshot, so panels added to trophyPanelList further down are not searched in this
		// pass. countById keys are unique, so no ID is created twice.
		List<Transform> panels = new List<Transform>(this.trophyPanelList);
		for (int i = 0; i < panels.Count; i++)
		{
			bool carriedAsLoot = false;
			foreach (RaidLoot loot in this.lootList.Values)
			{
				if (loot.id.ToString() == panels[i].name)
				{
					carriedAsLoot = true;
					break;
				}
			}
			// Panel names must parse as integers here; int.Parse throws on any other name.
			if (!countById.ContainsKey(int.Parse(panels[i].name)) && !carriedAsLoot)
			{
				panels[i].gameObject.SetActive(false);
			}
		}
		foreach (int characterId in countById.Keys)
		{
			CharacterData monsterForID = this.charContainer.GetMonsterForID(characterId);
			bool panelExists = false;
			int panelIndex = -1;
			for (int j = 0; j < panels.Count; j++)
			{
				if (panels[j].name == monsterForID.ID.ToString())
				{
					panelExists = true;
					panelIndex = j;
					break;
				}
			}
			if (panelExists)
			{
				GameObject panel = panels[panelIndex].gameObject;
				panel.SetActive(true);
				Button infoButton = panel.GetComponentInChildren<Button>();
				// On an existing panel the count label is always shown, including a count of 0 for
				// loot.
				infoButton.transform.Find("dinoLeft").GetComponent<Text>().enabled = true;
				int shownCount = int.Parse(infoButton.transform.Find("dinoLeft").GetComponent<Text>().text);
				infoButton.transform.Find("dinoLeft").GetComponent<Text>().text = countById[characterId].ToString();
			}
			else
			{
				// A new panel gets its count but keeps the label hidden. DinoButtonInfo.Name holds
				// the ID string, which ClickTrophyButton parses back into an ID.
				GameObject newPanel = UnityEngine.Object.Instantiate(this.trophyPanelPrefab);
				newPanel.transform.SetParent(this.trophyPanelContainer);
				newPanel.name = monsterForID.ID.ToString();
				this.trophyPanelList.Add(newPanel.transform);
				Button newInfoButton = newPanel.GetComponentInChildren<Button>();
				newInfoButton.transform.Find("dinoLeft").GetComponent<Text>().text = countById[characterId].ToString();
				newInfoButton.transform.Find("dinoLeft").GetComponent<Text>().enabled = false;
				newInfoButton.image.overrideSprite = this.GetTrophyImageSprite(monsterForID.Name, "potraga");
				DinoButtonInfo buttonInfo = newInfoButton.GetComponent<DinoButtonInfo>();
				buttonInfo.Name = monsterForID.ID.ToString();
				buttonInfo.Description = monsterForID.Description;
			}
		}
	}

	/// <summary>
	/// Tells any onServerDataReceived subscribers that join data has arrived.
	/// </summary>
	public void DataReceivedFromServerOnJoin()
	{
		if (this.onServerDataReceived != null)
		{
			this.onServerDataReceived();
		}
	}

	/// <summary>
	/// The id is ignored; the whole trophy list is rebuilt from the current database and loot.
	/// </summary>
	public void MakeTrophyInfoButtons(int id)
	{
		this.SetTrophyData();
	}

	/// <summary>
	/// The id is ignored here too; the panel set is rebuilt the same way as in
	/// MakeTrophyInfoButtons.
	/// </summary>
	public void RemoveTrophyInfoButtons(int id)
	{
		this.SetTrophyData();
	}

	/// <summary>
	/// dbi.Name must be a character ID string. dinoInfoPanel must already be set when this runs,
	/// because it is used before ShowTrophyDetailsPanel's lookup.
	/// </summary>
	public void ClickTrophyButton(Button btn, DinoButtonInfo dbi)
	{
		this.dinoInfoPanel.gameObject.SetActive(false);
		CharacterData monsterForID = this.charContainer.GetMonsterForID(int.Parse(dbi.Name));
		this.m_nameDinoDetails.text = monsterForID.Name;
		this.descDinoDetails.text = monsterForID.Description;
		Sprite trophyImageSprite = this.GetTrophyImageSprite(monsterForID.Name, "opis");
		this.imgDinoDetails.sprite = trophyImageSprite;
		this.ShowTrophyDetailsPanel();
	}

	/// <summary>
	/// Finds "DinoPanelDetails" under Hud the first time, then reverses ShowTrophyDetailsPanel:
	/// unpauses and gives back movement and shooting.
	/// </summary>
	public void HideTrophyDetailsPanel()
	{
		if (this.dinoInfoPanel == null)
		{
			this.dinoInfoPanel = this.Hud.transform.Find("DinoPanelDetails");
		}
		this.dinoInfoPanel.gameObject.SetActive(false);
		paused = false;
		this.character.PlayerMotor.canControl = true;
		Constants.CAN_SHOOT = true;
	}

	/// <summary>
	/// Pauses and turns off movement and the global shooting flag. Only HideTrophyDetailsPanel
	/// turns them back on, so the two calls must come in pairs.
	/// </summary>
	public void ShowTrophyDetailsPanel()
	{
		if (this.dinoInfoPanel == null)
		{
			this.dinoInfoPanel = this.Hud.transform.Find("DinoPanelDetails");
		}
		this.dinoInfoPanel.gameObject.SetActive(true);
		paused = true;
		this.character.PlayerMotor.canControl = false;
		Constants.CAN_SHOOT = false;
	}

	/// <summary>
	/// Creates a pool root at the top of the scene with ten inactive timer labels. trophyTimerLbls
	/// must already be a list.
	/// </summary>
	private void CreateTrophyTimerLabels()
	{
		GameObject poolRoot = new GameObject();
		poolRoot.name = "trophyTimersPool";
		this.trophyTimerLblParent = poolRoot.transform;
		for (int i = 0; i < 10; i++)
		{
			GameObject timerLabel = UnityEngine.Object.Instantiate(this.trophyTimerLblPrefab);
			timerLabel.transform.SetParent(poolRoot.transform);
			timerLabel.SetActive(false);
			this.trophyTimerLbls.Add(timerLabel);
		}
	}

	/// <summary>
	/// Takes the first label that is not activeSelf and moves it into the "TimeContainer" of the
	/// panel named name. If no panel has that name, the search goes on, and after the loop the last
	/// free label is returned still inactive. A new label is made only when no label was free.
	/// </summary>
	public GameObject GetFirstAvailableTrophyTimer(string name)
	{
		GameObject timerLabel = null;
		for (int i = 0; i < this.trophyTimerLbls.Count; i++)
		{
			if (!this.trophyTimerLbls[i].activeSelf)
			{
				timerLabel = this.trophyTimerLbls[i];
				Transform panel = this.trophyPanelList.FirstOrDefault((Transform n) => n.name == name);
				if (panel != null)
				{
					timerLabel.transform.SetParent(panel.FindChild("TimeContainer"));
					timerLabel.gameObject.SetActive(true);
					return timerLabel;
				}
			}
		}

		if (timerLabel == null)
		{
			GameObject newLabel = UnityEngine.Object.Instantiate(this.trophyTimerLblPrefab);
			this.trophyTimerLbls.Add(newLabel);
			timerLabel = newLabel;
			Transform panel = this.trophyPanelList.FirstOrDefault((Transform n) => n.name == name);
			if (panel != null)
			{
				timerLabel.transform.SetParent(panel.FindChild("TimeContainer"));
				timerLabel.gameObject.SetActive(true);
				return timerLabel;
			}
		}

		return timerLabel;
	}

	/// <summary>
	/// If a caught panel for this ID exists, its count goes up. Otherwise the live panel for the ID
	/// is cloned into the caught list, so a live panel named by the ID must exist. The clone starts
	/// at 1 with the label hidden, its timer area off and the "uhvacen" sprite.
	/// </summary>
	public void AddTrophyToCatchedList(int id)
	{
		CharacterData monsterForID = this.charContainer.GetMonsterForID(id);
		string name = monsterForID.Name;
		Transform livePanel = this.trophyPanelList.FirstOrDefault((Transform u) => u.name == id.ToString());
		Transform caughtPanel = this.trophyCatchedPanelList.FirstOrDefault((Transform t) => t.name == id.ToString());
		if (caughtPanel != null)
		{
			Text countLabel = caughtPanel.FindChild("dinoInfoButton").FindChild("dinoLeft").GetComponent<Text>();
			countLabel.enabled = true;
			int count;
			// Unparsable text leaves count at 0, so the count restarts at 1.
			int.TryParse(countLabel.text, out count);
			// For example, a label of "2" becomes "3".
			count++;
			countLabel.text = count.ToString();
		}
		else
		{
			GameObject newCaughtPanel = UnityEngine.Object.Instantiate<GameObject>(livePanel.gameObject);
			Text newCountLabel = newCaughtPanel.transform.FindChild("dinoInfoButton").FindChild("dinoLeft").GetComponent<Text>();
			newCaughtPanel.name = id.ToString();
			newCountLabel.text = "1";
			this.trophyCatchedPanelList.Add(newCaughtPanel.transform);
			newCaughtPanel.transform.SetParent(this.trophyPanelContainerCatched);
			newCaughtPanel.transform.Find("TimeContainer").gameObject.SetActive(false);
			newCountLabel.enabled = false;
			Button infoButton = newCaughtPanel.transform.Find("dinoInfoButton").GetComponent<Button>();
			infoButton.image.sprite = this.GetTrophyImageSprite(name, "uhvacen");
		}
	}

	/// <summary>
	/// With a null go, the shooter's children are searched. Active children tagged "Loot" are
	/// gathered first and ParentDied is called afterwards, so the child indices read by the first
	/// loop are not affected by what ParentDied does to the hierarchy.
	/// </summary>
	private void ClearAllTrophyIfIHave(GameObject go)
	{
		int childCount = 0;
		GameObject holder = null;
		if (go == null)
		{
			holder = Helpers.GetShooter().gameObject;
			childCount = holder.transform.GetChildCount();
		}
		else
		{
			holder = go;
			childCount = holder.transform.GetChildCount();
		}
		List<GameObject> loots = new List<GameObject>();
		for (int i = 0; i < childCount; i++)
		{
			GameObject child = holder.transform.GetChild(i).gameObject;
			if (child.tag == "Loot" && child.activeInHierarchy)
			{
				loots.Add(child);
			}
		}
		for (int j = 0; j < loots.Count; j++)
		{
			loots[j].GetComponent<RaidLoot>().ParentDied(false, string.Empty);
		}
	}

	/// <summary>
	/// Each unlocked supplement is recorded and gets a pool of 15 copies; poolIsCreated is then
	/// set.
	/// </summary>
	public void GetAvailableCollectableSuplements()
	{
		for (int i = 0; i < Helpers.DataCont.collectableSuplemetsList.Count; i++)
		{
			if (Helpers.DataCont.collectableSuplemetsList[i].UnLocked)
			{
				this.collSuplementsList.Add(Helpers.DataCont.collectableSuplemetsList[i]);
				this.MakePollOfSupplements(Helpers.DataCont.collectableSuplemetsList[i]);
			}
		}
		this.poolIsCreated = true;
	}

	/// <summary>
	/// IDs carry on across calls through indexOfSuplement. The first call gives IDs 1 to 15 and
	/// leaves 16, the next gives 16 to 30. Each copy keeps its pool root's name, so it can be
	/// reparented there later, and the ID of its definition.
	/// </summary>
	private void MakePollOfSupplements(CollectableSuplements supplement)
	{
		int nextId = 1;
		if (this.indexOfSuplement != 0)
		{
			nextId = this.indexOfSuplement;
		}
		GameObject poolRoot = new GameObject();
		GameObject prefab = (GameObject)Resources.Load(supplement.PrefabPath, typeof(GameObject));
		poolRoot.name = supplement.Name + "Pool";
		for (int i = 0; i < 15; i++)
		{
			GameObject copy = UnityEngine.Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
			copy.transform.SetParent(poolRoot.transform);
			Supplement pooledSupplement = copy.GetComponent<Supplement>();
			pooledSupplement.myParent = poolRoot.name;
			pooledSupplement.id = nextId;
			pooledSupplement.baseID = supplement.id;
			this.allSupplementsInGame.Add(pooledSupplement);
			copy.SetActive(false);
			nextId++;
		}
		this.indexOfSuplement = nextId;
	}

	/// <summary>
	/// Reaches the server only in multiplayer; in single player nothing happens.
	/// </summary>
	public void CallTurnSupplementOverNetwork(int id)
	{
		if (!Constants.IS_SINGLE_PLAYER)
		{
			this.serverCtrl.CallTurnSupplementOverNetwork(id);
		}
	}

	/// <summary>
	/// The id must belong to a pooled supplement, or supplement is null. The first matching dropped
	/// record is marked inactive, then the object is turned off and put back under its pool root,
	/// found by name.
	/// </summary>
	public void TurnOffSupplementOverNetwork(int id)
	{
		Supplement supplement = this.allSupplementsInGame.FirstOrDefault((Supplement s) => s.id == id);
		for (int i = 0; i < this.allSupplementsDroppedEver.Count; i++)
		{
			if (this.allSupplementsDroppedEver[i].id == id)
			{
				this.allSupplementsDroppedEver[i].isActive = false;
				break;
			}
		}
		supplement.gameObject.SetActive(false);
		supplement.transform.SetParent(GameObject.Find(supplement.myParent).transform);
	}

	/// <summary>
	/// Matches loot by the carrier's view ID string, shows the server time on the timer text and
	/// restarts the timer from that time.
	/// </summary>
	public void SetTimeForNetViewID(string netId, float timeOnServer)
	{
		foreach (RaidLoot current in this.lootList.Values)
		{
			if (current.myParentViewID.ToString() == netId)
			{
				current.rm.timerText.text = timeOnServer.ToString();
				current.rm.SetCustomStartTime(timeOnServer);
				current.rm.StartTime();
			}
		}
	}

	/// <summary>
	/// tList maps an owner's network view ID string to {loot ID, timer seconds}. First, each
	/// Player-tagged object whose view ID has server monster data becomes a carrier; the others get
	/// their player data. Then each entry whose owner is a carrier has its "Loot" child set up,
	/// registered, refreshed and given a timer. Entries whose owner is not a carrier are skipped.
	/// </summary>
	public void SetLootsFromServer(Dictionary<string, string[]> tList)
	{
		this.lootList.Clear();
		Dictionary<string, GameObject> carriersById = new Dictionary<string, GameObject>();
		GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
		List<GameObject> carriers = new List<GameObject>();
		List<PlayerDataClass> allMonstersForServer = this.pDatabase.GetAllMonstersForServer();
		for (int i = 0; i < players.Length; i++)
		{
			NetworkViewID viewID = players[i].GetComponent<NetworkView>().viewID;
			string netViewId = viewID.ToString();
			PlayerDataClass monsterData = allMonstersForServer.FirstOrDefault((PlayerDataClass g) => g.networkViewID == netViewId);
			if (monsterData != null)
			{
				players[i].GetComponent<CharConnector>().StopMonstersFromServer(monsterData);
				carriers.Add(players[i]);
				// Dictionary.Add throws if two players report the same view ID.
				carriersById.Add(netViewId, players[i]);
			}
			else
			{
				List<PlayerDataClass> all = this.pDatabase.GetAll();
				PlayerDataClass playerData = all.FirstOrDefault((PlayerDataClass g) => g.networkViewID == netViewId);
				if (playerData != null)
				{
					players[i].GetComponent<CharConnector>().SetDataOnServerResponce(playerData);
				}
			}
		}
		foreach (string ownerViewId in tList.Keys)
		{
			string[] lootEntry = tList[ownerViewId];
			int lootId = int.Parse(lootEntry[0]);
			if (carriersById.ContainsKey(ownerViewId))
			{
				CharConnector carrier = carriersById[ownerViewId].GetComponent<CharConnector>();
				carrier.myLoot = carrier.transform.Find("Loot").GetComponent<RaidLoot>();
				RaidLoot myLoot = carrier.myLoot;
				myLoot.myParentViewID = ownerViewId;
				myLoot.timer = float.Parse(lootEntry[1]);
				myLoot.id = lootId;
				this.lootList.Add(ownerViewId, myLoot);
				this.SetTrophyData();
				// The label is first placed under the panel named by the loot ID, then moved under
				// the carrier's character panel. The second parent is the one that stays.
				GameObject firstAvailableTrophyTimer = this.GetFirstAvailableTrophyTimer(lootId.ToString());
				Transform panel = this.trophyPanelList.FirstOrDefault((Transform n) => n.name == carrier.character.id.ToString());
				firstAvailableTrophyTimer.transform.SetParent(panel.FindChild("TimeContainer"));
				firstAvailableTrophyTimer.gameObject.SetActive(true);
				RemainingTimer lootTimer = firstAvailableTrophyTimer.GetComponent<RemainingTimer>();
				// Startup timers are kept in tmpStartupTimers as well as being started here.
				this.tmpStartupTimers.Add(lootTimer);
				lootTimer.SetCustomStartTime(float.Parse(lootEntry[1]));
				carrier.myLoot.InvokePickedUp();
			}
		}
		// Started by name, so the coroutine can also be stopped by name.
		base.StartCoroutine("WaitForPnlHud");
	}

	/// <summary>
	/// Toggles third-person view on or off. Third person shows the avatar and the TPS camera,
	/// disables the main camera component and hides the FPS camera; first person reverses this.
	/// Constants.TPS_CAMERA records the current mode. Child names must match exactly.
	/// </summary>
	private void ToggleCamera()
	{
		Camera shooterCamera = Helpers.GetShooter().transform.Find("Main Camera").GetComponent<Camera>();
		Camera fpsCamera = shooterCamera.transform.Find("Camera_FPS").GetComponent<Camera>();
		Camera tpsCamera = shooterCamera.transform.Find("Camera_TPS").GetComponent<Camera>();
		if (!Constants.TPS_CAMERA)
		{
			this.character.avatar.SetActive(true);
			tpsCamera.gameObject.SetActive(true);
			shooterCamera.enabled = false;
			fpsCamera.gameObject.SetActive(false);
			Constants.TPS_CAMERA = true;
		}
		else
		{
			this.character.avatar.SetActive(false);
			tpsCamera.gameObject.SetActive(false);
			shooterCamera.enabled = true;
			fpsCamera.gameObject.SetActive(true);
			Constants.TPS_CAMERA = false;
		}
	}

	/// <summary>
	/// Flips the global aiming flag on each call.
	/// </summary>
	private void ToggleAim()
	{
		Constants.IS_AIMING = !Constants.IS_AIMING;
	}

	/// <summary>
	/// Sends the RPC to every other peer but not to this one, with the loot id and the view ID as a
	/// string.
	/// </summary>
	public void PlayerWhoPickedLoot(string id, NetworkViewID parentViewID)
	{
		base.GetComponent<NetworkView>().RPC("AttachLootToPlayerWhoPicked", RPCMode.Others, new object[]
		{
			id,
			parentViewID.ToString()
		});
	}

	/// <summary>
	/// Passes the loot id and parent view ID string straight to serverCtrl.
	/// </summary>
	public void ServerControlLootTest(string id, string parentViewID)
	{
		serverCtrl.CallGameManagerLoot(id, parentViewID);
	}

}
