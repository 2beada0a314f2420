// Stand-in for the Unity engine (UnityEngine and UnityEngine.SceneManagement): only the members
// this project's scripts, its start and its tests call, and Engine.RunFrame in place of the
// engine's own frame loop. It is not the engine and renders nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class HideInInspector : Attribute
    {
    }

    public class GameObject : Object
    {
        // The objects of the active scene, in the order they were made.
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here; in Unity a plain new GameObject has only a
            // Transform.
            transform = AddComponent<RectTransform>();
            all.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        private readonly List<Transform> children = new List<Transform>();
        protected Vector2 offset;

        public Transform parent { get; private set; }

        // The parent's position plus this transform's own offset.
        public Vector3 position
        {
            get
            {
                Vector3 origin = parent == null ? new Vector3() : parent.position;
                return new Vector3(origin.x + offset.x, origin.y + offset.y, origin.z);
            }
        }

        public void SetParent(Transform newParent)
        {
            parent = newParent;
            // The old parent keeps this child in its list, and a null parent throws here, unlike
            // Unity, which moves the child or unparents it.
            newParent.children.Add(this);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get => offset; set => offset = value; }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Coroutine
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        // Runs the routine up to its first yield at once; Engine.RunFrame resumes it each frame.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // Yielded values are ignored and every routine resumes the next frame, where Unity
            // would honour WaitForSeconds and the like.
            if (routine.MoveNext())
                Engine.routines.Add(routine);
            return new Coroutine();
        }

        internal void Call(string method)
        {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
        }
    }

    public static class Engine
    {
        internal static readonly List<IEnumerator> routines = new List<IEnumerator>();

        /// <summary>
        /// One frame of 1/60 s: Start for behaviours not started yet, Update, the coroutines, then
        /// a pending async scene load. Only enabled behaviours active in the hierarchy take part.
        /// </summary>
        public static void RunFrame()
        {
            List<MonoBehaviour> behaviours = GameObject.all.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour.started && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.started && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                    behaviour.Call("Update");
            }
            routines.RemoveAll(routine => !routine.MoveNext());
            SceneManager.Step();
            Input.held.Clear();
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static float Min(params float[] values) => values.Min();
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
        public static int RoundToInt(float f) => (int)Math.Round(f);
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at one sixtieth; in Unity it is the measured length of the last frame.
        /// </summary>
        public static float deltaTime => 1 / 60f;
    }

    public enum KeyCode
    {
        Return = 13
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);

        // Stand-in only: holds the key down through the next frame.
        public static void Hold(KeyCode key) => held.Add(key);
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();
    }

    public class AsyncOperation
    {
        internal string sceneName;
        public bool allowSceneActivation = true;
        public float progress { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        private static string active;
        private static AsyncOperation pending;

        public static Scene GetActiveScene() => new Scene { name = active };

        // The old scene's objects leave the frame loop and count as inactive from then on.
        public static void LoadScene(string name)
        {
            active = name;
            foreach (GameObject o in GameObject.all)
                o.SetActive(false);
            GameObject.all.Clear();
            Engine.routines.Clear();
            pending = null;
        }

        public static AsyncOperation LoadSceneAsync(string name)
        {
            return pending = new AsyncOperation { sceneName = name };
        }

        // Loading climbs a tenth a frame and holds at 0.9 until activation is allowed, then activates the scene.
        internal static void Step()
        {
            AsyncOperation load = pending;
            if (load == null)
                return;
            if (load.progress < 0.9f)
                load.progress = Math.Min(0.9f, load.progress + 0.1f);
            else if (load.allowSceneActivation)
            {
                LoadScene(load.sceneName);
                load.progress = 1;
            }
        }
    }
}
