/*
 * Muzzle flash that starts inactive; while active, each frame it scales to 10.5–31.5 times unit
 * size and rolls randomly between 0 and 90 degrees about Z.
 */
using UnityEngine;

public class MuzzleFlashAnimate : MonoBehaviour {

	float scaleParam = 10.5f;
	Vector3 scaleVector = Vector3.one;

	void Start () 
	{
		gameObject.SetActive(false);
	}

	void Update () 
	{
		transform.localScale = scaleVector * Random.Range(scaleParam,scaleParam*3f);
		transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, Random.Range(0,90f));	
	}
}
