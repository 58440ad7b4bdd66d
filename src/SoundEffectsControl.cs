/*
 * Binds a UI slider to the sound-effects volume held by the game manager's CameraAudio. Before any
 * shooter exists, the slider shows the saved preference or 0.5 and writes nothing back. Once
 * shooterCreated fires, or CameraAudio already exists at Start, moving the slider sets
 * CameraAudio.SoundEffects.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundEffectsControl : MonoBehaviour
{
    private bool playerAlive;
    private GameManager gManager;
    private Slider _progressBar;

    public void Start()
    {
        gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
        if (gManager != null)
        {
            // Start subscribes and OnDestroy unsubscribes, so a disabled slider still follows the
            // volume; the OnDisable below is empty.
            gManager.shooterCreated += ShooterAlive;
            _progressBar = GetComponent<Slider>();
            _progressBar.onValueChanged.AddListener(delegate { ChangeValueSlider(); });

            if (gManager.CameraAudio == null)
            {
                if (PlayerPrefs.HasKey("SoundEffects"))
                { _progressBar.value = PlayerPrefs.GetFloat("SoundEffects"); }
                else
                { _progressBar.value = 0.5f; }
            }
            else
            {
                playerAlive = true;
                _progressBar.value = gManager.CameraAudio.SoundEffects;
            }
        }
    }

    private void OnDestroy()
    {
        if (gManager == null)
        {
            gManager = FindObjectOfType(typeof(GameManager)) as GameManager;

        }

        gManager.shooterCreated -= ShooterAlive;
    }

    /// <summary>
    /// Needs CameraAudio to exist. The slider listener only writes while playerAlive, so the value
    /// is also set here directly.
    /// </summary>
    public void ResetValue()
    {
        _progressBar.value = 0.5f;
        gManager.CameraAudio.SoundEffects = _progressBar.value;
    }

    //shooter alive
    private void ShooterAlive()
    {
        playerAlive = true;
        _progressBar.value = gManager.CameraAudio.SoundEffects;
    }

    /// <summary>
    /// Until a shooter exists, moving the slider changes only the slider itself.
    /// </summary>
    private void ChangeValueSlider()
    {
        if (playerAlive)
        { gManager.CameraAudio.SoundEffects = _progressBar.value; }
    }

    private void OnDisable()
    {
    }
}
