// Stand-in for Unity's rendering, audio and animation: values held, nothing drawn or played.
// Texture2D keeps a real pixel array; Camera converts between screen and world for an orthographic
// view; Animator keeps its parameters and the state the host set.
using System.Collections.Generic;

namespace UnityEngine
{

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Texture mainTexture;
        public void SetFloat(string property, float value) => floats[property] = value;
        public float GetFloat(string property) => floats.TryGetValue(property, out var v) ? v : 0f;
    }

    public enum FilterMode { Point, Bilinear, Trilinear }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
        public FilterMode filterMode = FilterMode.Bilinear;
    }

    public class AudioClip : Object { }

    public class Texture2D : Texture
    {
        Color[] pixels;
        public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; for (int i = 0; i < pixels.Length; i++) pixels[i] = Color.white; }
        public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
        public Color GetPixel(int x, int y) => pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];
        public void Apply() { }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
    }

    public static class Graphics
    {
        /// <summary>
        /// Both Blit overloads have empty bodies, so dest keeps its contents. Unity draws source
        /// into dest, through the material's shader when one is given.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
        public static void Blit(Texture source, RenderTexture dest) { }
    }

    public class Sprite : Object
    {
        public Bounds bounds = new Bounds(Vector3.zero, Vector3.one);
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
        public int sortingOrder;
        public virtual Bounds bounds => new Bounds(transform.position, transform.lossyScale);
    }
    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        /// <summary>The sprite's size scaled by the object (a missing sprite counts as one unit).</summary>
        public override Bounds bounds => new Bounds(transform.position, Vector3.Scale(sprite != null ? sprite.bounds.size : Vector3.one, transform.lossyScale));
    }

    public class ParticleSystem : Component
    {
        public float time;
        public bool isPlaying;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }


    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        /// <summary>The clips started with PlayOneShot, in order (nothing is heard).</summary>
        public readonly List<AudioClip> shots = new List<AudioClip>();
        /// <summary>
        /// Here isPlaying stays true until Stop is called. In Unity it turns false on its own once
        /// the clip reaches its end.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip c) => shots.Add(c);
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public bool orthographic = true;
        public Rect rect = new Rect(0, 0, 1, 1);
        public RenderTexture targetTexture;
        public static Camera current;
        public static Camera main { get { var g = GameObject.FindGameObjectWithTag("MainCamera"); return g != null ? g.GetComponent<Camera>() : null; } }

        float UnitsPerPixel => orthographicSize * 2f / (Screen.height * rect.height);
        Vector2 ViewCenter => new Vector2(Screen.width * (rect.x + rect.width / 2), Screen.height * (rect.y + rect.height / 2));

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = ViewCenter; var cp = transform.position;
            // The camera's rotation and its orthographic flag are ignored: every view maps as an
            // unrotated orthographic camera looking along +z. Unity uses the camera's rotation and
            // projects in perspective when orthographic is false.
            return new Vector3(cp.x + (p.x - c.x) * UnitsPerPixel, cp.y + (p.y - c.y) * UnitsPerPixel, cp.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            var c = ViewCenter; var cp = transform.position;
            return new Vector3(c.x + (w.x - cp.x) / UnitsPerPixel, c.y + (w.y - cp.y) / UnitsPerPixel, w.z - cp.z);
        }
        public Ray ScreenPointToRay(Vector3 p)
        {
            var w = ScreenToWorldPoint(new Vector3(p.x, p.y, 0));
            return new Ray(w, Vector3.forward);
        }
        internal bool Sees(Vector3 w)
        {
            var s = WorldToScreenPoint(w);
            return s.x >= Screen.width * rect.x && s.x <= Screen.width * (rect.x + rect.width) && s.y >= Screen.height * rect.y && s.y <= Screen.height * (rect.y + rect.height);
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string stateName;
        public float length { get; }
        public float normalizedTime { get; }
        public AnimatorStateInfo(string name, float length, float normalizedTime) { stateName = name; this.length = length; this.normalizedTime = normalizedTime; }
        public bool IsName(string name) => stateName == name || (stateName != null && stateName.EndsWith("." + name));
    }

    public class Animator : Behaviour
    {
        internal readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        internal AnimatorStateInfo state;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v is bool b && b;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out var v) && v is float f ? f : 0f;
        /// <summary>A trigger stays set until the controller (the host) or ResetTrigger takes it.</summary>
        public void SetTrigger(string name) => parameters[name] = "trigger";
        public void Play(string stateName) => state = new AnimatorStateInfo(stateName, state.length, 0);
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => state;
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class ScriptableObject : Object { }
    public class TextAsset : Object
    {
        public string text;
        public TextAsset(string text) { this.text = text; }
    }
}
