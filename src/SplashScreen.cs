/*
 * Shows a loading screen while a level loads in the background. StartSplash sets the map
 * background, shows up to three recommended guns picked at random for the map size, and then loads
 * the level asynchronously. The parent object survives the scene change. After loading, StartLevel
 * destroys it, marks GameManager as joined and copies the splash image to its game-over panel.
 * Game data comes from Helpers.DataCont, which is loaded from Resources only if it is not already
 * set.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Linq;
using System;
using System.Collections.Generic;

[System.Serializable]
public class SplashScreen : MonoBehaviour
{
    AsyncOperation async; // When assigned, load is in progress.
    public UnityEngine.UI.Text splashText;
    public UnityEngine.UI.Text lblProgress;
    public RawImage splash;
    public RawImage[] gunImages;
    public Text[] gunNames;

	/// <summary>
	/// Gun IDs recommended for each map size, filled in Awake. Map sizes 1 to 4 select these four
	/// lists in order.
	/// </summary>
	public List<int> weponsForSmallMap;
	public List<int> weponsForMediumMap;
	public List<int> weponsForLargeMap;
	public List<int> weponsForExtraLargeMap;

    void Awake()
    {
		// Keeping the parent alive lets this component finish its coroutine and StartLevel after
		// the new scene loads.
		DontDestroyOnLoad(transform.parent.gameObject);//ne brisati SplashScreenCamera (dinamicki)

		LoadDataFromGameBank();//neophodno
		// Awake overwrites any values set for these lists in the inspector.
		weponsForSmallMap = new List<int> (new int[] 
            {  2, 8,9,10,11,12,13    //weponsForSmallMap  
            });
		weponsForMediumMap = new List<int> (new int[] 
            {  2, 8,9,10,11,12,13    //weponsForMediumMap   
            });
		weponsForLargeMap = new List<int> (new int[] 
            {  11, 35,46,68,20     //weponsForLargeMap 
            });
		weponsForExtraLargeMap = new List<int> (new int[] 
            {  54,23,36,47,21        //weponsForExtraLargeMap
            });
    }

	/// <summary>
	/// Collects the guns from allGunsAvailable whose ID is in the list for this level's map size,
	/// in that list's order. Sizes other than 1 to 4 use the extra-large list. Example: map size 3
	/// checks IDs 11, 35, 46, 68 and 20.
	/// </summary>
	public void HighlightedWeapons(int level){

		int mapSize = Helpers.DataCont.GetMeMapSizeForCurrentMap (level);
		List<GunClass> recomendedGuns = new List<GunClass> ();

		switch (mapSize) {
		case 1:
			for (int i = 0; i<weponsForSmallMap.Count; i++) {
				for (int j = 0; j<Helpers.DataCont.allGunsAvailable.Count; j++) {
					if (Helpers.DataCont.allGunsAvailable [j].ID == weponsForSmallMap [i]) {
						recomendedGuns.Add (Helpers.DataCont.allGunsAvailable [j]);
					}
				}
			}
			break;

		case 2:
			for (int i = 0; i<weponsForMediumMap.Count; i++) {
				for (int j = 0; j<Helpers.DataCont.allGunsAvailable.Count; j++) {
					if (Helpers.DataCont.allGunsAvailable [j].ID == weponsForMediumMap [i]) {
						recomendedGuns.Add (Helpers.DataCont.allGunsAvailable [j]);
					}
				}
			}
			break;
		case 3:
			for (int i = 0; i<weponsForLargeMap.Count; i++) {
				for (int j = 0; j<Helpers.DataCont.allGunsAvailable.Count; j++) {
					if (Helpers.DataCont.allGunsAvailable [j].ID == weponsForLargeMap [i]) {
						recomendedGuns.Add (Helpers.DataCont.allGunsAvailable [j]);
					}
				}
			}
			break;
		case 4:
			for (int i = 0; i<weponsForExtraLargeMap.Count; i++) {
				for (int j = 0; j<Helpers.DataCont.allGunsAvailable.Count; j++) {
					if (Helpers.DataCont.allGunsAvailable [j].ID == weponsForExtraLargeMap [i]) {
						recomendedGuns.Add (Helpers.DataCont.allGunsAvailable [j]);
					}
				}
			}
			break;
		default:
			for (int i = 0; i<weponsForExtraLargeMap.Count; i++) {
				for (int j = 0; j<Helpers.DataCont.allGunsAvailable.Count; j++) {
					if (Helpers.DataCont.allGunsAvailable [j].ID == weponsForExtraLargeMap [i]) {
						recomendedGuns.Add (Helpers.DataCont.allGunsAvailable [j]);
					}
				}
			}
			break;
		}
		CheckIfRecomendedGunsExist (recomendedGuns);
	}

	private void CheckIfRecomendedGunsExist(List<GunClass> recomendedGuns){
		// With no matches, the whole allGunsAvailable list is used instead, so the icons still get
		// candidates.
		if (recomendedGuns.Count == 0) {
			recomendedGuns = Helpers.DataCont.allGunsAvailable;
		}
		SetRandomedGunsOnIcons (recomendedGuns);
	}

	/// <summary>
	/// Draws up to three distinct guns, then fills the icon and name slots in order; slots past the
	/// drawn count are hidden. Example: with two candidates and three slots, the third icon and
	/// name are deactivated.
	/// </summary>
	private void SetRandomedGunsOnIcons(List<GunClass> tempGuns){
		List<GunClass> randomedGuns = new List<GunClass> ();
		for(int i = 0 ; i < 3; i++)
		{
			GetRandomGun (tempGuns, ref randomedGuns);
		}
		for(int i = 0 ; i < gunImages.Length; i++)
		{
			if (i < randomedGuns.Count) {
				if (randomedGuns [i] != null) {
					string path = randomedGuns [i].PathToIcon;
					gunImages [i].texture = Resources.Load<Texture2D> (path);
				} else {
					gunImages [i].gameObject.SetActive (false);
				}
			} else {
				gunImages [i].gameObject.SetActive (false);
			}
		}
		for(int i = 0 ; i < gunNames.Length; i++)
		{
			if (i < randomedGuns.Count) {
				if (randomedGuns [i] != null) {
					gunNames [i].text = randomedGuns [i].Name;
				} else {
					gunNames [i].gameObject.SetActive (false);
				}
			} else {
				gunNames [i].gameObject.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Picks one gun uniformly from those not drawn yet. Random.Range with ints excludes the upper
	/// bound, so rnd is a valid index. Nothing is added when every candidate is already taken.
	/// </summary>
	private void GetRandomGun(List<GunClass> tempGuns, ref List<GunClass> randomedGuns){
		List<GunClass> availableGuns = new List<GunClass> ();
		for (int i = 0; i < tempGuns.Count; i++) {
			if (!randomedGuns.Contains (tempGuns [i])) {
				availableGuns.Add (tempGuns [i]);
			}
		}

		if (availableGuns.Count > 0) {
			int rnd = UnityEngine.Random.Range (0, availableGuns.Count);
			randomedGuns.Add (availableGuns [rnd]);
		}
	}

    public void StartSplash(int level)
    {
        // Level -1 skips everything: no background, no gun icons and no load.
        if (level != -1)//ovo je tu zbog eksternog
        {
            Constants.LEVEL_NUMBER_FROM_SCENES = level;
             
            splash.texture = Resources.Load(Helpers.DataCont.GetMeBackgroundForMap(level), typeof(Texture)) as Texture;
            HighlightedWeapons (level);
            StartCoroutine(StartAsync(level));
        }
    }
    /// <summary>
    /// Waits one second, polls the async load each frame until it is done, then calls StartLevel
    /// half a second later.
    /// </summary>
    public IEnumerator StartAsync(int level)
    {
        yield return new WaitForSeconds(1f);
        async = Application.LoadLevelAsync(level);
        while (!async.isDone)
        {
            yield return null;//idle
        }
        
        Invoke("StartLevel", 0.5f);
     }

    private void StartLevel()
    {
        Resources.UnloadUnusedAssets();
        Destroy(transform.parent.gameObject);//brise SplashScreenCamera  
        // GameManager from the newly loaded scene. It gets joined set, and its game-over panel's
        // "Texture Sprite" child gets the same background.
        GameManager gm = FindObjectOfType(typeof(GameManager)) as GameManager;

        gm.joined = true;

        gm.pnlGameOver.Find("Texture Sprite").GetComponent<UnityEngine.UI.RawImage>().texture = splash.texture;
    }

    void Update()
    {
        // progress runs from 0 to 1, so 0.456 shows as "46 %".
        if (async != null)
            lblProgress.text = Mathf.Round(async.progress * 100) + " %";
    }
    void LoadDataFromGameBank()
    {
        if (Helpers.DataCont == null)//ako nije null, nece biti prepisan! On je prebacen iz Intro sceni!
        {
            Helpers.DataCont = (DataContainer)Resources.Load("dataContainer");
        }
        // Sets the default background before any level is chosen; StartSplash replaces it.
        splash.texture = Helpers.DataCont.GetMeBackground();//uveijk je na vrhu
    }
    /// <summary>
    /// Builds a second camera beside child 1 of the parent and copies its settings. The original
    /// then covers the left half of the screen, and the copy's viewport starts at x 0.5.
    /// </summary>
    void CreateVRCamera()//ovo je za normalne telefone da pravi 2camere za VR! A ne uz pomoc plugins-----
    {
        Camera cameraLeft = transform.parent.GetChild(1).GetComponent<Camera>();

        GameObject visorCamera = new GameObject();//kreira objekt!!

        visorCamera.transform.parent = cameraLeft.transform.parent;
        visorCamera.transform.position = cameraLeft.gameObject.transform.position;
        visorCamera.AddComponent<Camera>();

        Camera cameraRight = visorCamera.GetComponent<Camera>();
        cameraRight.CopyFrom(cameraLeft);//ovo ide posle AddComponent!!

        cameraLeft.rect = new Rect(0.0f, 0.0f, 0.5f, 1.0f);
        cameraRight.rect = new Rect(0.5f, 0f, 1f, 1f);
    }
	public void StartVRCamera()
	{
	}
}
