// Stand-in for the Unity engine (UnityEngine): objects, components, transforms and behaviours, with only
// the members that this project calls. Not the engine: a plain model of its scene so the scripts can run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// In this stub a component keeps its own name, empty unless set. In Unity, a component's
        /// name is its GameObject's name.
        /// </summary>
        public string name { get; set; } = "";
        /// <summary>
        /// A destroyed object is still not null here, because == is not overloaded as it is in
        /// Unity. LeanTween.move checks this flag instead.
        /// </summary>
        internal bool destroyed;

        public static GameObject Instantiate(GameObject original) => Instantiate(original, null);

        /// <summary>Clones the whole hierarchy; public fields that point inside the original point at the clone.</summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            GameObject clone = original.CloneTree(map);
            clone.name = original.name + "(Clone)";
            foreach (var pair in map)
            {
                if (pair.Key is Component from)
                {
                    // Only public fields are carried over. Unity also copies [SerializeField]
                    // private fields, and it copies plain serializable class values that this stub
                    // shares with the original.
                    foreach (FieldInfo field in from.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                    {
                        field.SetValue(pair.Value, Remap(field.GetValue(from), map));
                    }
                }
            }
            if (parent != null)
            {
                clone.transform.SetParent(parent, false);
            }
            StandIn.Awaken(clone);
            return clone;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object clone) ? clone : o;
            }
            if (value is IList list && list.GetType().IsArray)
            {
                var copy = (IList)((Array)value).Clone();
                for (int i = 0; i < copy.Count; i++) copy[i] = Remap(copy[i], map);
                return copy;
            }
            if (value is IList generic && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in generic) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }

        /// <summary>
        /// Passing anything that is not a GameObject, such as a component, throws
        /// InvalidCastException in this stub. Unity would remove the component.
        /// </summary>
        public static void Destroy(Object obj) => StandIn.Destroy((GameObject)obj, -1);

        public static void Destroy(Object obj, float t) => StandIn.Destroy((GameObject)obj, t);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.Attach(this);
            components.Add(transform);
            StandIn.roots.Add(this);
        }

        public GameObject gameObject => this;

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal bool InScene
        {
            get
            {
                Transform root = transform;
                while (root.parent != null) root = root.parent;
                return StandIn.roots.Contains(root.gameObject);
            }
        }

        public void SetActive(bool value)
        {
            active = value;
            if (value) StandIn.Awaken(this);
        }

        public T AddComponent<T>() where T : Component
        {
            var component = (T)Activator.CreateInstance(typeof(T), true);
            component.Attach(this);
            components.Add(component);
            StandIn.Awaken(this);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t) return t;
            }
            return default;
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (Component c in components)
            {
                if (c is T t) found.Add(t);
            }
            return found.ToArray();
        }

        /// <summary>The first active object of that name in the scene.</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in StandIn.SceneObjects())
            {
                if (go.name == name && go.activeInHierarchy) return go;
            }
            return null;
        }

        internal GameObject CloneTree(Dictionary<Object, Object> map)
        {
            var clone = new GameObject(name) { active = active };
            map[this] = clone;
            map[transform] = clone.transform;
            foreach (Component c in components)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(clone);
                clone.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.CloneTree(map).transform.SetParent(clone.transform, false);
            }
            return clone;
        }
    }

    public class Component : Object
    {
        GameObject owner;

        public GameObject gameObject => owner;

        public Transform transform => owner.transform;

        internal void Attach(GameObject go) => owner = go;

        public T GetComponent<T>() => owner.GetComponent<T>();

        public T[] GetComponents<T>() => owner.GetComponents<T>();
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        /// <summary>World position; the stand-in keeps no local space.</summary>
        public Vector3 position;

        public Transform parent => parentTransform;

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// worldPositionStays is ignored here. Because position is world space, a child never moves
        /// with its new parent, whereas Unity with false keeps the local position.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            else StandIn.roots.Remove(gameObject);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            else StandIn.roots.Add(gameObject);
        }

        /// <summary>A child by name, or a path of names such as "a/b".</summary>
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                current = current.children.Find(c => c.gameObject.name == part);
                if (current == null) return null;
            }
            return current;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        /// <summary>Runs the routine at once up to its first yield; the frames run the rest.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) => StandIn.StartCoroutine(this, routine);

        public static void print(object message) => Debug.Log(message);
    }

    public class Coroutine
    {
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitUntil
    {
        internal readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate) => this.predicate = predicate;
    }
}
