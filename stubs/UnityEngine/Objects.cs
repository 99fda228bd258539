// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform, Behaviour, MonoBehaviour.
// Unity is not on these machines; this keeps a real hierarchy, finds objects and components, copies prefabs
// and hands life-cycle messages to the player loop in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string _name;
        public virtual string name { get { return _name; } set { _name = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }
        /// <summary>
        /// Only the name is returned here, unlike Unity, which also adds the object's type in
        /// parentheses.
        /// </summary>
        public override string ToString() { return name; }

        public static void Destroy(Object obj) { Host.QueueDestroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { Host.QueueDestroy(obj, t); }
        public static void DestroyImmediate(Object obj) { Host.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj is Component ? ((Component)obj).gameObject : obj as GameObject;
            if (go != null) go.transform.root.gameObject.persistent = true;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Host.Copy(original, null, null, null); }
        public static Object Instantiate(Object original) { return Host.Copy(original, null, null, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Host.Copy(original, null, null, parent); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Host.Copy(original, position, rotation, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Host.Copy(original, position, rotation, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Host.Copy(original, position, rotation, parent); }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Host.Live()) if (go.activeInHierarchy) { T c = go.GetComponent<T>(); if (c != null) return c; }
            return null;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool persistent;
        internal bool isAsset;
        internal Scene scene;
        /// <summary>
        /// Any string can be stored here, unlike Unity, which throws when the tag is not defined in
        /// the project.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            isAsset = Host.buildingAssets;
            scene = SceneManager.active;
            AddComponent<Transform>();
            Host.Register(this);
        }
        public GameObject(string name, params Type[] types) : this(name) { foreach (Type t in types) AddComponent(t); }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfValue; } }
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || isAsset) return false;
                for (Transform t = transform; t != null; t = t.parent) if (!t.gameObject.activeSelfValue) return false;
                return true;
            }
        }
        public bool CompareTag(string t) { return tag == t; }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            bool was = activeInHierarchy;
            activeSelfValue = value;
            bool now = activeInHierarchy;
            if (was != now) Host.ActivationChanged(this, now);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            if (type == typeof(RectTransform) && components.Count > 0)
            {
                // A UI object's Transform is a RectTransform, as in Unity.
                Transform old = transform, rt = (Transform)c;
                rt.localPosition = old.localPosition; rt.localRotation = old.localRotation; rt.localScale = old.localScale;
                rt.parentT = old.parentT;
                if (old.parentT != null) old.parentT.children[old.parentT.children.IndexOf(old)] = rt;
                foreach (Transform ch in old.children) { ch.parentT = rt; rt.children.Add(ch); }
                components[0] = rt;
                return rt;
            }
            components.Add(c);
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.type) == null) AddComponent(r.type);
            Host.ComponentAdded(c);
            return c;
        }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(string type)
        {
            foreach (Component c in components) if (!c.destroyed && c.GetType().Name == type) return c;
            return null;
        }
        public T[] GetComponents<T>()
        {
            List<T> l = new List<T>();
            foreach (Component c in components) if (!c.destroyed && c is T) l.Add((T)(object)c);
            return l.ToArray();
        }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> l = new List<T>();
            Collect(transform, includeInactive, l);
            return l.ToArray();
        }
        static void Collect<T>(Transform t, bool includeInactive, List<T> l)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy && !t.gameObject.isAsset) return;
            l.AddRange(t.gameObject.GetComponents<T>());
            foreach (Transform c in t.children.ToArray()) Collect(c, includeInactive, l);
        }
        public T GetComponentInParent<T>()
        {
            // Inactive parents are searched here too, unlike Unity, which by default returns only
            // components on active GameObjects.
            for (Transform t = transform; t != null; t = t.parent) { T c = t.gameObject.GetComponent<T>(); if (c != null) return c; }
            return default(T);
        }

        public void SendMessage(string method) { foreach (Component c in components.ToArray()) Host.Send(c, method); }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (GameObject go in Host.Live())
                    if (go.transform.parent == null && go.name == parts[0] && go.activeInHierarchy)
                    {
                        Transform t = go.transform.Find(parts[1]);
                        if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    }
                return null;
            }
            foreach (GameObject go in Host.Live()) if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }
        public static GameObject FindGameObjectWithTag(string tag)
        {
            Host.CheckTag(tag);
            foreach (GameObject go in Host.Live()) if (go.tag == tag && go.activeInHierarchy) return go;
            return null;
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            Host.CheckTag(tag);
            List<GameObject> l = new List<GameObject>();
            foreach (GameObject go in Host.Live()) if (go.tag == tag && go.activeInHierarchy) l.Add(go);
            return l.ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public bool CompareTag(string t) { return go.tag == t; }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public Component GetComponent(string type) { return go.GetComponent(type); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return go.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
        public void SendMessage(string method) { go.SendMessage(method); }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                Host.EnabledChanged(this);
            }
        }
        public bool isActiveAndEnabled { get { return _enabled && go.activeInHierarchy; } }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitFor;
        internal float resumeAt;
        internal int yieldFrame;
        internal bool done;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onEnableCalled;

        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
        public Coroutine StartCoroutine(string method)
        {
            MethodInfo m = Host.FindMethod(GetType(), method);
            return StartCoroutine((IEnumerator)m.Invoke(this, null));
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        public void StopCoroutine(IEnumerator routine) { Host.StopCoroutine(this, routine); }
        public void StopCoroutine(string method) { Host.StopCoroutine(this, method); }
        public void StopAllCoroutines() { Host.StopAllCoroutines(this); }
        public void Invoke(string method, float time) { Host.Invoke(this, method, time, -1f); }
        public void InvokeRepeating(string method, float time, float repeat) { Host.Invoke(this, method, time, repeat); }
        public void CancelInvoke() { Host.CancelInvoke(this, null); }
        public void CancelInvoke(string method) { Host.CancelInvoke(this, method); }
        public bool IsInvoking(string method) { return Host.IsInvoking(this, method); }
        public static void print(object message) { Debug.Log(message); }
    }

    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return parentT; } set { SetParent(value, true); } }
        public Transform root { get { Transform t = this; while (t.parentT != null) t = t.parentT; return t; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int i) { return children[i]; }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
        /// <summary>
        /// A transform without a parent always reports 0 here, unlike Unity, which gives its
        /// position among the scene's root objects.
        /// </summary>
        public int GetSiblingIndex() { return parentT == null ? 0 : parentT.children.IndexOf(this); }
        /// <summary>
        /// SetAsLastSibling and SetAsFirstSibling do nothing for a transform without a parent,
        /// unlike Unity, which reorders the scene's root objects.
        /// </summary>
        public void SetAsLastSibling() { if (parentT != null) { parentT.children.Remove(this); parentT.children.Add(this); } }
        public void SetAsFirstSibling() { if (parentT != null) { parentT.children.Remove(this); parentT.children.Insert(0, this); } }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 wp = position; Quaternion wr = rotation; Vector3 ws = lossyScale;
            bool was = go.activeInHierarchy;
            if (parentT != null) parentT.children.Remove(this);
            parentT = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                position = wp; rotation = wr;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(ws.x / ps.x, ws.y / ps.y, ws.z / ps.z);
            }
            bool now = go.activeInHierarchy;
            if (was != now) Host.ActivationChanged(go, now);
        }

        public Vector3 lossyScale { get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); } }
        public Vector3 position
        {
            get { return parentT == null ? localPosition : parentT.TransformPoint(localPosition); }
            set { localPosition = parentT == null ? value : parentT.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
            set
            {
                // Unity keeps a transform's rotation normalized; a zero quaternion becomes identity.
                float m = Mathf.Sqrt(value.x * value.x + value.y * value.y + value.z * value.z + value.w * value.w);
                value = m < 1e-6f ? Quaternion.identity : new Quaternion(value.x / m, value.y / m, value.z / m, value.w / m);
                localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
            }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = localRotation * Vector3.Scale(localScale, p) + localPosition;
            return parentT == null ? v : parentT.TransformPoint(v);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (parentT != null) p = parentT.InverseTransformPoint(p);
            Vector3 v = Quaternion.Inverse(localRotation) * (p - localPosition);
            return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z);
        }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
        public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }

        public void Translate(Vector3 t) { Translate(t, Space.Self); }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
        public void Translate(Vector3 t, Space space) { position += space == Space.World ? t : TransformDirection(t); }
        public void Translate(Vector3 t, Transform relativeTo) { position += relativeTo != null ? relativeTo.TransformDirection(t) : t; }
        public void Rotate(Vector3 euler) { Rotate(euler, Space.Self); }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }
        public void Rotate(float x, float y, float z, Space space) { Rotate(new Vector3(x, y, z), space); }
        public void Rotate(Vector3 euler, Space space)
        {
            Quaternion q = Quaternion.Euler(euler);
            if (space == Space.Self) localRotation = localRotation * q;
            else rotation = q * rotation;
        }
        public void Rotate(Vector3 axis, float angle) { Rotate(axis, angle, Space.Self); }
        public void Rotate(Vector3 axis, float angle, Space space)
        {
            if (space == Space.Self) localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
            else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
        }
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
        public void LookAt(Transform target) { if (target) LookAt(target.position, Vector3.up); }
        public void LookAt(Vector3 target) { LookAt(target, Vector3.up); }
        public void LookAt(Vector3 target, Vector3 worldUp)
        {
            Vector3 d = target - position;
            if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d, worldUp);
        }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children) if (c.name == part && !c.destroyed) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
        public Transform FindChild(string path) { return Find(path); }
        public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.parentT) if (t == p) return true; return false; }
        public void DetachChildren() { foreach (Transform c in children.ToArray()) c.SetParent(null, true); }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// anchoredPosition and sizeDelta are plain fields here, unlike Unity, where setting
        /// anchoredPosition moves the transform and both values depend on the anchors.
        /// </summary>
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
        /// <summary>
        /// The rect here is always centred on the origin and sized by sizeDelta alone, unlike
        /// Unity, where the pivot and the anchors also shape it.
        /// </summary>
        public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }
    }

    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }
}
