// Stand-in for the Unity engine's player loop: the live objects, the messages (Awake, OnEnable,
// Start, Update, LateUpdate, OnGUI, OnDisable, OnDestroy, OnLevelWasLoaded), coroutines, Invoke,
// delayed Destroy, scene loading and simulated time. The host drives it frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        sealed class SceneEntry { public int index; public string name; public Action build; }
        sealed class InvokeEntry { public MonoBehaviour owner; public string method; public float time; public float rate; }
        sealed class PendingLoad { public SceneEntry scene; public AsyncOperation op; public int frames; }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<GameObject> pendingAwake = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<(Object obj, float time)> destroyQueue = new List<(Object, float)>();
        static readonly List<SceneEntry> scenes = new List<SceneEntry>();
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static PendingLoad pendingLoad;
        static SceneEntry activeScene;
        internal static int templateDepth, suspendAwake, building;

        /// <summary>Debug lines, sounds played and addresses opened, in order; the host prints them.</summary>
        public static readonly List<string> Log = new List<string>();
        /// <summary>Exceptions thrown by the scripts' messages and coroutines.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();
        /// <summary>Seconds a frame lasts, from UNITY_FRAME_STEP (default 0.02).</summary>
        public static float FrameStep = float.TryParse(Environment.GetEnvironmentVariable("UNITY_FRAME_STEP"),
            System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float s) && s > 0 ? s : 0.02f;

        /// <summary>Forgets every object, scene, prefab and timer: a fresh start of the player.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
            objects.Clear(); behaviours.Clear(); pendingAwake.Clear(); coroutines.Clear(); invokes.Clear();
            destroyQueue.Clear(); scenes.Clear(); prefabs.Clear(); Log.Clear(); Exceptions.Clear();
            pendingLoad = null; activeScene = null; templateDepth = suspendAwake = building = 0;
            Time.Reset(); Input.Reset(); PlayerPrefs.Reload(); Physics.Reset(); PhotonNetwork.Reset(); Facebook.Unity.FB.Reset(); Advertisements.Advertisement.Reset(); Social.Reset();
        }

        // ---- scenes and prefabs ----------------------------------------------------------------

        public static void RegisterScene(int buildIndex, string name, Action build) =>
            scenes.Add(new SceneEntry { index = buildIndex, name = name, build = build });

        /// <summary>Builds a prefab: objects made inside <paramref name="build"/> are templates that
        /// never run; Prefab and Instantiate hand out the template and its copies.</summary>
        public static GameObject RegisterPrefab(string name, Func<GameObject> build)
        {
            templateDepth++;
            try
            {
                GameObject go = build();
                prefabs[name] = go;
                return go;
            }
            finally { templateDepth--; }
        }
        public static GameObject Prefab(string name) => prefabs.TryGetValue(name, out GameObject go) ? go : null;

        internal static Scene ActiveScene => activeScene == null ? new Scene(-1, "") : new Scene(activeScene.index, activeScene.name);

        internal static AsyncOperation RequestLoad(int index, string name, int frames)
        {
            SceneEntry entry = scenes.FirstOrDefault(e => name != null ? e.name == name : e.index == index);
            if (entry == null)
            {
                Debug.LogError("Scene '" + (name ?? index.ToString()) + "' couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            pendingLoad = new PendingLoad { scene = entry, op = new AsyncOperation(), frames = frames };
            return pendingLoad.op;
        }

        /// <summary>Loads a scene at once (the host's start).</summary>
        public static void LoadScene(int index)
        {
            RequestLoad(index, null, 0);
            ProcessLoad();
        }

        static void ProcessLoad()
        {
            PendingLoad load = pendingLoad;
            if (load == null) return;
            if (load.frames > 0)
            {
                load.frames--;
                // Progress climbs by a fixed 0.3 a frame, to at most 0.9, over the frames asked
                // for, instead of following the real loading work as in Unity; the 0.9 cap matches
                // Unity while activation is held back.
                load.op.progress = Math.Min(0.9f, load.op.progress + 0.3f);
                return;
            }
            if (!load.op.allowSceneActivation) return;
            pendingLoad = null;
            foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.keepOnLoad).ToArray()) DestroyNow(go);
            activeScene = load.scene;
            building++;
            try { load.scene.build(); }
            catch (Exception e) { Fail(e); }
            finally { building--; }
            AwakenPending();
            load.op.progress = 1f;
            load.op.isDone = true;
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.awoken && mb.isActiveAndEnabled) Send(mb, "OnLevelWasLoaded", load.scene.index);
        }

        // ---- objects and their messages --------------------------------------------------------

        /// <summary>The live objects of the scene and those kept across loads.</summary>
        public static GameObject[] Objects() => objects.Where(o => !o.destroyed).ToArray();

        internal static void Register(GameObject go)
        {
            if (go.isTemplate) return;
            go.live = true;
            objects.Add(go);
            if (Suspended) pendingAwake.Add(go);
        }

        static bool Suspended => building > 0 || suspendAwake > 0;

        internal static void ComponentAdded(Component c)
        {
            GameObject go = c.gameObject;
            if (!(c is MonoBehaviour mb) || go.isTemplate) return;
            behaviours.Add(mb);
            if (Suspended) { if (!pendingAwake.Contains(go)) pendingAwake.Add(go); return; }
            if (go.activeInHierarchy) Wake(mb);
        }

        internal static void Awaken(List<GameObject> created)
        {
            pendingAwake.AddRange(created.Where(g => !pendingAwake.Contains(g)));
            if (!Suspended) AwakenPending();
        }

        static void AwakenPending()
        {
            GameObject[] list = pendingAwake.ToArray();
            pendingAwake.Clear();
            foreach (GameObject go in list)
                if (go.activeInHierarchy)
                    foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
                        if (!mb.awoken) Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            mb.awoken = true;
            Send(mb, "Awake");
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Send(mb, "OnEnable");
        }

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            if (!go.live || Suspended) return;
            foreach (GameObject g in Subtree(go))
            {
                if (g != go && !g.activeSelfFlag) continue;
                if (nowActive)
                    foreach (ParticleSystem p in g.components.OfType<ParticleSystem>())
                        if (p.playOnAwake) p.Play();
                foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (nowActive)
                    {
                        if (!mb.awoken) Wake(mb);
                        else if (mb.enabled) Send(mb, "OnEnable");
                    }
                    else
                    {
                        StopCoroutines(mb, c => true);
                        if (mb.awoken && mb.enabled) Send(mb, "OnDisable");
                    }
                }
            }
        }

        static IEnumerable<GameObject> Subtree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelfFlag)
                    foreach (GameObject g in Subtree(child.gameObject)) yield return g;
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || !mb.awoken || Suspended || !mb.gameObject.activeInHierarchy) return;
            Send(mb, mb.enabled ? "OnEnable" : "OnDisable");
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod)
                    .OrderBy(m => m.GetParameters().Length).FirstOrDefault();
            methods[(type, name)] = found;
            return found;
        }

        /// <summary>Calls a message on a script as the engine does: any visibility, no or one argument,
        /// an IEnumerator result runs as a coroutine. False when the script has no such method.</summary>
        internal static bool Send(MonoBehaviour mb, string name, object arg = null)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m == null) return false;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            try
            {
                object result = m.Invoke(mb, args);
                if (result is IEnumerator routine) StartCoroutine(mb, routine);
            }
            catch (TargetInvocationException e) { Fail(e.InnerException); }
            catch (ArgumentException e) { Fail(e); }
            return true;
        }

        static void Fail(Exception e)
        {
            Exceptions.Add(e);
            Log.Add("[exception] " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
        }

        // ---- coroutines and Invoke --------------------------------------------------------------

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, root = routine };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                if (co.stack.Count == 0) { co.done = true; break; }
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Fail(e); co.done = true; break; }
                if (co.done) break;
                if (!moved) { co.stack.Pop(); continue; }
                object current = top.Current;
                if (current is IEnumerator nested && !(current is CustomYieldInstruction)) { co.stack.Push(nested); continue; }
                co.waitingOn = current;
                co.yieldFrame = Time.frameCount;
                if (current is WaitForSeconds w) co.resumeTime = Time.time + w.seconds;
                break;
            }
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            switch (co.waitingOn)
            {
                case WaitForEndOfFrame _: return endOfFrame;
                case WaitForSeconds _: return !endOfFrame && Time.time >= co.resumeTime - 1e-5f && Time.frameCount > co.yieldFrame;
                case Coroutine c: return !endOfFrame && c.done;
                case AsyncOperation op: return !endOfFrame && op.isDone;
                case CustomYieldInstruction y: return !endOfFrame && !y.keepWaiting;
                default: return !endOfFrame && Time.frameCount > co.yieldFrame;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
                if (Ready(co, endOfFrame)) Advance(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine co in coroutines)
                if (co.owner == (object)owner && which(co)) co.done = true;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float rate) =>
            invokes.Add(new InvokeEntry { owner = owner, method = method, time = Time.time + delay, rate = rate });

        static void RunInvokes()
        {
            foreach (InvokeEntry entry in invokes.ToArray())
            {
                if (!invokes.Contains(entry) || Time.time < entry.time - 1e-5f) continue;
                if (entry.owner.destroyed) { invokes.Remove(entry); continue; }
                if (entry.rate > 0) entry.time += entry.rate; else invokes.Remove(entry);
                if (!Send(entry.owner, entry.method))
                    Debug.LogError("Trying to Invoke method: " + entry.owner.GetType().Name + "." + entry.method + " couldn't be called.");
            }
        }

        // ---- destruction ---------------------------------------------------------------------

        internal static void QueueDestroy(Object obj, float time) => destroyQueue.Add((obj, time));

        /// <summary>An object destroyed as it wakes (Destroy in Awake) never gets its Start.</summary>
        static bool DestroyDue(MonoBehaviour mb) =>
            destroyQueue.Any(e => e.time <= Time.time + 1e-5f && (e.obj == (object)mb || e.obj == (object)mb.gameObject));

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) ActivationChanged(go, false);
                DestroyTree(go);
                go.transform.parent?.children.Remove(go.transform);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour mb)
                {
                    if (mb.awoken && mb.isActiveAndEnabled) Send(mb, "OnDisable");
                    Forget(mb);
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        /// <summary>A script's end: its coroutines stop, OnDestroy runs, it leaves the frame and its invokes.</summary>
        static void Forget(MonoBehaviour mb)
        {
            StopCoroutines(mb, x => true);
            if (mb.awoken) Send(mb, "OnDestroy");
            behaviours.Remove(mb);
            invokes.RemoveAll(i => i.owner == (object)mb);
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb)
                    Forget(mb);
                c.destroyed = true;
            }
            go.destroyed = true;
            objects.Remove(go);
        }

        // ---- the frame -------------------------------------------------------------------------

        /// <summary>Runs one frame.</summary>
        public static void Step()
        {
            // Every frame lasts exactly FrameStep of simulated time, where Unity's deltaTime
            // follows the real time each frame took.
            Time.Advance(FrameStep);
            ProcessLoad();
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed && mb.awoken && !mb.started && mb.isActiveAndEnabled && !DestroyDue(mb))
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            foreach (AI.NavMeshAgent agent in Objects().SelectMany(g => g.GetComponents<AI.NavMeshAgent>())) agent.Move(Time.deltaTime);
            // Physics advances once per frame here; Unity runs physics on its fixed timestep,
            // which may be zero or several times in one frame.
            Physics.Simulate();
            RunInvokes();
            Broadcast("Update");
            RunCoroutines(false);
            Broadcast("LateUpdate");
            GUI.BeginFrame();
            // OnGUI runs once per frame here, whereas Unity calls it once per GUI event, usually
            // several times a frame (layout, repaint and each input event).
            Broadcast("OnGUI");
            RunCoroutines(true);
            foreach (var entry in destroyQueue.ToArray())
                if (entry.time <= Time.time + 1e-5f) { destroyQueue.Remove(entry); DestroyNow(entry.obj); }
            PlayerPrefs.Flush();
        }

        /// <summary>Sends a message to every live, active and enabled script, as a library's callbacks
        /// reach every MonoBehaviour that has the method.</summary>
        public static void SendToAll(string message, object arg = null)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed && mb.awoken && mb.isActiveAndEnabled) Send(mb, message, arg);
        }

        internal static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed && mb.started && mb.isActiveAndEnabled) Send(mb, message);
        }

        /// <summary>Runs frames for the given simulated seconds (at least one frame).</summary>
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameStep));
            for (int i = 0; i < frames; i++) Step();
        }
    }
}
