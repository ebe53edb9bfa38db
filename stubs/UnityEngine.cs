// A plain stand-in for the Unity engine: only the members that src/ calls, and what a host (tests/,
// example/) needs to drive them. The host sets Input and Time, sends the messages and moves the bodies.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) => (this.x, this.y) = (x, y);

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override string ToString() => $"({x:0.00}, {y:0.00})";
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

        public static Vector3 operator *(Vector3 v, float d) => new Vector3(v.x * d, v.y * d, v.z * d);
    }

    public enum KeyCode
    {
        A, D, R, Space, LeftArrow, RightArrow
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Time
    {
        // Seconds of the current frame, set by the host.
        public static float deltaTime;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Input
    {
        static HashSet<KeyCode> held = new(), down = new();
        static bool click;

        // Set by the host each frame; a key is down on the first frame it is held.
        public static void SetFrame(bool leftClick, params KeyCode[] keys)
        {
            down = new HashSet<KeyCode>(keys);
            down.ExceptWith(held);
            held = new HashSet<KeyCode>(keys);
            click = leftClick;
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetMouseButtonDown(int button) => button == 0 && click;
    }

    public class Transform
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        // Nothing rotates here.
        public Vector3 up => new Vector3(0, 1, 0);
        public Vector3 right => new Vector3(1, 0, 0);
    }

    public class GameObject
    {
        public string name;
        public readonly Transform transform = new();
        public bool activeSelf { get; private set; } = true;
        readonly List<Component> components = new();

        public GameObject(string name) => this.name = name;

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() where T : Component => (T)components.Find(c => c is T);

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        // Calls the method of that name, private too, on each script of an active object.
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeSelf)
            {
                return;
            }
            foreach (var component in components)
            {
                var method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        // A mass of 1: the force over this frame changes the velocity.
        public void AddForce(Vector2 force)
        {
            velocity = new Vector2(velocity.x + force.x * Time.deltaTime, velocity.y + force.y * Time.deltaTime);
        }
    }

    public class Animator : Component
    {
        public float speed = 1;
        readonly Dictionary<string, bool> parameters = new();

        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetTrigger(string name) => parameters[name] = true;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var value) && value;
    }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    public class Collider2D : Component
    {
        public bool enabled = true;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class Collision2D
    {
        // The other object of the collision.
        public GameObject gameObject;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        // Scenes are not written: the build list is the scene names in the order first loaded.
        static readonly List<string> buildList = new();
        static Scene active;

        // Raised on every load, a reload of the same scene too, so that a host can build it.
        public static event Action<Scene> sceneLoaded;

        public static void LoadScene(string sceneName)
        {
            if (!buildList.Contains(sceneName))
            {
                buildList.Add(sceneName);
            }
            active = new Scene { name = sceneName, buildIndex = buildList.IndexOf(sceneName) };
            sceneLoaded?.Invoke(active);
        }

        public static void LoadScene(int sceneBuildIndex) => LoadScene(buildList[sceneBuildIndex]);

        public static Scene GetActiveScene() => active;
    }
}

namespace UnityEngine.UI
{
    public class Button : Component
    {
    }
}

namespace UnityEngine.Experimental.Rendering.Universal
{
    public class Light2D : Component
    {
        public float intensity = 1;
    }
}
