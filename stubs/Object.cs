// Stand-in for Unity's UnityEngine object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform. Not Unity's code: a plain replacement that lets the game's scripts run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b) { return !a || !b ? !a && !b : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        /// <summary>
        /// Destruction takes effect at once here and sends no OnDestroy message; Unity delays it
        /// until after the current Update loop and calls OnDestroy on the object's scripts.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (o is GameObject go)
            {
                if (go.transform.parent) go.transform.parent.children.Remove(go.transform);
                foreach (var g in go.Tree()) { g.destroyed = true; GameObject.all.Remove(g); g.components.ForEach(c => c.destroyed = true); }
            }
            else if (o is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
        }

        public static void DontDestroyOnLoad(Object o) { ((o as GameObject) ?? ((Component)o).gameObject).keep = true; }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Instantiate(original, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Instantiate(original, t => { t.position = position; t.rotation = rotation; });
        }

        /// <summary>Deep copy of the GameObject tree: the fields Unity serializes (public or [SerializeField])
        /// are copied, references into the copied tree point at the copies.</summary>
        static T Instantiate<T>(T original, Action<Transform> place) where T : Object
        {
            var root = (original as GameObject) ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<object, object>();
            foreach (var g in root.Tree())
            {
                // Every copy keeps its original's name; Unity appends "(Clone)" to the name of the
                // copied root.
                map[g] = new GameObject(g.name) { active = g.active };
                foreach (var c in g.components) map[c] = Activator.CreateInstance(c.GetType(), true);
            }
            foreach (var pair in map) Copy(pair.Key, pair.Value, map);
            var t = ((GameObject)map[root]).transform;
            t.parentTransform = null;
            t.localPosition = root.transform.position;
            t.localRotation = root.transform.rotation;
            place?.Invoke(t);
            Engine.Wake(t.gameObject);
            return (T)map[original];
        }

        static void Copy(object src, object dst, Dictionary<object, object> map)
        {
            for (var t = src.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                        f.SetValue(dst, Remap(f.GetValue(src), map));
        }

        static object Remap(object v, Dictionary<object, object> map)
        {
            if (v is Object && map.ContainsKey(v)) return map[v];
            if (v is Array a)
            {
                var b = (Array)a.Clone();
                for (int i = 0; i < a.Length; i++) b.SetValue(Remap(a.GetValue(i), map), i);
                return b;
            }
            if (v is IList l && v.GetType().IsGenericType)
            {
                var n = (IList)Activator.CreateInstance(v.GetType());
                foreach (var x in l) n.Add(Remap(x, map));
                return n;
            }
            return v;
        }
    }

    public class GameObject : Object
    {
        public static List<GameObject> all = new List<GameObject>();
        public List<Component> components = new List<Component>();
        public Transform transform;
        public string tag = "Untagged";
        public int layer;
        internal bool active = true, keep;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool b)
        {
            active = b;
            Engine.Wake(this);
        }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T), true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour m && activeInHierarchy) Engine.Awaken(m);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T GetComponentInChildren<T>() { return Find<T>(false).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return Find<T>(includeInactive).ToArray(); }

        IEnumerable<T> Find<T>(bool inactive)
        {
            return inactive || activeInHierarchy
                ? components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.Find<T>(inactive)))
                : Enumerable.Empty<T>();
        }

        /// <summary>This object and every object below it.</summary>
        internal IEnumerable<GameObject> Tree()
        {
            return new[] { this }.Concat(transform.children.ToList().SelectMany(c => c.gameObject.Tree()));
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        /// <summary>
        /// Setting name on a component stores it in the inherited field, which this getter never
        /// reads; in Unity it renames the GameObject.
        /// </summary>
        public override string name { get { return gameObject.name; } }
        public string tag { get { return gameObject.tag; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public List<Transform> children = new List<Transform>();
        [SerializeField]
        internal Transform parentTransform;

        public Transform parent { get { return parentTransform; } }

        public void SetParent(Transform p)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            if (parentTransform) parentTransform.children.Remove(this);
            parentTransform = p;
            if (p) p.children.Add(this);
            position = pos;
            rotation = rot;
            Engine.Wake(gameObject);
        }

        public Vector3 position
        {
            // Positions ignore scale, which this Transform does not have; Unity scales a child's
            // localPosition by its parents' scale.
            get { return parent ? parent.position + parent.rotation * localPosition : localPosition; }
            set { localPosition = parent ? Quaternion.Inverse(parent.rotation) * (value - parent.position) : value; }
        }

        public Quaternion rotation
        {
            get { return parent ? parent.rotation * localRotation : localRotation; }
            set { localRotation = parent ? Quaternion.Inverse(parent.rotation) * value : value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        public void Translate(Vector3 v) { position += rotation * v; }
        public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
        public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }
        public Transform FindChild(string n) { return children.Find(c => c.name == n); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
}
