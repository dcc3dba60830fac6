// Stand-in for Unity's built-in components and assets. Nothing is drawn or heard: a camera keeps
// its size, a sprite renderer its sprite and colour, an audio source whether it plays, is muted,
// and the clip it last played once.
namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool mute;
        public bool isPlaying;
        public AudioClip lastOneShot;

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;

        public void PlayOneShot(AudioClip clip) => lastOneShot = clip;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;

        public void Play(bool withChildren = true) => isPlaying = true;

        public void Clear(bool withChildren = true)
        {
        }
    }
}
