/*
 * Drives all in-game audio for one camera: background music for the current map, footsteps chosen
 * by ground surface, click and hit effects, and the volume of scene sound sources. Awake decides
 * whether the camera belongs to this player. A networked camera owned by someone else has its
 * camera, listener and music disabled, while the owning or single-player camera gets an extra
 * AudioSource for hit sounds. StartSound must follow Awake: it restores both volumes from
 * PlayerPrefs (0.5 when absent), starts the music, loads the step clips and collects the 3D sound
 * sources. Movement then arrives through WalkOrStop, surface changes through ChangeWalk, and
 * effect requests through PlayEffect and PlayReciveHit.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.SceneManagement;

public class CameraAudio : MonoBehaviour
{

	private GameManager gManager;
	public AudioSource effectSource;

	/// <summary>
	/// Taken in Awake from a scene object named Lava; it stays null if there is none, and the
	/// volume setter then skips it.
	/// </summary>
	private AudioSource LavaSFVillage;

	/// <summary>
	/// Created only on the owning or single-player camera, and PlayReciveHit relies on it being
	/// there.
	/// </summary>
	private AudioSource receiveHitSource;

	private AudioClip background;

	/// <summary>
	/// Cache of effect clips, searched by clip name; index 0 is expected to hold the button click
	/// that StartSound adds.
	/// </summary>
	public List<AudioClip> clips = new List<AudioClip>();

	/// <summary>
	/// Position taken when a step is scheduled; CallWalkSound compares it with the current position
	/// to decide whether the player really moved.
	/// </summary>
	private Vector3 oldPosition = Vector3.zero;
 
	//Walking on Ground SOUND 
	private AudioClip walkingAudioBeton;
	private AudioClip walkingAudioMetal;
	private AudioClip walkingAudioPesak;
	private AudioClip walkingAudioSneg;
	private AudioClip walkingAudioTrava;
	private AudioClip walkingAudioDaske;
	private AudioClip walkingAudioVoda;
	private AudioClip walkingAudioZemlja;


    public AudioSource audioSourceWalking;				//The audioSource component to play step sounds

    public AudioSource backgroundAudioSource;    // The background music audio source

	private float musicInBackground;                    // Background music volume
    private float soundEffects;                     // Sound effects  volume

	/// <summary>
	/// True from the moment a delayed CallWalkSound is scheduled until it runs, and it stays true
	/// after a cancel; see WalkOrStop.
	/// </summary>
	private bool inMove;

    /// <summary>
    /// Movement flag from the previous WalkOrStop call.
    /// </summary>
    private bool lastIsMoving;

	private bool isMine;


    /// <summary>
    /// Replaced by Fill3DSounds when a 3DSounds object exists; the SoundEffects setter loops over
    /// it.
    /// </summary>
    public AudioSource[] ThreeDSounds; //!< filled with editor or script

    private void Awake()                              // Use this for initialization
	{
		// Init vars and components
		gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
		if (!Constants.IS_SINGLE_PLAYER)
		{
			// A camera with no NetworkView is handled like another player's camera and muted.
			if (GetComponent<NetworkView>() == null || !GetComponent<NetworkView>().isMine)
			{
				isMine = false;
				gameObject.GetComponent<Camera>().enabled = false;
				gameObject.GetComponent<AudioListener>().enabled = false;
                backgroundAudioSource.enabled = false;
			}
			else
			{
				isMine = true;
				receiveHitSource = gameObject.AddComponent<AudioSource>();
			}
		}
		else
		{
			isMine = true;
			receiveHitSource = gameObject.AddComponent<AudioSource>();
		}

		GameObject lava = GameObject.Find("Lava");
		if (lava != null && lava.GetComponent<AudioSource>() != null)
		{
			LavaSFVillage = lava.GetComponent<AudioSource>();
		}

    }

	
    /// <summary>
    /// Setting stores the level, saves it under SoundEffects and applies it to the step, lava, hit
    /// and 3D sources; the music source is not touched.
    /// </summary>
    public float SoundEffects
	{
		
        get
		{
            return soundEffects;
        }
        set
		{
            if (value != 0)
			{
                soundEffects = value;
                PlayerPrefs.SetFloat("SoundEffects", soundEffects);
            }
			else
			{
                soundEffects = 0;
                PlayerPrefs.SetFloat("SoundEffects", soundEffects);
            }

            if (audioSourceWalking != null)
			{
				if(soundEffects == 0) {
					audioSourceWalking.volume = 0;
				}
                audioSourceWalking.volume = soundEffects;
			}

			if (LavaSFVillage != null)
			{
				LavaSFVillage.volume = soundEffects;
			}
	
			if (receiveHitSource != null)
			{
				receiveHitSource.volume = soundEffects;
			}

            if (ThreeDSounds != null)
			{
                for (int i = 0; i < ThreeDSounds.Length; i++)
				{
                    ThreeDSounds[i].volume = SoundEffects;
                }

            }
        }
    }
	public float MusicInBackground {
		get { return musicInBackground; }
		set { musicInBackground = value; backgroundAudioSource.volume = musicInBackground; PlayerPrefs.SetFloat("MusicInBackground", musicInBackground); } 
	}

    /// <summary>
    /// With isAi false the music plays, and on the owning camera the click clip is cached at
    /// clips[0]; for an AI camera the AudioListener component is destroyed instead.
    /// </summary>
    public void StartSound(bool isAi)
	{
		if (PlayerPrefs.HasKey("MusicInBackground"))
		{
			MusicInBackground = PlayerPrefs.GetFloat("MusicInBackground");
		}
		else
		{
			MusicInBackground = 0.5f;
			PlayerPrefs.SetFloat("MusicInBackground", MusicInBackground);
		}
		if (PlayerPrefs.HasKey("SoundEffects"))
		{
			SoundEffects = PlayerPrefs.GetFloat("SoundEffects");
		}
		else
		{
			SoundEffects = 0.5f;
			PlayerPrefs.SetFloat("SoundEffects", SoundEffects);
		}
			
		if (audioSourceWalking != null)
			audioSourceWalking.volume = soundEffects;

		if (!isAi)
		{


            SetBackgroundMusic();

            if (isMine)
			{
				AudioClip effectClip = (AudioClip)Resources.Load("Audio/muzika/Button 1", typeof(AudioClip));
				clips.Add(effectClip);
				backgroundAudioSource.volume = musicInBackground;
				backgroundAudioSource.clip = background;
				// Restarts the clip that SetBackgroundMusic already started, this time with the
				// restored music volume.
				backgroundAudioSource.Play();
				backgroundAudioSource.loop = true;
			}
		}
		else
		{
            AudioListener listener = gameObject.GetComponent<AudioListener>();

            Destroy(listener);
        }

        SetWalkingSounds();

        // Runs after the volumes were applied, so 3D sources found here keep their own volume
        // until SoundEffects is set again.
        Fill3DSounds();
    }

	/// <summary>
	/// Sets the walking sounds depending on the Ground wherre player is Walking
	/// </summary>
    private void SetWalkingSounds()
	{
		// Each clip comes from Resources; a path that does not resolve leaves that surface's clip
		// null.
		walkingAudioBeton = (AudioClip)Resources.Load("Audio/muzika/Beton 1", typeof(AudioClip));
		walkingAudioMetal = (AudioClip)Resources.Load("Audio/muzika/Metal 1", typeof(AudioClip));
		walkingAudioPesak = (AudioClip)Resources.Load("Audio/muzika/Pesak (dirt) 1", typeof(AudioClip));
		walkingAudioSneg = (AudioClip)Resources.Load("Audio/muzika/Sneg 1", typeof(AudioClip));
		walkingAudioTrava = (AudioClip)Resources.Load("Audio/muzika/Trava 1", typeof(AudioClip));
		walkingAudioDaske = (AudioClip)Resources.Load("Audio/muzika/Daske 1", typeof(AudioClip));
		walkingAudioVoda = (AudioClip)Resources.Load("Audio/muzika/Voda 1", typeof(AudioClip));
		// zemlja uses the same dirt clip as pesak.
		walkingAudioZemlja = (AudioClip)Resources.Load("Audio/muzika/Pesak (dirt) 1", typeof(AudioClip));

        // A DefaultSoundEffect in the scene chooses the starting surface; without one, steps start
        // on beton.
        DefaultSoundEffect defaultSoundEffect = FindObjectOfType<DefaultSoundEffect>();
        if (defaultSoundEffect != null)
        {
            DefaultSound(defaultSoundEffect);
        }
        else
        {
            audioSourceWalking.clip = walkingAudioBeton;
        }
    }

	/// <summary>
	/// Sets the background music.
	/// </summary>
	public void SetBackgroundMusic()
	{
        string pathSong = string.Empty;

        // Without Helpers.DataCont the path stays empty, nothing loads, and the fallback track
        // below is used.
        if(Helpers.DataCont != null)
        {
            // Scene n plays the music of map n, MapsForGame[n - 1].
            int bilSCenIndex = Application.loadedLevel + 1;
            // For example, loadedLevel 3 gives bilSCenIndex 4, so entry 2 of MapsForGame is read.
            pathSong = Helpers.DataCont.allMapsForGame.MapsForGame[bilSCenIndex - 2].PathToAudio;

        }

        background = (AudioClip)Resources.Load(pathSong, typeof(AudioClip));
		// Falls back to the main track when the map's path yields no clip.
		if(background == null)
		{
			background = (AudioClip)Resources.Load("Audio/muzika/active_MAIN", typeof(AudioClip));
		}
		backgroundAudioSource.clip = background;
		backgroundAudioSource.Play();
		backgroundAudioSource.loop = true;
	}

	/// <summary>
	/// Checks if player is walking for Sound walking sorce
	/// </summary>
    /// <param name="moving"></param>
    public void WalkOrStop(bool moving)
	{
		// When moving, the first call schedules CallWalkSound after 0.5 s, and further calls wait
		// for it. When stopping, the step is halted and any pending call is cancelled, but inMove
		// stays true. The next moving call therefore only clears it, and the call after that
		// schedules a new step.
		if (moving)
		{
			if (!inMove)
			{
				inMove = true;
				oldPosition = transform.position;
				Invoke("CallWalkSound", 0.5f);
			}
			else if (!lastIsMoving)
			{
				inMove = false;
			}

            lastIsMoving = true;
        }
		else
		{
			if (audioSourceWalking.isPlaying)
			{
				audioSourceWalking.Stop();
			}

			if (inMove)
			{
				CancelInvoke("CallWalkSound");
			}
			lastIsMoving = false;
		}
	}

	/// <summary>
	/// Plays a step only if the player dropped less than 0.8 units and covered more than 0.8. For
	/// example, going from y 10 to 9.5 while covering 1.2 units plays a step, but falling 1.0 does
	/// not.
	/// </summary>
	private void CallWalkSound()
	{

		inMove = false;
		//Check if player is on ground and if player dosnt stand
		if (oldPosition.y - transform.position.y < .8f && Vector3.Distance(transform.position, oldPosition) > .8f)
		{
			audioSourceWalking.Play();
		}
		// Becomes the reference point for the next step check.
		oldPosition = transform.position;
	}
	
	/// <summary>
	/// Changes the walk depending on Surface
	/// </summary>
    /// <param name="ground">Ground where player is.</param>
    public void ChangeWalk(string ground)
	{
		// An unknown surface name leaves the current clip unchanged; drvo selects the Daske clip.
		switch (ground)
		{
			case "beton":
				audioSourceWalking.clip = walkingAudioBeton;
				break;

			case "metal":
				audioSourceWalking.clip = walkingAudioMetal;
				break;

			case "pesak":
				audioSourceWalking.clip = walkingAudioPesak;
				break;

			case "sneg":
				audioSourceWalking.clip = walkingAudioSneg;
				break;

			case "trava":
				audioSourceWalking.clip = walkingAudioTrava;
				break;

			case "drvo":
				audioSourceWalking.clip = walkingAudioDaske;
				break;

			case "voda":
				audioSourceWalking.clip = walkingAudioVoda;
				break;

			case "zemlja":
                audioSourceWalking.clip = walkingAudioZemlja;
				break;

		}
    }

    /// <summary>
    /// Plays clips[0], the click cached by StartSound, and does nothing while effects are at 0.
    /// </summary>
    public void PlayEffect()
	{
		if (SoundEffects != 0)
		{
			effectSource.clip = clips [0];
			effectSource.volume = soundEffects;
			effectSource.Play ();
		}
    }

	public void PlayEffect (string clipPlay)
	{
		// Click goes to the cached click clip. Any other name is looked up in clips and, on a
		// miss, loaded from Audio/muzika and added, so later calls find it in the cache.
		if(clipPlay == "Click")
		{

			PlayEffect();
		}
		else if (SoundEffects != 0)
		{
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
			// PlayOneShot lets overlapping effects play without cutting each other off.
			effectSource.PlayOneShot(effectClip);
		}
    }

    public void PlayReciveHit()
	{
		if (SoundEffects != 0)
		{
			// Integer Range excludes its upper bound, so the index is 0, 1 or 2 and the default
			// case is never reached.
			int hurtClipIndex = UnityEngine.Random.Range(0, 3);
			string namePronadjen;
			switch (hurtClipIndex)
			{
				case 0:
					namePronadjen = "Bol 2";
					break;
				case 1:
					namePronadjen = "Bol 1";
					break;
				case 2:
					namePronadjen = "Bol 3";
					break;
				default:
					namePronadjen = "Bol 2";
					break;
			}

			AudioClip effectClip = clips.Find(delegate(AudioClip ac)
			{
				return ac.name == namePronadjen;
			});  //Find func
			if (effectClip == null)
			{
				effectClip = (AudioClip)Resources.Load("Audio/muzika/" + namePronadjen);
				clips.Add(effectClip);
			}
			// receiveHitSource exists only where Awake created it, on the owning camera.
			receiveHitSource.clip = effectClip;
			receiveHitSource.volume = soundEffects;
			receiveHitSource.PlayOneShot(effectClip);
		}
    }

    public void UnLoadMusicInBackground()
	{
		backgroundAudioSource.Stop();
		// The clip is detached before Resources.UnloadAsset, and background is cleared so a second
		// call unloads nothing.
		backgroundAudioSource.clip = null;
		if (background != null)
		{
			Resources.UnloadAsset(background);
		}
		background = null;
    }

    private void DefaultSound(DefaultSoundEffect dsEffect)
    {

        string surfaceName = dsEffect.GetComponent<DefaultSoundEffect>().defaultSoundEffect.ToString();
        

        // Uses the same surface mapping as ChangeWalk, except that unmatched names fall back to
        // beton.
        switch(surfaceName)
        {
            case "metal":
                audioSourceWalking.clip = walkingAudioMetal;
                break;
            case "zemlja":
                audioSourceWalking.clip = walkingAudioZemlja;
                break;
            case "drvo":
                audioSourceWalking.clip = walkingAudioDaske;
                break;
            case "beton":
                audioSourceWalking.clip = walkingAudioBeton;
                break;
            case "sneg":
                audioSourceWalking.clip = walkingAudioSneg;
                break;
            case "voda":
                audioSourceWalking.clip = walkingAudioVoda;
                break;
            case "trava":
                audioSourceWalking.clip = walkingAudioTrava;
                break;
            case "pesak":
                audioSourceWalking.clip = walkingAudioPesak;
                break;
            default:
                audioSourceWalking.clip = walkingAudioBeton;
                break;
        
        }
    }

    private void Fill3DSounds()
	{
        // GetComponentsInChildren also returns sources on 3DSounds itself and, by default, skips
        // inactive children.
        GameObject sounds = GameObject.Find("3DSounds");

        if (sounds != null)
        {
            ThreeDSounds = sounds.GetComponentsInChildren<AudioSource>();
        }
    }
}
