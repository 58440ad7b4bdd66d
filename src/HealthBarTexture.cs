/*
 * Shows a health bar by pointing the mesh UVs at one horizontal strip of a 256-pixel texture atlas
 * and keeps it facing the main camera. Each checkHitP call shows strip index and then decrements
 * it, so successive hits step from strip 11 down to 0; ResetHealth returns to 11 and hides the
 * renderer.
 */
using UnityEngine;
using System.Collections;

public class HealthBarTexture : MonoBehaviour {

	//int variables
	public int index = 11;
	int texRes = 256;
	float offset = 2, heightOfOne = 11;
	float widthOfOne = 249, x2;

	//Object variables
	Camera cam;
	Mesh mesh;

	//vector2 variables
	Vector2 texPos1 = new Vector2();
	Vector2 texPos2 = new Vector2();
	Vector2 texPos3 = new Vector2();
	Vector2 texPos4 = new Vector2();
	Vector2[] uv = new Vector2[4] ;
	// Use this for initialization
	void Start () 
	{
		gameObject.GetComponent<Renderer>().enabled = false;
		// Right UV edge: (2 + 249) / 256, about 0.98; the left edge is 2 / 256.
		x2 = (offset + widthOfOne)/texRes;
		mesh = gameObject.GetComponent<MeshFilter>().mesh;
		checkHitP();
		StartCoroutine(LookAtCamera());
	}
	public void ResetHealth()
	{
		index = 11;
		gameObject.GetComponent<Renderer>().enabled = false;
		x2 = (offset + widthOfOne)/texRes;
		mesh = gameObject.GetComponent<MeshFilter>().mesh;
		checkHitP();
	}
	public void checkHitP()
	{
		// Once strip 0 has been shown the index becomes -1, and further calls leave the UVs
		// unchanged.
		if(index != -1){
			mesh.uv = SetUV();
			index--;		
		}
	}
	private Vector2[] SetUV()
	{
		// Strips are 11 pixels tall with 2-pixel gaps; for index 11 the bottom edge is (256 −
		// 11·13) / 256 = 113/256 and the top edge is (256 − (22 + 110)) / 256 = 124/256.
		texPos1.Set((offset )/texRes,(texRes-index*(heightOfOne+offset))/texRes);
		texPos2.Set(x2,(texRes-index*(heightOfOne+offset))/texRes);
		texPos3.Set((offset)/texRes,(texRes-(index*offset+(index-1)*heightOfOne)) /texRes);
		texPos4.Set(x2,(texRes-(index*offset+(index-1)*heightOfOne))/texRes);
		
		uv[0] = texPos1;
		uv[1] = texPos2;
		uv[2] = texPos3;
		uv[3] = texPos4;
		return uv;
	}
	public void SetVisible(bool vis)
	{
		gameObject.GetComponent<Renderer>().enabled = vis;
	}
	/// <summary>
	/// Turns toward the camera every half second, picking up Camera.main whenever no camera is
	/// cached yet.
	/// </summary>
	IEnumerator LookAtCamera()
	{
		yield return null;
		
		while(true)
		{
			if(cam != null)
			{
				transform.LookAt(cam.transform.position);
			}
			else
			{
				cam = Camera.main;
			}
			yield return new WaitForSeconds(0.5f);
		}
		
	}
}
