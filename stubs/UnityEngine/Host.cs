// Stand-in for the Unity engine's player loop: the scene, messages, frames, coroutines and level loading.
// Host is stand-in only: the program that plays Unity's part registers levels, runs frames and clears the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using GooglePlayGames;
using UnityEngine.EventSystems;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        private static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly List<Action> endOfFrame = new List<Action>();

        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float resumeAt;
        }

        /// <summary>Registers the code that builds a level, as Unity's build settings list scenes.</summary>
        public static void AddLevel(string name, Action build) { levels[name] = build; }

        /// <summary>Runs one frame: Start, FixedUpdate, physics, Update, coroutines, animators, LateUpdate, end of frame.</summary>
        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            List<MonoBehaviour> behaviours = Components<MonoBehaviour>();
            foreach (MonoBehaviour b in behaviours)
            {
                if (!b.started && Live(b))
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            Broadcast(behaviours, "FixedUpdate");
            Physics.Step(deltaTime);
            Broadcast(behaviours, "Update");
            foreach (Routine r in routines.ToList())
            {
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (Time.time > r.resumeAt && !Advance(r)) routines.Remove(r);
            }
            foreach (Animator animator in Components<Animator>()) animator.Step();
            Broadcast(behaviours, "LateUpdate");
            foreach (Action action in endOfFrame.ToList()) action();
            endOfFrame.Clear();
            Input.EndFrame();
        }

        /// <summary>The application losing (true) or regaining (false) focus.</summary>
        public static void ApplicationPause(bool pause)
        {
            foreach (MonoBehaviour b in Components<MonoBehaviour>()) if (Live(b)) Send(b, "OnApplicationPause", pause);
        }

        /// <summary>Empties the scene and resets the engine and the other stand-ins; levels and resources stay.</summary>
        public static void Clear()
        {
            foreach (GameObject go in roots.ToList()) Destroy(go);
            roots.Clear();
            routines.Clear();
            endOfFrame.Clear();
            Time.time = Time.deltaTime = 0;
            Input.Reset();
            PlayerPrefs.DeleteAll();
            AudioListener.pause = false;
            EventSystem.current = null;
            Application.Reset();
            Physics.Reset();
            Local.Service = new Local();
            Social.Active = null;
            PlayGamesPlatform.Instance = null;
            AndroidDevice.Reset();
        }

        internal static void AtEndOfFrame(Action action) { endOfFrame.Add(action); }

        internal static void LoadLevel(string name)
        {
            foreach (GameObject go in roots.Where(go => !go.keep).ToList())
            {
                roots.Remove(go);
                Destroy(go);
            }
            Action build;
            if (levels.TryGetValue(name, out build)) build();
        }

        private static void Destroy(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.children) Destroy(child.gameObject);
        }

        internal static List<GameObject> ActiveObjects()
        {
            List<GameObject> found = new List<GameObject>();
            Stack<GameObject> open = new Stack<GameObject>(roots.AsEnumerable().Reverse());
            while (open.Count > 0)
            {
                GameObject go = open.Pop();
                if (!go.activeSelf || go.destroyed) continue;
                found.Add(go);
                for (int i = go.transform.children.Count - 1; i >= 0; i--) open.Push(go.transform.children[i].gameObject);
            }
            return found;
        }

        internal static List<T> Components<T>()
        {
            return ActiveObjects().SelectMany(go => go.components.OfType<T>()).ToList();
        }

        private static bool Live(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        private static void Broadcast(List<MonoBehaviour> behaviours, string message)
        {
            foreach (MonoBehaviour b in behaviours) if (b.started && Live(b)) Send(b, message);
        }

        internal static void Awake(Component component)
        {
            MonoBehaviour b = component as MonoBehaviour;
            if (b == null || b.awoken) return;
            b.awoken = true;
            Send(b, "Awake");
        }

        internal static void AwakeTree(GameObject go)
        {
            foreach (Component c in go.components.ToList()) Awake(c);
            foreach (Transform child in go.transform.children.ToList()) if (child.gameObject.activeSelf) AwakeTree(child.gameObject);
        }

        internal static bool Send(GameObject go, string message, params object[] args)
        {
            bool received = false;
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) if (Live(b)) received |= Send(b, message, args);
            return received;
        }

        /// <summary>Calls the method of that name on the runtime type or, failing that, its base types, private ones included.</summary>
        private static bool Send(MonoBehaviour b, string message, params object[] args)
        {
            for (Type type = b.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (method == null) continue;
                try
                {
                    method.Invoke(b, method.GetParameters().Length == 0 ? null : args);
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
                return true;
            }
            return false;
        }

        /// <summary>Runs the routine to its first yield now; the frames resume it.</summary>
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine { owner = owner, body = body };
            if (Advance(r)) routines.Add(r);
            return new Coroutine();
        }

        private static bool Advance(Routine r)
        {
            if (!r.body.MoveNext()) return false;
            WaitForSeconds wait = r.body.Current as WaitForSeconds;
            r.resumeAt = Time.time + (wait != null ? wait.seconds : 0);
            return true;
        }
    }
}
