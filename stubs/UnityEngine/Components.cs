// Stand-in for the Unity engine (a host, not rebuilt): Camera, colliders, renderers/materials, audio and Animator.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        public float orthographicSize = 1f, depth, nearClipPlane = 0.3f, farClipPlane = 1000f, fieldOfView = 60f;
        public bool orthographic = true;
        public Rect rect = new Rect(0, 0, 1, 1);
        public int cullingMask = -1;
        public Color backgroundColor = Color.black;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public static Camera main => World.cameras.FirstOrDefault(c => c.Alive && c.isEnabled && c.owner.activeInHierarchy);
        public static Camera current => main;
        public static Camera[] allCameras => World.cameras.Where(c => c.Alive && c.isEnabled && c.owner.activeInHierarchy).ToArray();
        public static int allCamerasCount => allCameras.Length;
        public float pixelWidth => rect.width * Screen.width;
        public float pixelHeight => rect.height * Screen.height;
        public Rect pixelRect => new Rect(rect.x * Screen.width, rect.y * Screen.height, pixelWidth, pixelHeight);
        public float aspect => pixelHeight == 0 ? 1f : pixelWidth / pixelHeight;
        float PixelsPerUnit => pixelHeight / (2f * orthographicSize);
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position; float k = PixelsPerUnit;
            return new Vector3(c.x + (p.x - rect.x * Screen.width - pixelWidth / 2) / k, c.y + (p.y - rect.y * Screen.height - pixelHeight / 2) / k, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            var c = transform.position; float k = PixelsPerUnit;
            return new Vector3((w.x - c.x) * k + rect.x * Screen.width + pixelWidth / 2, (w.y - c.y) * k + rect.y * Screen.height + pixelHeight / 2, w.z - c.z);
        }
        public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3((p.x - rect.x * Screen.width) / pixelWidth, (p.y - rect.y * Screen.height) / pixelHeight, p.z);
        public Vector3 ViewportToScreenPoint(Vector3 v) => new Vector3(v.x * pixelWidth + rect.x * Screen.width, v.y * pixelHeight + rect.y * Screen.height, v.z);
        public Vector3 ViewportToWorldPoint(Vector3 v) => ScreenToWorldPoint(ViewportToScreenPoint(v));
        public Vector3 WorldToViewportPoint(Vector3 w) => ScreenToViewportPoint(WorldToScreenPoint(w));
        public void Render() { }
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }
    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        public override Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.Scale(transform.lossyScale, size));
    }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }
    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Shader shader;
        public int renderQueue = 3000;
        public Material(Shader shader) { this.shader = shader; name = shader?.name ?? ""; }
        public Material(Material source) { shader = source.shader; name = source.name; renderQueue = source.renderQueue; props = new Dictionary<string, object>(source.props); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public void SetTexture(string n, Texture t) => props[n] = t;
        public Texture GetTexture(string n) => props.TryGetValue(n, out var v) ? v as Texture : null;
        public void SetColor(string n, Color c) => props[n] = c;
        public Color GetColor(string n) => props.TryGetValue(n, out var v) && v is Color c ? c : Color.white;
        public void SetFloat(string n, float f) => props[n] = f;
        public float GetFloat(string n) => props.TryGetValue(n, out var v) && v is float f ? f : 0f;
        public void SetVector(string n, Vector4 v) => props[n] = v;
        public bool HasProperty(string n) => props.ContainsKey(n);
        internal override Object CloneAsset() => new Material(this);
    }
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        public Material material { get => sharedMaterial; set => sharedMaterial = value; }
        public int sortingOrder, sortingLayerID;
        public string sortingLayerName = "Default";
    }
    public class MeshRenderer : Renderer { }

    public class AudioClip : Object
    {
        public float length { get; set; }
        public int samples => (int)(length * frequency);
        public int frequency { get; private set; } = 44100;
        public int channels { get; private set; } = 1;
        public AudioClip() { }
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
            => new AudioClip(name, frequency <= 0 ? 0 : (float)lengthSamples / frequency) { channels = channels, frequency = frequency };
    }

    public class AudioBehaviour : Behaviour { }
    public class AudioSource : AudioBehaviour
    {
        public AudioClip clip;
        public bool loop, mute, playOnAwake = true;
        public float volume = 1f, pitch = 1f;
        [NonSerialized] float startAt, pausedAt;
        [NonSerialized] bool playing, paused;
        public bool isPlaying => playing && !paused && (loop || clip == null || Time.time < startAt + clip.length / Math.Max(Math.Abs(pitch), 0.01f));
        public float time { get => playing ? (paused ? pausedAt : Time.time) - startAt : 0f; set => startAt = Time.time - value; }
        public void Play() => PlayDelayed(0f);
        public void Play(ulong delay) => PlayDelayed(delay / 44100f);
        public void PlayDelayed(float delay)
        {
            if (clip == null) { Debug.LogWarning("AudioSource on " + name + " has no clip to play"); return; }
            playing = true; paused = false; startAt = Time.time + delay;
        }
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { }
        public void Stop() { playing = paused = false; }
        public void Pause() { if (playing && !paused) { paused = true; pausedAt = Time.time; } }
        public void UnPause() { if (paused) { paused = false; startAt += Time.time - pausedAt; } }
        internal override void EngineEnable() { if (playOnAwake && clip != null) Play(); }
        internal override void EngineDisable() => Stop();
    }
    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
        public static bool pause;
    }

    public class RuntimeAnimatorController : Object { }
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public float speed = 1f;
        public RuntimeAnimatorController runtimeAnimatorController;
        public string currentState { get; private set; }
        public void Play(string stateName, int layer = -1, float normalizedTime = 0f) => currentState = stateName;
        public void SetTrigger(string n) => parameters[n] = true;
        public void ResetTrigger(string n) => parameters.Remove(n);
        public void SetBool(string n, bool v) => parameters[n] = v;
        public bool GetBool(string n) => parameters.TryGetValue(n, out var v) && v is bool b && b;
        public void SetFloat(string n, float v) => parameters[n] = v;
        public float GetFloat(string n) => parameters.TryGetValue(n, out var v) && v is float f ? f : 0f;
        public void SetInteger(string n, int v) => parameters[n] = v;
        public int GetInteger(string n) => parameters.TryGetValue(n, out var v) && v is int i ? i : 0;
    }
}
