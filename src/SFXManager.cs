/*
 * Every public method routes its clip through Play, which reads the mute setting on each call.
 * Muting therefore takes effect at once, and a null clip is skipped.
 */
using UnityEngine;

/// <summary>
/// Plays the sound effects, unless the player muted them.
/// </summary>
public class SFXManager : Singleton<SFXManager>
{
    public AudioSource sfxSource;
    public AudioClip jumpClip;
    public AudioClip coinClip;
    public AudioClip rankBreakClip;

    public void PlayJumpClip() { Play(jumpClip); }

    public void PlayCoinSFXClip() { Play(coinClip); }

    public void PlayRankBreakSFX() { Play(rankBreakClip); }

    public void PlayCharacterProjectileStartSFX(AudioClip clip) { Play(clip); }

    public void PlayCharacterProjecttileHitSFX(AudioClip clip) { Play(clip); }

    private void Play(AudioClip clip)
    {
        // PlayOneShot lets sounds overlap on the one source.
        if (!SavedData.muteSFX && clip != null)
            sfxSource.PlayOneShot(clip);
    }
}
