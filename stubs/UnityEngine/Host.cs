// Stand-in for the Unity engine's player loop: the life-cycle messages found by reflection, coroutines, Invoke,
// Destroy at the end of the frame, scene loads over the build list that the host program hands in.
// Unity is not on these machines; a host program (example/, tests/) drives it one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>
        /// Each frame advances a fixed 1/40 second here, and Frame calls FixedUpdate exactly once
        /// per frame. Unity's frame time varies, and it runs FixedUpdate zero or more times per
        /// frame on its own fixed timestep.
        /// </summary>
        public const float FrameTime = 1f / 40f;
        // Scene names by build index, and the host's builder that fills a scene with its objects.
        public static string[] BuildList = new string[0];
        public static Action<string> SceneBuilder;
        // Placeholder prefabs for Resources.Load, by path.
        public static readonly Dictionary<string, Object> Assets = new Dictionary<string, Object>();
        // The tags the project defines; Unity throws on a tag that is not defined.
        public static HashSet<string> Tags;
        public static bool QuitRequested;
        public static int frameCount;
        internal static bool buildingAssets, buildingScene;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> pendingWake = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        class Invocation { public MonoBehaviour owner; public string method; public float at, repeat; }
        static readonly List<Invocation> invocations = new List<Invocation>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static int pendingScene = -1;
        internal static AsyncOperation pendingAsync, loadingAsync;

        // Clears every object and setting, for a fresh start of the program.
        public static void Reset()
        {
            foreach (GameObject go in Roots()) DestroyNow(go);
            objects.Clear(); pendingWake.Clear(); coroutines.Clear(); destroyQueue.Clear(); invocations.Clear();
            Assets.Clear();
            pendingScene = -1; pendingAsync = null; loadingAsync = null; QuitRequested = false; frameCount = 0;
            Time.Reset(); Input.Clear(); SceneManager.ResetEvents();
            SceneManager.active = new Scene(-1, "");
            PlayerPrefs.Load();
        }

        // Builds placeholder assets (prefabs) that are never part of a scene.
        public static void BuildAssets(Action build)
        {
            buildingAssets = true;
            try { build(); } finally { buildingAssets = false; }
        }

        internal static void Register(GameObject go) { if (!go.isAsset) objects.Add(go); }
        internal static IEnumerable<GameObject> Live()
        {
            foreach (GameObject go in objects.ToArray()) if (!go.destroyed) yield return go;
        }
        public static GameObject[] Roots()
        {
            List<GameObject> l = new List<GameObject>();
            foreach (GameObject go in Live()) if (go.transform.parent == null) l.Add(go);
            return l.ToArray();
        }
        internal static void CheckTag(string tag)
        {
            // While Tags is null, any tag passes this check, so an undefined tag throws only once
            // the host program has filled Tags.
            if (Tags != null && !Tags.Contains(tag)) throw new UnityException("Tag: " + tag + " is not defined.");
        }

        internal static MethodInfo FindMethod(Type t, string name)
        {
            string key = t.FullName + ":" + name;
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
            {
                for (Type c = t; c != null && c != typeof(MonoBehaviour) && m == null; c = c.BaseType)
                    foreach (MethodInfo mi in c.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (mi.Name == name) { m = mi; break; }
                methods[key] = m;
            }
            return m;
        }
        // Calls a message on a script; a message that returns IEnumerator runs as a coroutine, as in Unity.
        internal static void Send(Component c, string message, params object[] args)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || mb.destroyed) return;
            MethodInfo m = FindMethod(mb.GetType(), message);
            if (m == null) return;
            object[] a = m.GetParameters().Length == 0 ? null : args;
            object r;
            try { r = m.Invoke(mb, a); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return; }
            IEnumerator routine = r as IEnumerator;
            if (routine != null) StartCoroutine(mb, routine);
        }

        internal static void ComponentAdded(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || c.go.isAsset) return;
            if (buildingScene) { pendingWake.Add(mb); return; }
            Wake(mb);
        }
        static void Wake(MonoBehaviour mb)
        {
            if (mb.destroyed || !mb.go.activeInHierarchy) return;
            if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
            if (mb.enabled && !mb.onEnableCalled && mb.go.activeInHierarchy && !mb.destroyed) { mb.onEnableCalled = true; Send(mb, "OnEnable"); }
        }
        static void Sleep(MonoBehaviour mb)
        {
            if (mb.onEnableCalled) { mb.onEnableCalled = false; Send(mb, "OnDisable"); }
        }
        internal static void EnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || mb.go.isAsset || buildingScene || !mb.go.activeInHierarchy) return;
            if (b.enabled) Wake(mb); else Sleep(mb);
        }
        static void Subtree(Transform t, List<GameObject> l)
        {
            l.Add(t.gameObject);
            foreach (Transform c in t.children.ToArray()) Subtree(c, l);
        }
        internal static void ActivationChanged(GameObject go, bool active)
        {
            if (go.isAsset || buildingScene) return;
            List<GameObject> l = new List<GameObject>();
            Subtree(go.transform, l);
            foreach (GameObject g in l)
            {
                if (active && !g.activeInHierarchy) continue;
                foreach (Component c in g.components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null) continue;
                    if (active) Wake(mb);
                    else { Sleep(mb); StopAllCoroutines(mb); }
                }
            }
        }

        // ---- coroutines and Invoke ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            // Starting a coroutine on an inactive object silently returns a coroutine that is
            // already done. Unity logs an error in this case.
            if (!owner.go.activeInHierarchy) { co.done = true; return co; }
            coroutines.Add(co);
            Step(co);
            return co;
        }
        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine co in coroutines) if (co.owner == owner && co.stack.Contains(routine)) co.done = true;
        }
        internal static void StopCoroutine(MonoBehaviour owner, string method)
        {
            foreach (Coroutine co in coroutines)
                if (co.owner == owner && co.stack.Count > 0 && co.stack.ToArray()[co.stack.Count - 1].GetType().Name.Contains("<" + method + ">")) co.done = true;
        }
        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines) if (co.owner == owner) co.done = true;
        }
        // Runs a coroutine until its next yield.
        static void Step(Coroutine co)
        {
            co.waitFor = null;
            while (!co.done)
            {
                if (co.owner.destroyed || !co.owner.go.activeInHierarchy) { co.done = true; return; }
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.done = true; return; }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { co.done = true; return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
                WaitForSeconds ws = y as WaitForSeconds;
                if (ws != null) co.resumeAt = Time.time + ws.seconds;
                WaitForSecondsRealtime wr = y as WaitForSecondsRealtime;
                if (wr != null) co.resumeAt = Time.realtimeSinceStartup + wr.seconds;
                co.waitFor = y ?? "frame";
                co.yieldFrame = frameCount;
                return;
            }
        }
        static bool Ready(Coroutine co)
        {
            object w = co.waitFor;
            if (frameCount <= co.yieldFrame) return false;
            if (w is WaitForSeconds) return Time.time >= co.resumeAt - 1e-5f;
            if (w is WaitForSecondsRealtime) return Time.realtimeSinceStartup >= co.resumeAt - 1e-5f;
            if (w is Coroutine) return ((Coroutine)w).done;
            if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
            if (w is WaitForEndOfFrame) return false;
            return true;
        }
        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                bool eof = co.waitFor is WaitForEndOfFrame;
                if (endOfFrame ? eof : Ready(co)) Step(co);
            }
            coroutines.RemoveAll(c => c.done);
        }
        internal static void Invoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invocations.Add(new Invocation { owner = owner, method = method, at = Time.time + time, repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invocations.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
        }
        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return invocations.Exists(i => i.owner == owner && i.method == method);
        }
        static void RunInvocations()
        {
            foreach (Invocation i in invocations.ToArray())
            {
                if (i.owner.destroyed) { invocations.Remove(i); continue; }
                if (Time.time < i.at - 1e-5f || !i.owner.go.activeInHierarchy) continue;
                if (i.repeat > 0) i.at += i.repeat; else invocations.Remove(i);
                Send(i.owner, i.method);
            }
        }

        // ---- destroy ----
        internal static void QueueDestroy(Object obj, float t)
        {
            if ((object)obj == null) return;
            destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }
        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.destroyed) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                List<GameObject> l = new List<GameObject>();
                Subtree(go.transform, l);
                foreach (GameObject g in l)
                    foreach (Component c in g.components.ToArray()) DestroyComponent(c);
                foreach (GameObject g in l) g.destroyed = true;
                if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
                objects.RemoveAll(g => g.destroyed);
                return;
            }
            Component comp = obj as Component;
            if (comp != null) { DestroyComponent(comp); comp.go.components.Remove(comp); }
        }
        // Destroys what Destroy queued for this time or earlier.
        static void FlushDestroyed()
        {
            foreach (KeyValuePair<Object, float> kv in destroyQueue.ToArray())
                if (Time.time >= kv.Value - 1e-5f) { destroyQueue.Remove(kv); DestroyNow(kv.Key); }
        }
        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                Sleep(mb);
                if (mb.awoken) Send(mb, "OnDestroy");
                StopAllCoroutines(mb);
                CancelInvoke(mb, null);
            }
            c.destroyed = true;
        }

        // ---- instantiate ----
        internal static Object Copy(Object original, Vector3? pos, Quaternion? rot, Transform parent)
        {
            GameObject src = original is Component ? ((Component)original).gameObject : (GameObject)original;
            Dictionary<object, object> map = new Dictionary<object, object>();
            bool wasBuilding = buildingScene;
            buildingScene = true;
            GameObject copy;
            try { copy = CopyTree(src, map); }
            finally { buildingScene = wasBuilding; }
            foreach (KeyValuePair<object, object> kv in map)
            {
                Component c = kv.Value as Component;
                if (c != null && !(c is Transform)) CopyFields(kv.Key, c, map);
            }
            copy.name = src.name + "(Clone)";
            if (parent != null) copy.transform.SetParent(parent, false);
            if (pos.HasValue) copy.transform.position = pos.Value;
            if (rot.HasValue) copy.transform.rotation = rot.Value;
            if (!wasBuilding)
                foreach (object o in map.Values) { MonoBehaviour mb = o as MonoBehaviour; if (mb != null) { pendingWake.Remove(mb); Wake(mb); } }
            return original is Component ? (Object)map[original] : copy;
        }
        static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            bool wasAssets = buildingAssets;
            buildingAssets = false;
            GameObject go = new GameObject(src.name);
            buildingAssets = wasAssets;
            if (src.transform is RectTransform)
            {
                RectTransform r = go.AddComponent<RectTransform>(), sr = (RectTransform)src.transform;
                r.sizeDelta = sr.sizeDelta; r.anchoredPosition = sr.anchoredPosition;
            }
            go.tag = src.tag; go.layer = src.layer; go.activeSelfValue = src.activeSelfValue;
            map[src] = go;
            Transform st = src.transform, t = go.transform;
            map[st] = t;
            t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = go;
                go.components.Add(n);
                map[c] = n;
                MonoBehaviour mb = n as MonoBehaviour;
                if (mb != null) pendingWake.Add(mb);
            }
            foreach (Transform ch in st.children)
            {
                GameObject cc = CopyTree(ch.gameObject, map);
                cc.transform.parentT = t;
                t.children.Add(cc.transform);
            }
            return go;
        }
        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (Type ty = src.GetType(); ty != null && ty != typeof(Object); ty = ty.BaseType)
                foreach (FieldInfo f in ty.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.DeclaringType == typeof(Component) || f.DeclaringType == typeof(MonoBehaviour)) continue;
                    // Every instance field is copied, private and non-serialized ones included,
                    // whereas Unity's Instantiate copies only serialized data. References that are
                    // not remapped are shared by the original and the copy, so a List field points
                    // to the same list in both. Unity gives the copy its own serialized lists.
                    object v = f.GetValue(src), m;
                    if (v != null && map.TryGetValue(v, out m)) v = m;
                    else if (v is Material) v = ((Material)v).Clone();
                    else if (v is Array && !(v is string))
                    {
                        Array arr = (Array)((Array)v).Clone();
                        for (int i = 0; i < arr.Length; i++) { object e = arr.GetValue(i); if (e != null && map.TryGetValue(e, out m)) arr.SetValue(m, i); }
                        v = arr;
                    }
                    else if (v is Events.UnityEvent) v = ((Events.UnityEvent)v).CopyWith(map);
                    f.SetValue(dst, v);
                }
        }

        // ---- scenes ----
        internal static void LoadSceneNow(int index)
        {
            foreach (GameObject go in Live())
                if (go.transform.parent == null && !go.persistent) DestroyNow(go);
            destroyQueue.RemoveAll(kv => kv.Key.destroyed);
            Scene s = new Scene(index, BuildList[index]);
            SceneManager.active = s;
            buildingScene = true;
            try { if (SceneBuilder != null) SceneBuilder(s.name); }
            finally { buildingScene = false; }
            Debug.Log("[scene] " + s.name + " (" + index + ")");
            foreach (MonoBehaviour mb in pendingWake.ToArray()) { pendingWake.Remove(mb); Wake(mb); }
            // Copies that destroy themselves in Awake are gone before any Start, as in Unity.
            FlushDestroyed();
            if (loadingAsync != null) { loadingAsync.isDone = true; loadingAsync = null; }
            SceneManager.RaiseLoaded(s);
            foreach (GameObject go in Live())
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour && ((MonoBehaviour)c).isActiveAndEnabled) Send(c, "OnLevelWasLoaded", index);
        }

        // ---- one frame ----
        public static void Frame()
        {
            Time.BeginFrame(FrameTime);
            List<MonoBehaviour> live = new List<MonoBehaviour>();
            foreach (GameObject go in Live())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components) if (c is MonoBehaviour) live.Add((MonoBehaviour)c);
            foreach (MonoBehaviour mb in live) if (mb.isActiveAndEnabled && mb.awoken && !mb.started) { mb.started = true; Send(mb, "Start"); }
            foreach (MonoBehaviour mb in live) if (mb.isActiveAndEnabled && mb.started) Send(mb, "FixedUpdate");
            Physics.CheckTriggers();
            foreach (MonoBehaviour mb in live) if (mb.isActiveAndEnabled && mb.started) Send(mb, "Update");
            RunInvocations();
            RunCoroutines(false);
            if (pendingAsync != null) pendingAsync.Advance();
            foreach (MonoBehaviour mb in live) if (mb.isActiveAndEnabled && mb.started) Send(mb, "LateUpdate");
            // OnGUI runs once per frame here. Unity calls it once for each GUI event, which is
            // often several times a frame.
            foreach (MonoBehaviour mb in live) if (mb.isActiveAndEnabled && mb.started) Send(mb, "OnGUI");
            RunCoroutines(true);
            FlushDestroyed();
            if (pendingScene >= 0) { int i = pendingScene; pendingScene = -1; LoadSceneNow(i); }
            Input.EndFrame();
            frameCount++;
        }

        // Runs frames for the given scaled-free span of seconds.
        public static void Run(float seconds)
        {
            int n = Mathf.CeilToInt(seconds / FrameTime - 1e-4f);
            for (int i = 0; i < n && !QuitRequested; i++) Frame();
        }
    }

    public class UnityException : Exception { public UnityException(string m) : base(m) { } }

    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public class WaitForSecondsRealtime : YieldInstruction { internal float seconds; public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; } }
    public class WaitForEndOfFrame : YieldInstruction { }
    public class WaitForFixedUpdate : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        internal int sceneIndex;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation = true;
        // Loading takes a few frames: progress rises to 0.9, then the scene is activated.
        internal void Advance()
        {
            // Progress rises by a fixed 0.3 per frame, so 0.9 is reached on the third call and
            // activation can happen on the fourth. Unity's progress follows the real loading work.
            if (progress < 0.9f) progress = Mathf.Min(0.9f, progress + 0.3f);
            else if (allowSceneActivation && Host.pendingScene < 0)
            {
                Host.pendingAsync = null;
                Host.pendingScene = sceneIndex;
                progress = 1f;
                Host.loadingAsync = this;
            }
        }
    }
}
