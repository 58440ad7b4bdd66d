using UnityEngine;
using UnityEngine.UI;

public class CoinsControl : MonoBehaviour {

	private Text coinsLabel;

	/// <summary>
	/// The label holds the coin count at start and changes only through ChangeChoins.
	/// </summary>
	void Awake()
	{
		//find the shop
		Shop shop = FindObjectOfType (typeof(Shop)) as Shop;
		//find the text script
		coinsLabel = transform.GetComponent<Text> ();
		//looking for shop
		if (shop != null) 
		{
			//put coins from the shop into this script
			coinsLabel.text = shop.Coins.ToString ();
		} 
		else 
		{
			//find gamemanager
			GameManager gm = FindObjectOfType <GameManager> ();
			//if its not null find shop also
			if (gm != null) 
			{
				// Assumes pnlShop holds a Shop; if not, shop is null and reading Coins throws.
				shop = gm.pnlShop.GetComponent<Shop> ();
				//put coins into this script
				coinsLabel.text = shop.Coins.ToString ();
			}
		}
	}

	//dynamically refresh coins
	public void ChangeChoins(int coins){
		
		coinsLabel.text = coins.ToString ();
	}

}
