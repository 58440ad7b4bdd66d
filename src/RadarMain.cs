/*
 * Empty component that only adds a Radar Main entry to the component menu.
 */
using UnityEngine;


	[AddComponentMenu( "Daikon Forge/Examples/Radar/Radar Main" )]
	public class RadarMain : MonoBehaviour
	{	
	}
