/*
 * Plays main-menu audio: the object's own AudioSource plays effects, and a second source added in
 * Awake plays looping music. Awake has to run before the volumes are touched, because both setters
 * write to those sources. It restores both levels from PlayerPrefs, defaulting to 0.5, and caches
 * the button click at clips[0] for Play.
 */
using UnityEngine;
using System.Collections.Generic;


public class CameraAudioMainMenu : MonoBehaviour {

    AudioSource backgroundSource;
    AudioSource effectSource;


	private float musicInBackground;
	private float soundEffects;
	public List<AudioClip> clips = new List<AudioClip>();


	public float SoundEffects
	{
		get { return soundEffects; }
		set
		{ 
			// A nonzero level also logs an analytics event, including when Awake restores it. A
			// zero level is saved but not applied to effectSource, so Play and PlayEffect simply
			// skip playback.
			if(value != 0)
			{
				GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Promenio Effects");
				soundEffects = value;
				effectSource.volume = soundEffects;
				PlayerPrefs.SetFloat("SoundEffects", soundEffects);
			}
			else
			{
				soundEffects = 0;
				PlayerPrefs.SetFloat("SoundEffects", soundEffects);
			}
		}
	}
	public float MusicInBackground {
		get { return musicInBackground; }
		set { musicInBackground = value; backgroundSource.volume = musicInBackground; PlayerPrefs.SetFloat("MusicInBackground", musicInBackground); } 
	}
	
	public void Play()
	{
		if (SoundEffects != 0)
		{

			effectSource.clip = clips[0];
			effectSource.volume = soundEffects;
			effectSource.Play ();
		}
	}


    public void PlayEffect(string clipPlay)
    {
        if (SoundEffects != 0)
        {
            // Names are matched against cached clips first; a miss loads the clip from
            // Audio/muzika and caches it.
            AudioClip effectClip = clips.Find(delegate(AudioClip ac)
            {
                return ac.name == clipPlay;
            });  //Find func

            if (effectClip == null)
            {
                effectClip = (AudioClip)Resources.Load("Audio/muzika/" + clipPlay);
                clips.Add(effectClip);
            }
            effectSource.clip = effectClip;
            effectSource.volume = soundEffects;
            effectSource.PlayOneShot(effectClip);
        }
    }

    void Awake()                              // Use this for initialization
	{
		
		effectSource = GetComponent<AudioSource> ();

		
		if (backgroundSource == null)
		{
			backgroundSource = gameObject.AddComponent<AudioSource>();
		}
		// Init vars and components
		if (PlayerPrefs.HasKey ("MusicInBackground")) {
			MusicInBackground = PlayerPrefs.GetFloat("MusicInBackground");
		} else {
			MusicInBackground = 0.5f;
			PlayerPrefs.SetFloat ("MusicInBackground", MusicInBackground);
		}

		if (PlayerPrefs.HasKey ("SoundEffects")) {
			SoundEffects = PlayerPrefs.GetFloat("SoundEffects");
		} else {
			SoundEffects = 0.5f;
			PlayerPrefs.SetFloat ("SoundEffects", SoundEffects);
		}

		AudioClip effectClip = (AudioClip)Resources.Load("Audio/muzika/Button 1", typeof(AudioClip));
		clips.Add(effectClip);

		// Set here because the setter leaves the volume alone when the stored level is 0.
		effectSource.volume = soundEffects;
		effectSource.clip = effectClip;

		
	}



    public void PlayBackgroundMusicMain()
	{
		if (backgroundSource == null)
		{
			backgroundSource = gameObject.AddComponent<AudioSource>();
		}

		AudioClip background;
		// Constants.HUNTER selects the hunt ambient track instead of the main menu theme.
		if(!Constants.HUNTER)
		{
			background = (AudioClip)Resources.Load ("Audio/muzika/Odlicna_Main", typeof(AudioClip));
		} else {

			background =  (AudioClip)Resources.Load("Audio/AudioMaps/Nature/ambient_huntmusic", typeof(AudioClip));
		}

		backgroundSource.volume = musicInBackground;
		backgroundSource.clip = background;
		backgroundSource.Play();
		backgroundSource.loop = true;
	}
}
