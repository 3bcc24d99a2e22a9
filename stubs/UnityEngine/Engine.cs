// Stand-in for the Unity engine (UnityEngine core): scene objects, components, behaviour lifecycle,
// coroutines, and the host API (Engine) that loads the scene and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        internal object MemberwiseCloneInternal()
        {
            return MemberwiseClone();
        }

        public static implicit operator bool(Object o)
        {
            return o != null && !o.destroyed;
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)(Object)Engine.CloneTree(original as GameObject, parent);
        }

        public static void Destroy(Object obj)
        {
            if (obj is GameObject go && !go.destroyed)
                Engine.DestroyGameObject(go);
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        private RectTransform _transform;

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            _transform = new RectTransform();
            _transform.gameObject = this;
            components.Add(_transform);
            Engine.all.Add(this);
        }

        internal GameObject(string name, bool register)
        {
            this.name = name;
        }

        public Transform transform
        {
            get { return _transform; }
        }

        public bool activeSelf { get; private set; }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !activeSelf)
                    return false;
                Transform p = _transform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value)
                return;
            if (!Engine.loaded)
            {
                activeSelf = value;
                return;
            }
            if (value)
            {
                activeSelf = true;
                if (activeInHierarchy)
                    Engine.Activate(this);
            }
            else
            {
                List<GameObject> wasActive = Engine.ActiveTree(this);
                activeSelf = false;
                Engine.Deactivate(wasActive);
            }
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t)
                    return t;
            return default(T);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type t)
        {
            Component c = (Component)Activator.CreateInstance(t, true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b)
            {
                Engine.behaviours.Add(b);
                if (Engine.loaded && activeInHierarchy)
                    Engine.Enable(b);
            }
            return c;
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.all)
                if (go.name == name && go.activeInHierarchy)
                    return go;
            return null;
        }

        internal void SetActiveFlag(bool value)
        {
            activeSelf = value;
        }

        internal RectTransform rectTransform
        {
            get { return _transform; }
            set { _transform = value; }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject != null ? gameObject.name : base.name; }
            set
            {
                if (gameObject != null)
                    gameObject.name = value;
                else
                    base.name = value;
            }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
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

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (gameObject == null || !gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(this, routine);
            Engine.coroutines.Add(co);
            co.Advance();
            return co;
        }

        public void StopAllCoroutines()
        {
            Engine.StopCoroutines(this);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        private Transform _parent;

        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value); }
        }

        public void SetParent(Transform parent)
        {
            if (_parent != null)
                _parent.children.Remove(this);
            _parent = parent;
            if (parent != null)
                parent.children.Add(this);
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        internal void ResetLinks()
        {
            children = new List<Transform>();
            _parent = null;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin;
        public Vector2 anchorMax;
    }

    public sealed class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation
    {
        public bool isDone = true;
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        private long resumeFrame;
        private double resumeTime;
        private Coroutine waitFor;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal bool Ready()
        {
            if (Engine.frameCount < resumeFrame || Engine.time < resumeTime)
                return false;
            return waitFor == null || waitFor.done;
        }

        internal void Advance()
        {
            waitFor = null;
            resumeTime = 0;
            try
            {
                while (true)
                {
                    IEnumerator top = stack.Peek();
                    if (!top.MoveNext())
                    {
                        stack.Pop();
                        if (stack.Count == 0)
                        {
                            Stop();
                            foreach (Coroutine co in Engine.coroutines.ToArray())
                                if (co.waitFor == this && !co.done)
                                    co.Advance();
                            return;
                        }
                        continue;
                    }
                    object current = top.Current;
                    if (current is IEnumerator nested)
                    {
                        stack.Push(nested);
                        continue;
                    }
                    resumeFrame = Engine.frameCount + 1;
                    if (current is WaitForSeconds w)
                        resumeTime = Engine.time + w.seconds;
                    else if (current is Coroutine c)
                        waitFor = c;
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
                Stop();
            }
        }

        internal void Stop()
        {
            done = true;
            Engine.coroutines.Remove(this);
        }
    }

    public static class Engine
    {
        public static double time;
        public static bool quit;

        internal static bool loaded;
        internal static long frameCount;
        internal static List<GameObject> all = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Action> later = new List<Action>();
        internal static HashSet<int> mouseDown = new HashSet<int>();
        private static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static IEnumerable<GameObject> objects
        {
            get { return all.ToArray(); }
        }

        public static void Reset()
        {
            all.Clear();
            behaviours.Clear();
            coroutines.Clear();
            later.Clear();
            mouseDown.Clear();
            time = 0;
            frameCount = 0;
            quit = false;
            Application.quitting = false;
            loaded = false;
            GUIUtility.systemCopyBuffer = "";
            Application.targetFrameRate = -1;
            PlayerPrefs.Drop();
            Purchasing.FakeStore.paid = false;
            Unity.Services.Core.UnityServices.State = Unity.Services.Core.ServicesInitializationState.Uninitialized;
        }

        public static void Load()
        {
            loaded = true;
            foreach (GameObject go in all.ToArray())
            {
                if (!go.activeInHierarchy)
                    continue;
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour b && !b.awoken && !b.destroyed)
                        Enable(b);
            }
        }

        public static void Frame(float dt)
        {
            frameCount++;
            Action[] calls = later.ToArray();
            later.Clear();
            foreach (Action a in calls)
            {
                try
                {
                    a();
                }
                catch (Exception e)
                {
                    Debug.LogError(e.ToString());
                }
            }

            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (!b.started && Live(b))
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }

            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.started && Live(b))
                    Send(b, "Update");
            }

            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!co.done && co.Ready())
                    co.Advance();
            }

            mouseDown.Clear();
            time += dt;
        }

        public static void Run(float seconds, float dt)
        {
            double end = time + seconds;
            while (!quit && time < end - 1e-6)
                Frame(dt);
        }

        public static void Later(Action a)
        {
            later.Add(a);
        }

        public static void MouseButtonDown(int button)
        {
            mouseDown.Add(button);
        }

        private static bool Live(MonoBehaviour b)
        {
            return !b.destroyed && b.enabled && b.gameObject != null && b.gameObject.activeInHierarchy;
        }

        internal static void Send(MonoBehaviour b, string message)
        {
            Type type = b.GetType();
            MethodInfo m;
            if (!methods.TryGetValue((type, message), out m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[(type, message)] = m;
            }
            if (m == null)
                return;
            try
            {
                m.Invoke(b, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError((e.InnerException ?? e).ToString());
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
            }
        }

        internal static void Enable(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled && !b.destroyed)
                Send(b, "OnEnable");
        }

        // The object and its descendants that are active in hierarchy, parents first.
        internal static List<GameObject> ActiveTree(GameObject root)
        {
            List<GameObject> list = new List<GameObject>();
            Collect(root, list);
            return list;
        }

        private static void Collect(GameObject go, List<GameObject> list)
        {
            if (!go.activeInHierarchy)
                return;
            list.Add(go);
            foreach (Transform child in go.transform.children.ToArray())
                Collect(child.gameObject, list);
        }

        internal static void Activate(GameObject root)
        {
            foreach (GameObject go in ActiveTree(root))
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour b && !b.destroyed && go.activeInHierarchy)
                        Enable(b);
        }

        internal static void Deactivate(List<GameObject> wasActive)
        {
            foreach (GameObject go in wasActive)
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour b)
                    {
                        if (b.enabled && b.awoken)
                            Send(b, "OnDisable");
                        StopCoroutines(b);
                    }
                }
            }
        }

        internal static void StopCoroutines(MonoBehaviour b)
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (co.owner == b)
                    co.Stop();
        }

        internal static void DestroyGameObject(GameObject go)
        {
            List<GameObject> wasActive = loaded ? ActiveTree(go) : new List<GameObject>();
            go.transform.SetParent(null);
            Deactivate(wasActive);
            DestroyTree(go);
        }

        private static void DestroyTree(GameObject go)
        {
            go.destroyed = true;
            all.Remove(go);
            foreach (Component c in go.components)
            {
                c.destroyed = true;
                if (c is MonoBehaviour b)
                {
                    behaviours.Remove(b);
                    StopCoroutines(b);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
                DestroyTree(child.gameObject);
        }

        internal static GameObject CloneTree(GameObject original, Transform parent)
        {
            GameObject copy = Copy(original);
            copy.name = original.name + "(Clone)";
            copy.transform.SetParent(parent);
            if (loaded && copy.activeInHierarchy)
                Activate(copy);
            return copy;
        }

        private static GameObject Copy(GameObject original)
        {
            GameObject copy = new GameObject(original.name, false);
            copy.SetActiveFlag(original.activeSelf);
            all.Add(copy);
            foreach (Component c in original.components)
            {
                Component cc = (Component)c.MemberwiseCloneInternal();
                cc.gameObject = copy;
                cc.destroyed = false;
                if (cc is Transform t)
                {
                    t.ResetLinks();
                    if (cc is RectTransform rt && c == original.transform)
                        copy.rectTransform = rt;
                }
                copy.components.Add(cc);
                if (cc is MonoBehaviour b)
                {
                    b.awoken = false;
                    b.started = false;
                    behaviours.Add(b);
                }
            }
            foreach (Transform child in original.transform.children)
            {
                GameObject childCopy = Copy(child.gameObject);
                childCopy.transform.SetParent(copy.transform);
            }
            return copy;
        }
    }
}
