/*
 * Awake logs the application's data path, and CallAds and StopAds do nothing when called.
 */
using UnityEngine;

public class CallAdsController : MonoBehaviour 
{

	private enum Ads
	{
		Chartboost,
		NewAds
	}

	void Awake()
	{
		Debug.Log ("put" + Application.dataPath);
	}

	public void CallAds()
	{
	}

	public void StopAds()
	{
	}
}
