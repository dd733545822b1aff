// Stand-in for Unity's runtime (UnityEngine). Engine is the loop that runs the scripts as Unity
// does (messages, coroutines, Invoke, Instantiate, destroy at the end of the frame, scene loads).
// Host is not Unity's: it is the side that the host program calls to drive frames, feed input,
// register prefabs and scenes, and read what the stand-ins recorded.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>Not Unity's: what the host program calls to drive the engine stand-in.</summary>
    public static class Host
    {
        public static bool IsPlaying = true;
        public static NetworkReachability Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static readonly List<string> OpenedUrls = new List<string>();
        public static readonly List<string> Screenshots = new List<string>();
        public static readonly List<AudioClip> ClipsPlayedAtPoint = new List<AudioClip>();
        /// <summary>Where Debug.Log writes; nothing by default.</summary>
        public static TextWriter Log = TextWriter.Null;

        /// <summary>A fresh engine: no objects, prefs, time, input, prefabs, scenes or records.</summary>
        public static void Reset()
        {
            foreach (GameObject go in Engine.s_objects.ToArray()) Engine.Forget(go);
            Engine.s_objects.Clear();
            Engine.s_behaviours.Clear();
            Engine.s_coroutines.Clear();
            Engine.s_invokes.Clear();
            Engine.s_tweens.Clear();
            Engine.s_pendingDestroy.Clear();
            Engine.s_pendingScene = null;
            Engine.s_time = 0;
            Engine.s_frame = 0;
            Time.deltaTime = 0;
            Engine.s_touches = new Touch[0];
            Engine.s_keysUp.Clear();
            Engine.s_prefabs.Clear();
            Engine.s_scenes = new string[0];
            Engine.s_activeScene = new Scene(0, "0");
            SceneManager.ClearHandlers();
            PlayerPrefs.DeleteAll();
            IsPlaying = true;
            Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            OpenedUrls.Clear();
            Screenshots.Clear();
            ClipsPlayedAtPoint.Clear();
        }

        /// <summary>One frame: new Starts, Updates, due coroutines, Invokes and tweens, then
        /// pending destroys, then a pending scene load.</summary>
        public static void Frame(float deltaTime = 1f / 60f) { Engine.Frame(deltaTime); }

        /// <summary>Frames of 1/60 s until that much time has passed.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds * 60f - 1e-3);
            for (int i = 0; i < frames; i++) Engine.Frame(1f / 60f);
        }

        /// <summary>Input.touches during the next frame only.</summary>
        public static void SetTouches(params Touch[] touches) { Engine.s_touches = touches; }

        /// <summary>Input.GetKeyUp(key) is true during the next frame only.</summary>
        public static void KeyUp(KeyCode key) { Engine.s_keysUp.Add(key); }

        /// <summary>An asset object: in no scene, its scripts get no messages, and objects
        /// parented under it are assets too. Instantiate makes scene copies of it.</summary>
        public static GameObject Prefab(string name)
        {
            var go = new GameObject(name);
            go.m_asset = true;
            return go;
        }

        /// <summary>Resources.Load(path) returns this object.</summary>
        public static void RegisterPrefab(string path, GameObject prefab) { Engine.s_prefabs[path] = prefab; }

        /// <summary>The build's scenes, by build index.</summary>
        public static void SetScenes(params string[] names) { Engine.s_scenes = names; }
    }

    internal static class Engine
    {
        internal struct PendingInvoke { public MonoBehaviour target; public string method; public double due; }
        internal sealed class TweenEntry { public Object owner; public Func<float, bool> step; }

        internal static readonly List<GameObject> s_objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        internal static readonly List<PendingInvoke> s_invokes = new List<PendingInvoke>();
        internal static readonly List<TweenEntry> s_tweens = new List<TweenEntry>();
        internal static readonly List<KeyValuePair<Object, double>> s_pendingDestroy = new List<KeyValuePair<Object, double>>();
        internal static readonly Dictionary<string, GameObject> s_prefabs = new Dictionary<string, GameObject>();
        internal static readonly HashSet<KeyCode> s_keysUp = new HashSet<KeyCode>();
        internal static Touch[] s_touches = new Touch[0];
        internal static string[] s_scenes = new string[0];
        internal static Scene s_activeScene = new Scene(0, "0");
        internal static Scene? s_pendingScene;
        internal static double s_time;
        internal static int s_frame;
        const double Epsilon = 1e-4;

        static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();

        internal static void Frame(float dt)
        {
            Time.deltaTime = dt;
            s_time += dt;
            s_frame++;
            foreach (MonoBehaviour mb in s_behaviours.ToArray())
            {
                if (mb.m_awoken && !mb.m_started && mb.isActiveAndEnabled && CanMessage(mb))
                {
                    mb.m_started = true;
                    Send(mb, "Start");
                }
            }
            foreach (MonoBehaviour mb in s_behaviours.ToArray())
                if (mb.m_started && mb.isActiveAndEnabled && CanMessage(mb)) Send(mb, "Update");
            foreach (Coroutine c in s_coroutines.ToArray())
            {
                if (c.m_done) continue;
                if (c.m_waitFor != null ? c.m_waitFor.m_done : s_frame >= c.m_frame && s_time >= c.m_until - Epsilon)
                {
                    c.m_waitFor = null;
                    Step(c);
                }
            }
            s_coroutines.RemoveAll(c => c.m_done);
            foreach (PendingInvoke inv in s_invokes.ToArray())
            {
                if (s_time < inv.due - Epsilon) continue;
                s_invokes.Remove(inv);
                if (inv.target) Call(inv.target, inv.method);
            }
            foreach (TweenEntry t in s_tweens.ToArray())
                if (!t.owner || t.step(dt)) s_tweens.Remove(t);
            s_touches = new Touch[0];
            s_keysUp.Clear();
            foreach (var pending in s_pendingDestroy.ToArray())
            {
                if (s_time < pending.Value - Epsilon) continue;
                s_pendingDestroy.Remove(pending);
                DestroyNow(pending.Key);
            }
            if (s_pendingScene is Scene next)
            {
                s_pendingScene = null;
                foreach (GameObject go in s_objects.ToArray())
                    if (go.Alive && !go.m_asset && !go.m_dontDestroy && go.transform.m_parent == null) DestroyNow(go);
                s_activeScene = next;
                SceneManager.RaiseLoaded(next);
            }
        }

        internal static bool CanMessage(Component c)
        {
            return !c.gameObject.m_asset && (Host.IsPlaying || c.GetType().IsDefined(typeof(ExecuteInEditMode), true));
        }

        static MethodInfo Find(Type type, string name)
        {
            if (s_methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (found != null) break;
            }
            s_methods[(type, name)] = found;
            return found;
        }

        /// <summary>Sends a message: the method of that name, whatever its access, if there is one.</summary>
        internal static void Send(MonoBehaviour mb, string message)
        {
            if (Find(mb.GetType(), message) != null) Call(mb, message);
        }

        static void Call(MonoBehaviour mb, string method)
        {
            MethodInfo m = Find(mb.GetType(), method);
            if (m == null)
            {
                Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + method + " couldn't be called.");
                return;
            }
            try
            {
                object result = m.Invoke(mb, null);
                if (result is IEnumerator routine && mb.gameObject.activeInHierarchy) StartCoroutine(mb, routine);
            }
            catch (TargetInvocationException e)
            {
                // An exception from the called method is rethrown to the caller with its original
                // stack, so the rest of that frame or call does not run; Unity instead logs it and
                // goes on with the other scripts.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        internal static void Attach(GameObject go, Component c)
        {
            c.m_gameObject = go;
            go.m_components.Add(c);
            Serializer.FillNew(c);
            if (c is MonoBehaviour mb) s_behaviours.Add(mb);
        }

        /// <summary>A component's object has become active: Awake once, then OnEnable.</summary>
        internal static void Activate(Component c)
        {
            if (!(c is MonoBehaviour mb) || !mb.Alive || !CanMessage(mb)) return;
            if (!mb.m_awoken)
            {
                mb.m_awoken = true;
                Send(mb, "Awake");
            }
            if (mb.Alive && mb.enabled && mb.gameObject.activeInHierarchy) Send(mb, "OnEnable");
        }

        static void Deactivate(Component c)
        {
            if (!(c is MonoBehaviour mb) || !mb.m_awoken) return;
            StopCoroutines(mb);
            if (mb.enabled && CanMessage(mb)) Send(mb, "OnDisable");
        }

        internal static void ActiveChanged(GameObject go, bool active)
        {
            foreach (Component c in go.m_components.ToArray())
            {
                if (active) Activate(c);
                else Deactivate(c);
            }
            foreach (Transform child in go.transform.m_children.ToArray())
                if (child.gameObject.m_activeSelf) ActiveChanged(child.gameObject, active);
        }

        internal static void MarkAsset(GameObject go)
        {
            go.m_asset = true;
            foreach (Transform child in go.transform.m_children) MarkAsset(child.gameObject);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { m_owner = owner, m_method = MethodName(routine) };
            c.m_stack.Push(routine);
            s_coroutines.Add(c);
            Step(c);
            return c;
        }

        static string MethodName(IEnumerator routine)
        {
            string n = routine.GetType().Name;
            int end = n.IndexOf('>');
            return n.StartsWith("<") && end > 0 ? n.Substring(1, end - 1) : n;
        }

        /// <summary>Runs a coroutine up to its next yield.</summary>
        static void Step(Coroutine c)
        {
            while (!c.m_done)
            {
                IEnumerator top = c.m_stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch { c.m_done = true; throw; }
                if (c.m_done) return;
                if (!more)
                {
                    c.m_stack.Pop();
                    if (c.m_stack.Count == 0) c.m_done = true;
                    continue;
                }
                object current = top.Current;
                c.m_until = 0;
                c.m_frame = s_frame + 1;
                if (current is IEnumerator nested)
                {
                    c.m_stack.Push(nested);
                    continue;
                }
                if (current is WaitForSeconds wait)
                {
                    c.m_until = s_time + wait.m_seconds;
                    c.m_frame = 0;
                }
                else if (current is Coroutine other) c.m_waitFor = other;
                // A yielded value other than those above resumes on the next frame, as null does;
                // in Unity, WaitForEndOfFrame resumes at the end of this frame and a
                // CustomYieldInstruction waits while its keepWaiting is true.
                return;
            }
        }

        internal static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (Coroutine c in s_coroutines) if (c.m_owner == (object)mb) c.m_done = true;
        }

        internal static void AddTween(Object owner, Func<float, bool> step)
        {
            s_tweens.Add(new TweenEntry { owner = owner, step = step });
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj is null || obj.m_destroyed) return;
            s_pendingDestroy.Add(new KeyValuePair<Object, double>(obj, s_time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.m_destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) ActiveChanged(go, false);
                DestroyTree(go);
                if (go.transform.m_parent != null) go.transform.m_parent.m_children.Remove(go.transform);
            }
            else if (obj is Transform tr) DestroyNow(tr.gameObject);
            else if (obj is Component c)
            {
                if (c.gameObject.activeInHierarchy) Deactivate(c);
                if (c is MonoBehaviour mb && mb.m_awoken && CanMessage(mb)) Send(mb, "OnDestroy");
                c.gameObject.m_components.Remove(c);
                Forget(c);
            }
            else obj.m_destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.m_components.ToArray())
                if (c is MonoBehaviour mb && mb.m_awoken && CanMessage(mb)) Send(mb, "OnDestroy");
            foreach (Transform child in go.transform.m_children.ToArray()) DestroyTree(child.gameObject);
            Forget(go);
        }

        /// <summary>Marks an object destroyed without any message.</summary>
        internal static void Forget(Object obj)
        {
            obj.m_destroyed = true;
            if (obj is GameObject go)
            {
                foreach (Component c in go.m_components) Forget(c);
                s_objects.Remove(go);
            }
            else if (obj is MonoBehaviour mb)
            {
                s_behaviours.Remove(mb);
                StopCoroutines(mb);
            }
        }

        internal static T Instantiate<T>(T original, Vector3? position, Quaternion? rotation, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source is null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>();
            GameObject clone = Serializer.CloneTree(source, map);
            clone.name = source.name + "(Clone)";
            if (parent != null) clone.transform.SetParent(parent, false);
            if (position.HasValue) clone.transform.position = position.Value;
            if (rotation.HasValue) clone.transform.rotation = rotation.Value;
            if (clone.activeInHierarchy) ActiveChanged(clone, true);
            return (T)map[original];
        }
    }
}
