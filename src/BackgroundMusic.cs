using UnityEngine;

/// <summary>
/// The music of a level, silent when the player muted the music.
/// </summary>
public class BackgroundMusic : Singleton<BackgroundMusic>
{
    public AudioSource bgMusicSource;

    void Start()
    {
        bgMusicSource.mute = SavedData.muteMusic;
        bgMusicSource.Play();
    }
}
