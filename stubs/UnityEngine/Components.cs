// Stand-in for the Unity engine (a host, not rebuilt): Camera, colliders, audio and Animator.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 1f;
        public Rect rect = new Rect(0, 0, 1, 1);
        /// <summary>
        /// Tags are ignored: the first enabled camera on an active object wins, where Unity takes
        /// one tagged MainCamera.
        /// </summary>
        public static Camera main => World.cameras.FirstOrDefault(c => c.Alive && c.isEnabled && c.owner.activeInHierarchy);
        public float pixelWidth => rect.width * Screen.width;
        public float pixelHeight => rect.height * Screen.height;
        float PixelsPerUnit => pixelHeight / (2f * orthographicSize);
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position; float k = PixelsPerUnit;
            // Orthographic only and ignores rotation, unlike Unity's, which also handles
            // perspective cameras.
            return new Vector3(c.x + (p.x - rect.x * Screen.width - pixelWidth / 2) / k, c.y + (p.y - rect.y * Screen.height - pixelHeight / 2) / k, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            var c = transform.position; float k = PixelsPerUnit;
            return new Vector3((w.x - c.x) * k + rect.x * Screen.width + pixelWidth / 2, (w.y - c.y) * k + rect.y * Screen.height + pixelHeight / 2, w.z - c.z);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }
    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
    }

    public class AudioClip : Object
    {
        public float length { get; set; }
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
            => new AudioClip(name, frequency <= 0 ? 0 : (float)lengthSamples / frequency);
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, playOnAwake = true;
        public float volume = 1f;
        // No sound is rebuilt: playing only reports a missing clip.
        public void PlayDelayed(float delay)
        {
            if (clip == null) Debug.LogWarning("AudioSource on " + name + " has no clip to play");
        }
        public void Stop() { }
    }

    public class Animator : Behaviour { }
}
