using UnityEngine;
using UnityEngine.UI;


public class BlockGameBinder : MonoBehaviour {

	public int gameID;
	public string gameName;
	public string gameDescription;
	public string iTunesStore;
	public string androidBundleStore;
	public Sprite image;
	public bool visible;
	public string url;

	/// <summary>
	/// Cached so repeated clicks do not search the scene again.
	/// </summary>
	DfManager dfManager;

	/// <summary>
	/// Calls me like a function and store some information
	/// Binds the info from the UI into the banner as needed
	/// </summary>
	public void CallMe() {
		// Find my my call object if it hasn't been stated
		if (dfManager == null) {
			// Looked up again if Start has not run yet or the manager was destroyed; if no manager
			// exists the call below throws.
			dfManager = FindObjectOfType<DfManager>();
		} 

		// Bind the block game with this script
		BlockGame blockGame = new BlockGame( 0, gameName, gameDescription, image, visible, iTunesStore, androidBundleStore);
		dfManager.GameClickHandler (blockGame, this);
	}

	public void OpenURL() {
		Application.OpenURL (url);
		Debug.Log ("Opening URL: " + url);
	}

	// Use this for initialization
	void Start () {
		// Grab the d-fens manager
		dfManager = FindObjectOfType<DfManager>();
		// Set up the on click event
		Button myButton = GetComponent<Button> ();
		// Clearing first keeps listeners from stacking, so a click calls CallMe only once.
		myButton.onClick.RemoveAllListeners ();
		myButton.onClick.AddListener (() => { CallMe (); });
	}
}
