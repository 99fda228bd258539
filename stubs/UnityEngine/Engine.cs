// Stand-in for the Unity engine's services: Time, Input, Screen, Application, Debug, PlayerPrefs, Resources,
// SceneManager, Physics (raycasts and triggers against box colliders), LayerMask, Handheld.
// Unity is not on these machines; the host program sets the input and screen for each frame.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static int frameCount { get { return Host.frameCount; } }
        internal static void Reset() { deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = 0f; timeScale = 1f; }
        internal static void BeginFrame(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
            realtimeSinceStartup += dt;
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public float deltaTime;
        public int tapCount;
        public TouchPhase phase;
    }

    /// <summary>
    /// Only these three keys exist, unlike Unity's full KeyCode set, so other key names cannot be
    /// parsed.
    /// </summary>
    public enum KeyCode { None = 0, Escape = 27, Space = 32 }

    public static class Input
    {
        static Touch[] current = new Touch[0];
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static bool mouseDown, mouseUp, mouseHeld;
        public static Vector3 mousePosition;
        public static Touch[] touches { get { return (Touch[])current.Clone(); } }
        public static int touchCount { get { return current.Length; } }
        public static Touch GetTouch(int i) { return current[i]; }
        public static bool GetKeyDown(KeyCode k) { return keysDown.Contains(k); }
        /// <summary>
        /// Only button 0 is simulated; Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int b) { return b == 0 && mouseDown; }
        public static bool GetMouseButtonUp(int b) { return b == 0 && mouseUp; }
        public static bool GetMouseButton(int b) { return b == 0 && mouseHeld; }

        // Set by the host for the coming frame.
        public static void SetTouches(params Touch[] t) { current = t ?? new Touch[0]; }
        public static void PressKey(KeyCode k) { keysDown.Add(k); }
        public static void SetMouse(Vector3 pos, bool down, bool held, bool up) { mousePosition = pos; mouseDown = down; mouseHeld = held; mouseUp = up; }
        internal static void EndFrame() { keysDown.Clear(); mouseDown = mouseUp = false; }
        internal static void Clear() { current = new Touch[0]; keysDown.Clear(); mouseDown = mouseUp = mouseHeld = false; }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
        /// <summary>
        /// The fullscreen flag is ignored here, while Unity applies it.
        /// </summary>
        public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
    }

    public enum SystemLanguage { English = 10, Korean = 23, Unknown = 42 }

    public static class Application
    {
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static int targetFrameRate = -1;
        /// <summary>
        /// This only sets the host's quit flag and logs, while Unity closes the application.
        /// </summary>
        public static void Quit() { Host.QuitRequested = true; Debug.Log("[application] quit"); }
    }

    public static class Debug
    {
        // The host prints these; by default they go to the console.
        public static Action<string> Sink = Console.WriteLine;
        public static void Log(object message) { if (Sink != null) Sink(message == null ? "Null" : message.ToString()); }
        /// <summary>
        /// Warnings are logged with no prefix, so they cannot be told apart from Log lines, while
        /// Unity marks them as warnings.
        /// </summary>
        public static void LogWarning(object message) { Log(message); }
        public static void LogError(object message) { Log("ERROR: " + message); }
        // The exception and the frame it was thrown in, on one line.
        public static void LogException(Exception e)
        {
            string at = e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0].Trim();
            Log("EXCEPTION: " + e.GetType().Name + ": " + e.Message + " " + at);
        }
        /// <summary>
        /// The Draw methods do nothing here, while Unity draws these lines in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    // Kept in a file; the folder is UNITY_PREFS_DIR, else a "prefs" folder under the working directory.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        public static string FilePath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("UNITY_PREFS_DIR");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Directory.GetCurrentDirectory(), "prefs");
                return Path.Combine(dir, "playerprefs.txt");
            }
        }
        internal static void Load()
        {
            values.Clear();
            if (!File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                int i = line.IndexOf('=');
                if (i > 0) values[line.Substring(0, i)] = line.Substring(i + 1);
            }
        }
        public static IDictionary<string, string> All { get { return values; } }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int def) { string v; int r; return values.TryGetValue(key, out v) && int.TryParse(v, out r) ? r : def; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string def) { string v; return values.TryGetValue(key, out v) ? v : def; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void SetInt(string key, int v) { values[key] = v.ToString(); }
        public static void SetString(string key, string v) { values[key] = v; }
        public static void DeleteAll() { values.Clear(); }
        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> kv in values) lines.Add(kv.Key + "=" + kv.Value);
            File.WriteAllLines(FilePath, lines);
        }
    }

    public class TextAsset : Object
    {
        public string text { get; private set; }
        public TextAsset(string text) { this.text = text; }
    }

    public static class Resources
    {
        // Shipped text files are read from the Resources folder beside the scripts.
        public static string Folder = FindFolder();
        static string FindFolder()
        {
            for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
            {
                string p = Path.Combine(d.FullName, "src", "Resources");
                if (Directory.Exists(p)) return p;
            }
            return Path.Combine("src", "Resources");
        }
        public static Object Load(string path, Type type)
        {
            if (type == typeof(TextAsset))
            {
                foreach (string ext in new[] { ".json", ".txt", ".bytes", "" })
                {
                    string f = Path.Combine(Folder, path + ext);
                    if (File.Exists(f)) return new TextAsset(File.ReadAllText(f));
                }
                return null;
            }
            Object o;
            return Host.Assets.TryGetValue(path, out o) && type.IsInstanceOfType(o) ? o : null;
        }
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
    }

    public static class Handheld
    {
        public static int VibrateCount;
        /// <summary>
        /// This counts and logs instead of vibrating the device as Unity does.
        /// </summary>
        public static void Vibrate() { VibrateCount++; Debug.Log("[device] vibrate"); }
    }

    public struct LayerMask
    {
        // The project's layers; 13, 14 and 15 are also used by number in the scripts.
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
            "Outline", "Goal", "Environmental", "", "", "Ball", "Ignowarp", "Cube" };
        public int value;
        public static int NameToLayer(string name) { return Array.IndexOf(names, name); }
        public static int GetMask(params string[] layers)
        {
            int m = 0;
            foreach (string l in layers) { int i = NameToLayer(l); if (i >= 0) m |= 1 << i; }
            return m;
        }
        public static implicit operator int(LayerMask m) { return m.value; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public Rigidbody rigidbody { get { return collider == null ? null : collider.GetComponent<Rigidbody>(); } }
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Material material;
        internal virtual Vector3 Center { get { return Vector3.zero; } }
        internal virtual Vector3 Size { get { return Vector3.one; } }
    }
    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
        internal override Vector3 Center { get { return center; } }
        internal override Vector3 Size { get { return size; } }
    }
    // Taken as its box: a unit cube in its object's space, as the placeholder meshes are.
    public class MeshCollider : Collider { public bool convex; }
    public class SphereCollider : Collider { public float radius = 0.5f; }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public Vector3 velocity;
        /// <summary>
        /// Mass is not read here, and the step uses Time.deltaTime. Unity's default force mode
        /// divides by mass and applies over the fixed time step.
        /// </summary>
        public void AddForce(Vector3 f) { velocity += f * Time.deltaTime; }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~4;
        public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray.origin, ray.direction, out hit, Mathf.Infinity, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hit, float max) { return Raycast(ray.origin, ray.direction, out hit, max, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hit, float max, int mask) { return Raycast(ray.origin, ray.direction, out hit, max, mask); }
        public static bool Raycast(Vector3 o, Vector3 d, out RaycastHit hit) { return Raycast(o, d, out hit, Mathf.Infinity, DefaultRaycastLayers); }
        public static bool Raycast(Vector3 o, Vector3 d, out RaycastHit hit, float max) { return Raycast(o, d, out hit, max, DefaultRaycastLayers); }
        public static bool Raycast(Vector3 o, Vector3 d, float max) { RaycastHit h; return Raycast(o, d, out h, max, DefaultRaycastLayers); }
        public static bool Raycast(Vector3 o, Vector3 d, float max, int mask) { RaycastHit h; return Raycast(o, d, out h, max, mask); }

        // Nearest hit of an enabled, non-trigger box of an active object on a layer in the mask.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = new RaycastHit();
            Vector3 dir = direction.normalized;
            if (dir.sqrMagnitude < 1e-10f) return false;
            float best = maxDistance;
            bool found = false;
            foreach (GameObject go in Host.Live())
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
                foreach (Collider c in go.GetComponents<Collider>())
                {
                    // Triggers and SphereColliders are never hit here. Unity hits triggers unless
                    // queriesHitTriggers is turned off, and it hits spheres as spheres.
                    if (!c.enabled || c.isTrigger || c is SphereCollider) continue;
                    float t; Vector3 n;
                    if (HitBox(c, origin, dir, out t, out n) && t <= best)
                    {
                        best = t; found = true;
                        hit.collider = c; hit.distance = t; hit.point = origin + dir * t; hit.normal = n;
                    }
                }
            }
            return found;
        }

        // Slab test in the collider's own space; the distance is measured back in world space.
        static bool HitBox(Collider c, Vector3 origin, Vector3 dir, out float dist, out Vector3 normal)
        {
            dist = 0; normal = Vector3.zero;
            Transform t = c.transform;
            Vector3 o = t.InverseTransformPoint(origin), e = t.InverseTransformPoint(origin + dir) - o;
            Vector3 min = c.Center - c.Size * 0.5f, max = c.Center + c.Size * 0.5f;
            float t0 = float.NegativeInfinity, t1 = float.PositiveInfinity; int axis = -1; float sign = 0;
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(e[i]) < 1e-9f) { if (o[i] < min[i] || o[i] > max[i]) return false; continue; }
                float a = (min[i] - o[i]) / e[i], b = (max[i] - o[i]) / e[i];
                float s = -1f;
                if (a > b) { float tmp = a; a = b; b = tmp; s = 1f; }
                if (a > t0) { t0 = a; axis = i; sign = s; }
                if (b < t1) t1 = b;
                if (t0 > t1) return false;
            }
            // A ray that starts inside a box does not hit it, as in Unity.
            if (t0 < 0f) return false;
            dist = t0;
            Vector3 ln = Vector3.zero;
            if (axis >= 0) ln[axis] = sign;
            normal = t.TransformDirection(ln).normalized;
            return true;
        }

        static readonly HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();
        static bool Overlap(Collider a, Collider b)
        {
            // Axis-aligned world bounds of both boxes.
            Vector3 amin, amax, bmin, bmax;
            Bounds(a, out amin, out amax); Bounds(b, out bmin, out bmax);
            for (int i = 0; i < 3; i++) if (amax[i] <= bmin[i] || bmax[i] <= amin[i]) return false;
            return true;
        }
        static void Bounds(Collider c, out Vector3 min, out Vector3 max)
        {
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue); max = -min;
            Vector3 h = c.Size * 0.5f;
            for (int i = 0; i < 8; i++)
            {
                Vector3 p = c.transform.TransformPoint(c.Center + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z));
                for (int k = 0; k < 3; k++) { min[k] = Mathf.Min(min[k], p[k]); max[k] = Mathf.Max(max[k], p[k]); }
            }
        }
        static void Notify(Collider to, string message, object argument)
        {
            foreach (Component c in to.gameObject.GetComponents<MonoBehaviour>()) Host.Send(c, message, argument);
        }
        // Moves a body that has just run into a box back along its last step to where the two boxes first touch.
        static void BackToContact(Collider solid, Collider body)
        {
            Rigidbody rb = body.GetComponentInParent<Rigidbody>();
            Vector3 end = rb.transform.position, step = rb.velocity * Time.deltaTime;
            float lo = 0f, hi = 1f;
            for (int i = 0; i < 12; i++)
            {
                float mid = (lo + hi) * 0.5f;
                rb.transform.position = end - step * mid;
                if (Overlap(solid, body)) lo = mid; else hi = mid;
            }
            rb.transform.position = end - step * lo;
        }
        // OnTriggerEnter when a trigger box starts to overlap a box whose object has a Rigidbody, OnCollisionEnter when
        // such a box starts to overlap another box; a body that is not kinematic falls and rests on the boxes it touches.
        internal static void CheckTriggers()
        {
            List<Collider> triggers = new List<Collider>(), bodies = new List<Collider>(), solids = new List<Collider>();
            foreach (GameObject go in Host.Live())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Collider c in go.GetComponents<Collider>())
                {
                    if (!c.enabled) continue;
                    if (c.isTrigger) triggers.Add(c);
                    if (c.GetComponentInParent<Rigidbody>() != null) bodies.Add(c);
                    else if (!c.isTrigger) solids.Add(c);
                }
            }
            HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
            foreach (Collider t in triggers)
                foreach (Collider b in bodies)
                    if (t.gameObject != b.gameObject && Overlap(t, b)) now.Add(new KeyValuePair<Collider, Collider>(t, b));
            foreach (Collider t in solids)
                foreach (Collider b in bodies)
                    if (!b.isTrigger && Overlap(t, b)) now.Add(new KeyValuePair<Collider, Collider>(t, b));
            // Only enter messages are sent here. There is no Stay or Exit message for triggers or
            // collisions, as Unity sends.
            foreach (KeyValuePair<Collider, Collider> p in now)
            {
                if (touching.Contains(p)) continue;
                if (p.Key.isTrigger)
                {
                    Notify(p.Key, "OnTriggerEnter", p.Value);
                    Notify(p.Value, "OnTriggerEnter", p.Key);
                    continue;
                }
                BackToContact(p.Key, p.Value);
                Notify(p.Key, "OnCollisionEnter", new Collision { collider = p.Value });
                Notify(p.Value, "OnCollisionEnter", new Collision { collider = p.Key });
            }
            touching.Clear();
            foreach (KeyValuePair<Collider, Collider> p in now) touching.Add(p);
            foreach (Collider b in bodies)
            {
                Rigidbody rb = b.GetComponentInParent<Rigidbody>();
                if (rb.isKinematic) continue;
                // A body touching any solid box has its velocity set to zero, so it neither
                // bounces nor slides as a Unity body would.
                if (solids.Exists(t => now.Contains(new KeyValuePair<Collider, Collider>(t, b)))) { rb.velocity = Vector3.zero; continue; }
                // Gravity is fixed at Unity's default (0, -9.81, 0), with no Physics.gravity
                // setting to change it.
                if (rb.useGravity) rb.velocity += new Vector3(0, -9.81f, 0) * Time.deltaTime;
                rb.transform.position += rb.velocity * Time.deltaTime;
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public readonly int buildIndex;
        public readonly string name;
        public Scene(int buildIndex, string name) { this.buildIndex = buildIndex; this.name = name; }
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        internal static Scene active = new Scene(-1, "");
        public static event UnityEngine.Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;
        internal static void ResetEvents() { sceneLoaded = null; }
        /// <summary>
        /// This stub always reports Single, whatever mode the load asked for.
        /// </summary>
        internal static void RaiseLoaded(Scene s) { if (sceneLoaded != null) sceneLoaded(s, LoadSceneMode.Single); }
        public static Scene GetActiveScene() { return active; }
        public static int sceneCountInBuildSettings { get { return Host.BuildList.Length; } }
        static int IndexOf(string name)
        {
            int i = Array.IndexOf(Host.BuildList, name);
            if (i < 0) throw new ArgumentException("Scene '" + name + "' is not in the build list");
            return i;
        }
        static void CheckIndex(int index)
        {
            if (index < 0 || index >= Host.BuildList.Length) throw new ArgumentException("Scene index " + index + " is not in the build list");
        }
        public static void LoadScene(string name) { LoadScene(IndexOf(name)); }
        public static void LoadScene(int index)
        {
            CheckIndex(index);
            Host.pendingScene = index;
        }
        /// <summary>
        /// The mode is ignored and the load is queued as Single, while Unity keeps the current
        /// scene for Additive.
        /// </summary>
        public static void LoadScene(string name, LoadSceneMode mode) { LoadScene(name); }
        public static AsyncOperation LoadSceneAsync(string name) { return LoadSceneAsync(IndexOf(name)); }
        /// <summary>
        /// The mode is ignored here as well.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string name, LoadSceneMode mode) { return LoadSceneAsync(IndexOf(name)); }
        public static AsyncOperation LoadSceneAsync(int index)
        {
            CheckIndex(index);
            AsyncOperation op = new AsyncOperation { sceneIndex = index };
            Host.pendingAsync = op;
            return op;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0, T1>(T0 a, T1 b);
    // Persistent calls (target object and public method name, as a scene stores them) are remapped when the
    // object holding the event is copied by Instantiate; runtime listeners are kept as they are.
    public class UnityEvent
    {
        internal readonly System.Collections.Generic.List<UnityAction> calls = new System.Collections.Generic.List<UnityAction>();
        internal readonly System.Collections.Generic.List<System.Tuple<Object, string, object>> persistent = new System.Collections.Generic.List<System.Tuple<Object, string, object>>();
        public void AddListener(UnityAction a) { calls.Add(a); }
        public void AddPersistentListener(Object target, string method, object argument = null) { persistent.Add(System.Tuple.Create(target, method, argument)); }
        public void RemoveAllListeners() { calls.Clear(); }
        public void Invoke()
        {
            foreach (System.Tuple<Object, string, object> p in persistent.ToArray())
            {
                if (p.Item1 == null) continue;
                System.Reflection.MethodInfo m = p.Item1.GetType().GetMethod(p.Item2);
                try { m.Invoke(p.Item1, p.Item3 == null ? null : new[] { p.Item3 }); }
                catch (System.Reflection.TargetInvocationException e) { Debug.LogException(e.InnerException); }
            }
            foreach (UnityAction a in calls.ToArray()) a();
        }
        internal UnityEvent CopyWith(System.Collections.Generic.Dictionary<object, object> map)
        {
            UnityEvent e = (UnityEvent)System.Activator.CreateInstance(GetType());
            e.calls.AddRange(calls);
            foreach (System.Tuple<Object, string, object> p in persistent)
            {
                object t;
                e.persistent.Add(System.Tuple.Create(map.TryGetValue(p.Item1, out t) ? (Object)t : p.Item1, p.Item2, p.Item3));
            }
            return e;
        }
    }
}
