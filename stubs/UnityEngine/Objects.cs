// Stand-in for Unity's object model (not Unity itself): Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform, with the parent/child tree, Find, SendMessage, Invoke,
// coroutines, Destroy, DontDestroyOnLoad and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Every live GameObject sits in Engine.objects, and Find, FindObjectsOfType and the player
    /// loop read that list, skipping destroyed or inactive entries. Transform keeps the
    /// parent/child tree that activeInHierarchy, Root and path lookups walk. Destroying only sets
    /// flags, and == treats a destroyed object as null. Instantiate clones a tree through
    /// CloneTree, repoints fields that referred inside the original to the matching copies, then
    /// wakes the copy.
    /// </summary>
    public class Object
    {
        internal bool destroyed;
        string _name;
        public virtual string name { get { return _name; } set { _name = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return o is Object u ? this == u : (o == null && this == null); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        /// <summary>
        /// Destruction takes effect at once, so == null is true straight after this call and no
        /// OnDestroy runs. Unity finishes destroying only after the current Update loop and calls
        /// OnDestroy.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (o is GameObject go) go.MarkDestroyed();
            else if (o is Component c && c.gameObject != null) { c.gameObject.components.Remove(c); c.destroyed = true; }
            else if (!ReferenceEquals(o, null)) o.destroyed = true;
        }
        /// <summary>
        /// The delay t is ignored and the object is destroyed at once, unlike Unity, which destroys
        /// it after t seconds.
        /// </summary>
        public static void Destroy(Object o, float t) { Destroy(o); }
        public static void DontDestroyOnLoad(Object o)
        {
            var go = o as GameObject ?? (o as Component)?.gameObject;
            if (go != null) go.Root.keep = true;
        }

        public static Object FindObjectOfType(Type t) { return FindObjectsOfType(t).FirstOrDefault(); }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
        public static Object[] FindObjectsOfType(Type t)
        {
            var list = new List<Object>();
            foreach (var go in Engine.objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (t.IsInstanceOfType(go)) list.Add(go);
                list.AddRange(go.components.Where(c => t.IsInstanceOfType(c)));
            }
            return list.ToArray();
        }

        /// <summary>Copies the object's whole tree with its components; references inside the tree
        /// point at the copies.</summary>
        public static Object Instantiate(Object original)
        {
            var src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = src.CloneTree(null, map);
            copy.name = src.name + "(Clone)";
            // The clone takes the original's parent, unlike Unity's Instantiate without a parent
            // argument, which leaves the new object at the root.
            copy.transform.SetParent(src.transform.parent);
            foreach (var pair in map)
                if (pair.Value is Component c && !(c is Transform))
                    foreach (var f in Fields(c.GetType()))
                        if (f.GetValue(c) is Object r && map.TryGetValue(r, out var to)) f.SetValue(c, to);
            copy.TryAwake();
            return original is GameObject ? copy : map[original];
        }

        internal static IEnumerable<FieldInfo> Fields(Type t)
        {
            for (; t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep, activeSelf_ = true;
        Transform _transform;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            bool rect = types.Contains(typeof(RectTransform));
            _transform = rect ? new RectTransform() : new Transform();
            Attach(_transform);
            Engine.objects.Add(this);
            foreach (var t in types) if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
        }

        public Transform transform { get { return _transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelf_; } }
        public bool activeInHierarchy { get { return activeSelf_ && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
        internal GameObject Root { get { var t = transform; while (t.parent != null) t = t.parent; return t.gameObject; } }

        /// <summary>
        /// Activating only runs Awake on components not yet awoken, and no OnEnable or OnDisable is
        /// called, unlike Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf_ = value;
            if (value) TryAwake();
        }

        internal void Attach(Component c) { c.gameObject_ = this; components.Add(c); }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type t)
        {
            var c = (Component)Activator.CreateInstance(t, true);
            c.name = name;
            Attach(c);
            foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.type) == null) AddComponent(r.type);
            if (Engine.deferredAwake != null) Engine.deferredAwake.Add(c);
            else if (activeInHierarchy) c.DoAwake();
            return c;
        }

        internal void TryAwake()
        {
            if (destroyed || !activeInHierarchy) return;
            foreach (var c in components.ToArray()) if (!c.awoken) c.DoAwake();
            foreach (var child in transform.children.ToArray()) child.gameObject.TryAwake();
        }

        public Component GetComponent(Type t) { return components.FirstOrDefault(c => t.IsInstanceOfType(c) && !c.destroyed); }
        public T GetComponent<T>() { return (T)(object)components.FirstOrDefault(c => c is T && !c.destroyed); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>()
        {
            if (activeInHierarchy) { var c = GetComponent<T>(); if (c != null) return c; }
            foreach (var child in transform.children)
            {
                var c = child.gameObject.GetComponentInChildren<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        /// <summary>Finds an active object by name, or by a path of names.</summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.Split('/');
            foreach (var go in Engine.objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                var t = go.transform; bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--) { t = t.parent; ok = t != null && t.name == parts[i]; }
                if (ok) return go;
            }
            return null;
        }

        /// <summary>
        /// A message that no script takes is dropped silently, unlike Unity's default, which logs
        /// an error when no receiver is found.
        /// </summary>
        public void SendMessage(string method, object value = null)
        {
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour mb)
                    mb.Call(method, value == null ? new object[0] : new[] { value });
        }

        /// <summary>Takes this tree out of the scene, as a prefab asset that Instantiate copies into it.</summary>
        public void AsPrefab()
        {
            Engine.objects.Remove(this);
            foreach (var child in transform.children) child.gameObject.AsPrefab();
        }

        internal void MarkDestroyed()
        {
            if (destroyed) return;
            destroyed = true;
            foreach (var c in components) c.destroyed = true;
            foreach (var child in transform.children.ToArray()) child.gameObject.MarkDestroyed();
            if (transform.parent != null) transform.parent.children.Remove(transform);
        }

        internal GameObject CloneTree(Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(name) { activeSelf_ = activeSelf_, tag = tag };
            map[this] = go;
            if (transform is RectTransform rt)
            {
                var nrt = new RectTransform { sizeDelta = rt.sizeDelta };
                go.components.Remove(go._transform); go._transform = nrt; go.Attach(nrt);
            }
            go.transform.localPosition = transform.localPosition;
            go.transform.localScale = transform.localScale;
            map[transform] = go.transform;
            if (parent != null) go.transform.SetParent(parent);
            foreach (var c in components)
            {
                if (c is Transform) continue;
                var copy = c.CloneFor(go);
                map[c] = copy;
            }
            foreach (var child in transform.children.ToArray()) child.gameObject.CloneTree(go.transform, map);
            return go;
        }
    }

    public class Component : Object
    {
        internal GameObject gameObject_;
        internal bool awoken;
        public GameObject gameObject { get { return gameObject_; } }
        public Transform transform { get { return gameObject_.transform; } }
        public override string name { get { return gameObject_ != null ? gameObject_.name : base.name; } set { if (gameObject_ != null) gameObject_.name = value; else base.name = value; } }
        public string tag { get { return gameObject.tag; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type t) { return gameObject.GetComponent(t); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public Renderer renderer { get { return gameObject.renderer; } }
        public AudioSource audio { get { return gameObject.audio; } }
        public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
        public ParticleSystem particleSystem { get { return gameObject.particleSystem; } }
        public void SendMessage(string method, object value = null) { gameObject.SendMessage(method, value); }

        internal virtual void DoAwake() { awoken = true; }
        internal virtual Component CloneFor(GameObject go)
        {
            var c = (Component)MemberwiseClone();
            c.awoken = false; c.destroyed = false;
            go.Attach(c);
            return c;
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field, so setting it calls no OnEnable or OnDisable, unlike Unity's
        /// property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        internal override void DoAwake() { awoken = true; Call("Awake"); }
        internal override Component CloneFor(GameObject go)
        {
            var c = (MonoBehaviour)base.CloneFor(go);
            c.started = false;
            return c;
        }

        /// <summary>Calls a method of this script by name (any access, base types too); an exception is logged, as the engine does.</summary>
        internal void Call(string method, params object[] args)
        {
            var m = Engine.FindMethod(GetType(), method, args.Length);
            if (m == null) return;
            try { m.Invoke(this, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        public static void print(object message) { Debug.Log(message); }

        public void Invoke(string method, float time)
        {
            Engine.invokes.Add(new Engine.Scheduled { owner = this, method = method, time = Time.time + time });
        }
        public void InvokeRepeating(string method, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Scheduled { owner = this, method = method, time = Time.time + time, repeat = Math.Max(repeatRate, 1e-4f) });
        }
        public void CancelInvoke() { Engine.invokes.RemoveAll(s => ReferenceEquals(s.owner, this)); }
        public void CancelInvoke(string method) { Engine.invokes.RemoveAll(s => ReferenceEquals(s.owner, this) && s.method == method); }
        public bool IsInvoking(string method) { return Engine.invokes.Any(s => ReferenceEquals(s.owner, this) && s.method == method); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Start(routine, null); }
        public Coroutine StartCoroutine(string method)
        {
            var m = Engine.FindMethod(GetType(), method, 0);
            return Start((IEnumerator)m.Invoke(this, null), method);
        }
        Coroutine Start(IEnumerator e, string name)
        {
            var r = new Engine.Routine(this, e, name);
            r.Step();
            if (!r.done) Engine.routines.Add(r);
            return new Coroutine { routine = r };
        }
        public void StopCoroutine(string method)
        {
            foreach (var r in Engine.routines) if (ReferenceEquals(r.owner, this) && r.name == method) r.done = true;
        }
        public void StopAllCoroutines()
        {
            foreach (var r in Engine.routines) if (ReferenceEquals(r.owner, this)) r.done = true;
        }
    }

    /// <summary>
    /// There is no rotation here, so position is the parent's position plus the parent's lossy
    /// scale times localPosition, where Unity also applies rotation.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent { get { return _parent; } set { SetParent(value); } }
        public void SetParent(Transform p)
        {
            if (_parent != null) _parent.children.Remove(this);
            _parent = p;
            if (p != null) p.children.Add(this);
        }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int i) { return children[i]; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        public Vector3 lossyScale
        {
            get
            {
                if (_parent == null) return localScale;
                var p = _parent.lossyScale;
                return new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
            }
        }
        public Vector3 position
        {
            get
            {
                if (_parent == null) return localPosition;
                var s = _parent.lossyScale; var p = _parent.position;
                return new Vector3(p.x + s.x * localPosition.x, p.y + s.y * localPosition.y, p.z + s.z * localPosition.z);
            }
            set
            {
                if (_parent == null) { localPosition = value; return; }
                var s = _parent.lossyScale; var p = _parent.position;
                localPosition = new Vector3(Div(value.x - p.x, s.x), Div(value.y - p.y, s.y), Div(value.z - p.z, s.z));
            }
        }
        static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

        /// <summary>A child by name (inactive ones too), or a path of names.</summary>
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (var part in name.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part && !c.destroyed);
                if (t == null) return null;
            }
            return t;
        }
        public Transform FindChild(string name) { return Find(name); }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}
