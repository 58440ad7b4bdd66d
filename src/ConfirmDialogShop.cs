/*
 * Setting Gun fills the confirmation label with an upgrade or plain confirmation prompt, then
 * hides the shop panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfirmDialogShop : MonoBehaviour {

	public Transform panelShop;
	public Text label;


	private Gun gun;

	public Gun Gun
	{
		get { return gun; }

		set 
		{
			gun = value;

			if (gun != null) 
			{
				// check to see if gun is upgradable
				GunClass myGun = GunDefinition.FindMyByID (gun.gunID);
				// A definition at level 2 prompts for level 3, while a missing definition or level
				// 0 gets the plain prompt.
				if (myGun != null && myGun.GunLevel != 0) 
				{
					label.text = string.Format ("Are you sure you want to update {0} to level {1}?", 
						myGun.Name, 
						myGun.GunLevel + 1); 
				}else
					label.text = "Are you sure? " + gun.GunName;
				//closes the gun select palnel
				panelShop.gameObject.SetActive (false);
			}
		}
	}



}
