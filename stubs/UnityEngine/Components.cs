// Stand-in for the Unity engine's rendering, audio, animation, light, camera and GUI parts.
// Unity is not on these machines: nothing is drawn or played; each part keeps what the scripts set so a run can print it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        /// <summary>
        /// In this stub Find always returns a new shader with the given name, while Unity returns
        /// null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Sprite : Object { }
    public class Mesh : Object { }
    public class Font : Object { }

    public class Material : Object
    {
        internal readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        internal readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Shader shader;
        public Texture mainTexture;
        public Vector2 mainTextureOffset;
        public Material(Shader shader) { this.shader = shader; name = shader == null ? "Material" : shader.name; }
        public Material(Material source) { CopyFrom(source); }
        public Material() { name = "Material"; }
        internal Material Clone() { return new Material(this); }
        void CopyFrom(Material m)
        {
            name = m.name; shader = m.shader; mainTexture = m.mainTexture; mainTextureOffset = m.mainTextureOffset;
            foreach (KeyValuePair<string, Color> kv in m.colors) colors[kv.Key] = kv.Value;
            foreach (KeyValuePair<string, float> kv in m.floats) floats[kv.Key] = kv.Value;
        }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Color GetColor(string prop) { Color c; return colors.TryGetValue(prop, out c) ? c : Color.white; }
        public void SetColor(string prop, Color c) { colors[prop] = c; }
        public float GetFloat(string prop) { float f; return floats.TryGetValue(prop, out f) ? f : 0f; }
        public void SetFloat(string prop, float f) { floats[prop] = f; }
        /// <summary>
        /// This stub always answers true, while Unity answers false for a property the shader
        /// lacks.
        /// </summary>
        public bool HasProperty(string prop) { return true; }
        /// <summary>
        /// The property name is ignored here and the main texture offset is always set, while Unity
        /// sets the offset of the named texture.
        /// </summary>
        public void SetTextureOffset(string prop, Vector2 o) { mainTextureOffset = o; }
        public IEnumerable<KeyValuePair<string, Color>> Colors { get { return colors; } }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material[] mats = { new Material() };
        bool shared = true;
        // Reading .material gives this renderer its own copy, as in Unity.
        public Material material
        {
            get { if (shared) { mats[0] = mats[0] == null ? new Material() : mats[0].Clone(); shared = false; } return mats[0]; }
            set { mats[0] = value; shared = true; }
        }
        public Material sharedMaterial { get { return mats[0]; } set { mats[0] = value; shared = true; } }
        /// <summary>
        /// This getter returns the renderer's own array uncopied, while Unity's returns a new array
        /// of instantiated materials.
        /// </summary>
        public Material[] materials { get { return mats; } set { mats = value; shared = false; } }
        public Material[] sharedMaterials { get { return mats; } set { mats = value; shared = true; } }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer { public Sprite sprite; public Color color = Color.white; }
    public class LineRenderer : Renderer
    {
        public Vector3[] points = new Vector3[2];
        public float startWidth, endWidth;
        public Color startColor, endColor;
        public int positionCount { get { return points.Length; } set { System.Array.Resize(ref points, value); } }
        public void SetPosition(int i, Vector3 p) { points[i] = p; }
        public void SetPositions(Vector3[] p) { points = (Vector3[])p.Clone(); }
        public void SetVertexCount(int n) { positionCount = n; }
        public void SetWidth(float s, float e) { startWidth = s; endWidth = e; }
        public void SetColors(Color s, Color e) { startColor = s; endColor = e; }
    }
    public class TrailRenderer : Renderer { public float time; }
    public class MeshFilter : Component { public Mesh mesh; }

    public class AudioClip : Object { }
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop, mute, playOnAwake = true;
        public bool isPlaying { get; private set; }
        // Every clip this source played, in order, so a run can print it.
        public readonly List<string> played = new List<string>();
        public void Play() { isPlaying = true; played.Add(clip == null ? "(none)" : clip.name); }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void PlayOneShot(AudioClip c) { played.Add(c == null ? "(none)" : c.name); }
        /// <summary>
        /// The volumeScale argument is ignored here, while Unity scales the one-shot's volume by
        /// it.
        /// </summary>
        public void PlayOneShot(AudioClip c, float volumeScale) { PlayOneShot(c); }
    }
    public class AudioListener : Behaviour { }
    public class AudioLowPassFilter : Behaviour { public float cutoffFrequency = 5000f; public float lowpassResonanceQ = 1f; }
    public class AudioReverbFilter : Behaviour { }

    public class RuntimeAnimatorController : Object { }
    public class Animator : Behaviour
    {
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public readonly List<string> triggers = new List<string>();
        public float speed = 1f;
        public RuntimeAnimatorController runtimeAnimatorController;
        public void SetTrigger(string n) { triggers.Add(n); }
        public void ResetTrigger(string n) { triggers.Remove(n); }
        public void SetBool(string n, bool v) { parameters[n] = v; }
        public bool GetBool(string n) { object v; return parameters.TryGetValue(n, out v) && (bool)v; }
        public void SetInteger(string n, int v) { parameters[n] = v; }
        public int GetInteger(string n) { object v; return parameters.TryGetValue(n, out v) ? (int)v : 0; }
        public void SetFloat(string n, float v) { parameters[n] = v; }
        public float GetFloat(string n) { object v; return parameters.TryGetValue(n, out v) ? (float)v : 0f; }
        public void Play(string state) { triggers.Add("play:" + state); }
    }
    public class Animation : Behaviour
    {
        public readonly List<string> played = new List<string>();
        /// <summary>
        /// This stub always returns true, while Unity returns false when there is no clip to play.
        /// </summary>
        public bool Play() { played.Add("default"); return true; }
        public bool Play(string n) { played.Add(n); return true; }
    }

    public enum LightType { Spot, Directional, Point, Area }
    public enum LightShadows { None, Hard, Soft }
    public class Light : Behaviour
    {
        public LightType type = LightType.Point;
        public Color color = Color.white;
        public float intensity = 1f;
        public float range = 10f;
        public float bounceIntensity = 1f;
        public LightShadows shadows;
        public LightRenderMode renderMode;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float orthographicSize = 5f;
        public bool orthographic;
        public float nearClipPlane = 0.3f, farClipPlane = 1000f;
        public Color backgroundColor = Color.black;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public int cullingMask = -1;
        public float depth;
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Host.Live())
                    if (go.tag == "MainCamera" && go.activeInHierarchy) { Camera c = go.GetComponent<Camera>(); if (c != null && c.enabled) return c; }
                return null;
            }
        }
        // The camera being rendered; nothing is rendered here, so it is always null, as in Unity's Update.
        public static Camera current { get { return null; } }
        public static Camera[] allCameras
        {
            get
            {
                List<Camera> l = new List<Camera>();
                foreach (GameObject go in Host.Live())
                    if (go.activeInHierarchy) foreach (Camera c in go.GetComponents<Camera>()) if (c.enabled) l.Add(c);
                return l.ToArray();
            }
        }
        // A plain perspective projection over the screen size.
        float Focal { get { return Screen.height * 0.5f / Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }
        static float Tan(float a) { return Mathf.Sin(a) / Mathf.Cos(a); }
        /// <summary>
        /// The ray starts at the camera position and the orthographic flag is ignored. Unity starts
        /// the ray on the near clip plane and casts parallel rays for an orthographic camera.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 p)
        {
            Vector3 local = new Vector3(p.x - Screen.width * 0.5f, p.y - Screen.height * 0.5f, Focal);
            return new Ray(transform.position, transform.rotation * local);
        }
        /// <summary>
        /// This method is also perspective only, whatever orthographic holds, unlike Unity.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (w - transform.position);
            if (Mathf.Abs(l.z) < 1e-6f) l.z = 1e-6f;
            return new Vector3(Screen.width * 0.5f + l.x * Focal / l.z, Screen.height * 0.5f + l.y * Focal / l.z, l.z);
        }
    }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public class GUIStyleState { public Color textColor; }
    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public FontStyle fontStyle;
        public GUIStyleState normal = new GUIStyleState();
    }
    public class GUIContent { public string text; public GUIContent(string t) { text = t; } }
    // Draws nothing; the last label is kept so a run can print it.
    public static class GUI
    {
        public static Color color = Color.white;
        public static int depth;
        public static string lastLabel;
        public static void Label(Rect r, string text) { lastLabel = text; }
        public static void Label(Rect r, string text, GUIStyle style) { lastLabel = text; }
        public static void DrawTexture(Rect r, Texture t) { }
        /// <summary>
        /// This stub never reports a click, while Unity returns true on the frame the button is
        /// clicked.
        /// </summary>
        public static bool Button(Rect r, string text) { return false; }
    }
}
