/*
 * Finds targets for the local player and sets up, kills and respawns that player. RefreshPlayers
 * rebuilds allPlayers from every "Player"-tagged object, keyed by network view ID string. The
 * tesla, sniper and in-front queries read that dictionary, and the team queries use allBluePlayers
 * and allRedPlayers to choose which IDs to look up. The three Setup methods create the shooter,
 * then wire up character, camera, skin and audio. They must assign MainCamera before
 * SetMapSpecific, which reads it. IamDead schedules MovePlayerToStartingPos, then either GameOver
 * or Reincarnate, by name through Invoke.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.UI;



public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// Rebuilds allPlayers first, then returns every player within 10 units of me, excluding me and
    /// myGuard. In deathmatch every player is a candidate. Otherwise team 1 scans only the IDs in
    /// allBluePlayers, and any other team value scans allRedPlayers. The distance test is strict,
    /// so a player exactly 10 units away is left out. The list can be empty but never null.
    /// </summary>
    public List<GameObject> GetEnemiesForTeslaExcludeMe(Transform me, CharConnector myGuard, int team)
    {
        RefreshPlayers();
        // Candidates come straight from the dictionary that RefreshPlayers just rebuilt from live
        // tagged objects, so this branch skips the null check that the team branches need.
        if ( Constants.DEATHMACH )
        {
            List<GameObject> enemies = new List<GameObject>();
            GameObject candidate;
            for (int i = 0; i < allPlayers.Count; i++)
            {
                candidate = allPlayers[allPlayers.Keys.ElementAt(i)];
                if (candidate != me.gameObject && Vector3.Distance(candidate.transform.position, me.position) < 10)
                {
                    // Unity's bool conversion of a component is false when it is null or
                    // destroyed, so in that case only me is excluded.
                    if (myGuard) {
                        if (candidate != myGuard.gameObject) {
                            enemies.Add(candidate);
                        }
                    }
                    else {
                     enemies.Add(candidate);   
                     }
                }
            }
            return enemies;
        }
        else
        {
            List<GameObject> enemies = new List<GameObject>();
            GameObject candidate = null;
            if (team == 1) // Blue team
            {
                for (int i = 0; i < allBluePlayers.Count; i++)
                {
                    // A stale blue ID that RefreshPlayers no longer found leaves candidate null, and
                    // the null check below skips it.
                    allPlayers.TryGetValue(allBluePlayers[i], out candidate);
                    if (candidate != null && candidate != me.gameObject && Vector3.Distance(candidate.transform.position, me.position) < 10)
                    {
                        if (myGuard) {
                            if (candidate != myGuard.gameObject) {
                                enemies.Add(candidate);
                            }
                        }
                        else {           
                            enemies.Add(candidate);
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < allRedPlayers.Count; i++)
                {
                    allPlayers.TryGetValue(allRedPlayers[i], out candidate);
                    if (candidate != null && candidate != me.gameObject && Vector3.Distance(candidate.transform.position, me.position) < 10)
                    {
                        if (myGuard) {
                            if (candidate != myGuard.gameObject) {
                                enemies.Add(candidate);
                            }
                        }
                        else {
                            enemies.Add(candidate);
                        }
                    }
                }
            }
            
            return enemies;
        }
    }

    /// <summary>
    /// Single-player variant of the tesla query. The dictionary is rebuilt with index keys and no
    /// team filtering, and the same 10-unit radius and exclusions apply. The radar and nameplates
    /// are not refreshed on this path.
    /// </summary>
    public List<GameObject> GetEnemiesForTeslaExcludeMeSinglePlayer(Transform me, CharConnector myGuard)
    {
        RefreshPlayersSinglePlayer();

        List<GameObject> enemies = new List<GameObject>();
        GameObject candidate;
        for (int i = 0; i < allPlayers.Count; i++)
        {
            candidate = allPlayers[allPlayers.Keys.ElementAt(i)];
            if (candidate != me.gameObject && Vector3.Distance(candidate.transform.position, me.position) < 10)
            {
                if (myGuard) {
                    if (candidate != myGuard.gameObject) {
                        enemies.Add(candidate);
                    }
                }
                else {
                 enemies.Add(candidate);   
                 }
                
            }
        }
        return enemies;
    }

    /// <summary>
    /// Draws up to 5 random dictionary entries without refreshing, and returns the first whose
    /// object is not the GameManager's own object. It returns null if the dictionary is empty or
    /// all 5 draws hit that object.
    /// </summary>
    public Transform GetEnemyForMe()
    {
        int attemptsLeft = 5;
        do
        {
                // An empty dictionary has nothing to draw.
                if (allPlayers.Count == 0)
                    return null;
                // Keys.ElementAt walks the key collection to a random position, so each entry has
                // the same chance of being picked on every draw.
                var candidate = allPlayers[allPlayers.Keys.ElementAt(UnityEngine.Random.Range(0, allPlayers.Count))];
            if (candidate != this.gameObject)
                return candidate.transform;
            attemptsLeft--;
        }
        while (attemptsLeft>0);
        return null;
    }

    /// <summary>
    /// Clears allPlayers and refills it from the "Player"-tagged objects, keyed by the string form
    /// of each one's NetworkView view ID. If two objects share an ID, only the first is kept.
    /// Afterwards it updates the radar trackers and the nameplates and rank, so every caller gets
    /// those refreshed as a side effect.
    /// </summary>
    public void RefreshPlayers()
    {
        allPlayers.Clear();
        GameObject[] taggedPlayers = GameObject.FindGameObjectsWithTag("Player");
        foreach (GameObject item in taggedPlayers)
        {
            try
            {
                var viewId = item.GetComponent<NetworkView>().viewID.ToString();
                if (!allPlayers.ContainsKey(viewId))
                {
                    allPlayers.Add(viewId, item);
                }

            }
            catch (Exception) {
                // A tagged object without a NetworkView throws here. Its name is logged and the
                // exception is rethrown, leaving allPlayers holding only the entries added before
                // it.
                Debug.LogError(item.name);
                throw;
            }

        }
        //refresujem radar pri promene plejera
        if (myRadar != null)
        {
            // The radar receives a fresh list copy of the values, so later changes to allPlayers
            // do not change it.
            myRadar.RefreshAllTrackers(allPlayers.Values.ToList());
        }

        RefreshNamePlatesAndRank();
    }

    /// <summary>
    /// Rebuilds allPlayers with keys "0", "1", … taken from the position of each tagged object in
    /// the search result. Keys are unique by construction, so the ContainsKey test never skips an
    /// entry. These keys are not view IDs, so GetPlayerFromNetViewID will not match them.
    /// </summary>
    public void RefreshPlayersSinglePlayer()
    {
        allPlayers.Clear();
        GameObject[] taggedPlayers = GameObject.FindGameObjectsWithTag("Player");
        for (int i = 0; i < taggedPlayers.Length; i++)
        {
            if (!allPlayers.ContainsKey(i.ToString()))
            {
                allPlayers.Add(i.ToString(), taggedPlayers[i]);
            }
        }
    }

    /// <summary>
    /// Raises the enemyArrived event only when at least one handler is subscribed. Without
    /// subscribers the call does nothing.
    /// </summary>
    public void NewEnemyArrived(Transform newEnemy)
    {
        if (enemyArrived != null)
        {
            enemyArrived(newEnemy);
        }
    }

    /// <summary>
    /// Looks up a player by view ID string and returns null for an unknown ID.
    /// </summary>
    public Transform GetPlayerFromNetViewID(string netviewId)
    {

        if (allPlayers.ContainsKey(netviewId))
        {
            return allPlayers[netviewId].transform;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Makes up to 5 random picks. Each pick casts a ray, up to 100 units long, from whoAsks to the
    /// candidate's "Teme" child. The result is whatever fighter the ray actually hits, which need
    /// not be the candidate drawn. The dictionary is refreshed only when it is already empty.
    /// </summary>
    public GameObject GetMeEnemyforSniper(GameObject whoAsks)
    {
        GameObject candidate = null;
        RaycastHit info;
        // ~4 clears only bit 2, so the raycast tests every layer except layer 2.
        int layerMask = 4;
        layerMask = ~layerMask;

        int attemptsLeft = 5;

        if (allPlayers.Count == 0)
        {
            RefreshPlayers();
        }

        do
        {
            // No entries left, after the refresh or after the removals below: nothing to draw.
            if (allPlayers.Count == 0)
                return null;
            int i = UnityEngine.Random.Range(0, allPlayers.Count);
            candidate = allPlayers[allPlayers.Keys.ElementAt(i)];
            attemptsLeft--;
            // Unity compares a destroyed GameObject equal to null, so this check also catches
            // players removed from the scene since the last refresh.
            if (candidate != null)
            {
                Ray shootingRay;
                shootingRay = new Ray(whoAsks.transform.position, candidate.transform.FindChild("Teme").transform.position - whoAsks.transform.position);
                // Editor-only debug line, drawn toward the candidate's root position rather than
                // its "Teme" child.
                Debug.DrawRay(whoAsks.transform.position, (candidate.transform.position - whoAsks.transform.position) * 50, Color.blue);
                if (Physics.Raycast(shootingRay, out info, 100, layerMask))
                {
                    // A hit counts only when it lands on a "TemeColider" whose parent is not the
                    // asking fighter (whoAsks is its camera). Any wall or other collider in the
                    // way means this attempt finds no target.
                    if (info.transform.tag == "TemeColider" && info.transform.parent.gameObject != whoAsks.transform.root.gameObject)
                    {
                        return info.transform.parent.gameObject;
                    }
                }
            }
            else
            {

                // A destroyed entry is removed from the shared dictionary and still uses up one of
                // the 5 attempts. Because of the removal, the next draw's index range shrinks by
                // one.
                allPlayers.Remove(allPlayers.Keys.ElementAt(i));
            }
        } while (attemptsLeft > 0);
        return null;
    }

    /// <summary>
    /// Returns the first player, in dictionary order, who is within 50° of whoAsks' forward
    /// direction and has a clear line of sight within 50 units. It is not necessarily the nearest.
    /// For example, a target 45° off-axis is ray-tested, and one 60° off-axis is skipped.
    /// </summary>
    public GameObject GetMeEnemyInFront(GameObject whoAsks)
    {
        RaycastHit info;
        int layerMask = 4;

        layerMask = ~layerMask;

        if (allPlayers.Count == 0)
        {
            RefreshPlayers();
        }
        foreach (string id in allPlayers.Keys)
        {
            if (allPlayers[id] == null )
                continue;


            float angleToTarget = Vector3.Angle(allPlayers[id].transform.position - whoAsks.transform.position, whoAsks.transform.forward);
            if (angleToTarget < 50f)
            {
                Ray shootingRay;
                shootingRay = new Ray(whoAsks.transform.position, allPlayers[id].transform.FindChild("Teme").transform.position - whoAsks.transform.position);
                
                // The hit must belong to the candidate's own hierarchy (same root), so anything
                // blocking the ray rejects this candidate.
                if (Physics.Raycast(shootingRay, out info, 50, layerMask) && info.transform.root.gameObject == allPlayers[id])
                {
                    // A direct hit on a "Player"-tagged collider returns that object. A hit on a
                    // "TemeColider" returns its parent, unless the parent is the GameManager's own
                    // object.
                    if ( info.transform.tag == "Player" && info.transform.gameObject != whoAsks) {
                        return info.transform.gameObject;
                    } else if (info.transform.tag == "TemeColider" && info.transform.parent.gameObject != this.gameObject) {
                        return info.transform.parent.gameObject;
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Same cone-and-ray test as GetMeEnemyInFront, but limited to one team's ID list: 1 scans
    /// allBluePlayers and 2 scans allRedPlayers. Any other team value returns null without casting
    /// a ray.
    /// </summary>
    public GameObject GetMeEnemyInFrontTeam(GameObject whoAsks, int team)
    {
        RaycastHit info;
        int layerMask = 4;
        layerMask = ~layerMask;

        if (allPlayers.Count == 0)
        {
            RefreshPlayers();
        }

        if ( team == 1 ) // Enemy is BLUE
        {
            foreach (string id in allBluePlayers)
            {

                // Team lists hold view-ID strings that can outlive the dictionary entry after a
                // refresh. Skipping unknown IDs avoids a KeyNotFoundException, and skipping
                // players destroyed since the last refresh keeps their transforms untouched.
                if (!allPlayers.ContainsKey(id))
                    continue;

                // A destroyed player is skipped before its transform is read.
                if(id == null || allPlayers[id] == null)
                    continue;

                float angleToTarget = Vector3.Angle(allPlayers[id].transform.position - whoAsks.transform.position, whoAsks.transform.forward);
                if (angleToTarget < 50f)
                {
                    Ray shootingRay; // Collision ma na Teme na playeru
                    shootingRay = new Ray(whoAsks.transform.position, allPlayers[id].transform.FindChild("Teme").transform.position - whoAsks.transform.position);
                    if (Physics.Raycast(shootingRay, out info, 50, layerMask) && info.transform.root.gameObject == allPlayers[id])
                    {
                        if (info.transform.tag == "Player" && info.transform.gameObject != whoAsks)
                        {
                            return info.transform.gameObject;
                        }
                        else if (info.transform.tag == "TemeColider" && info.transform.parent.gameObject != this.gameObject)
                        {
                            return info.transform.parent.gameObject;
                        }
                    }
                }
            }
        }
        else if (team == 2) // Enemy is RED
        {

            // Mirrors the blue branch for allRedPlayers, with the same skipping of unknown or
            // destroyed IDs.
            foreach (string id in allRedPlayers)
            {
                if (!allPlayers.ContainsKey(id))
                    continue;

                if (id == null || allPlayers[id] == null)
                    continue;

                float angleToTarget = Vector3.Angle(allPlayers[id].transform.position - whoAsks.transform.position, whoAsks.transform.forward);
                if (angleToTarget < 50f)
                {
                    Ray shootingRay;
                    shootingRay = new Ray(whoAsks.transform.position, allPlayers[id].transform.FindChild("Teme").transform.position - whoAsks.transform.position);
                    if (Physics.Raycast(shootingRay, out info, 50, layerMask) && info.transform.root.gameObject == allPlayers[id])
                    {
                        if (info.transform.tag == "Player" && info.transform.gameObject != whoAsks)
                        {
                            return info.transform.gameObject;
                        }
                        else if (info.transform.tag == "TemeColider" && info.transform.parent.gameObject != this.gameObject)
                        {
                            return info.transform.parent.gameObject;
                        }
                    }
                }
            }
        }
        
        return null;
    }

    /// <summary>
    /// Shows the loading panel and restores Time.timeScale to 1, so a paused game does not stay
    /// frozen after the scene change. It then records played time and returns to scene 0. In
    /// multiplayer it first sends a design event with tdmTimer, named by game mode, and
    /// disconnects.
    /// </summary>
    public void BackToMainMenu()
    {
        pnlLoading.gameObject.SetActive(true);
        Time.timeScale = 1f;
        TrackTimePlayedAchievement();
        if (Constants.IS_SINGLE_PLAYER) {
            Application.LoadLevel(0);
        }
        else {
            if (Constants.DEATHMACH) {
                GameAnalytics.NewDesignEvent("GamePlay:DeathMatch:Time Played DM Finished", tdmTimer);
            } else {
                GameAnalytics.NewDesignEvent("GamePlay:TeamDeathMatch:Time Played TDM Finished", tdmTimer);
            }
            Network.Disconnect();
            Application.LoadLevel(0);
        }
    }

    /// <summary>
    /// Shows the options panel and hides the exit confirmation, the reverse of
    /// OpenConformationWindow.
    /// </summary>
    public void CloseConfirmationWindow()
    {
        pnlOptionsMenuOptions.gameObject.SetActive(true);
        pnlConfirmExit.gameObject.SetActive(false);
    }

    public void OpenConformationWindow()
    {
        pnlOptionsMenuOptions.gameObject.SetActive(false);
        pnlConfirmExit.gameObject.SetActive(true);
    }



    /// <summary>
    /// Finds the map entry for the current scene (scene index minus 1). For each secret index below
    /// MyMap.SecretSpots that CheckIfHasUnique reports as not yet collected, it places a SecretSpot
    /// prefab on the matching "SecretPlace"-tagged object. Each placed spot gets that index as its
    /// ID and a name built from the map name and the index. There must be at least SecretSpots
    /// tagged places, or indexing throws.
    /// </summary>
    private void SetSecretsOnTheMap()
    {
        var MyMap = Helpers.DataCont.allMapsForGame.MapsForGame[Application.loadedLevel - 1];
        var SecretSpot = Resources.Load<GameObject>("prefabs/SecretSpot");
        var SecretSpotlist = GameObject.FindGameObjectsWithTag("SecretPlace");
        for (int i = 0; i < MyMap.SecretSpots; i++)
        {
            if (!Achivements.singleton.CheckIfHasUnique(Achivements.AchievementType.Secret, MyMap.id, i))
            {
                var TmpSecretSpot = Instantiate(SecretSpot, SecretSpotlist[i].transform.position, SecretSpotlist[i].transform.rotation) as GameObject;
                TmpSecretSpot.GetComponent<SecretsFinder>().ID = i;
                TmpSecretSpot.GetComponent<SecretsFinder>().Name = "secret" + MyMap.Name + i;
            }
        }
    }

    /// <summary>
    /// Creates the networked shooter for team games. Without MORE_CHARACTERS the character is
    /// always allCharacters[4]. With it, an existing charData is kept, or the saved AvatarSkin
    /// index picks from allCharactersAvailable. The prefab is network-instantiated in group 1 at a
    /// spawn for Constants.TEAM_PLAYER.
    /// </summary>
    public void SetupMultiplayerGame()
    {
        
        int idSkin = PlayerPrefs.GetInt("AvatarSkin");
        if (!Constants.MORE_CHARACTERS) {
            charData = charContainer.allCharacters[4];
            shooter = (GameObject) Resources.Load("Characters/InGame/" + charData.PrefabPath, typeof (GameObject));
        } else {
            if (charData == null) {
                charData = charContainer.allCharactersAvailable[idSkin];
            }
            shooter = (GameObject) Resources.Load("Characters/InGame/" + charData.PrefabPath, typeof (GameObject)); 
        }
      
        shooter = (GameObject) Network.Instantiate(shooter, GetSpawnPosition(Constants.TEAM_PLAYER), Quaternion.identity, 1);

        DisableVRCamera();
        character = shooter.GetComponent<CharConnector>();
        character.myRank = GetRankFromPoints(Achivements.singleton.GetTotalAchivementPoints()); 
        Helpers.SetShooter(shooter);
        character.AwakeFromAbove(this,charData,false);
        character.DisableNameplatesForMyself();
        // NetViewID is set from the new object before pDatabase.UpdatePlayer is called.
        Helpers.NetViewID = shooter.GetComponent<NetworkView>().viewID.ToString();
        pDatabase.UpdatePlayer();
        var cameraObject = shooter.transform.FindChild("Main Camera").gameObject;
        Helpers.SetMainCameraGO(cameraObject);
        var shooterHealth = shooter.GetComponent<HealthAndDamage>();
        shooterHealth.SetTeam(Constants.TEAM_PLAYER);
        shooterHealth.playerName = playerName;
        shooterHealth.SetNamePlateName();
        character.FPS(this);
        SetSkinOfAvatarFPS(character.GetSkinMeshFPS(), PlayerPrefs.GetInt("AvatarSkin"));
        SetSkinOfSpecificAvatar(character.GetSkinMeshAvatar(), PlayerPrefs.GetInt("AvatarSkin"));
        Helpers.SetMainCamera(cameraObject.GetComponent<Camera>());
        // MainCamera must be set before SetMapSpecific, which reads MainCamera.backgroundColor.
        MainCamera = cameraObject.GetComponent<Camera>();
        cAudio = Helpers.GetMainCamera().GetComponent<CameraAudio>();
        cAudio.StartSound(false);
        SetMapSpecific();
        cameraObject.GetComponent<Camera>().fieldOfView = 60f;
        shooter.GetComponent<RadarMarker>().enabled = false;
       
        Helpers.DataCont.SetStartMultiplayer();
    
        // Only the server spawns monsters, so clients do not spawn a second set.
        if (Network.isServer) FindObjectOfType<EnemyGenerator>().SpawnMonstersAsync();

        shooterHealth.GameManager = this;
        shooter.SetActive(true);
        GunDefinition.DefaultStats();
        pnlOptions.SetActive(false);
        ShooterIsCreated();
        TurnOffUnsusedPanels();
        MenuOptionsShow();
        MenuOptionsHide();
    }

    /// <summary>
    /// Deathmatch setup. It matches SetupMultiplayerGame, except that the skin ID is resolved
    /// through GetCharDataById rather than a list index. It also assigns character.PlayerMotor,
    /// which IamDead and Reincarnate later use. Monsters spawn only on a server that is not in
    /// single-player mode.
    /// </summary>
    public void SetupDMGame()
    {
        int idSkin = PlayerPrefs.GetInt("AvatarSkin");
        
        if (!Constants.MORE_CHARACTERS ) {
            charData = charContainer.allCharacters[4];
            shooter = (GameObject) Resources.Load("Characters/InGame/" + charData.PrefabPath, typeof (GameObject));
        } else {
            if (charData == null) {
                charData = charContainer.GetCharDataById(idSkin);
            } 

            shooter = (GameObject) Resources.Load("Characters/InGame/" + charData.PrefabPath, typeof (GameObject));
        }

        shooter = (GameObject) Network.Instantiate(shooter, GetSpawnPosition(Constants.TEAM_PLAYER), Quaternion.identity, 1);

        DisableVRCamera();
        Helpers.SetShooter(shooter);
        Helpers.NetViewID = shooter.GetComponent<NetworkView>().viewID.ToString();
        pDatabase.UpdatePlayer();

        var cameraObject = shooter.transform.FindChild("Main Camera").gameObject;
        Helpers.SetMainCameraGO(cameraObject);
        var shooterHealth = shooter.GetComponent<HealthAndDamage>();

        character = shooter.GetComponent<CharConnector>();
        character.myRank = GetRankFromPoints(Achivements.singleton.GetTotalAchivementPoints());
        character.AwakeFromAbove(this, charData, false);
        character.DisableNameplatesForMyself();

        shooterHealth.SetTeam(Constants.TEAM_PLAYER);
        shooterHealth.playerName = playerName;
        shooterHealth.SetNamePlateName();

        character.FPS(this);
        SetSkinOfAvatarFPS(character.GetSkinMeshFPS(), idSkin);
        SetSkinOfSpecificAvatar(character.GetSkinMeshAvatar(), idSkin);

        Helpers.SetMainCamera(cameraObject.GetComponent<Camera>());
        cameraObject.GetComponent<Camera>().fieldOfView = 60f;
        MainCamera = cameraObject.GetComponent<Camera>();

        cAudio = Helpers.GetMainCamera().GetComponent<CameraAudio>();
        cAudio.StartSound(false);
        SetMapSpecific();

        if (Network.isServer && !Constants.IS_SINGLE_PLAYER)
        {
            EnemyGenerator enGen = FindObjectOfType<EnemyGenerator>();
            enGen.SpawnMonstersAsync();
        }

        character.PlayerMotor = shooter.GetComponent<CharacterMotorCS>();
        shooter.GetComponent<RadarMarker>().enabled = false;
        shooterHealth.GameManager = this;
        shooter.SetActive(true);
        GunDefinition.DefaultStats();
        ShooterIsCreated();
        TurnOffUnsusedPanels();
        MenuOptionsShow();
        MenuOptionsHide();
    }

    /// <summary>
    /// Survival setup is local only. It forces IS_SINGLE_PLAYER to true, so the NetworkView check
    /// below always removes the component. It uses plain Instantiate, and sets no team, name, rank
    /// or NetViewID.
    /// </summary>
    public void SetupSurvivalGame()
    {
        Constants.IS_SINGLE_PLAYER = true;

        int idSkin = PlayerPrefs.GetInt("AvatarSkin");
        if (!Constants.MORE_CHARACTERS)
        {
            charData = charContainer.allCharacters[4];
        }
        else
        {
            if (charData == null)
            {
                charData = charContainer.allCharactersAvailable[idSkin];
            }
        }

        shooter = (GameObject)Resources.Load("Characters/InGame/" + charData.PrefabPath);
        shooter = Instantiate(shooter,GetSpawnPosition(Constants.TEAM_PLAYER), Quaternion.identity);

        if (Constants.IS_SINGLE_PLAYER) {
            Destroy(shooter.GetComponent<NetworkView>());
        }

        DisableVRCamera();

        character = shooter.GetComponent<CharConnector>();

        Helpers.SetShooter(shooter);

        var cameraObject = shooter.transform.FindChild("Main Camera").gameObject;
        Helpers.SetMainCameraGO(cameraObject);
        
        character.AwakeFromAbove(this, charData, false);
        character.FPS(this);
        SetSkinOfAvatarFPS(character.GetSkinMeshFPS(), PlayerPrefs.GetInt("AvatarSkin"));
        SetSkinOfSpecificAvatar(character.GetSkinMeshAvatar(), PlayerPrefs.GetInt("AvatarSkin"));

        Helpers.SetMainCamera(cameraObject.GetComponent<Camera>());
        MainCamera = cameraObject.GetComponent<Camera>();
        cAudio = Helpers.GetMainCamera().GetComponent<CameraAudio>();
        cAudio.StartSound(false);
        SetMapSpecific();
        cameraObject.GetComponent<Camera>().fieldOfView = 60f;


        shooter.SetActive(true);
        GunDefinition.DefaultStats();
        pnlOptions.SetActive(false);
        ShooterIsCreated();
        TurnOffUnsusedPanels();
        MenuOptionsShow();
        MenuOptionsHide();
    }

    /// <summary>
    /// Sets the camera background to the scene's ambient light colour. It then looks up the map
    /// entry for the scene (index minus 1). Only ID 27 changes the walking sound, and every other
    /// ID keeps the default.
    /// </summary>
    void SetMapSpecific()
    {
        var level = Application.loadedLevel;

        MainCamera.backgroundColor = RenderSettings.ambientLight;


        var id = Helpers.DataCont.allMapsForGame.MapsForGame[level-1].ID;
        switch (id)
        {
            case 27:
                Helpers.GetMainCameraGO().GetComponent<CameraAudio>().ChangeWalk("trava");
                break;
        }
    }

    /// <summary>
    /// Applies skinMaterial[skinID] to every mesh in the FPS avatar's AvatarCustomSkin. It does
    /// nothing when MORE_CHARACTERS is set.
    /// </summary>
    public void SetSkinOfAvatarFPS(GameObject avatarFPS, int skinID)
    {
        if (!Constants.MORE_CHARACTERS)
        {
            AvatarCustomSkin avatarcustomSkin = avatarFPS.transform.GetComponent<AvatarCustomSkin>();
            foreach (SkinnedMeshRenderer skinRenderer in avatarcustomSkin.avatarMesh)
            {
                skinRenderer.GetComponent<SkinnedMeshRenderer>().material = skinMaterial[skinID];
            }
        }
    }

    /// <summary>
    /// Applies skinMaterial[skinID] to the "avatar" child's renderer, again only when
    /// MORE_CHARACTERS is off.
    /// </summary>
    public void SetSkinOfSpecificAvatar(GameObject avatar, int skinID)
    {
        if (!Constants.MORE_CHARACTERS)
        {
            avatar.transform.Find("avatar").GetComponent<SkinnedMeshRenderer>().material = skinMaterial[skinID];
        }
    }

    /// <summary>
    /// Picks a random spawn point: team 1 draws from redSpawns, team 2 from blueSpawns. Any other
    /// team flips a coin between the two lists.
    /// </summary>
    public Vector3 GetSpawnPosition(int team)
    {
        Vector3 spawnPosition;
        switch (team)
        {
            case 1:
                int redSpawnIndex = UnityEngine.Random.Range(0, redSpawns.Count - 1);
                spawnPosition = redSpawns[redSpawnIndex].position;
                break;
            case 2:
                int blueSpawnIndex = UnityEngine.Random.Range(0, blueSpawns.Count - 1);
                spawnPosition = blueSpawns[blueSpawnIndex].position;
                break;
            default:
                // Each index is drawn against the count of the list it is read from.
                int blueIndex = UnityEngine.Random.Range(0, blueSpawns.Count - 1);
                int redIndex = UnityEngine.Random.Range(0, redSpawns.Count - 1);

                if (UnityEngine.Random.value > 0.5f)
                    spawnPosition = redSpawns[redIndex].position;
                else
                    spawnPosition = blueSpawns[blueIndex].position;
                break;
        }
        return spawnPosition;
    }

    /// <summary>
    /// Returns the spawn point farthest from playerTransform, within the lists chosen by teamId: 1
    /// uses red, 2 uses blue, anything else uses both. The comparison is strict, so ties keep the
    /// earlier point. For example, distances 5, 12, 12 choose index 1. The starting value
    /// redSpawns[0] is returned if the list scanned is empty, so redSpawns must not be empty.
    /// </summary>
    public Vector3 GetSpawnPositionAsFarAsCan(Transform playerTransform, int teamId)
    {

        Vector3 farthestSpawn = redSpawns[0].transform.position;
        switch (teamId)
        {
            case 1:
                float farthestRedDistance = 0f;
                for (int i = 0; i < redSpawns.Count; i++)
                {
                    float distance = Vector3.Distance(playerTransform.position, redSpawns[i].transform.position);
                    if (distance > farthestRedDistance)
                    {
                        farthestRedDistance = distance;
                        farthestSpawn = redSpawns[i].transform.position;
                    }
                }
                break;
            case 2:
                float farthestBlueDistance = 0f;
                for (int i = 0; i < blueSpawns.Count; i++)
                {
                    float distance = Vector3.Distance(playerTransform.position, blueSpawns[i].transform.position);
                    if (distance > farthestBlueDistance)
                    {
                        farthestBlueDistance = distance;
                        farthestSpawn = blueSpawns[i].transform.position;
                    }
                }
                break;
            default:
                float farthestDistance = 0f;
                for (int i = 0; i < redSpawns.Count; i++)
                {
                    float distance = Vector3.Distance(playerTransform.position, redSpawns[i].transform.position);
                    if (distance > farthestDistance)
                    {
                        farthestDistance = distance;
                        farthestSpawn = redSpawns[i].transform.position;
                    }
                }

                for (int i = 0; i < blueSpawns.Count; i++)
                {
                    float distance = Vector3.Distance(playerTransform.position, blueSpawns[i].transform.position);
                    if (distance > farthestDistance)
                    {
                        farthestDistance = distance;
                        farthestSpawn = blueSpawns[i].transform.position;
                    }
                }
                break;
        }
        return farthestSpawn;
    }

    /// <summary>
    /// Returns a random child of sniperPositions.
    /// </summary>
    public Transform GetSniperPosition()
    {
        int idx = UnityEngine.Random.Range(0, sniperPositions.childCount - 1);
        return sniperPositions.GetChild(idx).transform;
    }

    /// <summary>
    /// Marks the player dead, closes sniper, menu, shop and weapon HUD, freezes control and
    /// disables the box collider. It schedules the move to the farthest spawn at 1 s. In single
    /// player GameOver follows at 1 s; otherwise Reincarnate runs at 1.7 s, after the move.
    /// </summary>
    public void IamDead()
    {
        iAmDead = true;

        if (Constants.IS_SINGLE_PLAYER) {
            Helpers.GetShooter().GetComponent<HealthAndDamage>().StopDmgByLava();
        }
        if (iDied.gameObject.activeInHierarchy)
        {
            iDied.Play();
        }
        
        HideSniper();
        MenuOptionsHide();
        ShopHide();
        if (weaponsActive)
        {
            WeaponsFromHud();
        }
        character.PlayerMotor.canControl = false;

        shooter.GetComponent<BoxCollider>().enabled = false;

        // Invoke calls methods by name string, so renaming MovePlayerToStartingPos, GameOver or
        // Reincarnate silently stops these calls.
        Invoke("MovePlayerToStartingPos", 1f);

        if(Constants.IS_SINGLE_PLAYER)
            Invoke("GameOver", 1f);
        else
            Invoke("Reincarnate", 1.7f);

        
        character.CameraOnOff(false);

        btnFullHP.GetComponent<BGTween>().Stop();
        btnCoins.GetComponent<BGTween>().Stop();
        ResetTimer();
        TimesDied++;
    }

    /// <summary>
    /// Moves the shooter to the spawn farthest from where it died, using the team stored in
    /// Constants.TEAM_PLAYER.
    /// </summary>
    public void MovePlayerToStartingPos()
    {
        shooter.transform.position = GetSpawnPositionAsFarAsCan(Helpers.GetShooter().transform, Constants.TEAM_PLAYER);
    }

    /// <summary>
    /// Hides the HUD and shows the game-over panel. Reincarnate reverses both.
    /// </summary>
    private void GameOver()
    {
        pnlHud.gameObject.SetActive(false);
        pnlGameOver.gameObject.SetActive(true);
    }

    /// <summary>
    /// Closes the menu panel, then respawns the player at once, without the IamDead delays.
    /// </summary>
    public void Restart()
    {
        pnlMenuOptions.gameObject.SetActive(false);
        Reincarnate();
    }

    /// <summary>
    /// Endless coroutine: it lowers the field of view by 1 every 0.01 s while the FOV is at least
    /// 0.5. For example, from 60 it takes about 60 steps. It never ends on its own, so whoever
    /// starts it must stop it, and Reincarnate later sets the FOV back to 60.
    /// </summary>
    IEnumerator ZoomInCameraBlack(Camera cam)
    {
        while (true)
        {
            if (cam.GetComponent<Camera>().fieldOfView >= 0.5f)
            {
                cam.GetComponent<Camera>().fieldOfView--;
            }
            yield return new WaitForSeconds(0.01f);
        }
    }

    private void Reincarnate()
    {

        pnlHud.gameObject.SetActive(true);
        pnlGameOver.gameObject.SetActive(false);
        // Clearing the subscribers before adding the handler stops handlers piling up across
        // repeated respawns.
        iReincarnate.ClearAllEventSubscribers();
        iReincarnate.onTweenFinished += () =>
        {

            iReincarnate.gameObject.GetComponent<Image>().color = iReincarnate.colorValueEnd;
        };
        
        // Both tweens are reset to their start colours before playing, so the death and respawn
        // fades restart from the beginning.
        iReincarnate.gameObject.GetComponent<Image>().color = iReincarnate.colorValueStart;
        iDied.GetComponent<Image>().color = iDied.colorValueStart;

        if (iReincarnate.gameObject.activeInHierarchy)
        {
            iReincarnate.Play();
        }
        character.cameraFPS.enabled = true;
        character.CameraOnOff(true);

        // Both branches restore full health. Single player also resets TempMonsterKills.
        if (Constants.IS_SINGLE_PLAYER)
        {
            TempMonsterKills = 0;
            shooter.GetComponent<HealthAndDamage>().SetMaxHealth();
        }
        else
        {
            shooter.GetComponent<HealthAndDamage>().SetMaxHealth();
        }
        character.PlayerMotor.canControl = true;
        shooter.GetComponent<CharacterController>().enabled = true;

        GameObject mainCameraObject = Helpers.GetMainCameraGO();
        // Resets the FOV to 60, undoing any zoom that happened while dead.
        mainCameraObject.GetComponent<Camera>().fieldOfView = 60f;
        Constants.CAN_SHOOT = true;
        GunDefinition.DefaultStats();
        RefreshGunsAmmoInfo();
        character.RefreshWeaponSound();
        GunDefinition.FullAmmo();
        ShowBullets();
        iAmDead = false;
        if (Constants.IS_SINGLE_PLAYER) {
            timeReset = false;
        }

        // If the match has ended, the deathmatch panel opens instead of normal play, with its join
        // and restart buttons hidden and weapon audio stopped.
        if (IsGameFinished)
        {
            MenuOptionsHide();
            ShopHide();
            OpenDeathMatchPanel();
            bntJoinDMGame.gameObject.SetActive(false);
            bntRestartDMGame.gameObject.SetActive(false);
            character.StopWeaponAudioFromGM();
        }

    }

    /// <summary>
    /// Finds the PlayerDatabase on the "ServerCore"-tagged object only when none is set yet. It
    /// then initializes this instance as the server and sets isInitSupplement.
    /// </summary>
    public void InitializeServer()
    {
        if (pDatabase == null)
        {
            pDatabase = GameObject.FindGameObjectWithTag("ServerCore").GetComponent<PlayerDatabase>();
        }
        pDatabase.InitializeMeAsServer(this);
        isInitSupplement = true;
    }

    /// <summary>
    /// Swaps the loading panel for the team panel, then fills in the team members.
    /// </summary>
    public void OpenTeamPanel()
    {
        pnlLoading.gameObject.SetActive(false);
        pnlTeam.SetActive(true);
        SetTeamMembers();
    }

}
