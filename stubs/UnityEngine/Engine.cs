// Stand-in for Unity's player loop, scene loading, simulated time and script messages (driven by the Player).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame lasts exactly this long, and time, realtimeSinceStartup and
        /// unscaledDeltaTime advance by it. Unity measures the real time that has passed.
        /// </summary>
        public const float FrameTime = 1f / 60f;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<KeyValuePair<Object, float>> timedDestroys = new List<KeyValuePair<Object, float>>();
        static readonly HashSet<Behaviour> live = new HashSet<Behaviour>();
        // The live scripts in object order, made anew after any object or script comes or goes.
        static List<MonoBehaviour> scripts;
        static readonly Queue<Action> posted = new Queue<Action>();
        static readonly MainThread mainThread = new MainThread();
        static bool loading;
        static AsyncOperation pendingLoad;
        static int pendingLevel = -1;

        public static int loadedLevel { get; private set; }
        public static bool quitRequested { get; internal set; }

        // Forgets every object, scene, prefab and setting, so a test can start the Player anew.
        public static void Reset()
        {
            objects.Clear();
            scenes.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            timedDestroys.Clear();
            live.Clear();
            scripts = null;
            posted.Clear();
            Social.Reset();
            loading = false;
            pendingLoad = null;
            pendingLevel = -1;
            quitRequested = false;
            Time.Reset();
            Input.Reset();
            GUI.Reset();
            Physics.Reset();
            Random.seed = 0;
        }

        public static void RegisterScene(int index, Action build)
        {
            scenes[index] = build;
        }

        // Marks a tree as a prefab: it stays out of the scene, never runs and survives level loads.
        public static GameObject MakePrefab(GameObject go)
        {
            go.asset = true;
            ChangeState(go, () => { });
            return go;
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
            scripts = null;
        }

        internal static List<GameObject> SceneObjects()
        {
            return objects.Where(g => !g.destroyed && !g.isAsset).ToList();
        }

        // Objects of active scene objects; with all, inactive ones and prefabs too.
        internal static List<Object> FindAll(Type type, bool all = false)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in all ? objects.Where(g => !g.destroyed).ToList() : SceneObjects())
            {
                if (!all && !go.alive)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    found.Add(go);
                }
                found.AddRange(go.components.Where(c => !c.destroyed && type.IsInstanceOfType(c)));
            }
            return found;
        }

        // Runs a change of activity or parenting and then brings every component below up to date.
        internal static void ChangeState(GameObject go, Action change)
        {
            change();
            foreach (Transform t in go.transform.SelfAndDescendants())
            {
                Refresh(t.gameObject);
            }
        }

        internal static void ChangeEnabled(Behaviour b, Action change)
        {
            change();
            Refresh(b.gameObject);
        }

        internal static void ComponentAdded(Component c)
        {
            Refresh(c.gameObject);
        }

        static void Refresh(GameObject g)
        {
            if (loading || g.destroyed)
            {
                return;
            }
            foreach (Component c in g.components.ToArray())
            {
                if (c.destroyed)
                {
                    continue;
                }
                Behaviour b = c as Behaviour;
                if (g.alive)
                {
                    if (!c.awoken)
                    {
                        c.awoken = true;
                        Messages.Call(c, "Awake");
                    }
                    if (b != null && b.enabled && g.alive && !live.Contains(b))
                    {
                        live.Add(b);
                        scripts = null;
                        Messages.Call(c, "OnEnable");
                    }
                    else if (b != null && !b.enabled && live.Remove(b))
                    {
                        scripts = null;
                        Messages.Call(c, "OnDisable");
                    }
                }
                else
                {
                    if (b != null && live.Remove(b))
                    {
                        scripts = null;
                        Messages.Call(c, "OnDisable");
                    }
                    if (c is MonoBehaviour m)
                    {
                        StopCoroutines(m, r => true);
                    }
                }
            }
        }

        internal static void Destroy(Object obj, bool immediate)
        {
            if (obj == null)
            {
                return;
            }
            if (immediate)
            {
                DoDestroy(obj);
            }
            else if (!destroyQueue.Contains(obj))
            {
                destroyQueue.Add(obj);
            }
        }

        internal static void DestroyLater(Object obj, float time)
        {
            timedDestroys.Add(new KeyValuePair<Object, float>(obj, time));
        }

        static void DoDestroy(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            GameObject go = obj as GameObject;
            Component comp = obj as Component;
            // Destroying a Transform is silently ignored here. Unity refuses it and logs an error.
            if (comp is Transform)
            {
                return;
            }
            List<Component> all = go != null
                ? go.transform.SelfAndDescendants().SelectMany(t => t.gameObject.components).ToList()
                : comp != null ? new List<Component> { comp } : new List<Component>();
            scripts = null;
            foreach (Component c in all)
            {
                if (c is Behaviour b && live.Remove(b))
                {
                    Messages.Call(c, "OnDisable");
                }
                if (c is MonoBehaviour m)
                {
                    StopCoroutines(m, r => true);
                }
            }
            foreach (Component c in all)
            {
                if (c.awoken && !c.destroyed)
                {
                    Messages.Call(c, "OnDestroy");
                }
            }
            foreach (Component c in all)
            {
                c.destroyed = true;
            }
            if (go != null)
            {
                foreach (Transform t in go.transform.SelfAndDescendants().ToList())
                {
                    t.gameObject.destroyed = true;
                    objects.Remove(t.gameObject);
                    scripts = null;
                }
                Transform p = go.transform.parent;
                if (p != null)
                {
                    p.children.RemoveAll(c => ReferenceEquals(c, go.transform));
                    go.transform.parentValue = null;
                }
            }
            else if (comp != null)
            {
                comp.gameObject.components.RemoveAll(c => ReferenceEquals(c, comp));
            }
            obj.destroyed = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            if (Advance(c))
            {
                coroutines.Add(c);
            }
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == (object)owner && which(c)).ToList())
            {
                c.done = true;
                coroutines.Remove(c);
            }
        }

        // Runs a coroutine to its next yield; false once it has finished.
        static bool Advance(Coroutine c)
        {
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e.GetType().Name + ": " + e.Message);
                more = false;
            }
            if (!more)
            {
                c.done = true;
                return false;
            }
            object wait = c.routine.Current;
            c.yieldFrame = Time.frameCount;
            c.wait = wait is IEnumerator nested ? StartCoroutine(c.owner, nested) : wait;
            if (wait is WaitForSeconds w)
            {
                c.resumeTime = Time.time + w.seconds;
            }
            return true;
        }

        static bool Ready(Coroutine c)
        {
            switch (c.wait)
            {
                case WaitForSeconds _:
                    return Time.time >= c.resumeTime;
                case Coroutine other:
                    return other.done;
                case WWW www:
                    return www.isDone;
                case AsyncOperation op:
                    return op.isDone;
                default:
                    return Time.frameCount > c.yieldFrame;
            }
        }

        public static void LoadLevel(int index, AsyncOperation operation = null)
        {
            pendingLevel = index;
            pendingLoad = operation;
        }

        static void DoLoad()
        {
            int index = pendingLevel;
            pendingLevel = -1;
            foreach (GameObject go in SceneObjects().Where(g => g.transform.parent == null && !g.keepOnLoad))
            {
                DoDestroy(go);
            }
            loadedLevel = index;
            loading = true;
            try
            {
                // An index with no registered scene throws out of the frame here. Unity only logs
                // that the level cannot be loaded.
                scenes[index]();
            }
            finally
            {
                loading = false;
            }
            foreach (GameObject go in SceneObjects())
            {
                Refresh(go);
            }
            if (pendingLoad != null)
            {
                pendingLoad.progress = 1f;
                pendingLoad.isDone = true;
                pendingLoad = null;
            }
            SendToAll("OnLevelWasLoaded", index);
        }

        static IEnumerable<MonoBehaviour> LiveScripts(bool started)
        {
            if (scripts == null)
            {
                scripts = objects.Where(go => !go.destroyed && go.alive)
                    .SelectMany(go => go.components.OfType<MonoBehaviour>().Where(m => live.Contains(m))).ToList();
            }
            return scripts.Where(m => !started || m.started);
        }

        public static void SendToAll(string message, object value = null)
        {
            foreach (MonoBehaviour m in LiveScripts(false))
            {
                Messages.Call(m, message, value ?? Messages.NoValue);
            }
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour m in LiveScripts(true))
            {
                if (live.Contains(m))
                {
                    Messages.Call(m, message);
                }
            }
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour m in LiveScripts(false))
            {
                if (!m.started && live.Contains(m))
                {
                    m.started = true;
                    Messages.Call(m, "Start");
                }
            }
        }

        // A plugin's answer (UnitySendMessage from native code) reaches the scripts at the start of the next frame.
        public static void Post(Action answer)
        {
            posted.Enqueue(answer);
        }

        // Runs game code as Unity's main thread does: Task continuations it adds (Parse) run there at once.
        public static void Run(Action code)
        {
            Task task = new Task(code);
            task.RunSynchronously(mainThread);
            task.GetAwaiter().GetResult();
        }

        sealed class MainThread : TaskScheduler
        {
            protected override void QueueTask(Task task)
            {
                TryExecuteTask(task);
            }

            protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued)
            {
                return TryExecuteTask(task);
            }

            protected override IEnumerable<Task> GetScheduledTasks()
            {
                return new Task[0];
            }
        }

        // One frame of the player loop, in Unity's order.
        public static void Step()
        {
            Run(Frame);
        }

        static void Frame()
        {
            Time.BeginFrame();
            Input.BeginFrame();
            for (int n = posted.Count; n > 0; n--)
            {
                try
                {
                    posted.Dequeue()();
                }
                catch (Exception e)
                {
                    Debug.LogError(e.GetType().Name + ": " + e.Message + " " + (e.StackTrace ?? "").Split('\n')[0].Trim());
                }
            }
            RunStarts();
            while (Time.NextFixedStep())
            {
                Broadcast("FixedUpdate");
                Physics.Step();
            }
            Time.EndFixed();
            RunStarts();
            Broadcast("Update");
            foreach (KeyValuePair<Object, float> d in timedDestroys.Where(d => d.Value <= Time.time).ToList())
            {
                timedDestroys.Remove(d);
                Destroy(d.Key, false);
            }
            foreach (Coroutine c in coroutines.ToList())
            {
                if (!c.done && c.owner && Ready(c) && !Advance(c))
                {
                    coroutines.Remove(c);
                }
            }
            Broadcast("LateUpdate");
            Render();
            GUI.BeginFrame();
            Broadcast("OnGUI");
            while (destroyQueue.Count > 0)
            {
                Object o = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DoDestroy(o);
            }
            // An async load takes a fixed count of frames here. Progress reaches 0.3, 0.6 and 0.9
            // at the ends of the first three frames, starting with the frame that asked, and the
            // level is built at the end of the fourth. Unity loads in the background over real
            // time.
            if (pendingLoad != null && pendingLoad.progress < 0.9f)
            {
                pendingLoad.progress = Mathf.Min(0.9f, pendingLoad.progress + 0.3f);
            }
            else if (pendingLevel >= 0)
            {
                DoLoad();
            }
        }

        // Each enabled camera renders: the enabled scripts on it get OnRenderImage, as image effects do.
        static void Render()
        {
            Graphics.drawn.Clear();
            foreach (MonoBehaviour m in LiveScripts(false).Where(m => m.gameObject.GetComponents<Camera>().Any(live.Contains)).ToList())
            {
                // Each live script on an object with an enabled camera gets a new, empty texture
                // as source and null, meaning the screen, as destination. In Unity, the source
                // holds the camera's image and each effect's output feeds the next.
                Messages.Call(m, "OnRenderImage", new RenderTexture(), null);
            }
        }

        // Ends the application as Unity does on quit: OnApplicationQuit, then every object is destroyed.
        public static void Quit()
        {
            SendToAll("OnApplicationQuit");
            foreach (GameObject go in SceneObjects().Where(g => g.transform.parent == null))
            {
                DoDestroy(go);
            }
            PlayerPrefs.Save();
        }
    }

    static class Messages
    {
        internal static readonly object NoValue = new object();
        static readonly Dictionary<(Type, string, Type), MethodInfo> cache = new Dictionary<(Type, string, Type), MethodInfo>();
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static MethodInfo Find(Type type, string name, object value)
        {
            (Type, string, Type) key = (type, name, value == NoValue ? typeof(Messages) : value == null ? null : value.GetType());
            if (cache.TryGetValue(key, out MethodInfo found))
            {
                return found;
            }
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                MethodInfo[] methods = t.GetMethods(Flags).Where(m => m.Name == name && m.GetParameters().Length <= 1).ToArray();
                MethodInfo none = methods.FirstOrDefault(m => m.GetParameters().Length == 0);
                MethodInfo one = methods.FirstOrDefault(m => m.GetParameters().Length == 1 && Accepts(m.GetParameters()[0].ParameterType, value));
                found = value == NoValue ? none ?? one : one ?? none;
            }
            cache[key] = found;
            return found;
        }

        static bool Accepts(Type parameter, object value)
        {
            if (value == NoValue || value == null)
            {
                return !parameter.IsValueType || value == NoValue;
            }
            return parameter.IsInstanceOfType(value);
        }

        internal static bool Call(Component c, string name, object value = null)
        {
            MethodInfo m = Find(c.GetType(), name, value ?? NoValue);
            if (m == null)
            {
                return false;
            }
            object[] args = null;
            ParameterInfo[] parameters = m.GetParameters();
            if (parameters.Length == 1)
            {
                Type p = parameters[0].ParameterType;
                args = new object[] { value == null || value == NoValue ? (p.IsValueType ? Activator.CreateInstance(p) : null) : value };
            }
            Invoke(m, c, args);
            return true;
        }

        // A message with two arguments (OnRenderImage).
        internal static void Call(Component c, string name, object first, object second)
        {
            for (Type t = c.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(Flags).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == 2);
                if (m != null)
                {
                    Invoke(m, c, new[] { first, second });
                    return;
                }
            }
        }

        static void Invoke(MethodInfo m, Component c, object[] args)
        {
            try
            {
                m.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                Exception inner = e.InnerException;
                string where = inner.StackTrace == null ? "" : inner.StackTrace.Split('\n')[0].Trim();
                // Logs only the exception's type, its message and the first line of its stack
                // trace. Unity logs the whole stack trace.
                Debug.LogError(inner.GetType().Name + ": " + inner.Message + " " + where);
            }
        }

        static bool Deliver(GameObject go, string name, object value)
        {
            if (!go.alive)
            {
                return false;
            }
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour && !c.destroyed)
                {
                    received |= Call(c, name, value);
                }
            }
            return received;
        }

        static void Check(bool received, string name, SendMessageOptions options)
        {
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + name + " has no receiver!");
            }
        }

        internal static void Send(GameObject go, string name, object value, SendMessageOptions options)
        {
            Check(Deliver(go, name, value), name, options);
        }

        internal static void SendUpwards(GameObject go, string name, object value, SendMessageOptions options)
        {
            bool received = false;
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                received |= Deliver(t.gameObject, name, value);
            }
            Check(received, name, options);
        }

        internal static void Broadcast(GameObject go, string name, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Transform t in go.transform.SelfAndDescendants())
            {
                received |= Deliver(t.gameObject, name, value);
            }
            Check(received, name, options);
        }
    }

    // Instantiate: copies a tree, its components' serialized fields, and re-points references inside it.
    static class Cloner
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation, Transform parent, bool setParent) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                return (T)CloneAsset(original);
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject copy = CopyTree(source, null, map, pairs);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Component, Component> pair in pairs)
            {
                CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
            }
            if (setParent && parent != null)
            {
                copy.transform.SetParent(parent, false);
            }
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation.Value;
            }
            copy.asset = false;
            Engine.ChangeState(copy, () => { });
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject go = new GameObject(source.name);
            go.asset = true;
            map[source] = go;
            go.tag = source.tag;
            go.layer = source.layer;
            go.activeSelfValue = source.activeSelfValue;
            Transform st = source.transform, t = go.transform;
            map[st] = t;
            pairs.Add(new KeyValuePair<Component, Component>(st, t));
            t.localPositionValue = st.localPositionValue;
            t.localRotationValue = st.localRotationValue;
            t.localScaleValue = st.localScaleValue;
            if (parent != null)
            {
                t.parentValue = parent;
                parent.children.Add(t);
            }
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed)
                {
                    continue;
                }
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(n);
                map[c] = n;
                pairs.Add(new KeyValuePair<Component, Component>(c, n));
            }
            foreach (Transform child in st.children)
            {
                CopyTree(child.gameObject, t, map, pairs).asset = false;
            }
            return go;
        }

        static Object CloneAsset(Object original)
        {
            Object copy = (Object)RuntimeHelpers.GetUninitializedObject(original.GetType());
            CopyFields(original, copy, original.GetType(), new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
            copy.id = original.id + 1000000;
            copy.name = original.name + "(Clone)";
            return copy;
        }

        // Engine types copy all their state; game types copy what Unity serializes.
        static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(Flags))
                {
                    if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType))
                    {
                        continue;
                    }
                    if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
                    {
                        continue;
                    }
                    if (!engine && !Serializable(f.FieldType))
                    {
                        continue;
                    }
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsArray)
            {
                return Serializable(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return Serializable(t.GetGenericArguments()[0]);
            }
            if (t.IsValueType && t.Assembly == typeof(Object).Assembly)
            {
                return true;
            }
            return (t.Attributes & TypeAttributes.Serializable) != 0 && !t.IsAbstract && !t.IsInterface && !t.IsGenericType && t.Assembly != typeof(object).Assembly;
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum)
            {
                return value;
            }
            if (value is Object)
            {
                return map.TryGetValue(value, out object mapped) ? mapped : value;
            }
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(CopyValue(item, map));
                }
                return copy;
            }
            Type type = value.GetType();
            if (type.Assembly == typeof(Object).Assembly && type.IsValueType)
            {
                return value;
            }
            if (!Serializable(type))
            {
                return value;
            }
            object clone = RuntimeHelpers.GetUninitializedObject(type);
            CopyFields(value, clone, type, map);
            return clone;
        }
    }

    public static class Time
    {
        static float frameDelta;
        static bool inFixed;

        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float time { get; private set; }
        public static float fixedTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }

        public static float deltaTime
        {
            get { return inFixed ? fixedDeltaTime : frameDelta; }
        }

        internal static void Reset()
        {
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
            time = fixedTime = unscaledDeltaTime = realtimeSinceStartup = frameDelta = 0f;
            frameCount = 0;
            inFixed = false;
        }

        internal static void BeginFrame()
        {
            frameCount++;
            unscaledDeltaTime = Engine.FrameTime;
            realtimeSinceStartup += Engine.FrameTime;
            frameDelta = Engine.FrameTime * timeScale;
            time += frameDelta;
        }

        internal static bool NextFixedStep()
        {
            if (fixedTime + fixedDeltaTime > time + 1e-5f)
            {
                return false;
            }
            fixedTime += fixedDeltaTime;
            inFixed = true;
            return true;
        }

        internal static void EndFixed()
        {
            inFixed = false;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal int yieldFrame;
        internal float resumeTime;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11
    }

    public static class Application
    {
        public static RuntimePlatform platform
        {
            // Always gives Android in this stub. Unity gives the platform the player actually runs
            // on.
            get { return RuntimePlatform.Android; }
        }

        public static int loadedLevel
        {
            get { return Engine.loadedLevel; }
        }

        /// <summary>
        /// Only logs and sets quitRequested, so nothing stops here. Unity's player exits.
        /// </summary>
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.quitRequested = true;
        }

        public static void OpenURL(string url)
        {
            // Only logs the address. Unity hands it to the system to open.
            Debug.Log("Application.OpenURL " + url);
        }

        public static void LoadLevel(int index)
        {
            Engine.LoadLevel(index);
        }

        public static AsyncOperation LoadLevelAsync(int index)
        {
            AsyncOperation op = new AsyncOperation();
            Engine.LoadLevel(index, op);
            return op;
        }
    }
}
