/*
 * A spinning pickup applies its effect when the object returned by Helpers.GetShooter() enters its
 * trigger, provided it is tagged Player, is not AI and the GameManager's iAmDead is false: ammo
 * for the selected gun, one coin, or full health. It then reports the pickup to the GameManager
 * and over the network, moves under a holder object and deactivates. Start finds the scene
 * managers and the matching dropped-supplement record, whose timer the server keeps in step each
 * frame. StartTimer schedules the same hide-and-reparent through Deactivate, which a pickup
 * cancels.
 */
using System;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;


public class Supplement : MonoBehaviour {
	
	public SuplementType SuplementType;
	
	private GameManager gManager;
	private CameraAudio cAudio;
	private Shop shop;

	public string myParent;

	public float timer = 0;

	private SupplementHelper dropRecord;

	public int baseID = 0;
	
	public int id = -1;
	
	
	public void StartTimer(float timer)
	{
		// The delay runs independently of the timer field.
		Invoke ("Deactivate", timer);
	}

	private void Start()
	{
		shop = FindObjectOfType(typeof(Shop)) as Shop;
		gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
		cAudio = FindObjectOfType(typeof(CameraAudio)) as CameraAudio;
		
		// Matched on id; Update writes into this record on the server, so an entry with this id is
		// expected.
		dropRecord = gManager.allSupplementsDroppedEver.FirstOrDefault(s => s.id == id);
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(0, 40 * Time.deltaTime, 0);

		// Counts down and clamps at zero, for example 0.5 minus a 0.02 frame gives 0.48.
		if (timer > 0) {
			timer -= Time.deltaTime;

			if (Network.isServer) {
				dropRecord.timer = timer;
			}
		} else {
			timer = 0f;
			if (Network.isServer) {
				dropRecord.timer = timer;
			}
		}
	}
	
	
	private void OnTriggerEnter (Collider other) {
		if (other.tag == "Player" && !gManager.iAmDead && other.gameObject == Helpers.GetShooter() && !other.GetComponent<CharConnector>().isAI)
		{
			switch (SuplementType)
			{
				case SuplementType.Bullet:
					other.GetComponent<CharConnector>().AddSupplement(gManager.GunSelected.ID);
					gManager.ChickNotification("Ammo collected!");
					gManager.ShowBullets();
					break;
				case SuplementType.Coin:
					// Falls back to a Shop on the GameManager's object when Start found none.
					if (shop == null) {
						shop = gManager.transform.GetComponent<Shop>();
					}
					cAudio.PlayEffect("CoinCollect");
					shop.Coins += 1;
					gManager.ChickNotification("You collected 1 coin!");
					break;
				case SuplementType.MedicKit:
					gManager.ChickNotification("You have full health now!");
					gManager.PickedUpFullHealth();
					break;
				// Any other type behaves as a coin.
				default:
					cAudio.PlayEffect("CoinCollect");
					shop.Coins += 1;
					gManager.ChickNotification("You collected 1 coin!");
					break;
			}
			
			gManager.IncreaseSuplemetsPickup(baseID);
			gManager.CallTurnSupplementOverNetwork(id);
			// An empty name means the "Suplements" object.
			var newParent = GameObject.Find(myParent == "" ? "Suplements" : myParent).transform; 
			transform.parent = newParent;
			gameObject.SetActive(false);
			// Stops a pending StartTimer call from running Deactivate on the already-hidden
			// object.
			CancelInvoke ("Deactivate");
		}
	}
	
	
	private void Deactivate()
	{
		Transform newParent;
		// The default name is stored, so later calls skip this branch.
		if (myParent == "")
		{
			myParent = "Suplements";
			newParent = GameObject.Find(myParent).transform; 
		}
		else
		{
			newParent = GameObject.Find(myParent).transform; 
		}
		
		transform.parent = newParent;
		gameObject.SetActive(false);
	}

}
