// Stand-in for the Unity engine: the player loop that the host program drives in Unity's place.
// It holds the scene, runs frames, takes the host's input and loads the scenes that it registered.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyed = new List<Object>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static bool mouseHeld, inFrame;
        private static GameObject pointed, lastPointed;
        private static string sceneToLoad;

        /// <summary>
        /// The scene's objects in the order they were made, inactive ones included.
        /// </summary>
        public static IReadOnlyList<GameObject> Objects => objects;

        /// <summary>
        /// build makes the scene's objects, in place of Unity's scene file.
        /// </summary>
        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>
        /// An object outside the scene, to be copied by Instantiate; it gets no Start or Update.
        /// </summary>
        public static GameObject Prefab(string name)
        {
            return new GameObject(name, false);
        }

        public static void Press(KeyCode key) => held.Add(key);

        public static void Release(KeyCode key) => held.Remove(key);

        public static void PressMouse() => mouseHeld = true;

        public static void ReleaseMouse() => mouseHeld = false;

        /// <summary>
        /// The object under the pointer, or null for none.
        /// </summary>
        public static void Point(GameObject obj) => pointed = obj;

        internal static void LoadScene(string name)
        {
            if (!scenes.ContainsKey(name))
            {
                throw new ArgumentException("no scene named '" + name + "' was registered");
            }
            if (inFrame)
            {
                sceneToLoad = name;
            }
            else
            {
                Build(name);
            }
        }

        private static void Build(string name)
        {
            objects.Clear();
            destroyed.Clear();
            pointed = null;
            lastPointed = null;
            scenes[name]();
        }

        public static void RunFrame()
        {
            Input.NextFrame(held, mouseHeld);
            List<GameObject> frame = objects.ToList();
            inFrame = true;
            try
            {
                if (pointed != lastPointed)
                {
                    Send(lastPointed, "OnMouseExit");
                    Send(pointed, "OnMouseEnter");
                    lastPointed = pointed;
                }
                foreach (GameObject obj in frame)
                {
                    foreach (MonoBehaviour behaviour in obj.components.OfType<MonoBehaviour>().Where(b => !b.started && obj.activeSelf))
                    {
                        behaviour.started = true;
                        Call(behaviour, "Start");
                    }
                }
                foreach (GameObject obj in frame)
                {
                    Send(obj, "Update");
                }
            }
            finally
            {
                inFrame = false;
                foreach (Object obj in destroyed)
                {
                    objects.Remove(obj as GameObject);
                    (obj as Component)?.gameObject.components.Remove(obj as Component);
                }
                destroyed.Clear();
                if (sceneToLoad != null)
                {
                    string name = sceneToLoad;
                    sceneToLoad = null;
                    Build(name);
                }
            }
        }

        private static void Send(GameObject obj, string message)
        {
            if (obj == null || !obj.activeSelf)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in obj.components.OfType<MonoBehaviour>().ToList())
            {
                Call(behaviour, message);
            }
        }

        private static void Call(MonoBehaviour behaviour, string message)
        {
            behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(behaviour, null);
        }
    }
}
