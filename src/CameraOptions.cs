/*
 * Binds a slider to look sensitivity. The slider works on a 0.1 to 1.2 scale, while the value
 * saved under Sensitivity and pushed to each CameraControl is 0.05 plus a quarter of the slider
 * value. Nothing is pushed in scene 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraOptions : MonoBehaviour {


    private Slider _progressBar;

    private float sensitivity;
    // MouseLook Vars to start move camera angle.
    public CameraControl[] controles;

    private bool inGame = true;

	public float Sensitivity
	{
		// This is the inverse of the setter: the default 0.7 is saved as 0.225 and read back as
		// 0.7.
		get{ return (sensitivity - 0.05f)* 4f;}
		set
		{
			sensitivity =  0.05f + (value /4f);
			PlayerPrefs.SetFloat ("Sensitivity", sensitivity);

			if (inGame) 
			{
				for (var i = 0; i < controles.Length; i++)
				{
					controles[i].Sensitivity = sensitivity;
				}
			}
		}
	}

	void Awake () 	// Use this for initialization
	{
		if(Application.loadedLevel == 0)
		{
			inGame = false;
		}
		else
		{
			inGame = true;
		}

		if (PlayerPrefs.HasKey ("Sensitivity"))
		{
			sensitivity = PlayerPrefs.GetFloat("Sensitivity");
			if (inGame) 
			{
				for (var i = 0; i < controles.Length; i++)
				{
					controles[i].Sensitivity = sensitivity;
				}
			}

		}
		else
		{
			Sensitivity = 0.7f;
		}
	}

	
	public void Start()
	{
		_progressBar = GetComponent<Slider>();

		_progressBar.onValueChanged.AddListener(delegate
		{
			SliderChangeValue();
		}
		);

		_progressBar.minValue = 0.1f;
		_progressBar.maxValue = 1.2f;

		// The listener is already attached, so when this changes the value it runs
		// SliderChangeValue and saves the sensitivity again.
		_progressBar.value = Sensitivity;
		
	}

	public void SensitivityReset()
	{
		_progressBar.value = 0.7f;
		Sensitivity = _progressBar.value;
	}

	public void ShowSniperSensitivity()
	{
		
		for (var i = 0; i < controles.Length; i++)
		{
			controles[i].Sensitivity = 0.05f; // sniper sensitivity
		}
	}

	public void SniperSensitivity(bool show)
	{
		for (var i = 0; i < controles.Length; i++)
		{
			// Sniper mode sets the internal 0.05 directly and bypasses the slider mapping; turning
			// it off restores the saved internal value.
			if(show)
				controles[i].Sensitivity = 0.05f; // sniper sensitivity
			else
				controles[i].Sensitivity = sensitivity;
		}
	}

	private void SliderChangeValue()
	{
		Sensitivity = _progressBar.value;
	}

	private void OnDisable()
	{
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("UI:InGame:Sensitivity Setting");
	}
}
