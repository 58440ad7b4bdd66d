using UnityEngine;
using UnityEngine.UI;
using GameAnalyticsSDK;

/// <summary>
/// One slider, bound to music or effects on CameraAudioMainMenu depending on background.
/// </summary>
public class ControlSoundMainManu : MonoBehaviour
{
	
	public CameraAudioMainMenu cameraAudio;

	Slider _progressBar;
	
	public bool background;

	// Use this for initialization
	public void Start ()
	{
		
		_progressBar = GetComponent<Slider>();

		if (background) 
		{
			// Set before the listener is added, so loading the saved value does not write it back.
			_progressBar.value = cameraAudio.MusicInBackground; //povlaci poslednje stanje iz cameraAudio skripte
		} 
		else
		{
			_progressBar.value = cameraAudio.SoundEffects; //povlaci poslednje stanje iz cameraAudio skripte
		}
		
		_progressBar.onValueChanged.AddListener(delegate { ChangeVal();}); //using delegate 
	}
	/// <summary>
	/// Changing the V value.
	/// </summary>
	public void OnClick()
	{
		if (background) 
		{
			cameraAudio.MusicInBackground = _progressBar.value;
		}
		else
		{
			cameraAudio.SoundEffects = _progressBar.value;
		}
		
	}

	private void ChangeVal()
	{
		if (background)
		{
			cameraAudio.MusicInBackground = _progressBar.value;
		}
		else
		{
			cameraAudio.SoundEffects = _progressBar.value;
		}
	}

	/// <summary>
	/// Logs the final value when the options panel closes.
	/// </summary>
	private void OnDisable()
	{
		if (background)
		{
			GameAnalytics.NewDesignEvent("UI:Menu:Options:Music", cameraAudio.MusicInBackground);
		}
		else
		{
			GameAnalytics.NewDesignEvent("UI:Menu:Options:SoundFX", cameraAudio.SoundEffects);
		}
	}
	
}
