// Stand-in for the Unity engine: the frame loop, messages, coroutines, time, scenes and the application.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The loop that Unity's player runs; the start and the tests drive it.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> GameObjects = new List<GameObject>();
        internal static readonly List<Behaviour> Behaviours = new List<Behaviour>();
        internal static int NextOrder;
        internal static string ActiveSceneName = "";
        static readonly Dictionary<string, Action> sSceneBuilders = new Dictionary<string, Action>();
        static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
        static readonly List<(Object obj, float time)> sDestroyQueue = new List<(Object, float)>();
        static readonly List<Action> sLater = new List<Action>();
        static readonly HashSet<(Collider, Collider)> sOverlaps = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> sMessages = new Dictionary<(Type, string), MethodInfo>();
        static (string name, AsyncOperation op)? sPendingLoad;
        static float sFixedTime;

        /// <summary>Exceptions thrown by the game's callbacks; logged and kept, as Unity logs them and goes on.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();
        public static bool QuitRequested { get; internal set; }
        public static int Frame { get; private set; }

        public static void RegisterScene(string name, Action build) => sSceneBuilders[name] = build;
        public static void Later(Action action) => sLater.Add(action);

        /// <summary>Runs one frame that lasted <paramref name="dt"/> seconds of real time.</summary>
        public static void Step(float dt)
        {
            Frame++;
            Time.Advance(dt);
            var later = sLater.ToArray(); sLater.Clear();
            foreach (var a in later) Guard(a);
            if (sPendingLoad != null && sPendingLoad.Value.op.mReadyFrame <= Frame) DoLoad();
            RunStarts();
            while (Time.timeScale > 0 && sFixedTime + Time.fixedDeltaTime <= Time.time)
            {
                sFixedTime += Time.fixedDeltaTime;
                Time.inFixedStep = true;
                Broadcast("FixedUpdate");
                Time.inFixedStep = false;
                ResumeCoroutines(y => y is WaitForFixedUpdate);
                CheckTriggers();
            }
            if (Time.timeScale <= 0) sFixedTime = Time.time;
            Broadcast("Update", true);
            ResumeCoroutines(y => !(y is WaitForEndOfFrame) && !(y is WaitForFixedUpdate));
            Broadcast("LateUpdate", true);
            ResumeCoroutines(y => y is WaitForEndOfFrame);
            var due = sDestroyQueue.Where(d => d.time <= Time.time).ToList();
            foreach (var d in due) { sDestroyQueue.Remove(d); DestroyNow(d.obj); }
            GameObjects.RemoveAll(g => g.mDestroyed);
            Behaviours.RemoveAll(b => b.mDestroyed);
            Input.EndFrame();
        }

        /// <summary>Sends a message (e.g. OnApplicationFocus) to every active behaviour.</summary>
        public static void Broadcast(string message, params object[] args) => Broadcast(message, false, args);
        static void Broadcast(string message, bool startedOnly, params object[] args)
        {
            foreach (var b in Behaviours.ToArray())
                if (!b.mDestroyed && b.mAwoken && b.isActiveAndEnabled && (!startedOnly || b.mStarted)) Send(b, message, args);
        }

        static void RunStarts()
        {
            while (true)
            {
                var pending = Behaviours.Where(b => !b.mStarted && b.mAwoken && !b.mDestroyed && b.isActiveAndEnabled).OrderBy(b => b.mOrder).ToList();
                if (pending.Count == 0) return;
                foreach (var b in pending)
                {
                    if (b.mStarted || !b.isActiveAndEnabled) continue;
                    b.mStarted = true;
                    Send(b, "Start");
                }
            }
        }

        internal static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e)
            {
                if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
                Exceptions.Add(e);
                Console.Error.WriteLine(e);
            }
        }

        static MethodInfo FindMessage(Type type, string name, int argCount)
        {
            if (sMessages.TryGetValue((type, name), out var cached)) return cached;
            MethodInfo found = null;
            for (var t = type; t != null && found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount && !m.IsGenericMethod);
            return sMessages[(type, name)] = found;
        }

        internal static void Send(Component c, string message, params object[] args)
        {
            var m = FindMessage(c.GetType(), message, args.Length);
            if (m == null) return;
            Guard(() =>
            {
                var result = m.Invoke(c, args);
                if (result is IEnumerator routine && c is MonoBehaviour mb) StartCoroutine(mb, routine);
            });
        }

        // ---- activation ----
        internal static void Wake(GameObject go, Component c)
        {
            if (!go.mAwoken)
            {
                go.mAwoken = true;
                foreach (var other in go.mComponents.ToArray()) Placeholders.Fill(other);
            }
            else Placeholders.Fill(c);
            if (c.mAwoken || !go.activeInHierarchy) return;
            c.mAwoken = true;
            Send(c, "Awake");
            if (c is Behaviour b && b.enabled && !b.mDestroyed && go.activeInHierarchy) Send(c, "OnEnable");
        }

        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var c in go.mComponents.ToArray())
            {
                if (!go.activeInHierarchy) return;
                if (!c.mAwoken) Wake(go, c);
                else if (c is Behaviour b && b.enabled) Send(c, "OnEnable");
            }
            foreach (var child in go.transform.mChildren.ToArray())
                if (child.gameObject.mActiveSelf) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (var child in go.transform.mChildren.ToArray())
                if (child.gameObject.mActiveSelf) Deactivate(child.gameObject);
            foreach (var c in go.mComponents.ToArray())
                if (c.mAwoken && c is Behaviour b && b.enabled) Send(c, "OnDisable");
            foreach (var co in sCoroutines) if (co.mOwner.gameObject == (object)go) co.mStopped = true;
        }

        // ---- destruction ----
        internal static void ScheduleDestroy(Object obj, float t) => sDestroyQueue.Add((obj, Time.time + t));

        internal static void DestroyNow(Object obj)
        {
            if (obj.mDestroyed) return;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.mChildren.ToArray()) DestroyNow(child.gameObject);
                bool active = go.activeInHierarchy;
                foreach (var c in go.mComponents.ToArray())
                {
                    if (active && c.mAwoken && c is Behaviour b && b.enabled) Send(c, "OnDisable");
                    if (c.mAwoken) Send(c, "OnDestroy");
                    c.mDestroyed = true;
                }
                foreach (var co in sCoroutines) if (co.mOwner.gameObject == (object)go) co.mStopped = true;
                go.transform.mParent?.mChildren.Remove(go.transform);
                go.mDestroyed = true;
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c.mAwoken && c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy) Send(c, "OnDisable");
                if (c.mAwoken) Send(c, "OnDestroy");
                c.mDestroyed = true;
                c.gameObject.mComponents.Remove(c);
                foreach (var co in sCoroutines) if (co.mOwner == (object)c) co.mStopped = true;
            }
            else obj.mDestroyed = true;
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (owner.gameObject == null || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { mOwner = owner };
            co.mStack.Push(routine);
            sCoroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var co in sCoroutines)
                if (co.mOwner == (object)owner) co.mStopped = true;
        }

        /// <summary>Runs a coroutine until its next yield that has to wait.</summary>
        static void Advance(Coroutine co)
        {
            co.mWaiting = null;
            co.mAdvancedFrame = Frame;
            while (!co.mStopped && co.mStack.Count > 0)
            {
                var top = co.mStack.Peek();
                bool moved = false, failed = true;
                Guard(() => { moved = top.MoveNext(); failed = false; });
                if (failed) { co.mStopped = true; return; }
                if (!moved) { co.mStack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { co.mStack.Push(nested); continue; }
                if (y is WaitForSeconds w) w.mUntil = Time.time + w.mSeconds;
                if (y is WaitForSecondsRealtime r) r.mUntil = Time.unscaledTime + r.mSeconds;
                co.mWaiting = y ?? Coroutine.NextFrame;
                return;
            }
            co.mDone = true;
        }

        static bool Ready(object y)
        {
            switch (y)
            {
                case WaitForSeconds w: return Time.time >= w.mUntil;
                case WaitForSecondsRealtime r: return Time.unscaledTime >= r.mUntil;
                case Coroutine c: return c.mDone || c.mStopped;
                case AsyncOperation op: return op.isDone;
                case CustomYieldInstruction cy: return !cy.keepWaiting;
                default: return true;
            }
        }

        static void ResumeCoroutines(Func<object, bool> phase)
        {
            foreach (var co in sCoroutines.ToArray())
            {
                if (co.mStopped || co.mDone || co.mWaiting == null || !phase(co.mWaiting)) continue;
                if (co.mAdvancedFrame == Frame && !(co.mWaiting is WaitForEndOfFrame) && !(co.mWaiting is WaitForFixedUpdate)) continue;
                if (!Ready(co.mWaiting)) continue;
                Advance(co);
            }
            sCoroutines.RemoveAll(c => c.mStopped || c.mDone);
        }

        // ---- scenes ----
        internal static AsyncOperation RequestLoad(string name, bool async)
        {
            var op = new AsyncOperation { mReadyFrame = Frame + (async ? 2 : 1) };
            sPendingLoad = (name, op);
            return op;
        }

        static void DoLoad()
        {
            var (name, op) = sPendingLoad.Value;
            sPendingLoad = null;
            foreach (var go in GameObjects.ToArray())
                if (!go.mDestroyed && go.transform.parent == null && !go.mPersistent) DestroyNow(go);
            GameObjects.RemoveAll(g => g.mDestroyed);
            Behaviours.RemoveAll(b => b.mDestroyed);
            ActiveSceneName = name;
            if (sSceneBuilders.TryGetValue(name, out var build)) Guard(build);
            else Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
            op.mDone = true;
        }

        // ---- cloning ----
        internal static Object Clone(Object original, Transform parent)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) return (Object)CloneAsset(original);
            var map = new Dictionary<object, object>();
            GameObject copy = CopyTree(source, parent, map, true);
            foreach (var pair in map.ToArray())
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            if (copy.activeInHierarchy) Activate(copy);
            return (Object)map[original];
        }

        static object CloneAsset(Object original)
        {
            var copy = (Object)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(original.GetType());
            foreach (var f in AllFields(original.GetType())) f.SetValue(copy, f.GetValue(original));
            copy.name = original.name + "(Clone)";
            return copy;
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map, bool isRoot)
        {
            var go = new GameObject(isRoot ? source.name + "(Clone)" : source.name) { tag = source.tag };
            go.mActiveSelf = false;
            map[source] = go;
            map[source.transform] = go.transform;
            var st = (RectTransform)source.transform; var dt = (RectTransform)go.transform;
            dt.localPosition = st.localPosition; dt.localRotation = st.localRotation; dt.localScale = st.localScale;
            dt.sizeDelta = st.sizeDelta; dt.anchorMin = st.anchorMin; dt.anchorMax = st.anchorMax;
            if (parent != null) dt.SetParent(parent, false);
            foreach (var c in source.mComponents)
            {
                if (c is Transform || c.mDestroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.mGameObject = go; nc.mOrder = NextOrder++;
                go.mComponents.Add(nc);
                if (nc is Behaviour nb) { Behaviours.Add(nb); nb.enabled = ((Behaviour)c).enabled; }
                map[c] = nc;
            }
            foreach (var child in source.transform.mChildren.ToArray())
                CopyTree(child.gameObject, go.transform, map, false);
            go.mActiveSelf = source.mActiveSelf;
            return go;
        }

        internal static IEnumerable<FieldInfo> AllFields(Type type)
        {
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        internal static bool IsSerialized(FieldInfo f) =>
            !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), true))
            && f.DeclaringType.Assembly != typeof(Object).Assembly;

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (var f in AllFields(from.GetType()))
                if (IsSerialized(f)) f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
            // The engine's own components keep their state (a Text's text, a Collider's radius).
            foreach (var f in AllFields(from.GetType()))
                if (f.DeclaringType.Assembly == typeof(Object).Assembly && f.DeclaringType != typeof(Object) && f.DeclaringType != typeof(Component)
                    && f.DeclaringType != typeof(Behaviour) && f.DeclaringType != typeof(MonoBehaviour))
                    f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
        }

        static object CopyValue(object value, Dictionary<object, object> map, int depth)
        {
            if (value == null || depth > 7) return value;
            if (value is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            var type = value.GetType();
            // Delegates are carried over to the copy as they are. Unity does not serialize a
            // delegate field, so its clone keeps whatever the field initializer set.
            if (type.IsPrimitive || type.IsEnum || value is string || value is Delegate) return value;
            if (value is Array arr)
            {
                var copy = Array.CreateInstance(type.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) copy.SetValue(CopyValue(arr.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value) list.Add(CopyValue(item, map, depth + 1));
                return list;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && !type.IsValueType && type.Assembly != typeof(object).Assembly)
            {
                var copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
                foreach (var f in AllFields(type)) f.SetValue(copy, IsSerialized(f) ? CopyValue(f.GetValue(value), map, depth + 1) : f.GetValue(value));
                return copy;
            }
            // Any other reference type, such as a dictionary or a class without [Serializable] in
            // a public field, ends up shared by reference between original and copy. Unity does
            // not serialize such fields, so its clone keeps what its own initializer made.
            return value;
        }

        // ---- physics ----
        static void CheckTriggers()
        {
            var colliders = new List<Collider>();
            foreach (var go in GameObjects)
                if (!go.mDestroyed && go.activeInHierarchy)
                    foreach (var c in go.mComponents) if (c is Collider col && col.enabled && !col.mDestroyed) colliders.Add(col);
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger)) continue;
                    // Each collider counts as a sphere of WorldRadius around its Center, and
                    // neither side needs a Rigidbody. Unity tests the real collider shapes and
                    // sends trigger messages only when a Rigidbody is involved.
                    if (Vector3.Distance(a.Center, b.Center) > a.WorldRadius + b.WorldRadius) continue;
                    now.Add((a, b));
                    if (sOverlaps.Contains((a, b))) continue;
                    // Only OnTriggerEnter is sent, once per new overlap. Unity also sends
                    // OnTriggerStay while the pair overlaps and OnTriggerExit when the overlap
                    // ends.
                    foreach (var c in a.gameObject.mComponents.ToArray()) if (c is MonoBehaviour && a.gameObject.activeInHierarchy) Send(c, "OnTriggerEnter", b);
                    foreach (var c in b.gameObject.mComponents.ToArray()) if (c is MonoBehaviour && b.gameObject.activeInHierarchy) Send(c, "OnTriggerEnter", a);
                }
            sOverlaps.Clear();
            sOverlaps.UnionWith(now);
        }

        internal static IEnumerable<Collider> ActiveColliders() =>
            GameObjects.Where(g => !g.mDestroyed && g.activeInHierarchy).SelectMany(g => g.mComponents.OfType<Collider>()).Where(c => c.enabled && !c.mDestroyed).ToList();
    }

    /// <summary>Blank stand-ins for the widgets and art that a scene file would have wired to a component.</summary>
    static class Placeholders
    {
        internal static void Fill(Component c)
        {
            if (c.GetType().Assembly == typeof(Object).Assembly) return;
            foreach (var f in Engine.AllFields(c.GetType()))
            {
                if (!Engine.IsSerialized(f) || f.GetValue(c) != null) continue;
                var t = f.FieldType;
                if (t.IsArray) { f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0)); continue; }
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) { f.SetValue(c, Activator.CreateInstance(t)); continue; }
                if (!typeof(Object).IsAssignableFrom(t) || t.Assembly != typeof(Object).Assembly || t.IsAbstract && t != typeof(Object)) continue;
                if (t == typeof(Object)) continue;
                if (t == typeof(GameObject)) f.SetValue(c, Child(c, f.Name));
                else if (typeof(Transform).IsAssignableFrom(t)) f.SetValue(c, Child(c, f.Name).transform);
                else if (typeof(Component).IsAssignableFrom(t)) f.SetValue(c, Child(c, f.Name).AddComponent(t));
                else
                {
                    var asset = (Object)Activator.CreateInstance(t, true);
                    asset.name = f.Name;
                    f.SetValue(c, asset);
                }
            }
        }

        static GameObject Child(Component owner, string name)
        {
            var go = new GameObject(name);
            go.mActiveSelf = false;
            go.transform.SetParent(owner.transform, false);
            go.mActiveSelf = true;
            return go;
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal float mSeconds, mUntil; public WaitForSeconds(float seconds) { mSeconds = seconds; } }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        internal float mSeconds, mUntil;
        public WaitForSecondsRealtime(float time) { mSeconds = time; }
        public override bool keepWaiting => Time.unscaledTime < mUntil;
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal static readonly object NextFrame = new object();
        internal readonly Stack<IEnumerator> mStack = new Stack<IEnumerator>();
        internal MonoBehaviour mOwner;
        internal object mWaiting;
        internal bool mStopped, mDone;
        internal int mAdvancedFrame;
    }

    public class AsyncOperation : YieldInstruction
    {
        internal int mReadyFrame;
        internal bool mDone;
        public bool isDone => mDone;
        /// <summary>
        /// Progress is made up from the frames left before the load, rising toward 0.9, then 1 once
        /// done. Unity reports the actual loading progress.
        /// </summary>
        public float progress => mDone ? 1f : 0.9f * Mathf.Clamp01(1f - (mReadyFrame - Engine.Frame) / 2f);
    }

    public static class Time
    {
        static float sDeltaTime, sUnscaledDeltaTime, sTime, sUnscaledTime, sTimeScale = 1f;
        internal static bool inFixedStep;
        public static float deltaTime => inFixedStep ? fixedDeltaTime : sDeltaTime;
        public static float unscaledDeltaTime => sUnscaledDeltaTime;
        public static float time => sTime;
        public static float unscaledTime => sUnscaledTime;
        public static float timeScale { get => sTimeScale; set => sTimeScale = Math.Max(0f, value); }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        internal static void Advance(float dt)
        {
            sUnscaledDeltaTime = dt; sUnscaledTime += dt;
            // deltaTime is the frame's dt times timeScale with no upper limit. Unity caps it at
            // Time.maximumDeltaTime.
            sDeltaTime = dt * sTimeScale; sTime += sDeltaTime;
        }
    }

    public enum RuntimePlatform { Android = 11 }
    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork = 2 }

    /// <summary>The phone: an Android player, never the editor.</summary>
    public static class Application
    {
        static string sDataPath;
        /// <summary>
        /// The version and product name are fixed strings that can be set here. In Unity both are
        /// read-only and come from the player settings.
        /// </summary>
        public static string version { get; set; } = "1.0.0";
        public static string productName { get; set; } = "Base Defence";
        public static string identifier { get; set; } = "com.example.basedefence";
        /// <summary>
        /// Always Android and never the editor here. Unity reports the platform the player actually
        /// runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static bool isEditor => false;
        public static bool isFocused { get; internal set; } = true;
        public static bool runInBackground { get; set; }
        /// <summary>
        /// Always reachable over a local network here. Unity reports the device's actual
        /// connection, including NotReachable when offline.
        /// </summary>
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>The data folder: the GAME_DATA_PATH environment variable, or a folder under the user's home.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (sDataPath == null)
                {
                    // Unity's persistentDataPath is a read-only per-application folder chosen by
                    // the platform. This one comes from GAME_DATA_PATH or a folder under the
                    // user's home, is created on first read and can be set.
                    sDataPath = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                    if (string.IsNullOrEmpty(sDataPath))
                        sDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "basedefence");
                    Directory.CreateDirectory(sDataPath);
                }
                return sDataPath;
            }
            set { sDataPath = value; Directory.CreateDirectory(value); }
        }
        public static readonly List<string> OpenedUrls = new List<string>();
        /// <summary>
        /// Only records and logs the address. Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) { OpenedUrls.Add(url); Debug.Log("OpenURL: " + url); }
        public static void Quit()
        {
            // Unity's player sends OnApplicationQuit and then shuts down. Here the message goes
            // out and QuitRequested is set, but Step keeps running frames; the flag is all that
            // changes.
            Engine.Broadcast("OnApplicationQuit");
            Engine.QuitRequested = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        readonly string mName;
        internal Scene(string name) { mName = name; }
        public string name => mName;
    }


    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene(Engine.ActiveSceneName);
        public static void LoadScene(string sceneName) => Engine.RequestLoad(sceneName, false);
        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.RequestLoad(sceneName, true);
    }
}
