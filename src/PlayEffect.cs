/*
 * Keeps an audio name and finds the GameManager each time it is enabled.
 */
using UnityEngine;

public class PlayEffect : MonoBehaviour {

    public string nameAudio;

    private GameManager gManager;


    void OnEnable () 
	{
        gManager = FindObjectOfType( typeof( GameManager ) ) as GameManager;

    }

}
