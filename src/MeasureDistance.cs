/*
 * For a hiding player, measures the distance to the seeker's spawn point each frame and, once the
 * timer passes 30 while that distance is under 20 units, sends GameManager a hint about the
 * achievement.
 */
using UnityEngine;

public class MeasureDistance : MonoBehaviour {

	private GameManager gManager;
	public float distance;
	public Transform spot;

	// Use this for initialization
	void Start () {
		gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
		spot = gManager.GetSeekerPos ();
		// Disabling stops Update for a completed hider; a seeker stays enabled, but Update's
		// checks skip all work.
		if (Achivements.singleton.FindByName("MaybeTheyAreBlind").Completed && !gManager.IsSeeker) {
			enabled = false;
		}

	}
	
	// Update is called once per frame
	void Update () {
		if (gManager.timerRunning && !gManager.IsGameFinished && !Achivements.singleton.FindByName ("MaybeTheyAreBlind").Completed && !gManager.IsSeeker) {
			distance = Vector3.Distance(spot.position, transform.position);

			if(gManager.Timer > 30 && distance < 20 &&  !Achivements.singleton.FindByName("MaybeTheyAreBlind").Completed ){
				gManager.ChickNotification("Hide very close to the seekers spawn point.", true);
			}
		}
	}
}
