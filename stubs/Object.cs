// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour): a plain replacement that lets the game's scripts run without Unity.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // Unity's null rule: a destroyed object equals null and is false.
        public static bool operator ==(Object a, Object b)
        {
            return ReferenceEquals(a, b) || (IsNull(a) && IsNull(b));
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public override bool Equals(object other)
        {
            // Equals compares references only, so a destroyed object does not Equals null here,
            // while Unity's Equals applies the same destroyed-is-null rule as ==.
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Engine.Clone(original, null, null, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Engine.Clone(original, parent, null, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Engine.Clone(original, null, position, rotation);
        }

        public static void Destroy(Object obj)
        {
            if (obj) Engine.toDestroy.Add(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            Engine.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            // The root of the hierarchy is kept even when a child is passed, whereas Unity applies
            // DontDestroyOnLoad only to root objects or their components and warns for others.
            go.transform.root.gameObject.kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            // Only components are searched, so FindObjectsOfType<GameObject> gives an empty array
            // here, whereas Unity returns the active GameObjects.
            return Engine.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components).OfType<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool active = true;
        internal bool prefab;
        internal bool kept;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            Engine.objects.Add(this);
            if (Engine.loading) Engine.loaded.Add(this);
        }

        public GameObject() : this("New Game Object")
        {
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public SceneManagement.Scene scene
        {
            get { return new SceneManagement.Scene { isLoaded = !Engine.unloading }; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = transform.parent;
                return !destroyed && active && (parent == null ? !prefab : parent.gameObject.activeInHierarchy);
            }
        }

        /// <summary>
        /// Stand-in only: makes this object a prefab, held by the scene outside the world.
        /// </summary>
        public GameObject AsPrefab()
        {
            prefab = true;
            return this;
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            List<GameObject> before = Subtree().Where(go => go.activeInHierarchy).ToList();
            List<GameObject> inactive = Subtree().Where(go => !go.activeInHierarchy).ToList();
            active = value;
            foreach (GameObject go in inactive)
                if (go.activeInHierarchy) Engine.Enable(go);
            foreach (GameObject go in before)
                if (!go.activeInHierarchy) Engine.Disable(go);
        }

        internal IEnumerable<GameObject> Subtree()
        {
            yield return this;
            foreach (Transform child in transform.children.ToList())
                foreach (GameObject go in child.gameObject.Subtree())
                    yield return go;
        }

        internal void Attach(Component c)
        {
            c.owner = this;
            components.Add(c);
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Attach(c);
            if (!Engine.loading && activeInHierarchy) Engine.Enable(c);
            return c;
        }

        public bool CompareTag(string value)
        {
            return tag == value;
        }

        public static GameObject Find(string name)
        {
            // The name is matched whole, with no path lookup through slashes as Unity does.
            return Engine.objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }

        /// <summary>
        /// Calls the named method on every script of this object, as a plugin's message does.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A script without the method is skipped silently, whereas Unity's SendMessage by
            // default logs an error when no script receives the message.
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
                Engine.Call(mb, methodName, value == null ? new object[0] : new[] { value });
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject
        {
            get { return owner; }
        }

        public Transform transform
        {
            get { return owner.transform; }
        }

        public override string name
        {
            get { return owner.name; }
            set { owner.name = value; }
        }

        public string tag
        {
            get { return owner.tag; }
            set { owner.tag = value; }
        }

        public bool CompareTag(string value)
        {
            return owner.tag == value;
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }
    }

    public class Behaviour : Component
    {
        internal bool on = true;

        public bool enabled
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                if (this is MonoBehaviour mb && mb.awoken && gameObject.activeInHierarchy)
                    Engine.Call(mb, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public static void print(object message)
        {
            Debug.Log(message);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // An inactive object gets null back with no message, whereas Unity also logs an error.
            if (!gameObject.activeInHierarchy) return null;
            Coroutine co = new Coroutine { routine = routine, owner = this };
            Engine.coroutines.Add(co);
            Engine.Step(co);
            return co;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine((IEnumerator)GetType().GetMethod(methodName, Engine.Any).Invoke(this, null));
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in Engine.coroutines)
                if (ReferenceEquals(co.owner, this)) co.done = true;
        }
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal double wakeAt;
        internal int wakeFrame;
        internal bool done;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class SerializeField : System.Attribute
    {
    }

    public sealed class RequireComponent : System.Attribute
    {
        /// <summary>
        /// The type is ignored: AddComponent here never adds the required component, as Unity does.
        /// </summary>
        public RequireComponent(System.Type type)
        {
        }
    }
}
