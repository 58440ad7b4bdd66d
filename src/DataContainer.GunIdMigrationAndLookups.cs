/*
 * Keeps player progress in PlayerPrefs as MiniJSON text and answers lookups over the container's
 * gun, map, chest and in-app lists. Saved guns are read, their IDs rewritten by a table chosen
 * from the running app's bundle identifier, and written back under GunData. Maps are saved under
 * MapData with a flag on the map named by the caller, and LoadMapData reads that flag back to copy
 * unlock state onto the live maps and hide their lock panels in the scene. The random pickers, the
 * in-app lookups and the reset work on in-memory lists only and save nothing themselves, and the
 * nested enums used by the container close the class.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;

public partial class DataContainer : ScriptableObject
{
    /// <summary>
    /// Rewrites the IDs of the saved guns to this container's numbering, then saves the list back.
    /// The list comes from GetGunsListFromPlayerPreffs, and each branch below maps old IDs to new
    /// ones for one bundle identifier; a gun whose ID has no case keeps it. The ID is changed on
    /// the list's own items, so the serialization after the switch writes the new values.
    /// </summary>
    void CompareGunIdWithDataContainer ()
    {
        List<GunClass> gunsFromDevice = GetGunsListFromPlayerPreffs (); 

        // The switch is on the running app's bundle identifier, so each build applies only its own
        // table; an identifier with no case leaves every ID unchanged, but GunData is still
        // rewritten below.
        switch (Application.bundleIdentifier)
        {
            case "org.quaderio.blockstrike":
            {

                foreach (var gunFromDevice in gunsFromDevice)
                {

                    // Each gun passes through the switch once, so the mappings do not chain: a gun
                    // saved with ID 0 becomes 1 and stays 1, even though 1 itself maps to 2 for
                    // another gun.
                    switch (gunFromDevice.ID)
                    {
                        case 0:

                            gunFromDevice.ID = 1;

                            break;

                        case 1:

                            gunFromDevice.ID = 2;

                            break;

                        case 2:

                            gunFromDevice.ID = 3;

                            break;

                        case 3:

                            gunFromDevice.ID = 8;

                            break;

                        case 4:

                            gunFromDevice.ID = 9;

                            break;

                        case 5:

                            gunFromDevice.ID = 10;

                            break;

                        case 6:

                            // Old ID 6 stood for two guns here, so the stored Name picks 11 or 36;
                            // a name that matches neither keeps ID 6.
                            if (gunFromDevice.Name == "Machine Gun")
                            {
                                gunFromDevice.ID = 11;
                            }
                            else if (gunFromDevice.Name == "MiniGun")
                            {
                                gunFromDevice.ID = 36;
                            }

                            break;

                        case 7:

                            gunFromDevice.ID = 12;

                            break;

                        case 8:

                            gunFromDevice.ID = 13;

                            break;

                        case 9:

                            gunFromDevice.ID = 14;

                            break;

                        default:

                            break;
                    }

                }

                // This branch writes the flag after the loop, so it is set even when the list is
                // empty; the branches below write it inside the loop, so with no guns they leave
                // the key untouched.
                PlayerPrefs.SetInt("CheckedGunIds",0);

                break;
            }


            case "org.quaderio.battleoverplanets":
            {

                foreach (var gunFromDevice in gunsFromDevice)
                {
                    switch (gunFromDevice.ID)
                    {
                        // Each ID listed in this table maps to itself, so these guns keep their
                        // IDs, the same as any unlisted ID.
                        case 16:
                        
                            gunFromDevice.ID = 16;
                        
                            break;

                        case 28:

                            gunFromDevice.ID = 28;

                            break;

                        case 29:

                            gunFromDevice.ID = 29;

                            break;

                        case 30:

                            gunFromDevice.ID = 30;

                            break;

                        case 31:

                            gunFromDevice.ID = 31;

                            break;

                        case 32:

                            gunFromDevice.ID = 32;

                            break;

                        case 33:

                            gunFromDevice.ID = 33;

                            break;

                        case 34:

                            gunFromDevice.ID = 34;

                            break;

                        case 36:

                            gunFromDevice.ID = 36;

                            break;

                        case 37:

                            gunFromDevice.ID = 37;

                            break;

                        case 38:

                            gunFromDevice.ID = 38;

                            break;


                        default:

                            break;
                    }

                    PlayerPrefs.SetInt("CheckedGunIds",0);
                }

                break;
            }


            case "org.quaderio.battlecall":
            {

                foreach (var gunFromDevice in gunsFromDevice)
                {
                    switch (gunFromDevice.ID)
                    {
                        case 0:

                            gunFromDevice.ID = 1;

                            break;

                        case 1:

                            gunFromDevice.ID = 35;

                            break;

                        case 4:

                            // Old ID 4 covered two guns in this app; the stored Name sends one to
                            // 38 and the other to 42, and any other name keeps 4.
                            if (gunFromDevice.Name == "Uzi")
                            {
                                gunFromDevice.ID = 38;  
                            }
                            else if (gunFromDevice.Name == "MP40")
                            {
                                gunFromDevice.ID = 42;  
                            }

                            break;

                        case 6:

                            gunFromDevice.ID = 39;

                            break;
                        
                        case 7:

                            gunFromDevice.ID = 37;

                            break;

                        case 8:

                            gunFromDevice.ID = 41;

                            break;

                        case 9:

                            gunFromDevice.ID = 40;

                            break;


                        default:

                            break;
                    }

                    PlayerPrefs.SetInt("CheckedGunIds",0);
                }

                break;
            }

            case "org.quaderio.deadmanwalking":
            {

                foreach (var gunFromDevice in gunsFromDevice)
                {
                    // This table and the ones after it have no default label, which a C# switch
                    // allows; IDs without a case keep their value.
                    switch (gunFromDevice.ID)
                    {
                        case 0:

                            gunFromDevice.ID = 1;

                            break;

                        case 1:

                            gunFromDevice.ID = 2;

                            break;

                        case 5:

                            gunFromDevice.ID = 10;

                            break;

                        case 8:

                            gunFromDevice.ID = 13;

                            break;

                        case 9:

                            gunFromDevice.ID = 14;

                            break;

                        case 7:

                            gunFromDevice.ID = 37;

                            break;

                        case 4:

                            gunFromDevice.ID = 38;

                            break;
                    }

                    PlayerPrefs.SetInt("CheckedGunIds",0);
                }

                break;
            }


            case "org.quaderio.rainbowcommander":
            {

                foreach (var gunFromDevice in gunsFromDevice)
                {
                    switch (gunFromDevice.ID)
                    {
                        case 0:

                            gunFromDevice.ID = 1;

                            break;

                        case 1:

                            gunFromDevice.ID = 2;

                            break;

                        case 3:

                            gunFromDevice.ID = 8;

                            break;

                        case 4:

                            gunFromDevice.ID = 9;

                            break;

                        case 5:

                            gunFromDevice.ID = 10;

                            break;

                        case 6:

                            gunFromDevice.ID = 11;

                            break;

                        case 7:

                            gunFromDevice.ID = 12;

                            break;

                        case 8:

                            gunFromDevice.ID = 13;

                            break;

                        case 9:

                            gunFromDevice.ID = 14;

                            break;
                    }

                    PlayerPrefs.SetInt("CheckedGunIds",0);
                }

                break;
            }


            case "org.quaderio.guncraft":
            {

                foreach (var gunFromDevice in gunsFromDevice)
                {
                    switch (gunFromDevice.ID)
                    {
                        case 0:

                            gunFromDevice.ID = 1;

                            break;

                        case 1:

                            gunFromDevice.ID = 2;

                            break;

                        case 2:

                            gunFromDevice.ID = 3;

                            break;

                        case 3:

                            gunFromDevice.ID = 8;

                            break;

                        case 4:

                            gunFromDevice.ID = 9;

                            break;

                        case 5:

                            gunFromDevice.ID = 10;

                            break;

                        case 6:

                            gunFromDevice.ID = 11;

                            break;

                        case 7:

                            gunFromDevice.ID = 12;

                            break;

                        case 8:

                            gunFromDevice.ID = 13;

                            break;

                        case 9:

                            gunFromDevice.ID = 14;

                            break;
                    }

                    PlayerPrefs.SetInt("CheckedGunIds",0);
                }

                break;
            }


            case "org.quaderio.electionisdead":
            {

                foreach (var gunFromDevice in gunsFromDevice)
                {
                    switch (gunFromDevice.ID)
                    {
                        case 1:

                            gunFromDevice.ID = 2;

                            break;

                        case 2:

                            gunFromDevice.ID = 3;

                            break;

                        case 3:

                            gunFromDevice.ID = 8;

                            break;

                        case 4:

                            // Old ID 4 again depends on the stored Name here, giving 9 or 38; an
                            // unmatched name keeps 4.
                            if (gunFromDevice.Name == "M5")
                            {
                                gunFromDevice.ID = 9;
                            }
                            else if (gunFromDevice.Name == "Uzi")
                            {
                                gunFromDevice.ID = 38;  
                            }

                            break;

                        case 5:

                            gunFromDevice.ID = 10;

                            break;

                        case 7:

                            // Old ID 7 likewise splits by Name into 37 or 12, and any other name
                            // keeps 7.
                            if (gunFromDevice.Name == "Thompson")
                            {
                                gunFromDevice.ID = 37;
                            }
                            else if (gunFromDevice.Name == "M4")
                            {
                                gunFromDevice.ID = 12;  
                            }

                            break;

                        case 8:

                            gunFromDevice.ID = 13;

                            break;

                        case 9:

                            gunFromDevice.ID = 14;

                            break;

                        case 6:

                            gunFromDevice.ID = 36;

                            break;
                    }

                    PlayerPrefs.SetInt("CheckedGunIds",0);
                }

                break;
            }


            case "org.quaderio.supergun":
            {

                foreach (var gunFromDevice in gunsFromDevice)
                {
                    switch (gunFromDevice.ID)
                    {
                        case 1:

                            gunFromDevice.ID = 2;

                            break;

                        case 2:

                            gunFromDevice.ID = 3;

                            break;

                        case 3:

                            gunFromDevice.ID = 8;

                            break;

                        case 5:

                            gunFromDevice.ID = 10;

                            break;

                        case 7:

                            gunFromDevice.ID = 12;

                            break;

                        case 8:

                            gunFromDevice.ID = 13;

                            break;

                        case 9:

                            gunFromDevice.ID = 14;

                            break;

                        case 6:

                            gunFromDevice.ID = 36;

                            break;

                        case 4:

                            gunFromDevice.ID = 38;

                            break;
                    }

                    PlayerPrefs.SetInt("CheckedGunIds",0);
                }

                break;
            }


            case "org.quaderio.candyshooter":
            {

                foreach (var gunFromDevice in gunsFromDevice)
                {
                    switch (gunFromDevice.ID)
                    {
                        case 0:

                            gunFromDevice.ID = 1;

                            break;

                        case 1:

                            gunFromDevice.ID = 2;

                            break;

                        case 2:

                            gunFromDevice.ID = 3;

                            break;

                        case 3:

                            gunFromDevice.ID = 8;

                            break;

                        case 4:

                            gunFromDevice.ID = 9;

                            break;

                        case 5:

                            gunFromDevice.ID = 10;

                            break;

                        case 6:

                            gunFromDevice.ID = 11;

                            break;

                        case 7:

                            gunFromDevice.ID = 12;

                            break;

                        case 8:

                            gunFromDevice.ID = 13;

                            break;

                        case 9:

                            gunFromDevice.ID = 14;

                            break;
                    }

                    PlayerPrefs.SetInt("CheckedGunIds",0);
                }

                break;
            }

            case "org.quaderio.wildwestworld":
            {

                foreach (var gunFromDevice in gunsFromDevice)
                {
                    switch (gunFromDevice.ID)
                    {
                        // Only four IDs move here, each shifted up by 38: 60 becomes 98, and so on
                        // through 63 becoming 101.
                        case 60:

                            gunFromDevice.ID = 98;

                            break;

                        case 61:

                            gunFromDevice.ID = 99;

                            break;

                        case 62:

                            gunFromDevice.ID = 100;

                            break;

                        case 63:

                            gunFromDevice.ID = 101;

                            break;
                    }

                    PlayerPrefs.SetInt("CheckedGunIds",0);
                }

                break;
            }
            default:
            {
                break;
            }
        }

        // Rebuilds the save as a root object whose guns key holds one entry per gun, keyed "0",
        // "1", and so on in list order, with the fields copied one by one.
        Dictionary<string, object> gunDict = new Dictionary<string, object>();
        Dictionary<string, object> gunsStorageDict = new Dictionary<string, object>();
        int position = 0;
        foreach (var gunFromDevice in gunsFromDevice)
        {
            Dictionary<string, object> gunsSettingsDict = new Dictionary<string, object> ();          
            gunsSettingsDict["ID"] = gunFromDevice.ID;
            gunsSettingsDict["Name"] = gunFromDevice.Name;     
            gunsSettingsDict["NameStatic"] = gunFromDevice.NameStatic;     
            gunsSettingsDict["Unlocked"] = gunFromDevice.Unlocked;
            gunsSettingsDict["isAvailableInThisGame"] = gunFromDevice.isAvailableInThisGame;
            gunsSettingsDict["GunLevel"] = gunFromDevice.GunLevel;
            gunsSettingsDict["Experience"] = gunFromDevice.Experience;
            gunsSettingsDict["BoostActive"] = gunFromDevice.BoostActive;
            gunsSettingsDict["boostEndTime"] = gunFromDevice.boostEndTime;


            gunsStorageDict.Add(position.ToString (), gunsSettingsDict);        
            position++;
        }

        // With no guns the guns key is left out, so GunData becomes an empty JSON object instead
        // of one holding an empty guns entry.
        if (gunsStorageDict.Count > 0)
        {
            gunDict.Add("guns", gunsStorageDict);        
        }

        string gunStr = MiniJSON.Json.Serialize(gunDict);
        PlayerPrefs.SetString("GunData",gunStr);
    }

    /// <summary>
    /// Serializes every map in allMapsForGame under MapData, with ChangedToUnlocked true only for
    /// the map whose Name equals mapNameUnlocked; LoadMapData reads that flag to pick which lock
    /// panels to hide. Example: maps A and B with mapNameUnlocked "B" give entries "0" {A, false}
    /// and "1" {B, true}. A name that matches no map leaves every flag false, and two maps with
    /// that name would both be flagged.
    /// </summary>
    public void SaveMapDataToPlayerPrefs (string mapNameUnlocked)
    {
        string mapStr;

            Dictionary<string, object> mapDict = new Dictionary<string, object>();
            Dictionary<string, object> mapsStorageDict = new Dictionary<string, object>();
            int position = 0;

            foreach (var map in allMapsForGame.mapsForGame)
            {
                Dictionary<string, object> mapsSettingsDict = new Dictionary<string, object> ();
                mapsSettingsDict["MapName"] = map.Name;
                mapsSettingsDict["MapID"] = map.ID;
                mapsSettingsDict["Unlocked"] = map.Unlocked;

                if (map.Name == mapNameUnlocked)
                {
                    mapsSettingsDict["ChangedToUnlocked"] = true;
                }
                else
                {
                    mapsSettingsDict["ChangedToUnlocked"] = false;
                }


                mapsStorageDict.Add(position.ToString (), mapsSettingsDict);
                position++;
            }

            // An empty map list leaves the maps key out, and LoadMapData then skips the restore
            // step entirely.
            if (mapsStorageDict.Count > 0)
            {
                mapDict.Add("maps", mapsStorageDict);
            }

            mapStr = MiniJSON.Json.Serialize(mapDict);

            PlayerPrefs.SetString("MapData",mapStr);

    }



    /// <summary>
    /// Restores map state saved by SaveMapDataToPlayerPrefs onto the maps the container already
    /// holds, then hides the lock panels of maps that were flagged ChangedToUnlocked and are
    /// unlocked. Nothing happens when MapData is absent. Saved entries are matched to existing Map
    /// objects rather than creating new ones, so an entry matching no map is logged and dropped.
    /// </summary>
    public void LoadMapData ()
    {

        if (PlayerPrefs.HasKey("MapData"))
        {

            string playerData = PlayerPrefs.GetString("MapData");

            List<Map> mapListChangedToUnlocked = new List<Map>();


            // The cast expects the stored text to be a JSON object; for any other JSON value
            // MiniJSON returns a different type and the cast throws.
            Dictionary<string, object> mapSerializedDict = (Dictionary<string, object>)MiniJSON.Json.Deserialize(playerData);

            if (mapSerializedDict.ContainsKey("maps"))
            {
                Dictionary<string, object> maps = (Dictionary<string, object>)mapSerializedDict["maps"];

                List<Map> mapListCompleted = new List<Map>();

                foreach (var mapKey in maps.Keys)
                {


                    Dictionary<string, object> mapsDict = (Dictionary<string, object>)maps[mapKey];


                    // The body does not use key2, so it repeats the same parse once per key in the
                    // entry; the Contains checks below keep each map from being added to either
                    // list more than once.
                    foreach (var key2 in mapsDict.Keys)
                    {
                        string mapName = string.Empty;
                        int mapID = -1;
                        bool mapUnlocked = false;
                        bool mapChangedToUnlocked = false;


                        // Values are read through ToString and then parsed, which handles the
                        // number and bool objects MiniJSON returns; a bool true prints as "True",
                        // which bool.Parse accepts. Missing or empty fields keep the defaults
                        // above: empty name, ID -1, both flags false.
                        if (mapsDict.ContainsKey("MapName") && mapsDict["MapName"] != null && !string.IsNullOrEmpty(mapsDict["MapName"].ToString()))
                        {
                            mapName = mapsDict["MapName"].ToString();
                        }

                        if (mapsDict.ContainsKey("MapID") && mapsDict["MapID"] != null && !string.IsNullOrEmpty(mapsDict["MapID"].ToString()))
                        {
                            mapID = int.Parse(mapsDict["MapID"].ToString());
                        }

                        if (mapsDict.ContainsKey("Unlocked") && mapsDict["Unlocked"] != null && !string.IsNullOrEmpty(mapsDict["Unlocked"].ToString()) )
                        {
                            mapUnlocked = bool.Parse(mapsDict["Unlocked"].ToString());                       
                        }

                        if (mapsDict.ContainsKey("ChangedToUnlocked") && mapsDict["ChangedToUnlocked"] != null && !string.IsNullOrEmpty (mapsDict["ChangedToUnlocked"].ToString()))
                        {
                            mapChangedToUnlocked = bool.Parse(mapsDict["ChangedToUnlocked"].ToString());   
                        }


                        // An entry without a name is skipped entirely, even when it carries a
                        // valid ID.
                        if (!string.IsNullOrEmpty (mapName))
                        {
                            // GetMapFromName is called first with the saved ID and, only if that
                            // returns null, with the saved name. The ID branch also copies the
                            // saved name onto the map, while the name branch sets only Unlocked.
                            Map mapFoundFromAvailableMaps = GetMapFromName(mapID);

                            if (mapFoundFromAvailableMaps != null)
                            {
                                mapFoundFromAvailableMaps.Unlocked = mapUnlocked;
                                mapFoundFromAvailableMaps.Name = mapName;

                                if (!mapListCompleted.Contains (mapFoundFromAvailableMaps))
                                {
                                    mapListCompleted.Add(mapFoundFromAvailableMaps);

                                    if (mapChangedToUnlocked)
                                        mapListChangedToUnlocked.Add(mapFoundFromAvailableMaps);
                                }

                            }
                            else
                            {
                                mapFoundFromAvailableMaps = GetMapFromName(mapName);


                                if (mapFoundFromAvailableMaps != null)
                                {
                                    mapFoundFromAvailableMaps.Unlocked = mapUnlocked;
                                    if (!mapListCompleted.Contains(mapFoundFromAvailableMaps))
                                    {
                                        mapListCompleted.Add(mapFoundFromAvailableMaps);

                                        if (mapChangedToUnlocked)
                                            mapListChangedToUnlocked.Add(mapFoundFromAvailableMaps);
                                    }

                                }
                                else
                                {
                                    Debug.Log("map is NULL");
                                }
                            }


                        }
                    }

                }

                // SetMapsFromInfo is called only when at least one saved entry matched a live map.
                if (mapListCompleted.Count>0)
                {
					SetMapsFromInfo (mapListCompleted);
                }


            }

            
            playerData = string.Empty;

            //update map status

            Transform parentMap = GameObject.Find("TablesG").transform ;
            // GameObject.Find searches active objects by name and returns null when none matches,
            // so objects named TablesG and Tables must be active in the scene whenever MapData
            // exists.
            Transform parentButtonMap = GameObject.Find("Tables").transform;
            for (int i = 0; i < mapListChangedToUnlocked.Count; i++)
            {
                // A flagged map is handled only if its restored Unlocked value is true; its lock
                // panel is looked up by the map's Name under each of the two parents.
                if (mapListChangedToUnlocked[i].Unlocked)
                {

                    Transform map = parentMap.FindChild(mapListChangedToUnlocked[i].Name);
                    if (map != null)
                    {
                        GameObject pnlLocked = map.transform.transform.FindChild("pnlLocked").gameObject;
                        // The panel's z is set to 0 before it is deactivated, and its x and y keep
                        // their values.
                        pnlLocked.transform.position = new Vector3(pnlLocked.transform.position.x, pnlLocked.transform.position.y, 0);
                        pnlLocked.SetActive(false);
                    }

                    Transform buttonMap = parentButtonMap.FindChild(mapListChangedToUnlocked[i].Name);

                    if (buttonMap != null)
                    {
                        GameObject pnlLockedButton = buttonMap.transform.transform.FindChild("pnlLocked").gameObject;
                        pnlLockedButton.transform.position = new Vector3(pnlLockedButton.transform.position.x, pnlLockedButton.transform.position.y, 0);
                        pnlLockedButton.SetActive(false);
                    }

                }

            }


        }
    }



    /// <summary>
    /// Builds a new array on each call, holding six chests whose first constructor argument runs 0
    /// to 5 and equals the array index.
    /// </summary>
    public Chest[] GetAllChests()
    {
        Chest[] allChests = {

            new Chest(0, "SFChest1", "Chests/Chest and cards 1", "Assets/FBX/Chest/Textures/chest1.png"), 
            new Chest (1, "SFChest2", "Chests/Chest and cards 2", "Assets/FBX/Chest/Textures/chest2.png"), 
            new Chest (2, "SFChest3", "Chests/Chest and cards 3", "Assets/FBX/Chest/Textures/chest3.png"), 
            new Chest(3, "MilitaryChest1", "Chests/Chest and cards 4", "Assets/FBX/Chest/Textures/chest4.png"), 
            new Chest (4, "MilitaryChest2", "Chests/Chest and cards 5", "Assets/FBX/Chest/Textures/chest5.png"), 
            new Chest (5, "MilitaryChest3", "Chests/Chest and cards 6", "Assets/FBX/Chest/Textures/chest6.png")
        
        };

        return allChests;
    }


    /// <summary>
    /// Returns the index in mapsForGame of the first map with the same ID as mapSearched, not
    /// necessarily the same object. Example: IDs [5, 7, 9] and a searched ID of 7 give 1. With no
    /// match FirstOrDefault yields null and IndexOf returns -1.
    /// </summary>
    public int GetMapPosFromAllMapsForGame (Map mapSearched)
    {
        int result = -1;

		Map map = allMapsForGame.mapsForGame.FirstOrDefault(g => g.ID == mapSearched.ID);

		result = allMapsForGame.mapsForGame.IndexOf(map);

        return result;
    }

    /// <summary>
    /// Picks a random gun from allGunsAvailable whose Unlocked is false, or returns null when every
    /// gun is unlocked or the list is empty. It only chooses; Unlocked is not changed here.
    /// </summary>
    public GunClass GetGunToBeUnlocked ()
    {

        GunClass result = null;
        List<GunClass> lockedGuns = new List<GunClass>();


        //get list of lefted guns to unlock !
        for (int i = 0 ; i < allGunsAvailable.Count; i++)
        {
            if (!allGunsAvailable[i].Unlocked)
            {
                lockedGuns.Add(allGunsAvailable[i]);
            }
        }
        if (lockedGuns.Count == 0)
        {
            return null;
        }

        int count= lockedGuns.Count;
        // The int overload of Random.Range excludes its upper bound, so rand runs from 0 to count
        // - 1 and is always a valid index.
        int rand = UnityEngine.Random.Range(0, count);
        result = lockedGuns[rand];


        return result;
    }

    /// <summary>
    /// Same random pick as GetGunToBeUnlocked, over mapsForGame: null when no map is locked, and
    /// the chosen map's Unlocked is left unchanged.
    /// </summary>
    public Map GetMapToBeUnlocked ()
    {
        Map result = null;
        List<Map> mapsLeft = new List<Map>();


        for (int i = 0 ; i < allMapsForGame.mapsForGame.Count; i++)
        {
            if (!allMapsForGame.mapsForGame[i].Unlocked)
            {
                mapsLeft.Add(allMapsForGame.mapsForGame[i]);
            }
        }

        if (mapsLeft.Count == 0)
        {
            return null;
        }

        int count= mapsLeft.Count;
        int rand = UnityEngine.Random.Range(0, count);
        result = mapsLeft[rand];


        return result;
    }

    /// <summary>
    /// Candidates are guns already unlocked and without an active boost, or null when none qualify.
    /// BoostActive is not set here, so two calls in a row can return the same gun.
    /// </summary>
    public GunClass GetGunForBooster ()
    {
        GunClass result = null;
        List<GunClass> boosterCandidates = new List<GunClass>();


        for (int i = 0 ; i < allGunsAvailable.Count; i++)
        {
            if (allGunsAvailable[i].Unlocked && !allGunsAvailable[i].BoostActive)
            {
                boosterCandidates.Add(allGunsAvailable[i]);
            }
        }
        if (boosterCandidates.Count == 0)
        {
            return null;
        }

        int count= boosterCandidates.Count;
        int rand = UnityEngine.Random.Range(0, count);
        result = boosterCandidates[rand];


        return result;
    }

    /// <summary>
    /// Clears level, experience and boost state on every gun in allGunsAvailable, in memory only;
    /// Unlocked is kept, and nothing is saved here.
    /// </summary>
    public void ResetGunsToInitState ()
    {
        for (int i = 0 ; i < allGunsAvailable.Count; i++)
        {
            allGunsAvailable[i].GunLevel = 0;
            allGunsAvailable[i].Experience = 0;
            allGunsAvailable[i].BoostActive = false;
            allGunsAvailable[i].boostEndTime = string.Empty;
        }
    }



    /// <summary>
    /// Passing true to GetComponentsInChildren includes inactive objects, which GameObject.Find
    /// skips; the result covers parent itself as well as every descendant with the given tag.
    /// </summary>
    private List<GameObject> FindHiddenObjectByTag (string tag, Transform parent)
    {
        var all = parent.GetComponentsInChildren<Transform>(true);

        List<GameObject> listWithResults = new List<GameObject> ();

        for (int i = 0; i < all.Length; i++)
        {
            if (all[i].transform.tag == tag)
            {
                listWithResults.Add(all[i].gameObject);
            }
        }

        return listWithResults;
    }

    /// <summary>
    /// Same search as FindHiddenObjectByTag but comparing the exact object name, and every match is
    /// returned, not only the first.
    /// </summary>
    private List<GameObject> FindHiddenObjectByName(string name, Transform parent)
    {
        var all = parent.GetComponentsInChildren<Transform>(true);

        List<GameObject> listWithResults = new List<GameObject>();

        for (int i = 0; i < all.Length; i++)
        {
            if (all[i].gameObject.name == name)
            {
                listWithResults.Add (all[i].gameObject);
            }
        }

        return listWithResults;
    }

    /// <summary>
    /// Collects the SKU of each active consumable in inApps, then of each active entry in
    /// inAppNonConsumables, in that order; inactive entries are left out and duplicates are kept.
    /// </summary>
    public string[] GetAllSKUs ()
    {
        List<string> skus = new List<string> ();
        for (int i = 0 ; i < inApps.Count; i++)
        {
            if (inApps[i].Active)
            {
                skus.Add(inApps[i].Sku_item);
            }
        }

        foreach (var inApp in inAppNonConsumables)
        {
            if (inApp.Active)
            {         
                skus.Add(inApp.Sku_item);
            }
        }

        return skus.ToArray();
    }

    /// <summary>
    /// Returns the Coins of the first active consumable whose SKU equals name; with no match it
    /// returns 0, which a caller cannot tell apart from an entry worth zero coins.
    /// </summary>
    public int GetInAppRewardForName (string name)
    {
        for (int i = 0; i < inApps.Count; i++)
        {
            if(inApps[i].Active && inApps[i].Sku_item == name)
            {
                return inApps[i].Coins;
            }
        }


        return 0;
    }


    /// <summary>
    /// Returns the Id of the first active non-consumable whose SKU matches; FirstOrDefault on an
    /// int sequence yields 0 when nothing matches.
    /// </summary>
    public int GetWeaponInAppReward(string name)
    {
        int result = inAppNonConsumables.Where(inApp => inApp.Active)
                                        .Where(inApp => inApp.Sku_item == name)
                                        .Select(inApp => inApp.Id)
                                        .FirstOrDefault();

        return result;
    }


    /// <summary>
    /// Searches allGuns rather than allGunsAvailable and returns null when no gun has that ID.
    /// </summary>
    private GunClass GetGunDataForIDPlayerPrefs (int gID)
    {
        GunClass result = allGuns.FirstOrDefault(g => g.ID == gID);
        return result;
    }




    /// <summary>
    /// Gets the path of the environment sound for the company.
    /// </summary>
    /// <returns>The path for type.</returns>
    /// <param name="company">The game company</param>
    /// <param name="eSound">The type of the environment sound</param>
    private string GetPathForType (OurGameCompany company, EnviromentSoundType eSound)
    {
        // Every branch, the defaults included, assigns the same resource path, so the result does
        // not depend on company or eSound.
        string path = string.Empty;

        switch (company)
        {
            case OurGameCompany.QuadeRio:
            {
                switch (eSound)
                {
                    case EnviromentSoundType.Urban:	               

                        path = "Audio/AudioMaps/Nature/active_Scene";
                        break;

                    case EnviromentSoundType.Nature:	          

                        path = "Audio/AudioMaps/Nature/active_Scene";

                        break;
                    case EnviromentSoundType.Apocaliptic:	               
                  
                        path = "Audio/AudioMaps/Nature/active_Scene";
                        break;

                    default:
                        path = "Audio/AudioMaps/Nature/active_Scene";
                        break;
                }

                break;
            }

            case OurGameCompany.BraraRel:
            {
                switch (eSound)
                {
                    case EnviromentSoundType.Urban:	               

                        path = "Audio/AudioMaps/Nature/active_Scene";
                        break;

                    case EnviromentSoundType.Nature:	          

                        path = "Audio/AudioMaps/Nature/active_Scene";
                        break;

                    case EnviromentSoundType.Apocaliptic:	               

                        path = "Audio/AudioMaps/Nature/active_Scene";
                        break;

                    default:
                        path = "Audio/AudioMaps/Nature/active_Scene";
                        break;
                }

                break;
            }

            default:
            {
                path = "Audio/AudioMaps/Nature/active_Scene";
                break;
            }

        }


        return path;
    }

    #region AchievementsData

    /// <summary>
    /// Writes the achievement dictionary, turned into a string by Helpers, to
    /// AchievementsSettings.txt in the Resources folder under Application.dataPath, replacing any
    /// existing file; nothing is written when the dictionary is null.
    /// </summary>
    public void ExportAchievementsData ()
    {
        if (availableGlobalAchivements != null)
        {
            string serializedAchievements = Helpers.SerializeBinaryDataToString<Dictionary<Achivements.AchievementType, Dictionary<int, Achievement>>>(availableGlobalAchivements);
            File.WriteAllText(Application.dataPath + "/Resources/AchievementsSettings.txt", serializedAchievements);
        }
    }

    #endregion

    /// <summary>
    /// Values are set explicitly and do not follow declaration order (knifes is 10, tesla 15), so
    /// code that stores or compares these as ints depends on the numbers, not on their position.
    /// </summary>
    public enum BotPreferedType
    {
        none = 0,
        knifes = 10,
        guns = 1,
        shotguns = 2,
        automaticRifles = 3,
        snipers = 4,
        shurikens = 6,
        machineGuns = 7,
        tesla = 15,
        forceLightning = 16
    }

    public enum ButtonAnimationType
    {
        Scaling = 0,
        Rotating = 1,
        Flipping = 2
    }

    /// <summary>
    /// Value 2 is not used; Apocaliptic is 3.
    /// </summary>
    private enum EnviromentSoundType
    {
        Urban = 0,
        Nature = 1,
        Apocaliptic = 3
    }

    public enum Gameplay
    {
        Shooter = 0,
        HideAndSeek = 1,
        Tag = 2
    }

    public enum LoadingScreenType
    {
        OldLoadingScreen = 0,
        RecommendedWeaponsLoadingScreen = 1
    }

    public enum OurGameCompany
    {
        QuadeRio = 0,
        BraraRel = 1
    }

    public enum RatingPlatform
    {
        Amazon = 0,
        AppleStore = 1,
        GooglePlay = 2
    }
}
