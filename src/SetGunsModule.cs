/*
 * Builds one UI gun entry per GunClass under this object from the ModelGun prefab. Awake picks the
 * list: GunDefinition.allMyGuns when MORE_CHARACTERS is off, otherwise the weapons of the
 * character stored under AvatarSkin. If any gun has an active boost, a time request goes out
 * through DfManager in scene 0 or GameManager elsewhere, and SetBoosterDataAftherGetTimeResponce
 * applies the returned time to each boosted gun. RegenerateData destroys the entries and rebuilds
 * them for another list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

public class SetGunsModule : MonoBehaviour {

    private GameObject modelPrefab;
    private List<GameObject> pnlsForZORder;
    /// <summary>
    /// Gun components of the entries, in creation order; this list is never reassigned and is only
    /// emptied by RegenerateData.
    /// </summary>
    private List<Gun> gunChildren = new List<Gun>();

    private bool inMainScene;

	void Awake () {
		if (Helpers.DataCont == null) {
			Helpers.DataCont = (DataContainer)Resources.Load("dataContainer");		
		}
		
		modelPrefab = (GameObject)Resources.Load("UGUIPrefabs/ModelGun"); 

        
		if (modelPrefab == null) {
			modelPrefab = (GameObject)Resources.Load("UGUIPrefabs/ModelGun"); 
		}

        if (!Constants.MORE_CHARACTERS) 
        {

            // inMainScene is set here only when DataCont was found; in other scenes allMyGuns is
            // used without reloading saved data.
            if (Application.loadedLevel == 0 && Helpers.DataCont != null)
            {
                inMainScene = true;
                if (PlayerPrefs.HasKey("GunData"))
                {
                    Helpers.DataCont.LoadGunData();
                }
                else
                {
                    GunDefinition.SetMyGunsFirstTime();
                }
            }

            GenerateInternaly(GunDefinition.allMyGuns);
        } 
        else 
        {
            Characters allCharsInfo = (Characters)Resources.Load("CharactersData", typeof(Characters));

            if (Application.loadedLevel == 0){
                inMainScene = true;
            }

            // Generate for play

            if (PlayerPrefs.HasKey("AvatarSkin"))
            {        
                int skin = PlayerPrefs.GetInt("AvatarSkin");
                // With no stored skin, or an id that matches no character, GenerateInternaly never
                // runs and pnlsForZORder stays null.
                CharacterData chData = allCharsInfo.GetCharDataById(skin);

                if (chData != null)
                {
                    GenerateInternaly(chData.weapons);
                } 
            }
        }
	}
	
    private void GenerateInternaly(List<GunClass> gunsAvailable)
    {
        // Collects whether any gun is boosted, so the time request is sent at most once after the
        // loop rather than once per gun.
        bool needOpenDfCheck = false;
        pnlsForZORder = new List<GameObject>();
        for (int i = 0; i < gunsAvailable.Count; i++)
        {
            GunClass gClass = gunsAvailable[i];

            if (gClass.BoostActive)
            {
                needOpenDfCheck = true;
            }

            FillDataFromGunClass(gClass);
        }

        if (needOpenDfCheck)
        {
            if (Application.loadedLevel == 0)
            {
                DfManager manager = GameObject.FindObjectOfType<DfManager>();
                if (manager != null)
                {
                    manager.CallGetTimeDate();
                }
            }
            else
            {
                GameManager manager = GameObject.FindObjectOfType<GameManager>();
                if (manager != null)
                {
                    manager.CallGetTimeDate();
                }
            }
        }
    }
	
	public void FillDataFromGunClass(GunClass gunClass)
	{
		GameObject model = Instantiate(modelPrefab, transform.position, transform.rotation);
		model.SetActive(true);
		pnlsForZORder.Add(model.gameObject);
		model.name = gunClass.Name;
        gunChildren.Add(model.GetComponent<Gun>());

		model.GetComponent<Gun>().AwakeCall(gunClass);
		// In scene 0 only AwakeCall runs; the extra fill happens only in other scenes.
		if (!inMainScene) model.GetComponent<Gun>().FillDataFromGunClass(gunClass);
        
        model.transform.parent = this.transform;
		model.SetActive(true);
        
		RawImage modelSprite = null;
		Transform modelPanel = model.transform.FindChild("modelSprite");
		if(modelPanel == null) { 
			// An entry without a modelSprite child returns here, so it keeps its own texture and
			// its scale is not reset to one.
			return;			
		}
		modelSprite = modelPanel.GetComponent<RawImage>();
		Texture2D bodySprite = Resources.Load<Texture2D>(gunClass.PathToIcon);
		if(bodySprite != null) { 
			modelSprite.texture = bodySprite;
		} 
		model.GetComponent<RectTransform>().localScale = Vector3.one;
	}

    public void SetGunPrefabOnOff(bool onOff)
    {
		foreach (Gun item in gunChildren) {
			item.SetGunPrefabOnOff(onOff);
		}
    }

    public Gun FindGunByID(int id)
    {
        // Returns null when no entry has the id; with duplicate ids the earliest created entry
        // wins.
        Gun gun = gunChildren.FirstOrDefault(g => g.gunID == id);
        return gun;
    }

    public void SetBoosterDataAftherGetTimeResponce(string responce)
    {
        foreach (Gun item in gunChildren)
        {
            // Each boosted gun needs a boostEndTime; an empty one logs and throws, which ends the
            // loop before later guns are handled.
            if (item.myGunClass.BoostActive)
            {
                if (!String.IsNullOrEmpty(item.myGunClass.boostEndTime))
                {
                    DateTime date = Helpers.GetTimeFromString(responce);
                    item.GunIsInBooster(date);
                }
                else
                {
                    Debug.Log("item.myGunClass.boostEndTime !!!!!!");
                    throw new InvalidCastException();
                }
            }
        }
    }

    public void RegenerateData(List<GunClass> gunsForCharacter)
    {
        // A null list means GenerateInternaly never ran, so there is nothing to destroy.
        if(pnlsForZORder != null)
        {
            foreach (GameObject item in pnlsForZORder)
            {
                // Destroy takes effect at the end of the frame, so old and new entries briefly
                // coexist under this transform.
                Destroy(item);
            }

            pnlsForZORder.Clear();
            gunChildren.Clear();
        }

        GenerateInternaly(gunsForCharacter);
    }
    
}
