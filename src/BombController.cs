using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Bomb that collects opposing players entering its trigger and subtracts bombDamage from each when
/// Detonate runs; its state is reset in OnDisable, so a disabled bomb can be reused.
/// </summary>
public class BombController : MonoBehaviour
{
	//da li je lepljiva bomba
	public bool isSticky=false;
	//da li moze da se detonitate istim klikom na trigger
	public bool canDetonate=false;
	//rigidbody od playera koji je bacio bombu
	Rigidbody ownerRigidbody=null;
	//rigidbody od samog objekta bombe
	Rigidbody myRigidbody=null;
	//da li je objekat u eksplozivnom radijusu
	private bool inExplosion = false;
	//joint kako bi se zalepila bomba
	FixedJoint myJoint;
	//sile bombe
	public float strength=5.0f;
	//team igraca ciji je ovo bomba
	int ownerTeam=-1;
	// lista svih igraca u blizini
	List<HealthAndDamage> allEnemiesInRadius=new List<HealthAndDamage>();
	/// <summary>
	/// Applied once per listed player; a player added twice by two trigger colliders loses 200.
	/// </summary>
	int bombDamage=100;

	//funkcije za poslednjem timer za detonaciju
	public void OnTriggerEnter(Collider other)
	{
		//Ispitujem da li je objekat player
		if (other.tag=="Player")
		{
			//Vraca health od playera
			HealthAndDamage playerHealth = other.GetComponent<HealthAndDamage>(); // provera kod dodavanja u listu
			//ispitujem da li je player nije u mom teamu
			if (playerHealth!=null&&playerHealth.myTeam!=ownerTeam)
			{
				//dodajem u listu svih prijatelja van mog tima
				allEnemiesInRadius.Add(playerHealth);
				Debug.LogError("Dodajem u bomb listu: "+playerHealth.playerName);
				//ukoliko bomba ne moze da se detonira na taster i eksplozija jos nije pocela, pocinje invokacija funkcije Detonate();
				if (!canDetonate&&!inExplosion)
				{
					//eksplozija je pocetaa
					inExplosion = true;
					//na 1 sekunde od ovog uradi funkciju Detonate();
					Invoke("Detonate",1.0f);
				}

			}
		}
	}

	/// <summary>
	/// Only players that entered through OnTriggerEnter are in the list; removing an absent one
	/// does nothing.
	/// </summary>
	public void OnTriggerExit(Collider other)
	{
		//Ispitujem da li je objekat player i da li isti nije u mom teamu
		if (other.tag=="Player")
		{
			//vracam klasu health and damage svakog igraca koji je izasao iz radijusa bombe
			HealthAndDamage playerHealth = other.GetComponent<HealthAndDamage>();
			//ispitujwm da li je klasa null i da li je team istog igraca polja
			if (playerHealth!=null&&playerHealth.myTeam!=ownerTeam)
			{
				//brisem iz liste igraca u bomb radijusu
				allEnemiesInRadius.Remove(playerHealth);
				Debug.LogError ("Brisem iz bomb liste: "+playerHealth.playerName);
			}
		}
	}
		
	public void OnCollisionEnter (Collision collision)
	{
		// The bomb sticks with one joint, to the first body it hits; OnDisable removes it.
		if (isSticky && myJoint == null)
	    {
			if (collision.rigidbody != null) {
				// Skipping the owner's rigidbody keeps the bomb from sticking to the thrower's own
				// player.
				if (collision.rigidbody != ownerRigidbody) {
					myJoint = this.gameObject.AddComponent<FixedJoint> ();
					myJoint.connectedBody = collision.rigidbody;
					Debug.LogError ("ima rigidbody, kacim se na: " + collision.transform.name);
				}
			} else {
				Debug.LogError ("rigidbody je null");
			}
		}
	}

	/// <summary>
	/// Read on each enable, so the Rigidbody must be on the same object before Throw is called.
	/// </summary>
	public void OnEnable()
	{
		myRigidbody = GetComponent<Rigidbody> ();
	}

	public void OnDisable()
	{
		// Clearing the owner, team and list here means SetBomb must be called again after each
		// re-enable, or ownerTeam stays -1.
		isSticky = false;
		//da li moze da se detonira na taster
		canDetonate = false;
		//rigidbody od playera koji je bacio bombu
		ownerRigidbody = null;
		//team od igraca koji je bacio bombu
		ownerTeam = -1;
		//lista svih igraca u blizini
		allEnemiesInRadius = new List<HealthAndDamage> ();
		//ispitujem da li je objekat u eksploziji
		inExplosion = false;
		//djoint za lepljivu bombu - disabled
		if (myJoint != null)
		{
			// Detaching before Destroy ends the link at once, since Destroy takes effect only at
			// the end of the frame.
			myJoint.connectedBody = null;
			Destroy (myJoint);
		}
	}

	/// <summary>
	/// Sets the bomb.
	/// </summary>
	/// <param name="ownerRigidbody">Owner rigidbody.</param>
	/// <param name="ownerTeam">Owner team.</param>
	/// <param name="sticky">If set to <c>true</c> sticky.</param>
	/// <param name="canDetonate">If set to <c>true</c> can detonate.</param>
	public void SetBomb(Rigidbody ownerRigidbody, int ownerTeam, bool sticky, bool canDetonate)
	{
		this.ownerRigidbody = ownerRigidbody;
		this.ownerTeam = ownerTeam;
		this.isSticky = sticky;
		this.canDetonate = canDetonate;
	}
		
	public void Detonate()
	{
		// Only players still in the radius at detonation take damage; those who left were removed
		// in OnTriggerExit.
		for (int i = 0; i < allEnemiesInRadius.Count; i++)
		{
			allEnemiesInRadius [i].Health -= bombDamage;
		}

		Debug.LogError ("Detoniram");
		// Disabling triggers OnDisable, which resets the bomb.
		this.gameObject.SetActive (false);
	}

	public void Throw()
	{
		Debug.LogError ("Bacam bombu :D");
		// Force is along world Z, not the bomb's facing, with strength 5 giving a push of 5.
		myRigidbody.AddForce (new Vector3 (0, 0, 1 * strength));
	}

	public void InvokeMe()
	{
		// The throw comes 0.5 seconds after this call.
		Invoke ("Throw", 0.5f);
	}
}
