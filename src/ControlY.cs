/*
 * Holds camera pitch: assigning RotationY adds to the total, which is clamped between -90 and 90.
 */
using UnityEngine;

public class ControlY : MonoBehaviour {

	private float rotationY;
	private float minimumY = -90F;
	private float maximumY = 90F;

	public float RotationY
	{
		get { return rotationY;}
		set
		{
			rotationY += value;
			rotationY= Mathf.Clamp(rotationY, minimumY, maximumY);
		}
	}
}
