// Stand-in for the Unity engine's player loop: frames, the script lifecycle, coroutines, Instantiate and
// Destroy. The example program (the host) drives it frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CnControls;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Game time of one frame, before Time.timeScale.
        /// </summary>
        public const float FrameTime = 0.02f;

        internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static readonly List<GameObject> loaded = new List<GameObject>();
        internal static bool loading;
        internal static bool unloading;
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static int frameCount;

        /// <summary>
        /// Set by Application.Quit; the host ends when it sees it.
        /// </summary>
        public static bool quitRequested;

        /// <summary>
        /// Forgets every object, coroutine, pending input and scene load, as a new start of the program.
        /// </summary>
        public static void Reset()
        {
            foreach (Object o in objects.SelectMany(go => go.components).Concat<Object>(objects)) o.destroyed = true;
            objects.Clear();
            coroutines.Clear();
            toDestroy.Clear();
            Physics.touching.Clear();
            SceneManager.pending = -1;
            Time.timeScale = 1f;
            Time.now = 0;
            quitRequested = false;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Input.EndFrame();
            CnInputManager.EndFrame();
        }

        /// <summary>
        /// One frame: pending scene load, Start, FixedUpdate and physics, Update, coroutines due, then
        /// deferred Destroy.
        /// </summary>
        public static void Frame()
        {
            frameCount++;
            Time.now += Time.deltaTime;
            SceneManager.Apply();
            StartNew();
            if (Time.timeScale > 0f)
            {
                // FixedUpdate and the physics step run exactly once per frame here, and not at all
                // while timeScale is zero, whereas Unity runs FixedUpdate zero or more times per
                // frame on its own fixed timestep.
                Broadcast("FixedUpdate");
                Physics.Step(Time.deltaTime);
            }
            Broadcast("Update");
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.done) continue;
                if (!co.owner || !co.owner.gameObject.activeInHierarchy) co.done = true;
                else if (frameCount >= co.wakeFrame && Time.now >= co.wakeAt - 1e-6) Step(co);
            }
            coroutines.RemoveAll(co => co.done);
            List<Object> dying = toDestroy.ToList();
            toDestroy.Clear();
            foreach (Object o in dying) DestroyNow(o);
            Input.EndFrame();
            CnInputManager.EndFrame();
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameTime); i++) Frame();
        }

        internal static void Load(Action build)
        {
            unloading = true;
            foreach (GameObject go in objects.ToList())
                if (go.transform.parent == null && !go.kept) DestroyNow(go);
            unloading = false;
            loading = true;
            build();
            loading = false;
            List<GameObject> created = loaded.ToList();
            loaded.Clear();
            foreach (GameObject go in created)
                if (go.activeInHierarchy) Enable(go);
        }

        static List<MonoBehaviour> Live()
        {
            return objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components).OfType<MonoBehaviour>().ToList();
        }

        static void StartNew()
        {
            List<MonoBehaviour> fresh;
            while ((fresh = Live().Where(mb => !mb.started && mb.enabled).ToList()).Count > 0)
            {
                foreach (MonoBehaviour mb in fresh)
                {
                    if (mb.started || !mb.enabled || !mb.gameObject.activeInHierarchy) continue;
                    mb.started = true;
                    // A Start declared as IEnumerator is invoked but its enumerator is dropped, so
                    // its body never runs, unlike Unity, which runs such a Start as a coroutine.
                    Call(mb, "Start");
                }
            }
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in Live())
                if (mb.started && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, message);
        }

        /// <summary>
        /// Awake on first activation, then OnEnable, for each script of an object that has become active.
        /// </summary>
        internal static void Enable(GameObject go)
        {
            foreach (Component c in go.components.ToList())
            {
                if (go.destroyed || !go.activeInHierarchy) return;
                Enable(c);
            }
        }

        internal static void Enable(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.destroyed) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
        }

        internal static void Disable(GameObject go)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (mb.awoken && mb.enabled) Call(mb, "OnDisable");
                mb.StopAllCoroutines();
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (!o) return;
            if (o is Component c)
            {
                if (c is MonoBehaviour mb && mb.awoken)
                {
                    if (mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnDisable");
                    Call(mb, "OnDestroy");
                    mb.StopAllCoroutines();
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                return;
            }
            GameObject go = (GameObject)o;
            foreach (GameObject member in go.Subtree().Where(m => m.activeInHierarchy).ToList()) Disable(member);
            foreach (GameObject member in go.Subtree().ToList())
            {
                foreach (MonoBehaviour mb in member.components.OfType<MonoBehaviour>().Where(mb => mb.awoken).ToList())
                    Call(mb, "OnDestroy");
                member.destroyed = true;
                foreach (Component part in member.components) part.destroyed = true;
                objects.Remove(member);
            }
            go.transform.SetParent(null, false);
        }

        internal static void Step(Coroutine co)
        {
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more)
            {
                co.done = true;
                return;
            }
            // Only WaitForSeconds delays a coroutine here; any other yielded value, a yielded
            // Coroutine included, resumes it on the next frame, whereas Unity waits for a yielded
            // Coroutine to finish.
            WaitForSeconds wait = co.routine.Current as WaitForSeconds;
            co.wakeAt = Time.now + (wait == null ? 0 : wait.seconds);
            co.wakeFrame = frameCount + 1;
        }

        /// <summary>
        /// Calls a script's method by name, as the engine sends its messages; an exception is logged, as
        /// Unity does, and the game goes on.
        /// </summary>
        internal static void Call(MonoBehaviour mb, string method, params object[] args)
        {
            (Type, string, int) key = (mb.GetType(), method, args.Length);
            if (!methods.TryGetValue(key, out MethodInfo m))
                methods[key] = m = key.Item1.GetMethods(Any).FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
            if (m == null) return;
            try
            {
                m.Invoke(mb, args.Select((a, i) => Convert(a, m.GetParameters()[i].ParameterType)).ToArray());
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static object Convert(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value)) return value;
            return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Copies a whole hierarchy with its components and their serialized fields; references into the
        /// original are pointed at the copy.
        /// </summary>
        internal static T Clone<T>(T original, Transform parent, Vector3? position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(source, map);
            foreach (KeyValuePair<object, object> pair in map.Where(p => p.Key is Component).ToList())
                CopyFields(pair.Key, pair.Value, map);
            copy.name = source.name + "(Clone)";
            if (parent != null) copy.transform.SetParent(parent, false);
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation;
            }
            if (!loading)
                foreach (GameObject go in copy.Subtree().ToList())
                    if (go.activeInHierarchy) Enable(go);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag, active = source.active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Skip(1))
            {
                Component part = (Component)Activator.CreateInstance(c.GetType());
                if (c is Behaviour b) ((Behaviour)part).on = b.on;
                copy.Attach(part);
                map[c] = part;
            }
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        static void CopyFields(object source, object target, Dictionary<object, object> map)
        {
            // Fields of any type are copied, where Unity copies only the types it can serialize; a
            // field holding a type Unity would not serialize ends up pointing at the same object
            // as the original's.
            for (Type t = source.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Any | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly)
                        f.SetValue(target, Remap(f.GetValue(source), map));
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (value != null && value.GetType().IsValueType && !value.GetType().IsPrimitive && !value.GetType().IsEnum && value.GetType().Namespace != "UnityEngine")
            {
                object box = value;
                foreach (FieldInfo f in value.GetType().GetFields(Any)) f.SetValue(box, Remap(f.GetValue(box), map));
                return box;
            }
            // A List or other class instance comes back as it is, so the copy shares it with the
            // original, whereas Unity's Instantiate gives the copy its own list and its own
            // instance of each serializable class.
            return value;
        }
    }
}
