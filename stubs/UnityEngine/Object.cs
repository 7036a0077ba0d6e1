// Engine stand-in: UnityEngine.Object, GameObject, Component, Behaviour and MonoBehaviour.
// Holds the object hierarchy and sends Unity's messages; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal static int nextId = 1;
        internal int id = nextId++;
        internal bool destroyed;
        string objName = "";

        public virtual string name { get { return objName; } set { objName = value; } }

        internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a)) return IsNull(b);
            if (IsNull(b)) return false;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override int GetHashCode() { return id; }
        public override string ToString() { return destroyed ? "null" : name + " (" + GetType().FullName + ")"; }

        public static void Destroy(Object obj, float t = 0f)
        {
            if (IsNull(obj)) return;
            if (t > 0f) { PlayerLoop.Schedule(t, () => Destroy(obj)); return; }
            PlayerLoop.destroyLater.Add(obj);
        }
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets = false) { if (!IsNull(obj)) obj.DestroyNow(); }
        internal virtual void DestroyNow() { destroyed = true; }
        /// <summary>
        /// The body is empty, so this stub keeps nothing across scene loads, unlike Unity, where
        /// the target survives loading a new scene.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }
        [Obsolete("use Object.Destroy instead.")]
        public static void DestroyObject(Object obj, float t = 0f) { Destroy(obj, t); }

        public static T Instantiate<T>(T original) where T : Object { return (T)Copy(original, null); }
        /// <summary>
        /// The worldPositionStays argument is ignored here (and on the non-generic overload below).
        /// The copy is parented keeping its local position, rotation and scale, unlike Unity, which
        /// keeps the world position when that argument is true.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays = false) where T : Object { return (T)Copy(original, parent); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Copy(original, position, rotation, null); }
        public static Object Instantiate(Object original, Transform parent = null, bool worldPositionStays = false) { return Copy(original, parent); }

        static Object Copy(Object original, Vector3 position, Quaternion rotation, Transform parent)
        {
            var o = Copy(original, parent);
            var t = o is GameObject g ? g.transform : (o as Component)?.transform;
            if (t != null) { t.position = position; t.rotation = rotation; }
            return o;
        }
        static Object Copy(Object original, Transform parent)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject go) return GameObject.Clone(go, parent);
            if (original is Component c)
            {
                var copy = GameObject.Clone(c.gameObject, parent);
                int index = c.gameObject.components.IndexOf(c);
                return copy.components[index];
            }
            var clone = (Object)original.MemberwiseClone();
            clone.destroyed = false;
            clone.id = nextId++;
            return clone;
        }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
        public static Object[] FindObjectsOfType(Type type)
        {
            var list = new List<Object>();
            foreach (var go in GameObject.all.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (type.IsAssignableFrom(typeof(GameObject))) list.Add(go);
                foreach (var c in go.components) if (type.IsInstanceOfType(c)) list.Add(c);
            }
            return list.ToArray();
        }
    }

    public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        internal bool asset;
        internal bool assetActive;

        public GameObject() : this("New Game Object") { }

        /// <summary>A primitive shape: nothing is drawn, so it is an object named after it with its collider.</summary>
        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            var go = new GameObject(type.ToString());
            // Only the sphere and the cube get a collider here, and no shape gets a mesh filter or
            // renderer. Unity gives every primitive a mesh filter, a mesh renderer and a collider:
            // a capsule collider for the capsule and cylinder, and a mesh collider for the plane
            // and quad.
            if (type == PrimitiveType.Sphere) go.AddComponent<SphereCollider>();
            else if (type == PrimitiveType.Cube) go.AddComponent<BoxCollider>();
            return go;
        }

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            all.Add(this);
            components.Add(new Transform { gameObjectRef = this });
            foreach (var t in types) AddComponent(t);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is accepted as a tag in this stub, unlike Unity, which throws when the tag is
        /// not defined in the project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !active) return false;
                var p = transform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value || destroyed) return;
            bool was = activeInHierarchy;
            active = value;
            bool now = activeInHierarchy;
            if (was != now) transform.ForEachInHierarchy(g => g.ActivationChanged(now), false);
        }

        internal void ActivationChanged(bool now)
        {
            foreach (var c in components.ToArray())
            {
                var b = c as Behaviour;
                if (b == null || c.destroyed) continue;
                if (now) b.Activate();
                else if (b.enabledState && b.awoken) PlayerLoop.Send(b, "OnDisable");
            }
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform) || type == typeof(RectTransform))
            {
                if (type == typeof(RectTransform) && !(components[0] is RectTransform)) ReplaceTransform(new RectTransform());
                return components[0];
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObjectRef = this;
            components.Add(c);
            if (c is Behaviour b && activeInHierarchy) b.Activate();
            return c;
        }

        internal void ReplaceTransform(Transform t)
        {
            var old = transform;
            t.gameObjectRef = this;
            t.CopyFrom(old);
            t.TakeLinks(old);
            components[0] = t;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
        public Component GetComponent(string type) { return components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type); }
        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray(); }
        public Component[] GetComponents(Type type) { return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            var list = new List<Component>();
            transform.ForEachInHierarchy(g =>
            {
                if (includeInactive || g.activeInHierarchy) list.AddRange(g.GetComponents(type));
            }, includeInactive);
            return list.ToArray();
        }
        /// <summary>
        /// Inactive objects on the way up are searched too in this stub, unlike Unity, whose
        /// parameterless form skips components on inactive game objects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null && !(c is Object o && o == null)) return c;
            }
            return default(T);
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                var parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                var root = all.FirstOrDefault(g => !g.destroyed && g.activeInHierarchy && g.transform.parent == null && g.name == parts[0]);
                var t = root == null ? null : root.transform.Find(parts[1]);
                return t == null || !t.gameObject.activeInHierarchy ? null : t.gameObject;
            }
            return all.FirstOrDefault(g => !g.destroyed && g.activeInHierarchy && g.name == name);
        }
        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return all.Where(g => !g.destroyed && g.activeInHierarchy && g.tag == tag).ToArray(); }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            bool wasActive = activeInHierarchy;
            foreach (Transform child in transform.Cast<Transform>().ToArray()) child.gameObject.DestroyNow();
            foreach (var c in components.ToArray().Reverse())
            {
                if (c is Behaviour b && b.awoken)
                {
                    if (wasActive && b.enabledState) PlayerLoop.Send(b, "OnDisable");
                    PlayerLoop.Send(b, "OnDestroy");
                }
                c.destroyed = true;
            }
            transform.SetParent(null);
            destroyed = true;
            all.Remove(this);
        }

        internal static GameObject Clone(GameObject source, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            var copy = CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map)
            {
                if (!(pair.Value is Component c)) continue;
                for (var type = c.GetType(); type != null && type != typeof(Component); type = type.BaseType)
                {
                    foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var value = f.GetValue(c);
                        if (value is Object v && map.TryGetValue(v, out var mapped)) f.SetValue(c, mapped);
                        // A copy has collections of its own: a list keeps its items (those of the copied tree are
                        // the copy's), a dictionary (never serialized) starts empty.
                        else if (value is System.Collections.IDictionary) f.SetValue(c, Activator.CreateInstance(value.GetType()));
                        else if (value is System.Collections.IList list && !(value is Array))
                        {
                            var items = (System.Collections.IList)Activator.CreateInstance(value.GetType(), list);
                            for (int i = 0; i < items.Count; i++) if (items[i] is Object item && map.TryGetValue(item, out var mappedItem)) items[i] = mappedItem;
                            f.SetValue(c, items);
                        }
                    }
                }
            }
            if (parent != null) copy.transform.SetParent(parent, false);
            if (copy.activeInHierarchy) copy.transform.ForEachInHierarchy(g => g.ActivationChanged(true), false);
            return copy;
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.asset ? source.assetActive : source.active };
            map[source] = copy;
            copy.transform.CopyFrom(source.transform);
            if (source.transform is RectTransform) copy.ReplaceTransform((Transform)source.transform.CloneComponent());
            map[source.transform] = copy.transform;
            foreach (var c in source.components.Skip(1))
            {
                if (c.destroyed) continue;
                var cc = c.CloneComponent();
                cc.gameObjectRef = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform)
            {
                var childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.SetParent(copy.transform, false);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        internal GameObject gameObjectRef;
        public GameObject gameObject { get { return gameObjectRef; } }
        public Transform transform { get { return gameObjectRef.transform; } }
        public override string name { get { return gameObjectRef.name; } set { gameObjectRef.name = value; } }

        internal Component CloneComponent()
        {
            var c = (Component)MemberwiseClone();
            c.destroyed = false;
            c.id = nextId++;
            if (c is Behaviour b) b.ResetState();
            return c;
        }

        public T GetComponent<T>() { return gameObjectRef.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObjectRef.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObjectRef.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObjectRef.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return gameObjectRef.GetComponentInParent<T>(); }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            if (this is Transform) { gameObjectRef.DestroyNow(); return; }
            if (this is Behaviour b && b.awoken)
            {
                if (b.isActiveAndEnabled) PlayerLoop.Send(b, "OnDisable");
                PlayerLoop.Send(b, "OnDestroy");
            }
            destroyed = true;
            gameObjectRef.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledState = true;
        internal bool awoken;
        internal bool started;

        internal void ResetState() { awoken = false; started = false; }

        public bool enabled
        {
            get { return enabledState; }
            set
            {
                if (enabledState == value) return;
                enabledState = value;
                if (!awoken || !gameObject.activeInHierarchy) return;
                PlayerLoop.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled { get { return enabledState && !destroyed && gameObject.activeInHierarchy; } }

        internal void Activate()
        {
            if (!awoken)
            {
                awoken = true;
                if (this is MonoBehaviour || this is Video.VideoPlayer) PlayerLoop.Register(this);
                PlayerLoop.Send(this, "Awake");
            }
            if (enabledState && !destroyed) PlayerLoop.Send(this, "OnEnable");
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return PlayerLoop.StartCoroutine(this, routine); }
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            var m = PlayerLoop.FindMethod(GetType(), methodName);
            return StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }));
        }
        public void StopCoroutine(Coroutine routine) { PlayerLoop.StopCoroutine(this, routine, null); }
        public void StopCoroutine(IEnumerator routine) { PlayerLoop.StopCoroutine(this, null, routine); }
        public void StopCoroutine(string methodName) { PlayerLoop.StopCoroutines(this, methodName); }
        public void StopAllCoroutines() { PlayerLoop.StopCoroutines(this, null); }

        public void Invoke(string methodName, float time) { PlayerLoop.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { PlayerLoop.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { PlayerLoop.CancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { PlayerLoop.CancelInvoke(this, methodName); }
        public bool IsInvoking(string methodName) { return PlayerLoop.IsInvoking(this, methodName); }
    }
}
