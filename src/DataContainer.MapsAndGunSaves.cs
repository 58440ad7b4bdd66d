/*
 * Handles the DataContainer's map and gun bookkeeping. It looks up map data by a 1-based scene
 * number, fills UI lists with prefab entries for the game's maps, and syncs the full lists
 * (allMapsEver, allGuns) with the per-game subsets (allMapsForGame, allGunsAvailable). Gun
 * progress is stored as JSON under the PlayerPrefs key GunData: SaveGunDataToPlayerPrefs writes
 * one object per gun under numeric string keys. The LoadGunData overloads read those objects back,
 * rebuild each gun from GetGunDataForIDPlayerPrefs, align the result with allGunsAvailable and
 * pass it to GunDefinition.SetGunsFromPrefs.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using UnityEngine.UI;
using MiniJSON;

public partial class DataContainer : ScriptableObject
{
	/// <summary>
	/// Reapplies each available gun's current level through SetGunLevel, so its stats match the
	/// stored GunLevel; guns not available in this game are left as they are.
	/// </summary>
	public void GunDefaultStats ()
	{
		foreach (var gun in allGuns) {
			if (gun.isAvailableInThisGame) {
				gun.SetGunLevel (gun.GunLevel);
			}
		}
	}

	public void SetGlobalSettings ()
	{		
	}

	private void CheckForSceneChanges ()
	{
	}

	public Texture2D GetMeBackgroundForMap ()
	{
		return gameType.BackgroundBack;
	}

	/// <summary>
	/// Scene numbers are 1-based while MapsForGame is 0-based: scene 1 reads index 0. Scene 0,
	/// negative numbers or numbers past the list's count return an empty string instead of
	/// throwing.
	/// </summary>
	public string GetMeBackgroundForMap (int sceneNumber)
	{
		string result = string.Empty;
		
		int mapIndex = sceneNumber - 1;
		if (mapIndex < allMapsForGame.MapsForGame.Count && mapIndex >= 0) {
			result = allMapsForGame.MapsForGame [mapIndex].TexturePath;
		}
		
		return result;
	}

	/// <summary>
	/// Same 1-based lookup as GetMeBackgroundForMap; an out-of-range scene gives 0, and Size is
	/// cast to int.
	/// </summary>
	public int GetMeMapSizeForCurrentMap (int sceneNumber)
	{
		int result = 0;
		
		int mapIndex = sceneNumber - 1;
		if (mapIndex < allMapsForGame.MapsForGame.Count && mapIndex >= 0) {
			result = (int)allMapsForGame.MapsForGame [mapIndex].Size;
		}
		
		return result;
	}


	/// <summary>
	/// Returns the map's Environment value as text, or an empty string when the scene number has no
	/// map.
	/// </summary>
	public string GetMeMapEnvironmentForCurrentMap (int sceneNumber)
	{
		string result = string.Empty;
		
		int mapIndex = sceneNumber - 1;
		if (mapIndex < allMapsForGame.MapsForGame.Count && mapIndex >= 0) {
			result = allMapsForGame.MapsForGame [mapIndex].Environment.ToString();
		}
		
		return result;
	}
	
	
	public Texture2D GetMeBackground ()
	{
		return gameType.BackgroundBack;
	}
	
	
	public void SetNewTextures ()
	{
		
	}
	
	private void TurnOffAllScenes ()
	{
	}
	
	/// <summary>
	/// Always destroys child 0 because DestroyImmediate removes the child at once and the remaining
	/// children shift down; the counts are read before the loops, so each loop runs once per
	/// original child.
	/// </summary>
	void DestroyAllChildren ()
	{
		Transform tablesG = GameObject.Find ("TablesG").transform;
		Transform tables = GameObject.Find ("Tables").transform;
		int childCountG = tablesG.childCount;
		int childCount = tables.childCount;
		for (int i = 0; i < childCountG; i++) {
			UnityEngine.Object.DestroyImmediate (tablesG.GetChild (0).gameObject, true);
		}

		for (int i = 0; i < childCount; i++) {
			UnityEngine.Object.DestroyImmediate (tables.GetChild (0).gameObject, true);
		}
	}
	
	/// <summary>
	/// Builds two identical entries per game map, one under TablesG and one under Tables; both
	/// parent objects must exist in the scene. busy is raised for the duration so other code can
	/// tell a rebuild is under way.
	/// </summary>
	public void InstatiateAllChildren ()
	{
		busy = true;
		
		if (allMapsForGame != null) {
			Transform tablesG = GameObject.Find ("TablesG").transform;
			Transform tables = GameObject.Find ("Tables").transform;
			GameObject mapEntryPrefab = (GameObject)Resources.Load ("UGUIPrefabs/SwipePrefabUGUI");
			int count = allMapsForGame.MapsForGame.Count;
			
			// Textures and names are loaded in list order, so index i in these lists matches
			// MapsForGame[i] in the loop below.
			List<Texture> mapTextures = new List<Texture> ();
			for (int i = 0; i < allMapsForGame.MapsForGame.Count; i++) {
				mapTextures.Add ((Texture)Resources.Load (allMapsForGame.MapsForGame [i].TexturePath));
			}
			
			List<string> mapNames = new List<string> ();
			for (int i = 0; i < allMapsForGame.MapsForGame.Count; i++) {
				mapNames.Add (allMapsForGame.MapsForGame [i].Name);
			}
			
			for (int i = 0; i < count; i++) {
				GameObject entryInTablesG = Instantiate (mapEntryPrefab);
				entryInTablesG.transform.parent = tablesG.transform;
				entryInTablesG.name = allMapsForGame.MapsForGame [i].Name;
				entryInTablesG.transform.FindChild ("MapName").GetComponent<Text> ().text = mapNames [i];
				// The prefab's second child must carry the RawImage that shows the map picture.
				entryInTablesG.transform.GetChild(1).GetComponent<RawImage> ().texture = mapTextures [i];
				
				entryInTablesG.transform.localScale = Vector3.one;

				// Locked maps show pnlLocked; its button is bound to the scene's DfManager with
				// the method name BuyMap, and the price label is set to 30.
				if(allMapsForGame.MapsForGame[i].Unlocked == false){
					GameObject lockedPanel = entryInTablesG.transform.FindChild ("pnlLocked").gameObject;
					// Only the TablesG copy has its locked panel moved to z = 0; the Tables copy
					// keeps the prefab's position.
					lockedPanel.transform.position = new Vector3(lockedPanel.transform.position.x,lockedPanel.transform.position.y,0);
					lockedPanel.SetActive(true);
					DfManager dfman = FindObjectOfType<DfManager>();
					lockedPanel.transform.FindChild("bntLocked").GetComponent<EventBinderDefaultGUI>().comp = dfman;
					lockedPanel.transform.FindChild("bntLocked").GetComponent<EventBinderDefaultGUI>().mName = "BuyMap";
					lockedPanel.transform.FindChild("lblPrice").GetComponent<Text>().text = 30.ToString();
				}

				GameObject entryInTables = Instantiate (mapEntryPrefab);
				entryInTables.transform.parent = tables.transform;
				entryInTables.name = allMapsForGame.MapsForGame [i].Name;
				entryInTables.transform.FindChild ("MapName").GetComponent<Text> ().text = mapNames [i];; 
				entryInTables.transform.GetChild(1).GetComponent<RawImage> ().texture = mapTextures [i];
				
				entryInTables.transform.localScale = Vector3.one;

				if(allMapsForGame.MapsForGame[i].Unlocked == false){
					GameObject lockedPanel = entryInTables.transform.FindChild ("pnlLocked").gameObject;
					lockedPanel.SetActive(true);
					DfManager dfman = FindObjectOfType<DfManager>();
					lockedPanel.transform.FindChild("bntLocked").GetComponent<EventBinderDefaultGUI>().comp = dfman;
					lockedPanel.transform.FindChild("bntLocked").GetComponent<EventBinderDefaultGUI>().mName = "BuyMap";
					lockedPanel.transform.FindChild("lblPrice").GetComponent<Text>().text = 30.ToString();
				}
			}
		}
		
		busy = false;
	}
	
	/// <summary>
	/// Copies only Name and TexturePath onto the stored map with the same ID; does nothing when no
	/// map has that ID.
	/// </summary>
	public void FindAndReplace (int editedMapID, Map tMap)
	{
		var mapToEdit = allMapsEver.FirstOrDefault (g => g.ID == editedMapID);
		
		if (mapToEdit != null) {
			mapToEdit.Name = tMap.Name;
			mapToEdit.TexturePath = tMap.TexturePath;
		}
	}
	
	/// <summary>
	/// Adds the map only when its ID is not yet in allMapsEver; a repeated ID is logged and the
	/// list stays unchanged.
	/// </summary>
	public void AddNewScene (Map newMapData)
	{
		var sceneMap = allMapsEver.FirstOrDefault (g => g.ID == newMapData.ID);
		
		if (sceneMap == null) {
			Debug.Log ("dodao novu scenu u listu svih");
			allMapsEver.Add (newMapData);
		} else {
			Debug.Log ("vec postoji scena sa ovim id-em !!!");
		}
	}
	
	/// <summary>
	/// Clears the scroller before refilling it, removing child 0 each time for the same reason as
	/// DestroyAllChildren.
	/// </summary>
	public void SetGunsToScroller ()
	{
		busy = true;
		Transform scrollerGuns = GameObject.Find ("ScrollerGuns").transform;
		int scrollerChildCount = scrollerGuns.childCount;
		for (int i = 0; i < scrollerChildCount; i++) {
			UnityEngine.Object.DestroyImmediate (scrollerGuns.GetChild (0).gameObject);
		}
		
		
		if (allGuns.Count () > 0) {
			GameObject modelGunPrefab = (GameObject)Resources.Load ("UGUIPrefabs/ModelGun");
			// With 5 guns and 3 game maps, count is 3 and the entries are named Map0 to Map2.
			int count = Mathf.Min (allGuns.Count, allMapsForGame.MapsForGame.Count);
			
			List<Texture> mapTextures = new List<Texture> ();
			for (int i = 0; i < allMapsForGame.MapsForGame.Count; i++) {
				mapTextures.Add ((Texture)Resources.Load (allMapsForGame.MapsForGame [i].TexturePath));
			}
			
			List<string> mapNames = new List<string> ();
			for (int i = 0; i < allMapsForGame.MapsForGame.Count; i++) {
				mapNames.Add (allMapsForGame.MapsForGame [i].Name);
			}
			
			
			// Labels and textures come from the map lists indexed by gun position, so no more
			// entries are made than there are game maps.
			for (int i = 0; i < count; i++) {
				GameObject model = Instantiate (modelGunPrefab);
				model.transform.parent = scrollerGuns;
				model.name = "Map" + i;
				model.transform.GetChild (0).GetComponent<Text> ().text = mapNames [i];
				model.transform.GetChild (1).GetComponent<RawImage> ().texture = mapTextures [i];
			}
			
		}
		
		busy = false;
	}

	/// <summary>
	/// Rebuilds the achievement lookup tables from scratch; clearing first lets the fixed keys be
	/// added again on every call. allGunsAvailable is also refilled from the guns flagged
	/// available.
	/// </summary>
	public void SetAchivments() {
		stepLists.Clear ();
		achTypes.Clear ();
		allGunsAvailable.Clear ();
		foreach (var gun in allGuns) {
			if (gun.isAvailableInThisGame) {
				allGunsAvailable.Add(gun);
			}
		}
		// achTypes gets six names (keys 0 to 5) while stepLists gets seven step lists (keys 0 to
		// 6), the last being txpSteps.
		achTypes.Add (0, "guns");
		achTypes.Add (1, "gamePlayed");
		achTypes.Add (2, "gameWin");
		achTypes.Add (3, "killedBots");
		achTypes.Add (4, "bullets");
		achTypes.Add (5, "playedOwerTime");
		stepLists [0] = tweaponSteps;
		stepLists [1] = tgamePlayedSteps;
		stepLists [2] = tgameWinSteps;
		stepLists [3] = tkillPlayedSteps;
		stepLists [4] = tbulletsSteps;
		stepLists [5] = tplayedMinutesSteps;
		stepLists [6] = txpSteps;
	}
	
	/// <summary>
	/// The new gun's ID is the current count of allGuns, so the first gun added to an empty list
	/// gets ID 0. It gets fixed placeholder stats and two levels.
	/// </summary>
	public void AddNewGun ()
	{
		GunClass newGun = new GunClass (allGuns.Count, "name", "name", 11, true, 0, 3,
		                                30, 30, 30, 30, 0.1f, 20, 0, "opis", 
		                                "Weapons/AK47", "Guns/AK47", "Achivements/AK47", "Achivements/AK47Locked", "Audio/muzika/AK47", false, 20);
		newGun.AddGunLevel (1, 7, 24, 25, 40);
		newGun.AddGunLevel (2, 7, 19, 30, 40);
		newGun.Description = "ovo je opis ovog oruzja";
		
		allGuns.Add (newGun);
	}
	
	/// <summary>
	/// Turns off the RadarMarker on the shooter object returned by Helpers.GetShooter.
	/// </summary>
	public void SetStartMultiplayer ()
	{
		Helpers.GetShooter ().GetComponent<RadarMarker> ().enabled = false;
	}


	public void ChangeHudAndPlayers() {

	}
	
	/// <summary>
	/// Resets the last loaded scene ID, stores the current Gameplay enum value's name in
	/// Constants.GAMEPLAY_NAME, and then sets scene paths before gameplay, in that order.
	/// </summary>
	public void CallGameplayInAllScenes ()
	{
		last_scene_loaded_ID = 0;
		Constants.GAMEPLAY_NAME = Enum.GetName (typeof(Gameplay),Constants.GAMEPLAY);
		SetScenePaths ();
		SetGameplayInAllScenes ();
	}

	public void SetGameplayInAllScenes ()
	{
	}
	
	/// <summary>
	/// Clears the feature flags and the automatic scene-load switch.
	/// </summary>
	private void StopLooping ()
	{		
		useRadar = false;
		useThermal = false;
		useNightVision = false;
		eraseAllFunctionality = false;
		setInAPPs = false;
		
		changeTextColor = false;
		
		Constants.AUTOMATIC_LOAD_SCENE = false;
	}
	
	
	public void SetScenePaths ()
	{
	}
	
	/// <summary>
	/// Returns the first map with this exact name, or null when none matches.
	/// </summary>
	public Map GetMapFromName (string mapName)
	{
		var map = allMapsEver.FirstOrDefault (g => g.Name == mapName);
		return map;
	}
	
	/// <summary>
	/// Looks up by ID despite the method name; returns null when no map has that ID.
	/// </summary>
	public Map GetMapFromName (int mapID)
	{
		var map = allMapsEver.FirstOrDefault (g => g.ID == mapID);
		return map;
	}

	/// <summary>
	/// Rebuilds the game's map list in mapsInfo order, adding the objects from allMapsEver rather
	/// than the incoming ones, after copying each incoming unlocked state. IDs not found in
	/// allMapsEver are skipped, and a repeated ID only updates the entry already added.
	/// </summary>
	public void SetMapsFromInfo(List<Map> mapsInfo) {
		allMapsForGame.mapsForGame.Clear ();
		foreach (var map in mapsInfo) {
			var mapToSet = allMapsEver.FirstOrDefault (g => g.ID == map.ID);
			if (mapToSet != null) {
				mapToSet.unlocked = map.Unlocked;

				var mapCheck = allMapsForGame.mapsForGame.FirstOrDefault (g => g.ID == map.ID);
				if (mapCheck != null) {	
					mapCheck.unlocked = map.Unlocked;
				} else {
					allMapsForGame.mapsForGame.Add(mapToSet);
				}
			}
		}
	}
	
	/// <summary>
	/// For each game map, finds the first game map with the same name and records its index in
	/// allMapsEver; List.IndexOf gives -1 for a map not in allMapsEver.
	/// </summary>
	public List<int> ReturnPosOfMapsFromInfo() {
		var mapPositions = new List<int> ();
		for(int i = 0; i < allMapsForGame.mapsForGame.Count; i++) {
			var map = allMapsForGame.mapsForGame.FirstOrDefault(g=>g.Name == allMapsForGame.mapsForGame[i].Name);
			if(map != null) {
				mapPositions.Add(allMapsEver.IndexOf(map));
			}
		}

		return mapPositions;
	}

	/// <summary>
	/// Marks every gun unavailable, then matches incoming guns by Name, not ID. Each match replaces
	/// the allGuns slot with the incoming object, which is flagged available and added to
	/// allGunsAvailable; names with no match are skipped.
	/// </summary>
	public void SetGunsFromInfo(List<GunClass> gunsInfo) {
		allGunsAvailable.Clear ();
		for (int i = 0; i < allGuns.Count; i++){
			allGuns[i].isAvailableInThisGame = false;
		}
		foreach (var gun in gunsInfo) {
			var gunToSet = allGuns.FirstOrDefault(g=>g.Name == gun.Name);
			int gunPosition = allGuns.IndexOf(gunToSet);
			if(gunToSet != null) {
				allGuns[gunPosition] = gun;
				allGunsAvailable.Add(gun);

				gunToSet.Unlocked = gun.Unlocked;
				gun.isAvailableInThisGame = true;
				gunToSet = gun;
			}
		}
	}	
	
	/// <summary>
	/// Same reset steps as CallGameplayInAllScenes, followed by the scene-path and erase methods
	/// for this flow.
	/// </summary>
	public void EraseFacebookCall ()
	{
		last_scene_loaded_ID = 0;
		Constants.GAMEPLAY_NAME = Enum.GetName (typeof(Gameplay),Constants.GAMEPLAY);
		SetScenePathsForAll ();
		EraseFacebook ();
	}
	
	public void EraseFacebook ()
	{
	}
	
	public void SetScenePathsForAll ()
	{
	}

	//PLAYER PREFS
	public void SaveGunDataToPlayerPrefs() {
		string toWrite;
		var gunData = new Dictionary<string, object> ();
		
		Dictionary<string, object> savedGuns = new Dictionary<string, object> ();;
		int gunsWritten = 0;
		foreach (GunClass gun in GunDefinition.allMyGuns) {
			Dictionary<string, object> attr = new Dictionary<string, object> ();
			attr ["ID"] = gun.ID;
			attr ["Name"] = gun.Name;
			attr ["NameStatic"] = gun.NameStatic;
			attr ["Unlocked"] = gun.Unlocked;
			attr ["isAvailableInThisGame"] = gun.isAvailableInThisGame;	
			attr ["GunLevel"] = gun.GunLevel;
			attr ["Experience"] = gun.Experience;	
			attr ["BoostActive"] = gun.BoostActive;
			attr ["boostEndTime"] = gun.boostEndTime;
				
			savedGuns.Add (gunsWritten.ToString (), attr);
			gunsWritten++;
		}
		if (savedGuns.Count > 0)
			gunData.Add ("guns", savedGuns);

		toWrite = Json.Serialize (gunData);
		PlayerPrefs.SetString ("GunData", toWrite);
		// The loaders only check whether CheckedGunIds exists, so writing it here stops them
		// calling CompareGunIdWithDataContainer on later loads.
		PlayerPrefs.SetInt ("CheckedGunIds",0);
	}

	/// <summary>
	/// Like the parameterless overload, but when a PlayerID is stored it also merges in the
	/// matching weapon from playerWeaponsData.
	/// </summary>
	public void LoadGunData(JsonPlayerWeaponsData playerWeaponsData) {
		if (PlayerPrefs.HasKey ("GunData")) {
			if(!PlayerPrefs.HasKey("CheckedGunIds")) {
				CompareGunIdWithDataContainer();
			}
			string gunJson = PlayerPrefs.GetString ("GunData", "");
			// Numbers and booleans are read back through ToString and Parse; fields missing from a
			// saved gun default to 0, false or an empty string.
			Dictionary<string, object> gunData =(Dictionary<String,object>) Json.Deserialize(gunJson);
			
			if (gunData.ContainsKey ("guns")) {
				Dictionary<string, object> savedGuns = (Dictionary<string, object>)gunData["guns"];
				List<GunClass> playersGuns = new List<GunClass>();
				int gunsRead = 0;
				foreach (var key in savedGuns.Keys.ToList ()) {
					Dictionary<string, object> attr = (Dictionary<string, object>)savedGuns [key];
					int id = 0;
					int exp = 0;
					int level = 0;
					string endTime = string.Empty;
					bool unlocked = false;
					bool available = false;
					bool boostActive = false;
					if (attr.ContainsKey ("ID"))
						id = int.Parse(attr ["ID"].ToString ());
					if (attr.ContainsKey ("Unlocked"))
						unlocked = bool.Parse(attr ["Unlocked"].ToString ());
					if (attr.ContainsKey ("isAvailableInThisGame"))
						available = bool.Parse(attr ["isAvailableInThisGame"].ToString ());
					if (attr.ContainsKey ("GunLevel"))
						level = int.Parse(attr ["GunLevel"].ToString ());
					if (attr.ContainsKey ("Experience"))
						exp = int.Parse(attr ["Experience"].ToString ());
					if (attr.ContainsKey ("BoostActive"))
						boostActive = bool.Parse (attr ["BoostActive"].ToString ());
					if (attr.ContainsKey ("boostEndTime") && attr["boostEndTime"] != null && !String.IsNullOrEmpty(attr ["boostEndTime"].ToString())) {
						endTime = attr["boostEndTime"].ToString();
					}
					GunClass statGun = GetGunDataForIDPlayerPrefs(id);
					// Static stats come from the gun with this ID via GetGunDataForIDPlayerPrefs,
					// and the saved progress fields are layered on top.
					GunClass oneGun = new GunClass(statGun){Unlocked = unlocked, isAvailableInThisGame = available, 
					GunLevel = level, Experience = exp, BoostActive = boostActive, boostEndTime = endTime}; 
					if(PlayerPrefs.HasKey("PlayerID")) {
						// For the server weapon with the same ID, level and experience keep
						// whichever value is higher. Boost state, boost end time and unlocked are
						// taken from the server as they are: a saved level 3 against server level
						// 2 stays 3, but a server unlocked false overrides a saved true.
						var thisGun = playerWeaponsData.weapons.FirstOrDefault(w=>w.id_weapon == oneGun.ID);
						if(thisGun != null) {
							if(oneGun.GunLevel < thisGun.gun_level) {
								oneGun.GunLevel = thisGun.gun_level;	
							}
							if(oneGun.Experience < thisGun.experience) {
								oneGun.Experience = thisGun.experience;
							}
							oneGun.BoostActive = thisGun.boost_active;
							oneGun.boostEndTime = thisGun.boost_end_time;
							oneGun.Unlocked = thisGun.unlocked;
						}
					}
					// Recomputes the gun's stats for its final level after any merge.
					oneGun.SetGunLevel(oneGun.GunLevel);
					if(!playersGuns.Contains(oneGun)) {
						playersGuns.Add(oneGun);
					}
					gunsRead++;
				}
				// Runs only when the counts differ. Available guns missing from the save are added
				// as they are, then saved guns whose ID is not available in this game are removed,
				// iterating over a copy so the list can shrink.
				if (Helpers.DataCont.allGunsAvailable.Count != playersGuns.Count) {
					foreach (var itemGun in Helpers.DataCont.allGunsAvailable) {
						if (!playersGuns.Exists (i => i.ID == itemGun.ID)) {
							playersGuns.Add(itemGun);
						}
					} 
					foreach (var itemGun in playersGuns.ToList()) {
						if (!Helpers.DataCont.allGunsAvailable.Exists (i => i.ID == itemGun.ID)) {
							GunClass gc = playersGuns.SingleOrDefault(r => r.ID == itemGun.ID);
							playersGuns.Remove(gc);
						}
					}
				}
				if(playersGuns.Count > 0) {
					GunDefinition.SetGunsFromPrefs(playersGuns);
				}
				// Writes back the same parsed JSON, so the saved values are not changed by the
				// merge above.
				string toWrite = Json.Serialize (gunData);
				PlayerPrefs.SetString ("GunData", toWrite);
			}
			gunJson = string.Empty;
		}
	}

	/// <summary>
	/// Restores guns from PlayerPrefs using only local data. The steps match the other overload,
	/// without the server merge.
	/// </summary>
	public void LoadGunData() {
		if (PlayerPrefs.HasKey ("GunData")) {
			if(!PlayerPrefs.HasKey("CheckedGunIds")) {
				CompareGunIdWithDataContainer();
			}
			string gunJson = PlayerPrefs.GetString ("GunData", "");
			Dictionary<string, object> gunData =(Dictionary<String,object>) Json.Deserialize(gunJson);
			
			if (gunData.ContainsKey ("guns")) {
				Dictionary<string, object> savedGuns = (Dictionary<string, object>)gunData["guns"];
				List<GunClass> playersGuns = new List<GunClass>();
				int gunsRead = 0;
				foreach (var key in savedGuns.Keys.ToList ()) {
					Dictionary<string, object> attr = (Dictionary<string, object>)savedGuns [key];
					int id = 0;
					int exp = 0;
					int level = 0;
					string endTime = string.Empty;
					bool unlocked = false;
					bool available = false;
					bool boostActive = false;
					if (attr.ContainsKey ("ID"))
						id = int.Parse(attr ["ID"].ToString ());
					if (attr.ContainsKey ("Unlocked"))
						unlocked = bool.Parse(attr ["Unlocked"].ToString ());
					if (attr.ContainsKey ("isAvailableInThisGame"))
						available = bool.Parse(attr ["isAvailableInThisGame"].ToString ());
					if (attr.ContainsKey ("GunLevel"))
						level = int.Parse(attr ["GunLevel"].ToString ());
					if (attr.ContainsKey ("Experience"))
						exp = int.Parse(attr ["Experience"].ToString ());
					if (attr.ContainsKey ("BoostActive"))
						boostActive = bool.Parse (attr ["BoostActive"].ToString ());
					if (attr.ContainsKey ("boostEndTime") && attr["boostEndTime"] != null && !String.IsNullOrEmpty(attr ["boostEndTime"].ToString())) {
						endTime = attr["boostEndTime"].ToString();
					}
					GunClass statGun = GetGunDataForIDPlayerPrefs(id);
					GunClass oneGun = new GunClass(statGun){Unlocked = unlocked, isAvailableInThisGame = available, 
					GunLevel = level, Experience = exp, BoostActive = boostActive, boostEndTime = endTime}; 
					oneGun.SetGunLevel(oneGun.GunLevel);
					if(!playersGuns.Contains(oneGun)) {
						playersGuns.Add(oneGun);
					}
					gunsRead++;
				}
				if (Helpers.DataCont.allGunsAvailable.Count != playersGuns.Count) {
					foreach (var itemGun in Helpers.DataCont.allGunsAvailable) {
						if (!playersGuns.Exists (i => i.ID == itemGun.ID)) {
							playersGuns.Add(itemGun);
						}
					} 
					foreach (var itemGun in playersGuns.ToList()) {
						if (!Helpers.DataCont.allGunsAvailable.Exists (i => i.ID == itemGun.ID)) {
							GunClass gc = playersGuns.SingleOrDefault(r => r.ID == itemGun.ID);
							playersGuns.Remove(gc);
						}
					}
				}
				if(playersGuns.Count > 0) {
					GunDefinition.SetGunsFromPrefs(playersGuns);
				}
				string toWrite = Json.Serialize (gunData);
				PlayerPrefs.SetString ("GunData", toWrite);
			}
			gunJson = string.Empty;
		}
	}

	/// <summary>
	/// Builds guns only from the stored fields, including Name and NameStatic, without loading
	/// static stats. Returns null when the saved JSON has no guns key.
	/// </summary>
	List<GunClass> GetGunsListFromPlayerPreffs() {
		var playersGuns = new List<GunClass>();
		string gunJson = PlayerPrefs.GetString ("GunData", "");
		Dictionary<string, object> gunData =(Dictionary<String,object>) Json.Deserialize(gunJson);
		if (gunData.ContainsKey ("guns")) {
			Dictionary<string, object> savedGuns = (Dictionary<string, object>)gunData["guns"];
			int gunsRead = 0;
			foreach (var key in savedGuns.Keys.ToList ()) {
				Dictionary<string, object> attr = (Dictionary<string, object>)savedGuns [key];
				int id = 0;
				string name = string.Empty;
				string nameStatic = string.Empty;
				int exp = 0;
				int level = 0;
				string endTime = string.Empty;
				bool unlocked = false;
				bool available = false;
				bool boostActive = false;
				if (attr.ContainsKey ("ID"))
					id = int.Parse(attr ["ID"].ToString ());
				if (attr.ContainsKey ("Name"))
					name = attr ["Name"].ToString ();
				if (attr.ContainsKey ("NameStatic"))
					nameStatic = attr ["NameStatic"].ToString ();
				if (attr.ContainsKey ("Unlocked"))
					unlocked = bool.Parse(attr ["Unlocked"].ToString ());
				if (attr.ContainsKey ("isAvailableInThisGame"))
					available = bool.Parse(attr ["isAvailableInThisGame"].ToString ());
				if (attr.ContainsKey ("GunLevel"))
					level = int.Parse(attr ["GunLevel"].ToString ());
				if (attr.ContainsKey ("Experience"))
					exp = int.Parse(attr ["Experience"].ToString ());
				if (attr.ContainsKey ("BoostActive"))
					boostActive = bool.Parse (attr ["BoostActive"].ToString ());
				if (attr.ContainsKey ("boostEndTime") && attr["boostEndTime"] != null && !String.IsNullOrEmpty(attr ["boostEndTime"].ToString())) {
					endTime = attr["boostEndTime"].ToString();
				}
				
				GunClass oneGun = new GunClass(){ID = id,Name = name,NameStatic = nameStatic, Unlocked = unlocked, isAvailableInThisGame = available, 
					GunLevel = level, Experience = exp, BoostActive = boostActive, boostEndTime = endTime}; 
				oneGun.SetGunLevel(oneGun.GunLevel);
				if(!playersGuns.Contains(oneGun)) {
					playersGuns.Add(oneGun);
				}
				gunsRead++;
			}
			return playersGuns;
		}
		return null;
	}
}
