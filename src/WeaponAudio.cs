/*
 * Plays a weapon's firing sound through the object's AudioSource at the volume set by the main
 * camera's CameraAudio. Sounds are given as Resources paths. ChangeWeaponSound first looks for a
 * cached clip whose name is the path with its first 13 characters dropped, and otherwise loads and
 * caches the clip. StartShooting recovers CameraAudio if it is missing, restores the weapon clip
 * when the source holds none or one of the listed other clips, and for the local shooter matches
 * the selected gun's audio path before playing.
 */
using System.Collections.Generic;
using UnityEngine;

public class WeaponAudio : MonoBehaviour
{
    private bool isMine;
    private bool canIshoot;
    private CameraAudio camAudio;
    /// <summary>
    /// RefreshWeaponSound, ReturnFromOptions and StartShooting all reapply this path.
    /// </summary>
    public string lastWeaponSound = string.Empty;

    public List<AudioClip> clips = new List<AudioClip>();
    public static List<GunClass> allGuns = new List<GunClass>();

    private void Awake()
    {
        if (GetComponent<NetworkView>() != null &&// must check because menu
                    !GetComponent<NetworkView>().isMine)
        { isMine = false; }
        else
        { isMine = true; }




        if (Helpers.GetMainCameraGO() != null)
        {
            camAudio = Helpers.GetMainCameraGO().GetComponent<CameraAudio>();


            // Volume is copied here and again on every StartShooting, so a changed setting takes
            // effect on the next shot.
            GetComponent<AudioSource>().volume = camAudio.SoundEffects;
            canIshoot = true;
        }
    }

    /// <summary>
    /// An empty path is ignored, so the last sound is kept. lastWeaponSound is updated even when
    /// loading fails.
    /// </summary>
    public void ChangeSound(string weaponSound)
    {
        if (weaponSound == string.Empty)
        {
            return;
        }
        ChangeWeaponSound(weaponSound);
        lastWeaponSound = weaponSound;
    }

    public void RefreshWeaponSound()
    {
        ChangeSound(lastWeaponSound);
    }

    public void ChangeWeaponSound(string clipPlay)
    {
        if (camAudio != null)
        {
            // At zero volume the clip is left unchanged, but ChangeSound still records the path,
            // so a later refresh applies it.
            if (camAudio.SoundEffects != 0)
            {
                bool exists = false;
                // Paths shorter than 13 characters make Substring throw. A 19-character path is
                // matched by its last 6 characters.
                string trimmed = clipPlay.Substring(13, clipPlay.Length - 13);

                // The loop runs to the end, so the last clip with that name wins.
                for (int i = 0; i < clips.Count; i++)
                {
                    if (clips[i].name == trimmed)
                    {
                        exists = true;
                        GetComponent<AudioSource>().clip = clips[i];
                    }
                }

                if (!exists)
                {
                    AudioClip clip = (AudioClip)Resources.Load(clipPlay);
                    if (clip != null)
                    {
                        GetComponent<AudioSource>().clip = clip;
                        clips.Add(clip);
                    }
                    else
                    {
                        Debug.Log("Audio clip not found! " + clipPlay);
                    }
                }
            }
        }

    }

    public void ReturnFromOptions()
    {
        ChangeSound(lastWeaponSound);
    }

    public void StartShooting()
    {
        if (camAudio == null)
        {
            // With no CameraAudio yet, a child named "Main Camera" must exist. The main camera's
            // CameraAudio then replaces it when found.
            camAudio = transform.FindChild("Main Camera").gameObject.GetComponent<CameraAudio>();

            GetComponent<AudioSource>().volume = camAudio.SoundEffects;
            canIshoot = true;

            if (Helpers.GetMainCameraGO() != null)
            {
                camAudio = Helpers.GetMainCameraGO().GetComponent<CameraAudio>();

                GetComponent<AudioSource>().volume = camAudio.SoundEffects;
                canIshoot = true;
            }
        }

        // A missing clip or one of these listed clips means another sound was last played here, so
        // the weapon sound is restored first.
        if(GetComponent<AudioSource>().clip == null)
        {
            ChangeSound(lastWeaponSound);
        }
        else if (                   GetComponent<AudioSource>().clip.name == "Button 1" ||
                                    GetComponent<AudioSource>().clip.name == "Kasa" ||
                                    GetComponent<AudioSource>().clip.name == "door_opening" ||
                                    GetComponent<AudioSource>().clip.name == "DoorOpen2" ||
                                    GetComponent<AudioSource>().clip.name == "BulletCollect" ||
                                    GetComponent<AudioSource>().clip.name == "CoinCollect")
        {
            ChangeSound(lastWeaponSound);
        }

        if (canIshoot)
        {// I only refresh the audio when the player is shooting
            if (this.gameObject == Helpers.GetShooter())
            {
                string curSound = Helpers.GetShooter().GetComponent<CharConnector>().gunSelected.PathToWeaponAudio;
                // Only the local shooter follows gun changes here. lastWeaponSound is set before
                // ChangeSound so the new path is the one recorded.
                if (lastWeaponSound != curSound)
                {
                    lastWeaponSound = curSound;
                    ChangeSound(lastWeaponSound);
                }
            }

            AudioSource aSource = GetComponent<AudioSource>();
            
            // The source is re-enabled if needed and given the current volume before every shot.
            if (!aSource.enabled)
            { aSource.enabled = true; }
            
            aSource.volume = camAudio.SoundEffects;
            aSource.Play();
        }
    }

    public void StopShooting()
    {
        GetComponent<AudioSource>().Stop();
    }
}
