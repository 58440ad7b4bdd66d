using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public partial class GameManager : MonoBehaviour
{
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

	private void PoolDeathMatchScore()
	{
		this.deathMatchScorePool = new List<GameObject>();
		// Ten rows are made up front; more are added on demand by GetFreeDeathMatchScore.
		for (int i = 0; i < 10; i++)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.lblPNameDM);
			gameObject.transform.SetParent(this.spnlDeathMatch);
			gameObject.transform.localScale = Vector3.one;
			gameObject.SetActive(false);
			this.deathMatchScorePool.Add(gameObject);
		}
	}

	/// <summary>
	/// Returns the first inactive pooled row and activates it; when every row is in use the pool
	/// grows by one, so it never returns null.
	/// </summary>
	private GameObject GetFreeDeathMatchScore()
	{
		GameObject gameObject = null;
		for (int i = 0; i < this.deathMatchScorePool.Count; i++)
		{
			if (!this.deathMatchScorePool[i].activeInHierarchy)
			{
				gameObject = this.deathMatchScorePool[i];
				gameObject.SetActive(true);
				return gameObject;
			}
		}
		if (gameObject == null)
		{
			GameObject gameObject2 = UnityEngine.Object.Instantiate<GameObject>(this.lblPNameDM);
			gameObject2.transform.SetParent(this.spnlDeathMatch);
			gameObject2.transform.localScale = Vector3.one;
			gameObject2.SetActive(false);
			this.deathMatchScorePool.Add(gameObject2);
			gameObject = gameObject2;
			gameObject.SetActive(true);
			return gameObject;
		}
		return gameObject;
	}

	private void PoolRedTeamScore()
	{
		this.redScorePool = new List<GameObject>();
		for (int i = 0; i < 10; i++)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.lblPNameDM);
			gameObject.transform.SetParent(this.spnlScoreRed);
			gameObject.transform.localScale = Vector3.one;
			gameObject.SetActive(false);
			this.redScorePool.Add(gameObject);
		}
	}

	private GameObject GetFreeRedScore()
	{
		GameObject gameObject = null;
		for (int i = 0; i < this.redScorePool.Count; i++)
		{
			if (!this.redScorePool[i].activeInHierarchy)
			{
				gameObject = this.redScorePool[i];
				gameObject.SetActive(true);
				return gameObject;
			}
		}
		if (gameObject == null)
		{
			GameObject gameObject2 = UnityEngine.Object.Instantiate<GameObject>(this.lblPNameDM);
			gameObject2.transform.SetParent(this.spnlScoreRed);
			gameObject2.transform.localScale = Vector3.one;
			gameObject2.SetActive(false);
			this.redScorePool.Add(gameObject2);
			gameObject = gameObject2;
			gameObject.SetActive(true);
			return gameObject;
		}
		return gameObject;
	}

	private void PoolBlueTeamScore()
	{
		this.blueScorePool = new List<GameObject>();
		for (int i = 0; i < 10; i++)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.lblPNameDM);
			gameObject.transform.SetParent(this.spnlScoreBlue);
			gameObject.transform.localScale = Vector3.one;
			gameObject.SetActive(false);
			this.blueScorePool.Add(gameObject);
		}
	}

	private GameObject GetFreeBlueScore()
	{
		GameObject gameObject = null;
		for (int i = 0; i < this.blueScorePool.Count; i++)
		{
			if (!this.blueScorePool[i].activeInHierarchy)
			{
				gameObject = this.blueScorePool[i];
				gameObject.SetActive(true);
				return gameObject;
			}
		}
		if (gameObject == null)
		{
			GameObject gameObject2 = UnityEngine.Object.Instantiate<GameObject>(this.lblPNameDM);
			gameObject2.transform.SetParent(this.spnlScoreBlue);
			gameObject2.transform.localScale = Vector3.one;
			gameObject2.SetActive(false);
			this.blueScorePool.Add(gameObject2);
			gameObject = gameObject2;
			gameObject.SetActive(true);
			return gameObject;
		}
		return gameObject;
	}

	/// <summary>
	/// Resets text colour before hiding so a reused row does not keep a highlight set while it was
	/// shown.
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

	private void PoolScores()
	{
		this.PoolDeathMatchScore();
		this.PoolRedTeamScore();
		this.PoolBlueTeamScore();
	}

	public void SetHealthSlider()
	{
		this.playerProgressBar.interactable = false;
		this.playerProgressBar.minValue = 0f;
		this.playerProgressBar.maxValue = (float)this.MaxHealth;
		this.playerProgressBar.value = (float)this.Health;
		if (this.lblHealth != null)
		{
			this.lblHealth.text = this.Health + "/" + this.MaxHealth;
		}
	}

	public void ScaleCrossUp()
	{
		// Relies on the cross having at least two BGTween components: index 0 scales up and index
		// 1 scales down.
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

	public ActiveGuns GetActiveGuns()
	{
		return this.spnlWeapons.transform.GetChild(0).GetChild(0).GetComponent<ActiveGuns>();
	}

	public void JumpUp()
	{
		this.Jump = true;
	}

	public void JumpDown()
	{
		this.Jump = false;
	}

	/// <summary>
	/// While the notification is hidden, it is snapped to the end position of its second tween so
	/// it does not reappear mid-animation.
	/// </summary>
	private void HideNotificationOnDisable()
	{
		if (this.chickShow != null && !this.chickShow.gameObject.activeInHierarchy)
		{
			Vector3 localPosition = this.chickShow.tweens[1].gameObjectEnd.transform.localPosition;
			this.chickShow.gameObject.transform.localPosition = localPosition;
		}
	}

	public void SetBoosterActivated(int gunID, bool bActive)
	{
		// The time request runs asynchronously, so this call works from the "timeAndDateNow" value
		// stored by an earlier response, not from the one just requested.
		base.StartCoroutine(this.GetTimeDate(true));
		GunClass gunClass = GunDefinition.FindMyByID(gunID);
		if (gunClass == null)
		{
			throw new InvalidCastException();
		}
		int num = -1;
		// Nothing changes until some earlier GetTimeDate call has set hadResponse.
		if (this.hadResponse)
		{
			string b = PlayerPrefs.GetString("timeAndDateNow");
			DateTime timeFromString = Helpers.GetTimeFromString(b);
			if (bActive)
			{
				PlayerPrefs.SetString("boostActivated", b);
				string b2 = PlayerPrefs.GetString("boostActivated");
				DateTime timeFromString2 = Helpers.GetTimeFromString(b2);
				// Expiry is compared by day of year, so an activation near the end of the year
				// yields a number above 365 or 366 that DayOfYear never reaches; for example day
				// 364 plus 3 gives 367.
				num = timeFromString2.DayOfYear + Constants.BOOST_ACTIVE_DAYS;
			}
			// num stays -1 when bActive is false, which passes this check, so the expiry
			// comparison runs against -1 and the else branch re-arms the boost.
			if (num != 0)
			{
				if (timeFromString.DayOfYear == num)
				{
					gunClass.BoostActive = false;
					gunClass.boostEndTime = string.Empty;
				}
				else
				{
					// The end time is counted from the current server time, not from the stored
					// activation time.
					timeFromString = timeFromString.AddDays((double)Constants.BOOST_ACTIVE_DAYS);
					gunClass.boostEndTime = timeFromString.ToString();
					gunClass.BoostActive = true;
				}
			}
		}
	}

	public void CallGetTimeDate()
	{
		base.StartCoroutine(this.GetTimeDate(true));
	}

	private IEnumerator GetTimeDate(bool Now)
	{
		// The request is sent unconditionally; the coroutine suspends here until the response
		// arrives, so callers that read PlayerPrefs right after starting it see the previously
		// stored value.
		WWW www = new WWW("http://time-service.example:11148/Service/UserService/GetTimeAndDate");
		yield return www;
		string response = this.GetStringForResponse(www.text);
		DateTime dt = Helpers.GetTimeFromString(response);
		// DateTime is a value type, so its ToString never returns null; the branch that reports no
		// connection is never taken by this check.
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

	public void BtnAttackReleased(bool val)
	{
		if (this.shootEnabled != null)
		{
			this.shootEnabled(val);
		}
	}

	private void LoadAllTrophySprites()
	{
		this.trophySprites = Resources.LoadAll<Sprite>("Trophies/Icons").Cast<Sprite>().ToArray<Sprite>();
	}

	/// <summary>
	/// Sprites are matched by the name "&lt;name&gt;_&lt;state&gt;"; null is returned when none
	/// matches.
	/// </summary>
	private Sprite GetTrophyImageSprite(string name, string state)
	{
		Sprite result = null;
		string b = name + "_" + state;
		for (int i = 0; i < this.trophySprites.Length; i++)
		{
			if (this.trophySprites[i].name == b)
			{
				result = this.trophySprites[i];
				return result;
			}
		}
		return result;
	}

	private void MakeTrophyInfoButtons(int id, string desc, int num)
	{
		CharacterData monsterForID = this.charContainer.GetMonsterForID(id);
		string name = monsterForID.Name;
		GameObject tmpPanel = (GameObject)UnityEngine.Object.Instantiate(this.trophyPanelPrefab);
		tmpPanel.transform.SetParent(this.trophyPanelContainer);
		tmpPanel.name = name;
		this.trophyPanelList.Add(tmpPanel.transform);
		Button component = tmpPanel.GetComponentInChildren<Button>();
		if(num>1)
			component.transform.FindChild("dinoLeft").GetComponent<Text>().text = num.ToString();
		else
			component.transform.FindChild("dinoLeft").GetComponent<Text>().text = string.Empty;

		component.image.overrideSprite = this.GetTrophyImageSprite(name, "potraga");
		DinoButtonInfo dinoButtonInfo = component.GetComponent<DinoButtonInfo>();
		dinoButtonInfo.Name = name;
		dinoButtonInfo.Description = desc;
	}

	/// <summary>
	/// Rebuilds trophy panels from owned monsters, counted per character id, plus the ids of
	/// carried loot with a count of 0. Panel GameObjects are named by character id, which the
	/// int.Parse calls depend on.
	/// </summary>
	public void SetTrophyData()
	{
		List<PlayerDataClass> list = new List<PlayerDataClass>(this.pDatabase.GetAllMonsters());
		Dictionary<int, int> dictionary = new Dictionary<int, int>();
		foreach (PlayerDataClass current in list)
		{
			if (!dictionary.ContainsKey(current.idCharacter))
			{
				dictionary.Add(current.idCharacter, 1);
			}
			else
			{
				dictionary[current.idCharacter]++;
			}
		}
		foreach (RaidLoot current2 in this.lootList.Values)
		{
			if (!dictionary.ContainsKey(current2.id))
			{
				dictionary.Add(current2.id, 0);
			}
		}
		int num = 0;
		List<Transform> list2 = new List<Transform>(this.trophyPanelList);
		for (int i = 0; i < list2.Count; i++)
		{
			bool flag = false;
			foreach (RaidLoot current3 in this.lootList.Values)
			{
				if (current3.id.ToString() == list2[i].name)
				{
					flag = true;
					break;
				}
			}
			// A panel stays visible while its id is either owned or carried as loot.
			if (!dictionary.ContainsKey(int.Parse(list2[i].name)) && !flag)
			{
				list2[i].gameObject.SetActive(false);
			}
		}
		foreach (int current4 in dictionary.Keys)
		{
			CharacterData monsterForID = this.charContainer.GetMonsterForID(current4);
			bool flag2 = false;
			int num2 = -1;
			for (int j = 0; j < list2.Count; j++)
			{
				if (list2[j].name == monsterForID.ID.ToString())
				{
					flag2 = true;
					num2 = j;
					break;
				}
			}
			if (flag2)
			{
				GameObject gameObject = list2[num2].gameObject;
				gameObject.SetActive(true);
				Button componentInChildren = gameObject.GetComponentInChildren<Button>();
				componentInChildren.transform.Find("dinoLeft").GetComponent<Text>().enabled = true;
				// This parse throws if the label text is not a number; MakeTrophyInfoButtons can
				// leave it empty.
				int num3 = int.Parse(componentInChildren.transform.Find("dinoLeft").GetComponent<Text>().text);
				componentInChildren.transform.Find("dinoLeft").GetComponent<Text>().text = dictionary[current4].ToString();
			}
			else
			{
				// A new panel's count label is hidden until the id is seen again on a later
				// refresh.
				GameObject gameObject2 = (GameObject)UnityEngine.Object.Instantiate(this.trophyPanelPrefab);
				gameObject2.transform.SetParent(this.trophyPanelContainer);
				gameObject2.name = monsterForID.ID.ToString();
				this.trophyPanelList.Add(gameObject2.transform);
				Button componentInChildren2 = gameObject2.GetComponentInChildren<Button>();
				componentInChildren2.transform.Find("dinoLeft").GetComponent<Text>().text = dictionary[current4].ToString();
				componentInChildren2.transform.Find("dinoLeft").GetComponent<Text>().enabled = false;
				componentInChildren2.image.overrideSprite = this.GetTrophyImageSprite(monsterForID.Name, "potraga");
				DinoButtonInfo component = componentInChildren2.GetComponent<DinoButtonInfo>();
				component.Name = monsterForID.ID.ToString();
				component.Description = monsterForID.Description;
			}
			num++;
		}
	}

	public void DataReceivedFromServerOnJoin()
	{
		if (this.onServerDataReceived != null)
		{
			this.onServerDataReceived();
		}
	}

	public void MakeTrophyInfoButtons(int id)
	{
		this.SetTrophyData();
	}

	public void RemoveTrophyInfoButtons(int id)
	{
		this.SetTrophyData();
	}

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
	/// Opening the details pauses the game and blocks movement and shooting; HideTrophyDetailsPanel
	/// undoes all three.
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

	private void CreateTrophyTimerLabels()
	{
		GameObject gameObject = new GameObject();
		gameObject.name = "trophyTimersPool";
		this.trophyTimerLblParent = gameObject.transform;
		for (int i = 0; i < 10; i++)
		{
			GameObject gameObject2 = (GameObject)UnityEngine.Object.Instantiate(this.trophyTimerLblPrefab);
			gameObject2.transform.SetParent(gameObject.transform);
			gameObject2.SetActive(false);
			this.trophyTimerLbls.Add(gameObject2);
		}
	}

	/// <summary>
	/// Returns a free timer label parented under the named trophy panel's TimeContainer. If no
	/// panel has that name, a pooled label is left inactive, or a newly created one is returned
	/// unparented and inactive.
	/// </summary>
	public GameObject GetFirstAvailableTrophyTimer(string name)
	{
		GameObject gameObject = null;
		for (int i = 0; i < this.trophyTimerLbls.Count; i++)
		{
			if (!this.trophyTimerLbls[i].activeSelf)
			{
				gameObject = this.trophyTimerLbls[i];
				Transform val = this.trophyPanelList.FirstOrDefault((Transform n) => n.name == name);
				if (val != null)
				{
					gameObject.transform.SetParent(val.FindChild("TimeContainer"));
					gameObject.gameObject.SetActive(true);
					return gameObject;
				}
			}
		}

		if (gameObject == null)
		{
			GameObject gameObject2 = (GameObject)UnityEngine.Object.Instantiate(this.trophyTimerLblPrefab);
			this.trophyTimerLbls.Add(gameObject2);
			gameObject = gameObject2;
			Transform val2 = this.trophyPanelList.FirstOrDefault((Transform n) => n.name == name);
			if (val2 != null)
			{
				gameObject.transform.SetParent(val2.FindChild("TimeContainer"));
				gameObject.gameObject.SetActive(true);
				return gameObject;
			}
		}

		return gameObject;
	}

	/// <summary>
	/// The first catch clones the live trophy panel into the caught list with count 1 and hides the
	/// count; repeat catches show the count and increase it by one. Assumes a live panel named by
	/// this id exists.
	/// </summary>
	public void AddTrophyToCatchedList(int id)
	{
		CharacterData monsterForID = this.charContainer.GetMonsterForID(id);
		string name = monsterForID.Name;
		Transform val = this.trophyPanelList.FirstOrDefault((Transform u) => u.name == id.ToString());
		Transform val2 = this.trophyCatchedPanelList.FirstOrDefault((Transform t) => t.name == id.ToString());
		if (val2 != null)
		{
			Text component = val2.FindChild("dinoInfoButton").FindChild("dinoLeft").GetComponent<Text>();
			component.enabled = true;
			int num;
			string text = component.text;
			// Unparsable text leaves num at 0, so the count restarts at 1.
			int.TryParse(text, out num);
			num++;
			component.text = num.ToString();
		}
		else
		{
			GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(val.gameObject);
			Text component2 = gameObject.transform.FindChild("dinoInfoButton").FindChild("dinoLeft").GetComponent<Text>();
			gameObject.name = id.ToString();
			component2.text = "1";
			this.trophyCatchedPanelList.Add(gameObject.transform);
			gameObject.transform.SetParent(this.trophyPanelContainerCatched);
			gameObject.transform.Find("TimeContainer").gameObject.SetActive(false);
			component2.enabled = false;
			Button component3 = gameObject.transform.Find("dinoInfoButton").GetComponent<Button>();
			component3.image.sprite = this.GetTrophyImageSprite(name, "uhvacen");
		}
	}

	/// <summary>
	/// With a null argument the local shooter is scanned. Active "Loot" children are collected
	/// first and released afterwards, so ParentDied can change the hierarchy without disturbing the
	/// child loop.
	/// </summary>
	private void ClearAllTrophyIfIHave(GameObject go)
	{
		int num = 0;
		GameObject gameObject = null;
		if (go == null)
		{
			gameObject = Helpers.GetShooter().gameObject;
			num = gameObject.transform.GetChildCount();
		}
		else
		{
			gameObject = go;
			num = gameObject.transform.GetChildCount();
		}
		List<GameObject> list = new List<GameObject>();
		for (int i = 0; i < num; i++)
		{
			GameObject gameObject2 = gameObject.transform.GetChild(i).gameObject;
			if (gameObject2.tag == "Loot" && gameObject2.activeInHierarchy)
			{
				list.Add(gameObject2);
			}
		}
		for (int j = 0; j < list.Count; j++)
		{
			RemainingTimer rm = list[j].GetComponent<RaidLoot>().rm;
			list[j].GetComponent<RaidLoot>().ParentDied(false, string.Empty);
		}
	}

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
	/// Supplement ids are numbered across all pools: indexOfSuplement carries the next id between
	/// calls, so with 15 per pool the first pool gets 1..15 and the second 16..30. The ids must
	/// stay unique because TurnOffSupplementOverNetwork finds a supplement by id alone.
	/// </summary>
	private void MakePollOfSupplements(CollectableSuplements supplement)
	{
		// Zero in indexOfSuplement means no pool has been built yet, so numbering starts at 1.
		int num = 1;
		if (this.indexOfSuplement != 0)
		{
			num = this.indexOfSuplement;
		}
		GameObject gameObject = new GameObject();
		GameObject gameObject2 = (GameObject)Resources.Load(supplement.PrefabPath, typeof(GameObject));
		// The pool root is looked up by this name with GameObject.Find when a supplement is
		// returned, so two supplements with the same Name would share a lookup target.
		gameObject.name = supplement.Name + "Pool";
		for (int i = 0; i < 15; i++)
		{
			GameObject gameObject3 = (GameObject)UnityEngine.Object.Instantiate(gameObject2, Vector3.zero, Quaternion.identity);
			gameObject3.transform.SetParent(gameObject.transform);
			Supplement component = gameObject3.GetComponent<Supplement>();
			component.myParent = gameObject.name;
			component.id = num;
			component.baseID = supplement.id;
			this.allSupplementsInGame.Add(component);
			gameObject3.SetActive(false);
			num++;
		}
		this.indexOfSuplement = num;
	}

	public void CallTurnSupplementOverNetwork(int id)
	{
		if (!Constants.IS_SINGLE_PLAYER)
		{
			this.serverCtrl.CallTurnSupplementOverNetwork(id);
		}
	}

	public void TurnOffSupplementOverNetwork(int id)
	{
		// Assumes the id exists in allSupplementsInGame; an unknown id leaves supplement null and
		// the SetActive call below throws.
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
		// Re-parenting to the pool root puts the supplement back into its own pool after it was
		// moved in the scene.
		supplement.transform.SetParent(GameObject.Find(supplement.myParent).transform);
	}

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
	/// The loot list is rebuilt from scratch on each server snapshot. Each tList entry is keyed by
	/// the owner's network view id, with value [0] the loot id and [1] the timer start in seconds.
	/// </summary>
	public void SetLootsFromServer(Dictionary<string, string[]> tList)
	{
		// Clearing first lets the lootList.Add below run without duplicate-key errors when the
		// same snapshot is applied again.
		this.lootList.Clear();
		Dictionary<string, GameObject> dictionary = new Dictionary<string, GameObject>();
		GameObject[] array = GameObject.FindGameObjectsWithTag("Player");
		List<GameObject> list = new List<GameObject>();
		List<PlayerDataClass> allMonstersForServer = this.pDatabase.GetAllMonstersForServer();
		for (int i = 0; i < array.Length; i++)
		{
			NetworkViewID viewID = array[i].GetComponent<NetworkView>().viewID;
			string netViewId = viewID.ToString();
			// Players found in the server's monster list are treated as loot carriers; any other
			// player only has its data refreshed.
			PlayerDataClass playerDataClass = allMonstersForServer.FirstOrDefault((PlayerDataClass g) => g.networkViewID == netViewId);
			if (playerDataClass != null)
			{
				array[i].GetComponent<CharConnector>().StopMonstersFromServer(playerDataClass);
				list.Add(array[i]);
				Dictionary<string, GameObject> dictionary2 = dictionary;
				NetworkViewID viewID2 = array[i].GetComponent<NetworkView>().viewID;
				dictionary2.Add(viewID2.ToString(), array[i]);
			}
			else
			{
				List<PlayerDataClass> all = this.pDatabase.GetAll();
				PlayerDataClass playerDataClass2 = all.FirstOrDefault((PlayerDataClass g) => g.networkViewID == netViewId);
				if (playerDataClass2 != null)
				{
					array[i].GetComponent<CharConnector>().SetDataOnServerResponce(playerDataClass2);
				}
			}
		}
		foreach (string current in tList.Keys)
		{
			string[] array2 = tList[current];
			int num = int.Parse(array2[0]);
			// Entries whose owner is not a currently tagged player are skipped.
			if (dictionary.ContainsKey(current))
			{
				CharConnector component = dictionary[current].GetComponent<CharConnector>();
				component.myLoot = component.transform.Find("Loot").GetComponent<RaidLoot>();
				RaidLoot myLoot = component.myLoot;
				myLoot.myParentViewID = current;
				myLoot.timer = float.Parse(array2[1]);
				myLoot.id = num;
				this.lootList.Add(current, myLoot);
				// SetTrophyData must run after the loot is added so a panel exists for this loot
				// id before a timer is attached to it.
				this.SetTrophyData();
				GameObject firstAvailableTrophyTimer = this.GetFirstAvailableTrophyTimer(num.ToString());
				Transform val = this.trophyPanelList.FirstOrDefault((Transform n) => n.name == component.character.id.ToString());
				firstAvailableTrophyTimer.transform.SetParent(val.FindChild("TimeContainer"));
				firstAvailableTrophyTimer.gameObject.SetActive(true);
				RemainingTimer component2 = firstAvailableTrophyTimer.GetComponent<RemainingTimer>();
				this.tmpStartupTimers.Add(component2);
				component2.SetCustomStartTime(float.Parse(array2[1]));
				component.myLoot.InvokePickedUp();
			}
		}
		base.StartCoroutine("WaitForPnlHud");
	}

	private void ToggleCamera()
	{
		Camera component = Helpers.GetShooter().transform.Find("Main Camera").GetComponent<Camera>();
		Camera component2 = component.transform.Find("Camera_FPS").GetComponent<Camera>();
		Camera component3 = component.transform.Find("Camera_TPS").GetComponent<Camera>();
		// The flag holds the current view, so it is flipped only after the cameras and avatar are
		// switched. The avatar is visible only in third person.
		if (!Constants.TPS_CAMERA)
		{
			this.character.avatar.SetActive(true);
			component3.gameObject.SetActive(true);
			component.enabled = false;
			component2.gameObject.SetActive(false);
			Constants.TPS_CAMERA = true;
		}
		else
		{
			this.character.avatar.SetActive(false);
			component3.gameObject.SetActive(false);
			component.enabled = true;
			component2.gameObject.SetActive(true);
			Constants.TPS_CAMERA = false;
		}
	}

	private void ToggleAim()
	{
		Constants.IS_AIMING = !Constants.IS_AIMING;
	}

	public void PlayerWhoPickedLoot(string id, NetworkViewID parentViewID)
	{
		base.GetComponent<NetworkView>().RPC("AttachLootToPlayerWhoPicked", RPCMode.Others, new object[]
		{
			id,
			parentViewID.ToString()
		});
	}

	public void ServerControlLootTest(string id, string parentViewID)
	{
		serverCtrl.CallGameManagerLoot(id, parentViewID);
	}

}
