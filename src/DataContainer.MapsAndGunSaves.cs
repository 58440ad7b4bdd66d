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
	/// Resets stats only for guns available in this game, reapplying each one's current level.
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

	public string GetMeBackgroundForMap (int sceneNumber)
	{
		string result = string.Empty;
		
		// sceneNumber is 1-based: scene 1 reads MapsForGame[0]; numbers out of range give an empty
		// string.
		int num = sceneNumber - 1;
		if (num < allMapsForGame.MapsForGame.Count && num >= 0) {
			result = allMapsForGame.MapsForGame [num].TexturePath;
		}
		
		return result;
	}

	public int GetMeMapSizeForCurrentMap (int sceneNumber)
	{
		int result = 0;
		
		// Out-of-range scene numbers return a size of 0.
		int num = sceneNumber - 1;
		if (num < allMapsForGame.MapsForGame.Count && num >= 0) {
			result = (int)allMapsForGame.MapsForGame [num].Size;
		}
		
		return result;
	}


	public string GetMeMapEnvironmentForCurrentMap (int sceneNumber)
	{
		string result = string.Empty;
		
		int num = sceneNumber - 1;
		if (num < allMapsForGame.MapsForGame.Count && num >= 0) {
			result = allMapsForGame.MapsForGame [num].Environment.ToString();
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
	
	void DestroyAllChildren ()
	{
		Transform TableGotG = GameObject.Find ("TablesG").transform;
		Transform TableGot = GameObject.Find ("Tables").transform;
		int childsG = TableGotG.childCount;
		int childs = TableGot.childCount;
		// GetChild(0) is taken every time because each DestroyImmediate removes the first child at
		// once; the count is read before the loop.
		for (int i = 0; i < childsG; i++) {
			UnityEngine.Object.DestroyImmediate (TableGotG.GetChild (0).gameObject, true);
		}

		for (int i = 0; i < childs; i++) {
			UnityEngine.Object.DestroyImmediate (TableGot.GetChild (0).gameObject, true);
		}
	}
	
	public void InstatiateAllChildren ()
	{
		busy = true;
		
		if (allMapsForGame != null) {
			Transform TableGotG = GameObject.Find ("TablesG").transform;
			Transform TableGot = GameObject.Find ("Tables").transform;
			GameObject p = (GameObject)Resources.Load ("UGUIPrefabs/SwipePrefabUGUI");
			int count = allMapsForGame.MapsForGame.Count;
			
			List<Texture> mapTextures = new List<Texture> ();
			for (int i = 0; i < allMapsForGame.MapsForGame.Count; i++) {
				mapTextures.Add ((Texture)Resources.Load (allMapsForGame.MapsForGame [i].TexturePath));
			}
			
			List<string> mapNames = new List<string> ();
			for (int i = 0; i < allMapsForGame.MapsForGame.Count; i++) {
				mapNames.Add (allMapsForGame.MapsForGame [i].Name);
			}
			
			// Every map gets two identical entries, one under "TablesG" and one under "Tables";
			// locked maps show the buy panel bound to DfManager's "BuyMap" with a price of 30.
			for (int i = 0; i < count; i++) {
				GameObject obj = Instantiate (p);
				obj.transform.parent = TableGotG.transform;
				obj.name = allMapsForGame.MapsForGame [i].Name;
				obj.transform.FindChild ("MapName").GetComponent<Text> ().text = mapNames [i];
				obj.transform.GetChild(1).GetComponent<RawImage> ().texture = mapTextures [i];
				
				obj.transform.localScale = Vector3.one;

				if(allMapsForGame.MapsForGame[i].Unlocked == false){
					GameObject pnl = obj.transform.FindChild ("pnlLocked").gameObject;
					// Only the "TablesG" copy has its locked panel's z position reset to 0.
					pnl.transform.position = new Vector3(pnl.transform.position.x,pnl.transform.position.y,0);
					pnl.SetActive(true);
					DfManager dfman = FindObjectOfType<DfManager>();
					pnl.transform.FindChild("bntLocked").GetComponent<EventBinderDefaultGUI>().comp = dfman;
					pnl.transform.FindChild("bntLocked").GetComponent<EventBinderDefaultGUI>().mName = "BuyMap";
					pnl.transform.FindChild("lblPrice").GetComponent<Text>().text = 30.ToString();
				}

				GameObject obj2 = Instantiate (p);
				obj2.transform.parent = TableGot.transform;
				obj2.name = allMapsForGame.MapsForGame [i].Name;
				obj2.transform.FindChild ("MapName").GetComponent<Text> ().text = mapNames [i];; 
				obj2.transform.GetChild(1).GetComponent<RawImage> ().texture = mapTextures [i];
				
				obj2.transform.localScale = Vector3.one;

				if(allMapsForGame.MapsForGame[i].Unlocked == false){
					GameObject pnl = obj2.transform.FindChild ("pnlLocked").gameObject;
					pnl.SetActive(true);
					DfManager dfman = FindObjectOfType<DfManager>();
					pnl.transform.FindChild("bntLocked").GetComponent<EventBinderDefaultGUI>().comp = dfman;
					pnl.transform.FindChild("bntLocked").GetComponent<EventBinderDefaultGUI>().mName = "BuyMap";
					pnl.transform.FindChild("lblPrice").GetComponent<Text>().text = 30.ToString();
				}
			}
		}
		
		busy = false;
	}
	
	public void FindAndReplace (int editedMapID, Map tMap)
	{
		// Only the name and texture path are copied; an unknown ID does nothing.
		var mapToEdit = allMapsEver.FirstOrDefault (g => g.ID == editedMapID);
		
		if (mapToEdit != null) {
			mapToEdit.Name = tMap.Name;
			mapToEdit.TexturePath = tMap.TexturePath;
		}
	}
	
	public void AddNewScene (Map newMapData)
	{
		// A map is added only if its ID is not in allMapsEver yet; an existing ID leaves the list
		// unchanged.
		var sceneMap = allMapsEver.FirstOrDefault (g => g.ID == newMapData.ID);
		
		if (sceneMap == null) {
			Debug.Log ("dodao novu scenu u listu svih");
			allMapsEver.Add (newMapData);
		} else {
			Debug.Log ("vec postoji scena sa ovim id-em !!!");
		}
	}
	
	public void SetGunsToScroller ()
	{
		busy = true;
		Transform toDestroyGuns = GameObject.Find ("ScrollerGuns").transform;
		int countDestroyGuns = toDestroyGuns.childCount;
		for (int i = 0; i < countDestroyGuns; i++) {
			UnityEngine.Object.DestroyImmediate (toDestroyGuns.GetChild (0).gameObject);
		}
		
		
		if (allGuns.Count () > 0) {
			GameObject p = (GameObject)Resources.Load ("UGUIPrefabs/ModelGun");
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
				GameObject obj = Instantiate (p);
				obj.transform.parent = toDestroyGuns;
				obj.name = "Map" + i;
				obj.transform.GetChild (0).GetComponent<Text> ().text = mapNames [i];
				obj.transform.GetChild (1).GetComponent<RawImage> ().texture = mapTextures [i];
			}
			
		}
		
		busy = false;
	}

	public void SetAchivments() {
		stepLists.Clear ();
		achTypes.Clear ();
		allGunsAvailable.Clear ();
		foreach (var gun in allGuns) {
			if (gun.isAvailableInThisGame) {
				allGunsAvailable.Add(gun);
			}
		}
		// achTypes uses fixed keys 0 to 5; adding again without the Clear above would throw on
		// duplicate keys.
		achTypes.Add (0, "guns");
		achTypes.Add (1, "gamePlayed");
		achTypes.Add (2, "gameWin");
		achTypes.Add (3, "killedBots");
		achTypes.Add (4, "bullets");
		achTypes.Add (5, "playedOwerTime");
		// stepLists takes seven entries, keys 0 to 6, one more than achTypes; key 6 holds the xp
		// steps.
		stepLists [0] = tweaponSteps;
		stepLists [1] = tgamePlayedSteps;
		stepLists [2] = tgameWinSteps;
		stepLists [3] = tkillPlayedSteps;
		stepLists [4] = tbulletsSteps;
		stepLists [5] = tplayedMinutesSteps;
		stepLists [6] = txpSteps;
	}
	
	public void AddNewGun ()
	{
		// The new gun's ID is the current count of allGuns, and it starts with two levels added.
		GunClass newOne = new GunClass (allGuns.Count, "name", "name", 11, true, 0, 3,
		                                30, 30, 30, 30, 0.1f, 20, 0, "opis", 
		                                "Weapons/AK47", "Guns/AK47", "Achivements/AK47", "Achivements/AK47Locked", "Audio/muzika/AK47", false, 20);
		newOne.AddGunLevel (1, 7, 24, 25, 40);
		newOne.AddGunLevel (2, 7, 19, 30, 40);
		newOne.Description = "ovo je opis ovog oruzja";
		
		allGuns.Add (newOne);
	}
	
	public void SetStartMultiplayer ()
	{
		Helpers.GetShooter ().GetComponent<RadarMarker> ().enabled = false;
	}


	public void ChangeHudAndPlayers() {

	}
	
	public void CallGameplayInAllScenes ()
	{
		// The scene ID and gameplay name are set before the scene paths are built, and the
		// gameplay is applied after.
		last_scene_loaded_ID = 0;
		Constants.GAMEPLAY_NAME = Enum.GetName (typeof(Gameplay),Constants.GAMEPLAY);
		SetScenePaths ();
		SetGameplayInAllScenes ();
	}

	public void SetGameplayInAllScenes ()
	{
	}
	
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
	
	public Map GetMapFromName (string mapName)
	{
		var map = allMapsEver.FirstOrDefault (g => g.Name == mapName);
		return map;
	}
	
	public Map GetMapFromName (int mapID)
	{
		var map = allMapsEver.FirstOrDefault (g => g.ID == mapID);
		return map;
	}

	public void SetMapsFromInfo(List<Map> mapsInfo) {
		// The game map list is rebuilt only from entries in mapsInfo whose ID exists in
		// allMapsEver; unknown IDs are skipped and duplicate IDs are added once.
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
	/// Returns the index in allMapsEver of each game map, in the order of the game map list.
	/// </summary>
	public List<int> ReturnPosOfMapsFromInfo() {
		var gunsListPositoins = new List<int> ();
		for(int i = 0; i < allMapsForGame.mapsForGame.Count; i++) {
			var map = allMapsForGame.mapsForGame.FirstOrDefault(g=>g.Name == allMapsForGame.mapsForGame[i].Name);
			if(map != null) {
				gunsListPositoins.Add(allMapsEver.IndexOf(map));
			}
		}

		return gunsListPositoins;
	}

	public void SetGunsFromInfo(List<GunClass> gunsInfo) {
		allGunsAvailable.Clear ();
		// Every gun is first marked unavailable, so only guns named in gunsInfo stay available
		// afterwards.
		for (int i = 0; i < allGuns.Count; i++){
			allGuns[i].isAvailableInThisGame = false;
		}
		// Each match by Name is replaced in allGuns by the incoming object, so later reads of
		// allGuns see the object passed in, not the old one.
		foreach (var gun in gunsInfo) {
			var gunToSet = allGuns.FirstOrDefault(g=>g.Name == gun.Name);
			int posiionGun = allGuns.IndexOf(gunToSet);
			if(gunToSet != null) {
				allGuns[posiionGun] = gun;
				allGunsAvailable.Add(gun);

				gunToSet.Unlocked = gun.Unlocked;
				gun.isAvailableInThisGame = true;
				gunToSet = gun;
			}
		}
	}	
	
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
		var concepts = new Dictionary<string, object> ();
		
		Dictionary<string, object> concept = new Dictionary<string, object> ();;
		int ConceptsWritten = 0;
		// Every gun in GunDefinition.allMyGuns is written under its position as the key ("0", "1",
		// ...); the loaders read these keys back in any order and match guns by the stored ID, not
		// by the key.
		foreach (GunClass gun in GunDefinition.allMyGuns) {
			Dictionary<string, object> attb = new Dictionary<string, object> ();
			attb ["ID"] = gun.ID;
			attb ["Name"] = gun.Name;
			attb ["NameStatic"] = gun.NameStatic;
			attb ["Unlocked"] = gun.Unlocked;
			attb ["isAvailableInThisGame"] = gun.isAvailableInThisGame;	
			attb ["GunLevel"] = gun.GunLevel;
			attb ["Experience"] = gun.Experience;	
			attb ["BoostActive"] = gun.BoostActive;
			attb ["boostEndTime"] = gun.boostEndTime;
				
			concept.Add (ConceptsWritten.ToString (), attb);
			ConceptsWritten++;
		}
		// When there are no guns the "guns" key is left out entirely, and the loaders then skip
		// restoring anything.
		if (concept.Count > 0)
			concepts.Add ("guns", concept);

		toWrite = Json.Serialize (concepts);
		PlayerPrefs.SetString ("GunData", toWrite);
		// Setting "CheckedGunIds" marks the saved data as already matched to current IDs, so the
		// loaders do not run CompareGunIdWithDataContainer on it again.
		PlayerPrefs.SetInt ("CheckedGunIds",0);
	}

	public void LoadGunData(JsonPlayerWeaponsData playerWeaponsData) {
		if (PlayerPrefs.HasKey ("GunData")) {
			// CompareGunIdWithDataContainer runs only when "CheckedGunIds" has never been set,
			// before the saved JSON is read.
			if(!PlayerPrefs.HasKey("CheckedGunIds")) {
				CompareGunIdWithDataContainer();
			}
			string result = PlayerPrefs.GetString ("GunData", "");
			// Json.Deserialize must return a dictionary here; a stored string that is not a JSON
			// object fails the cast and stops the load.
			Dictionary<string, object> concepts =(Dictionary<String,object>) Json.Deserialize(result);
			
			if (concepts.ContainsKey ("guns")) {
				Dictionary<string, object> conceptsList = (Dictionary<string, object>)concepts["guns"];
				List<GunClass> playersGuns = new List<GunClass>();
				int ConceptsRead = 0;
				foreach (var key in conceptsList.Keys.ToList ()) {
					Dictionary<string, object> attr = (Dictionary<string, object>)conceptsList [key];
					int id = 0;
					int exp = 0;
					int level = 0;
					string endTime = string.Empty;
					bool unlocked2 = false;
					bool available = false;
					bool boostActive = false;
					// Each missing key keeps its default (ID 0, level 0, flags false), so an entry
					// with no "ID" is looked up as gun 0.
					if (attr.ContainsKey ("ID"))
						id = int.Parse(attr ["ID"].ToString ());
					if (attr.ContainsKey ("Unlocked"))
						unlocked2 = bool.Parse(attr ["Unlocked"].ToString ());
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
					// Static gun data comes from the ID lookup; only the progress fields saved in
					// PlayerPrefs are layered on top.
					GunClass oneGun = new GunClass(statGun){Unlocked = unlocked2, isAvailableInThisGame = available, 
					GunLevel = level, Experience = exp, BoostActive = boostActive, boostEndTime = endTime}; 
					// Server values are merged only once a PlayerID exists; level and experience
					// keep the higher of the two, e.g. local level 2 and server level 3 gives 3,
					// while boost state and unlock always take the server value.
					if(PlayerPrefs.HasKey("PlayerID")) {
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
					// SetGunLevel is called after the merge so the gun's stats follow the final
					// level, not the stored one.
					oneGun.SetGunLevel(oneGun.GunLevel);
					if(!playersGuns.Contains(oneGun)) {
						playersGuns.Add(oneGun);
					}
					ConceptsRead++;
				}
				// When the counts differ, guns available in this game but not saved are added, and
				// saved guns no longer available are dropped, so the result matches
				// allGunsAvailable by ID.
				if (Helpers.DataCont.allGunsAvailable.Count != playersGuns.Count) {
					foreach (var itemGun in Helpers.DataCont.allGunsAvailable) {
						if (!playersGuns.Exists (i => i.ID == itemGun.ID)) {
							playersGuns.Add(itemGun);
						}
					} 
					// The loop runs over a copy because playersGuns is changed inside it.
					foreach (var itemGun in playersGuns.ToList()) {
						if (!Helpers.DataCont.allGunsAvailable.Exists (i => i.ID == itemGun.ID)) {
							GunClass gc = playersGuns.SingleOrDefault(r => r.ID == itemGun.ID);
							playersGuns.Remove(gc);
						}
					}
				}
				// GunDefinition is left unchanged when nothing was restored.
				if(playersGuns.Count > 0) {
					GunDefinition.SetGunsFromPrefs(playersGuns);
				}
				// This writes back the same dictionary that was read, so the merged server values
				// are not saved here.
				string toWrite = Json.Serialize (concepts);
				PlayerPrefs.SetString ("GunData", toWrite);
			}
			result = string.Empty;
		}
	}

	/// <summary>
	/// Same as the overload above, but with no server merge: only the local PlayerPrefs values are
	/// used.
	/// </summary>
	public void LoadGunData() {
		if (PlayerPrefs.HasKey ("GunData")) {
			if(!PlayerPrefs.HasKey("CheckedGunIds")) {
				CompareGunIdWithDataContainer();
			}
			string result = PlayerPrefs.GetString ("GunData", "");
			Dictionary<string, object> concepts =(Dictionary<String,object>) Json.Deserialize(result);
			
			if (concepts.ContainsKey ("guns")) {
				Dictionary<string, object> conceptsList = (Dictionary<string, object>)concepts["guns"];
				List<GunClass> playersGuns = new List<GunClass>();
				int ConceptsRead = 0;
				foreach (var key in conceptsList.Keys.ToList ()) {
					Dictionary<string, object> attr = (Dictionary<string, object>)conceptsList [key];
					int id = 0;
					int exp = 0;
					int level = 0;
					string endTime = string.Empty;
					bool unlocked2 = false;
					bool available = false;
					bool boostActive = false;
					if (attr.ContainsKey ("ID"))
						id = int.Parse(attr ["ID"].ToString ());
					if (attr.ContainsKey ("Unlocked"))
						unlocked2 = bool.Parse(attr ["Unlocked"].ToString ());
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
					GunClass oneGun = new GunClass(statGun){Unlocked = unlocked2, isAvailableInThisGame = available, 
					GunLevel = level, Experience = exp, BoostActive = boostActive, boostEndTime = endTime}; 
					oneGun.SetGunLevel(oneGun.GunLevel);
					if(!playersGuns.Contains(oneGun)) {
						playersGuns.Add(oneGun);
					}
					ConceptsRead++;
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
				string toWrite = Json.Serialize (concepts);
				PlayerPrefs.SetString ("GunData", toWrite);
			}
			result = string.Empty;
		}
	}

	/// <summary>
	/// Builds guns from the saved fields alone, with no static data lookup; returns null when the
	/// saved JSON has no "guns" key.
	/// </summary>
	List<GunClass> GetGunsListFromPlayerPreffs() {
		var playersGuns = new List<GunClass>();
		string result = PlayerPrefs.GetString ("GunData", "");
		Dictionary<string, object> concepts =(Dictionary<String,object>) Json.Deserialize(result);
		if (concepts.ContainsKey ("guns")) {
			Dictionary<string, object> conceptsList = (Dictionary<string, object>)concepts["guns"];
			int ConceptsRead = 0;
			foreach (var key in conceptsList.Keys.ToList ()) {
				Dictionary<string, object> attr = (Dictionary<string, object>)conceptsList [key];
				int id = 0;
				string name = string.Empty;
				string nameStatic = string.Empty;
				int exp = 0;
				int level = 0;
				string endTime = string.Empty;
				bool unlocked2 = false;
				bool available = false;
				bool boostActive = false;
				if (attr.ContainsKey ("ID"))
					id = int.Parse(attr ["ID"].ToString ());
				if (attr.ContainsKey ("Name"))
					name = attr ["Name"].ToString ();
				if (attr.ContainsKey ("NameStatic"))
					nameStatic = attr ["NameStatic"].ToString ();
				if (attr.ContainsKey ("Unlocked"))
					unlocked2 = bool.Parse(attr ["Unlocked"].ToString ());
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
				
				GunClass oneGun = new GunClass(){ID = id,Name = name,NameStatic = nameStatic, Unlocked = unlocked2, isAvailableInThisGame = available, 
					GunLevel = level, Experience = exp, BoostActive = boostActive, boostEndTime = endTime}; 
				oneGun.SetGunLevel(oneGun.GunLevel);
				if(!playersGuns.Contains(oneGun)) {
					playersGuns.Add(oneGun);
				}
				ConceptsRead++;
			}
			return playersGuns;
		}
		return null;
	}
}
