// Stand-in for Unity's player loop (Unity engine): the scene's root objects, the frame (Start,
// Update, coroutines, Invoke, LateUpdate, callbacks from other threads, end of frame, destroys) and
// level loading, which asks the host to build the scene.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine
{
    public static class EngineLoop
    {
        private static readonly List<GameObject> roots = new List<GameObject>();
        private static readonly List<MonoBehaviour> live = new List<MonoBehaviour>();
        private static readonly List<KeyValuePair<Object, float>> toDestroy = new List<KeyValuePair<Object, float>>();
        private static readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();
        private static string pendingLevel;
        private static AsyncOperation pendingOperation;

        /// <summary>Set by Application.Quit; the host ends when it sees it.</summary>
        public static bool QuitRequested;
        private static Thread mainThread = Thread.CurrentThread;

        /// <summary>Engine parts that advance with the frame (Animator and the like), run after Update.</summary>
        internal static event Action Updated;

        /// <summary>The host's scene builder: called with a scene name to create its root objects.</summary>
        public static Action<string> SceneBuilder;

        public static bool IsMainThread { get { return Thread.CurrentThread == mainThread; } }

        /// <summary>Runs an action on the main thread during the next frame; callable from any thread.</summary>
        public static void Post(Action action) { posted.Enqueue(action); }

        internal static void AddRoot(GameObject go) { if (!roots.Contains(go)) roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { roots.Remove(go); }

        public static GameObject[] Roots() { return roots.ToArray(); }

        /// <summary>
        /// Host: makes an object built inactive a prefab: taken off the scene, active, never run;
        /// Instantiate gives a running copy.
        /// </summary>
        public static GameObject Prefab(GameObject go)
        {
            RemoveRoot(go);
            go.SetActiveSilently(true);
            return go;
        }

        /// <summary>Every object of the scene, depth first, inactive ones included.</summary>
        public static IEnumerable<GameObject> AllObjects()
        {
            foreach (GameObject root in roots.ToArray())
                foreach (GameObject go in Walk(root)) yield return go;
        }

        private static IEnumerable<GameObject> Walk(GameObject go)
        {
            if (go.destroyed) yield break;
            yield return go;
            foreach (Transform child in go.transform.ChildList())
                foreach (GameObject g in Walk(child.gameObject)) yield return g;
        }

        internal static IEnumerable<Object> FindActive(Type type)
        {
            foreach (GameObject go in AllObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) { yield return go; continue; }
                foreach (Component c in go.components.ToArray())
                    if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        /// <summary>Awake, then OnEnable when enabled; the behaviour then takes part in the frame.</summary>
        internal static void Awaken(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || mb.awoken || mb.destroyed) return;
            mb.awoken = true;
            live.Add(mb);
            Messages.Send(mb, "Awake");
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Messages.Send(mb, "OnEnable");
        }

        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed || !go.activeInHierarchy) continue;
                if (!mb.awoken) Awaken(mb);
                else if (mb.enabled) Messages.Send(mb, "OnEnable");
            }
            foreach (Transform child in go.transform.ChildList())
                if (child.gameObject.activeSelf && go.activeInHierarchy) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed || !mb.awoken) continue;
                mb.StopAllCoroutines();
                if (mb.enabled) Messages.Send(mb, "OnDisable");
            }
            foreach (Transform child in go.transform.ChildList())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || !mb.awoken || mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            Messages.Send(mb, mb.enabled ? "OnEnable" : "OnDisable");
        }

        internal static void ScheduleDestroy(Object obj, float at)
        {
            toDestroy.Add(new KeyValuePair<Object, float>(obj, at));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject go = obj as GameObject;
            Component comp = obj as Component;
            if (go != null)
            {
                if (go.activeInHierarchy) Deactivate(go);
                foreach (GameObject g in new List<GameObject>(Walk(go)))
                    foreach (Component c in g.components.ToArray()) Finish(c);
                foreach (GameObject g in new List<GameObject>(Walk(go))) g.destroyed = true;
                Transform p = go.transform.parent;
                if (p != null) p.ChildListRemove(go.transform);
                roots.Remove(go);
            }
            else if (comp != null)
            {
                MonoBehaviour mb = comp as MonoBehaviour;
                if (mb != null && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy) Messages.Send(mb, "OnDisable");
                Finish(comp);
                comp.gameObject.components.Remove(comp);
            }
            obj.destroyed = true;
        }

        private static void Finish(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && mb.awoken && !mb.destroyed)
            {
                mb.StopAllCoroutines();
                mb.CancelInvoke();
                Messages.Send(mb, "OnDestroy");
            }
            if (mb != null) live.Remove(mb);
            c.destroyed = true;
        }

        /// <summary>Runs one frame of the player loop.</summary>
        public static void Frame()
        {
            mainThread = Thread.CurrentThread;
            Time.Advance();
            MonoBehaviour[] snapshot = live.ToArray();
            foreach (MonoBehaviour mb in snapshot)
                if (!mb.started && !mb.destroyed && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    Messages.Send(mb, "Start");
                }
            // Frame sends no FixedUpdate; Unity calls FixedUpdate zero or more times a frame on
            // its fixed timestep, before Update.
            SendToLive(snapshot, "Update");
            // Engine parts hooked on Updated advance before coroutines resume, whereas in Unity
            // the internal animation update follows the yield-null coroutines, just before
            // LateUpdate.
            if (Updated != null) Updated();
            snapshot = live.ToArray();
            foreach (MonoBehaviour mb in snapshot) if (!mb.destroyed) RunInvokes(mb);
            StepCoroutines(snapshot, false);
            SendToLive(snapshot, "LateUpdate");
            foreach (MonoBehaviour mb in snapshot)
                if (mb.started && !mb.destroyed && mb.isActiveAndEnabled && Messages.Find(mb.GetType(), "OnGUI") != null)
                {
                    // OnGUI runs once a frame here; Unity calls it several times a frame, at least
                    // once for layout and once for repaint, plus once per input event.
                    GUI.Begin(mb);
                    Messages.Send(mb, "OnGUI");
                }
            // What these actions post in turn waits for the next frame.
            Action action;
            for (int pending = posted.Count; pending > 0 && posted.TryDequeue(out action); pending--)
            {
                try { action(); }
                catch (Exception e) { Debug.LogException(e); }
            }
            StepCoroutines(live.ToArray(), true);
            float now = Time.time;
            foreach (KeyValuePair<Object, float> d in toDestroy.ToArray())
                if (d.Value <= now)
                {
                    toDestroy.Remove(d);
                    DestroyNow(d.Key);
                }
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                AsyncOperation op = pendingOperation;
                pendingLevel = null;
                LoadNow(level);
                if (op != null) op.isDone = true;
            }
            Input.EndFrame();
        }

        private static void SendToLive(MonoBehaviour[] snapshot, string message)
        {
            foreach (MonoBehaviour mb in snapshot)
                if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) Messages.Send(mb, message);
        }

        private static void RunInvokes(MonoBehaviour mb)
        {
            if (!mb.gameObject.activeInHierarchy) return;
            foreach (MonoBehaviour.PendingInvoke inv in mb.invokes.ToArray())
            {
                if (inv.at > Time.time || !mb.invokes.Contains(inv)) continue;
                if (inv.rate > 0f) inv.at += inv.rate;
                else mb.invokes.Remove(inv);
                if (!Messages.Send(mb, inv.method)) Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + inv.method + " couldn't be called.");
            }
        }

        private static void StepCoroutines(MonoBehaviour[] snapshot, bool endOfFrame)
        {
            foreach (MonoBehaviour mb in snapshot)
                foreach (Coroutine c in mb.coroutines.ToArray())
                    if (!c.done && c.atEndOfFrame == endOfFrame && c.Ready()) c.Step();
        }

        /// <summary>Asks for a level to be loaded at the end of the current frame.</summary>
        internal static void RequestLevel(string name, AsyncOperation op)
        {
            pendingLevel = name;
            pendingOperation = op;
        }

        /// <summary>Destroys the roots not kept by DontDestroyOnLoad and asks the host to build the scene.</summary>
        public static void LoadNow(string name)
        {
            foreach (GameObject root in roots.ToArray()) if (!root.keptOnLoad) DestroyNow(root);
            Application.loadedLevelName = name;
            Time.OnLevelLoaded();
            if (SceneBuilder != null) SceneBuilder(name);
        }

        /// <summary>Sends a message to every awoken behaviour, e.g. OnApplicationQuit.</summary>
        public static void SendToAll(string message, object arg)
        {
            foreach (MonoBehaviour mb in live.ToArray()) if (!mb.destroyed) Messages.Send(mb, message, arg, arg != null);
        }

        /// <summary>Empties the scene and the clock; tests call it between cases.</summary>
        public static void Reset()
        {
            mainThread = Thread.CurrentThread;
            foreach (GameObject root in roots.ToArray()) DestroyNow(root);
            roots.Clear();
            live.Clear();
            toDestroy.Clear();
            Action ignored;
            while (posted.TryDequeue(out ignored)) { }
            pendingLevel = null;
            Time.Reset();
        }
    }
}
