/*
 * Empty component that declares only a parameterless constructor.
 */
using UnityEngine;

public class JumpingOnOff : MonoBehaviour {

	public JumpingOnOff()
    {
        
    }

}
