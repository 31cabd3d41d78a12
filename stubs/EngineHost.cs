// Host side of the engine stand-in, not engine API: what the engine itself does around the
// scripts and what an example or a test needs of it. It holds the build list and what builds each
// scene, loads scenes, steps frames (Start, Update, coroutines, destroys), delivers held keys,
// and resets all engine state between tests. See README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<string> buildList = new List<string>();
        static readonly List<Action> builders = new List<Action>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        internal static int pendingLoad = -1;
        internal static string activeName = "";
        internal static int activeIndex = -1;
        static int frame;

        public static readonly List<string> Log = new List<string>();
        public static readonly List<string> OpenedUrls = new List<string>();
        public static bool QuitAsked;

        // Scenes go into the build list in the order they are added, index 0 first.
        public static void AddScene(string name, Action build)
        {
            buildList.Add(name);
            builders.Add(build);
        }

        public static void LoadFirstScene()
        {
            Load(0);
        }

        public static GameObject Find(string name)
        {
            return objects.FirstOrDefault(go => go.name == name);
        }

        public static void HoldKey(KeyCode key, bool held)
        {
            if (held)
            {
                Input.held.Add(key);
            }
            else
            {
                Input.held.Remove(key);
            }
        }

        // One frame: a scene load asked for before it, Start for new scripts, Update, coroutines,
        // then the objects destroyed during the frame go.
        public static void Step(float seconds)
        {
            frame++;
            if (pendingLoad >= 0)
            {
                int index = pendingLoad;
                pendingLoad = -1;
                Load(index);
            }
            Time.deltaTime = seconds * Time.timeScale;

            List<Behaviour> live = objects.SelectMany(go => go.components.OfType<Behaviour>()).ToList();
            foreach (Behaviour b in live)
            {
                if (!b.started && Runs(b))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (Behaviour b in live)
            {
                if (b.started && Runs(b))
                {
                    Call(b, "Update");
                }
            }

            // Coroutines keep running while their owner is disabled or its object is inactive, as
            // long as the object is not destroyed; Unity stops a deactivated object's coroutines.
            foreach (Routine r in routines.ToList())
            {
                if (r.startFrame == frame || !routines.Contains(r))
                {
                    continue;
                }
                r.wait -= Time.deltaTime;
                if (r.wait <= 0f)
                {
                    Advance(r);
                }
            }

            foreach (Object obj in destroyQueue.ToList())
            {
                DestroyNow((GameObject)obj);
            }
            destroyQueue.Clear();
        }

        public static void Reset()
        {
            foreach (GameObject go in objects.ToList())
            {
                DestroyNow(go);
            }
            destroyQueue.Clear();
            routines.Clear();
            buildList.Clear();
            builders.Clear();
            pendingLoad = -1;
            activeName = "";
            activeIndex = -1;
            frame = 0;
            Time.timeScale = 1f;
            Time.deltaTime = 0f;
            PlayerPrefs.values.Clear();
            Input.held.Clear();
            Log.Clear();
            OpenedUrls.Clear();
            QuitAsked = false;
            Screen.sleepTimeout = 0;
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
            AndroidSide.Reset();
            RCC_Settings.instance = null;
        }

        internal static int IndexOf(string name)
        {
            int index = buildList.IndexOf(name);
            if (index < 0)
            {
                Debug.LogError("Scene '" + name + "' is not in the build list");
            }
            return index;
        }

        // Every object not kept by DontDestroyOnLoad goes, then the new scene's objects are built.
        static void Load(int index)
        {
            foreach (GameObject go in objects.ToList())
            {
                Transform root = go.transform;
                while (root.parent != null)
                {
                    root = root.parent;
                }
                if (!root.gameObject.keptOnLoad)
                {
                    DestroyNow(go);
                }
            }
            activeIndex = index;
            activeName = buildList[index];
            builders[index]?.Invoke();
        }

        static bool Runs(Behaviour b)
        {
            return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
        }

        static void DestroyNow(GameObject go)
        {
            if (go.destroyed)
            {
                return;
            }
            foreach (Transform child in go.transform.children.ToList())
            {
                DestroyNow(child.gameObject);
            }
            go.transform.parent = null;
            go.destroyed = true;
            // Components are only marked destroyed: no OnDisable or OnDestroy is called, where
            // Unity sends these to scripts as they are destroyed.
            go.components.ForEach(c => c.destroyed = true);
            objects.Remove(go);
            routines.RemoveAll(r => ReferenceEquals(r.owner.gameObject, go));
        }

        // Scripts' messages are private methods: they are found and called by name.
        internal static void Call(object target, string name, params object[] args)
        {
            (Type, string) key = (target.GetType(), name);
            if (!methods.TryGetValue(key, out MethodInfo[] found))
            {
                found = key.Item1.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(m => m.Name == name).ToArray();
                methods[key] = found;
            }
            MethodInfo method = found.FirstOrDefault(m => m.GetParameters().Length == args.Length
                && (args.Length == 0 || args[0] == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(args[0])));
            // DoNotWrapExceptions lets a script's exception leave Step and end the run, where
            // Unity logs it and carries on with the frame.
            method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        // A coroutine runs at once up to its first yield.
        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine { owner = owner, body = body, startFrame = frame };
            routines.Add(r);
            Advance(r);
        }

        static void Advance(Routine r)
        {
            if (!r.body.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            r.wait = r.body.Current is WaitForSeconds w ? w.seconds : 0f;
        }
    }

    class Routine
    {
        public MonoBehaviour owner;
        public IEnumerator body;
        public int startFrame;
        public float wait;
    }
}
