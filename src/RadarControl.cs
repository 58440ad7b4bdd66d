/*
 * Runs the radar buy button. The PlayerPrefs key Radar holds 1 once the radar is bought and 0
 * otherwise. Start uses that flag to show or hide the GameManager's radar in gameplay scenes, and
 * to hide the button after purchase or in single player. BuyRadar charges 35 coins from the Shop
 * and reports the result through DfManager in scene 0 and through GameManager elsewhere.
 */
using UnityEngine;
using UnityEngine.UI;

public class RadarControl : MonoBehaviour {


	private RadarUGUI radarM;

	private DfManager dfManager;
	private GameManager gManager;

	// Use this for initialization
	void Start ()
	{

		if(PlayerPrefs.HasKey("Radar"))
		{
			if(Application.loadedLevel != 0)
			{
				if(gManager == null)
				{
					gManager = FindObjectOfType( typeof( GameManager ) ) as GameManager;
				}
				radarM = gManager.myRadar;
				
				if(radarM != null)
				{
					if (PlayerPrefs.GetInt("Radar") == 1)
					{
						radarM.gameObject.SetActive(true);
					}
					else
					{
						radarM.gameObject.SetActive(false);
					}
				}
			}

			Button btnItemCLick = GetComponent<Button> ();
			// Clears listeners added from code before adding BuyRadar, so the handler is attached
			// only once.
			btnItemCLick.onClick.RemoveAllListeners();
			btnItemCLick.onClick.AddListener(() => {BuyRadar(); } );

			if(PlayerPrefs.GetInt("Radar") == 1)
			{
				gameObject.SetActive(false);
			}
			else
			{
				gameObject.SetActive(true);
			}

			if(Constants.IS_SINGLE_PLAYER)
			{
				gameObject.SetActive(false);
			}
		}
		else
		{
			// The first run saves 0, so the button shows, except in single player.
			PlayerPrefs.SetInt("Radar", 0);
			if(PlayerPrefs.GetInt("Radar") == 1)
			{
				gameObject.SetActive(false);
			}
			else
			{
				gameObject.SetActive(true);
			}

			if(Constants.IS_SINGLE_PLAYER)
			{
				gameObject.SetActive(false);
			}
			Button btnItemCLick = GetComponent<Button> ();
			btnItemCLick.onClick.RemoveAllListeners();
			btnItemCLick.onClick.AddListener(() => {BuyRadar(); } );
		}
	}

	public void BuyRadar()
	{
		
		Shop shop = FindObjectOfType( typeof( Shop ) ) as Shop;
		// With no Shop in the scene, the click does nothing.
		if (shop != null)
		{
			// Buying needs at least 35 coins; with 40 coins, 5 remain and the flag is saved as 1.
			if(shop.Coins >= 35)
			{
				shop.Coins -= 35;
				GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Weapons:Buy:Radar");
				PlayerPrefs.SetInt("Radar",1);
				gameObject.SetActive(false);
				
				// radarM is set only when Start ran outside scene 0 with the key already stored;
				// otherwise only the saved flag changes here.
				if(radarM != null)
				{
					radarM.gameObject.SetActive(true);
				}
				
				// Scene 0 counts as the menu, whose notifications go through DfManager.
				if(Application.loadedLevel == 0)
				{
					if(dfManager == null)
					{
						dfManager = FindObjectOfType( typeof(DfManager) ) as DfManager;
					}
					dfManager.GlobalNotification("You have purchased " + " Radar", true);
				}
				else
				{
					if(gManager == null)
					{
						gManager = FindObjectOfType( typeof( GameManager ) ) as GameManager;
					}
					gManager.GlobalNotification("You have purchased " + " Radar", true);
				}
			}
			else
			{
				if(Application.loadedLevel == 0)
				{
					if(dfManager == null)
					{
						dfManager = FindObjectOfType( typeof(DfManager) ) as DfManager;
					}
					dfManager.GlobalNotification("You don't have enough Coins. Get some!", false);
				}
				else
				{
					if(gManager == null)
					{
						gManager = FindObjectOfType( typeof( GameManager ) ) as GameManager;
					}
					gManager.GlobalNotification("You don't have enough Coins. Get some!", false);
				}
			}
		}

	}



}
