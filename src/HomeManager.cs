using UnityEngine;

/// <summary>
/// The menu's music. fromIntro tells that the menu was reached from the intro scene, which is not
/// among these scripts.
/// </summary>
public class HomeManager : Singleton<HomeManager>
{
    public static bool fromIntro;

    public AudioSource musicSource;

    void Start()
    {
        ConfigAudio();
        musicSource.Play();
    }

    public void ConfigAudio()
    {
        musicSource.mute = SavedData.muteMusic;
    }

    public void SetVolumeMusic(float volume)
    {
        musicSource.volume = volume;
    }
}
