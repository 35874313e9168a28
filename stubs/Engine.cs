// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, Transform, MonoBehaviour) and its frame loop (EngineLoop). It is not the engine: it
// draws nothing and solves no physics; it calls the scripts' messages, invokes and coroutines on
// simulated time as the engine does. Positions compose by parent offset only (no parent rotation
// or scale).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = original.Clone(null);
            clone.name = original.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.localRotation = rotation;
            return clone;
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            if (t > 0f)
                EngineLoop.destroys.Add(new KeyValuePair<Object, double>(obj, EngineLoop.time + t));
            else
                DestroyNow(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed)
                return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform.children.ToArray())
                    DestroyNow(child.gameObject);
                foreach (Component c in go.components)
                    c.destroyed = true;
                go.transform.parent = null;
                go.transform.destroyed = true;
                GameObject.all.Remove(go);
            }
            else
            {
                Component c = (Component)obj;
                c.gameObject.components.Remove(c);
            }
            obj.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).keep = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;
        bool active = true;

        public Transform transform { get; private set; }
        /// <summary>
        /// Any string is taken as a tag in this stub, while Unity throws for a tag that is not
        /// defined.
        /// </summary>
        public string tag { get; set; }

        public GameObject(string name)
        {
            this.name = name;
            tag = "Untagged";
            transform = new Transform();
            transform.gameObject = this;
            all.Add(this);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Only the flag changes here; unlike Unity, no OnEnable or OnDisable is sent.
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // The new script's Awake waits for the next Frame here, while Unity calls Awake inside
            // AddComponent when the object is active.
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
                if (c is T)
                    return (T)c;
            return null;
        }

        public T[] GetComponents<T>() where T : Component
        {
            return components.FindAll(c => c is T).ConvertAll(c => (T)c).ToArray();
        }

        // Calls the named method on every script of this object; one that returns IEnumerator
        // runs as a coroutine. Disabled scripts receive it too, as in the engine.
        public void SendMessage(string methodName, object value = null)
        {
            // A message that no script has is dropped silently here, while Unity's SendMessage by
            // default logs an error when nothing receives it.
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null && !b.destroyed)
                    EngineLoop.Message(b, methodName, value);
            }
        }

        public static GameObject Find(string name)
        {
            return all.Find(go => go.name == name && go.activeInHierarchy);
        }

        public static GameObject FindWithTag(string tag)
        {
            // An undefined tag just finds nothing here; Unity throws for a tag that is not
            // defined.
            return all.Find(go => go.tag == tag && go.activeInHierarchy);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return all.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
        }

        internal GameObject Clone(Transform parent)
        {
            GameObject go = new GameObject(name);
            go.tag = tag;
            go.active = active;
            go.transform.SetParentKeepLocal(parent);
            go.transform.localPosition = transform.localPosition;
            go.transform.localRotation = transform.localRotation;
            go.transform.localScale = transform.localScale;
            foreach (Component c in components)
            {
                // Fields are copied as they are, so a clone's references still point at the
                // original's objects. Unity's Instantiate points references within the copied
                // hierarchy at the copies.
                Component copy = c.Copy();
                copy.gameObject = go;
                go.components.Add(copy);
            }
            foreach (Transform child in transform.children)
                child.gameObject.Clone(go.transform);
            return go;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public string tag { get { return gameObject.tag; } }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal Component Copy()
        {
            Component copy = (Component)MemberwiseClone();
            copy.destroyed = false;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field, so setting it sends no OnEnable or OnDisable as Unity would.
        /// </summary>
        public bool enabled = true;
    }

    public class Transform : Component
    {
        Transform m_Parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        // Setting the parent keeps the world position, as in the engine.
        public Transform parent
        {
            get { return m_Parent; }
            set
            {
                Vector3 world = position;
                SetParentKeepLocal(value);
                position = world;
            }
        }

        public Vector3 position
        {
            get { return m_Parent == null ? localPosition : m_Parent.position + localPosition; }
            set { localPosition = m_Parent == null ? value : value - m_Parent.position; }
        }

        public Quaternion rotation { get { return localRotation; } }

        public int childCount { get { return children.Count; } }

        public Transform Find(string name)
        {
            return children.Find(c => c.name == name);
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            List<T> found = new List<T>();
            if (gameObject.activeInHierarchy)
            {
                found.AddRange(gameObject.GetComponents<T>());
                foreach (Transform child in children)
                    found.AddRange(child.GetComponentsInChildren<T>());
            }
            return found.ToArray();
        }

        internal void SetParentKeepLocal(Transform value)
        {
            if (!ReferenceEquals(m_Parent, null))
                m_Parent.children.Remove(this);
            m_Parent = value;
            if (!ReferenceEquals(value, null))
                value.children.Add(this);
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time)
        {
            EngineLoop.invokes.Add(new EngineLoop.Pending { owner = this, name = methodName, at = EngineLoop.time + time, rate = -1f });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            EngineLoop.invokes.Add(new EngineLoop.Pending { owner = this, name = methodName, at = EngineLoop.time + time, rate = repeatRate });
        }

        public void CancelInvoke(string methodName)
        {
            EngineLoop.invokes.RemoveAll(p => p.owner == this && p.name == methodName);
        }

        public void StartCoroutine(string methodName)
        {
            EngineLoop.StartRoutine(this, methodName, (IEnumerator)EngineLoop.Call(this, methodName, null));
        }

        public void StartCoroutine(IEnumerator routine)
        {
            EngineLoop.StartRoutine(this, null, routine);
        }

        public void StopCoroutine(string methodName)
        {
            foreach (EngineLoop.Routine r in EngineLoop.routines)
                if (r.owner == this && r.name == methodName)
                    r.done = true;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// The engine's loop, which the host (the example or a test) drives. Each frame is 0.02 s:
    /// a pending scene load, Awake then Start for new scripts of active objects, FixedUpdate, the
    /// bodies' motion, Update, invokes, coroutines, LateUpdate, OnGUI and delayed destroys.
    /// </summary>
    public static class EngineLoop
    {
        public const float frameTime = 0.02f;
        const double epsilon = 1e-6;

        internal class Pending
        {
            public MonoBehaviour owner;
            public string name;
            public double at;
            public float rate;
        }

        internal class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator it;
            public double wake;
            public bool done;
        }

        static int frame;
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        static readonly HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        public static double time { get { return frame * (double)frameTime; } }

        /// <summary>Ends every object and clears the stand-ins' state, for a fresh start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in GameObject.all.ToArray())
                Object.DestroyNow(go);
            frame = 0;
            invokes.Clear();
            routines.Clear();
            destroys.Clear();
            awoken.Clear();
            started.Clear();
            SceneManagement.SceneManager.Reset();
            PlayerPrefs.values.Clear();
            Input.Reset();
            Physics2D.ignored.Clear();
            AppStore.Reset();
            FireBaseAnalytic.loggedEvents.Clear();
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / frameTime);
            for (int i = 0; i < frames; i++)
                Frame();
        }

        public static void Frame()
        {
            frame++;
            SceneManagement.SceneManager.LoadPending();
            foreach (MonoBehaviour b in Live())
                if (awoken.Add(b))
                    Call(b, "Awake", null);
            foreach (MonoBehaviour b in Live())
                if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy && started.Add(b))
                    Call(b, "Start", null);
            Each("FixedUpdate");
            foreach (GameObject go in GameObject.all.ToArray())
            {
                Rigidbody2D body = go.GetComponent<Rigidbody2D>();
                if (body != null && go.activeInHierarchy)
                    go.transform.position += (Vector3)(body.velocity * frameTime);
            }
            Each("Update");
            foreach (Pending p in invokes.ToArray())
            {
                if (p.owner.destroyed)
                    invokes.Remove(p);
                else if (time >= p.at - epsilon && invokes.Contains(p))
                {
                    if (p.rate > 0f)
                        p.at += p.rate;
                    else
                        invokes.Remove(p);
                    Call(p.owner, p.name, null);
                }
            }
            foreach (Routine r in routines.ToArray())
            {
                // Coroutines end here only when their script is destroyed; Unity also stops them
                // when the object is deactivated.
                if (r.owner.destroyed)
                    r.done = true;
                if (!r.done && time >= r.wake - epsilon)
                    Step(r);
            }
            routines.RemoveAll(r => r.done);
            Each("LateUpdate");
            Each("OnGUI");
            foreach (KeyValuePair<Object, double> d in destroys.ToArray())
            {
                if (time >= d.Value - epsilon)
                {
                    destroys.Remove(d);
                    Object.DestroyNow(d.Key);
                }
            }
            Input.EndFrame();
        }

        static List<MonoBehaviour> Live()
        {
            List<MonoBehaviour> live = new List<MonoBehaviour>();
            foreach (GameObject go in GameObject.all.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is MonoBehaviour)
                            live.Add((MonoBehaviour)c);
            return live;
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour b in Live())
                if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy && started.Contains(b))
                    Call(b, message, null);
        }

        internal static void StartRoutine(MonoBehaviour owner, string name, IEnumerator it)
        {
            Routine r = new Routine { owner = owner, name = name, it = it };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            if (!r.it.MoveNext())
            {
                r.done = true;
                return;
            }
            WaitForSeconds wait = r.it.Current as WaitForSeconds;
            r.wake = time + (wait != null ? wait.seconds : frameTime * 0.5);
        }

        internal static void Message(MonoBehaviour b, string name, object value)
        {
            MethodInfo m = Find(b.GetType(), name, value);
            if (m == null)
                return;
            object result = Invoke(b, m, m.GetParameters().Length == 0 ? null : new object[] { value });
            if (result is IEnumerator)
                StartRoutine(b, name, (IEnumerator)result);
        }

        // Engine messages and invokes are found on the script's class and its base classes,
        // private ones too; the most derived one wins.
        internal static object Call(MonoBehaviour b, string name, object value)
        {
            MethodInfo m = Find(b.GetType(), name, value);
            return m == null ? null : Invoke(b, m, null);
        }

        static MethodInfo Find(Type type, string name, object value)
        {
            string key = type.FullName + "." + name + ":" + (value == null ? "" : value.GetType().FullName);
            MethodInfo found;
            if (methods.TryGetValue(key, out found))
                return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    ParameterInfo[] ps = m.GetParameters();
                    bool fits = value == null ? ps.Length == 0 : ps.Length == 1 && ps[0].ParameterType.IsInstanceOfType(value);
                    if (m.Name == name && fits)
                        found = m;
                }
            }
            methods[key] = found;
            return found;
        }

        static object Invoke(MonoBehaviour b, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                return null;
            }
        }
    }
}
