// Stand-in for the Unity engine (UnityEngine), which can't run here and no package registry serves:
// only the members that src/ calls and the few the host's part needs, with plain behaviour, no
// rendering and no physics simulation. Engine.cs holds the engine's frame loop.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>The object leaves the scene at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            // Only a GameObject is marked, so destroying a component does nothing here, unlike
            // Unity, which removes the component at the end of the frame.
            if (obj is GameObject gameObject)
                gameObject.destroyed = true;
        }

        /// <summary>Clones the original's GameObject with its components and children.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            GameObject copy = source.Clone(null);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return original is GameObject ? copy : copy.GetComponent(original.GetType());
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        public bool active = true;
        public string tag = "Untagged";
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        /// <summary>Active itself and under active parents, and not destroyed.</summary>
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public Renderer renderer => GetComponent<Renderer>();
        public AudioSource audio => GetComponent<AudioSource>();
        public GUIText guiText => GetComponent<GUIText>();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);

        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        public void SetActiveRecursively(bool state)
        {
            active = state;
            foreach (Transform child in transform.children)
                child.gameObject.SetActiveRecursively(state);
        }

        /// <summary>Calls the method on every component that has it.</summary>
        public void SendMessage(string methodName)
        {
            bool received = false;
            foreach (Component component in components.ToArray())
                received |= Engine.Call(component, methodName, null);
            if (!received)
                Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>The first active object of that name.</summary>
        public static GameObject Find(string name) => Engine.scene.Find(o => o.name == name && o.activeInHierarchy);

        internal GameObject Clone(Transform parent)
        {
            GameObject copy = new GameObject(name) { tag = tag, active = active };
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.rotation = transform.rotation;
            copy.transform.localScale = transform.localScale;
            foreach (Component component in components.Where(c => c != transform))
            {
                Component clone = component.Copy();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            foreach (Transform child in transform.children)
                child.gameObject.Clone(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag => gameObject.tag;
        public Transform transform => gameObject.transform;
        public Renderer renderer => gameObject.renderer;
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Collider collider => GetComponent<Collider>();
        public AudioSource audio => gameObject.audio;
        public GUIText guiText => gameObject.guiText;

        public Component GetComponent(Type type) => gameObject.GetComponent(type);

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        public void SendMessage(string methodName) => gameObject.SendMessage(methodName);

        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(System.Collections.IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public void StartCoroutine_Auto(System.Collections.IEnumerator routine) => Engine.StartCoroutine(this, routine);

        internal override Component Copy()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Copy();
            copy.started = false;
            return copy;
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        /// <summary>
        /// Rotation belongs to each object alone: turning a parent neither turns nor moves its
        /// children here, unlike Unity, where children follow it.
        /// </summary>
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        /// <summary>The parent's position plus the local position.</summary>
        public Vector3 position
        {
            // Only positions add up, so a parent's rotation and scale never change a child's world
            // position here, unlike Unity, which applies both.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();

        internal override Component Copy()
        {
            Renderer copy = (Renderer)base.Copy();
            copy.material = (Material)material.MemberwiseCopy();
            return copy;
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Vector2 mainTextureOffset;
        public Vector2 mainTextureScale = new Vector2(1, 1);

        internal object MemberwiseCopy() => MemberwiseClone();
    }

    /// <summary>A named placeholder: missing art is blank.</summary>
    public class Texture : Object
    {
        public Texture(string name) { this.name = name; }
    }

    /// <summary>A named placeholder for a sound.</summary>
    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    /// <summary>The speaker's stand-in: a one-shot prints "sound CLIP".</summary>
    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool loop;
        public bool isPlaying;
        public AudioClip clip;

        public void PlayOneShot(AudioClip clip) => Engine.output.WriteLine("sound " + clip.name);

        /// <summary>
        /// isPlaying stays true until Stop is called, unlike Unity, where it turns false once a
        /// non-looping clip ends.
        /// </summary>
        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class GUIText : Behaviour
    {
        public string text;
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezePosition = 14,
        FreezeRotation = 112,
        FreezeAll = 126
    }

    /// <summary>Keeps the forces it is given; nothing moves it.</summary>
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public RigidbodyConstraints constraints;
        public readonly List<Vector3> forces = new List<Vector3>();

        public void AddForce(Vector3 force) => forces.Add(force);

        public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
    }

    /// <summary>A box: the object's world position, sized by its localScale.</summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class Collision
    {
        public readonly GameObject gameObject;

        public Collision(GameObject other) { gameObject = other; }

        public Transform transform => gameObject.transform;
    }

    /// <summary>Looks along +z; a screen point is a world x and y.</summary>
    public class Camera : Behaviour
    {
        public Color backgroundColor;

        public static Camera main => Engine.scene
            .Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        public Ray ScreenPointToRay(Vector2 position) => new Ray(new Vector3(position.x, position.y, transform.position.z));
    }

    public struct Ray
    {
        public Vector3 origin;

        public Ray(Vector3 origin) { this.origin = origin; }
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public static class Physics
    {
        /// <summary>The nearest enabled collider ahead of the ray whose box holds its x and y.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
        {
            hit = default;
            float nearest = float.MaxValue;
            foreach (Collider collider in Engine.Colliders())
            {
                Vector3 p = collider.transform.position, size = collider.transform.localScale;
                float ahead = p.z - ray.origin.z;
                if (Math.Abs(ray.origin.x - p.x) * 2 <= Math.Abs(size.x) && Math.Abs(ray.origin.y - p.y) * 2 <= Math.Abs(size.y)
                    && ahead >= 0 && ahead <= distance && ahead < nearest)
                {
                    nearest = ahead;
                    hit.transform = collider.transform;
                }
            }
            return hit.transform != null;
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { Escape = 27 }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>The host fills touches and keysDown for one frame and sets acceleration.</summary>
    public static class Input
    {
        public static readonly List<Touch> touches = new List<Touch>();
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static Vector3 acceleration;

        public static int touchCount => touches.Count;

        public static Touch GetTouch(int index) => touches[index];

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }

    public static class Time
    {
        public static float timeScale = 1;

        /// <summary>One frame is 0.02 s, scaled by timeScale.</summary>
        public static float deltaTime => Engine.frameTime * timeScale;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>
        /// NextDouble stays below 1, so max itself never comes out, unlike Unity's float Range,
        /// which can return max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Application
    {
        public static int loadedLevel;
        public static int? levelToLoad;
        public static bool quitCalled;

        /// <summary>The level is loaded at the end of the frame.</summary>
        public static void LoadLevel(int index) => levelToLoad = index;

        /// <summary>
        /// Only a flag is set, unlike Unity, which closes the player; the host's loop checks the
        /// flag.
        /// </summary>
        public static void Quit() => quitCalled = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.output.WriteLine(message);
    }

    /// <summary>Kept as key=value lines in a text file, by default in the working directory.</summary>
    public static class PlayerPrefs
    {
        public static string path = "PlayerPrefs.txt";
        static string loadedFrom;
        static Dictionary<string, int> values;

        public static int GetInt(string key) => Values().TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            Values()[key] = value;
            // The whole file is rewritten on every SetInt, unlike Unity, which writes on Save or
            // on quitting.
            File.WriteAllLines(path, values.Select(pair => pair.Key + "=" + pair.Value));
        }

        internal static void Forget() => loadedFrom = null;

        static Dictionary<string, int> Values()
        {
            if (loadedFrom != path)
            {
                loadedFrom = path;
                values = new Dictionary<string, int>();
                if (File.Exists(path))
                    foreach (string line in File.ReadAllLines(path))
                    {
                        int split = line.LastIndexOf('=');
                        values[line.Substring(0, split)] = int.Parse(line.Substring(split + 1), CultureInfo.InvariantCulture);
                    }
            }
            return values;
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 up => new Vector3(0, 1, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        /// <summary>Turns z degrees about z, then x about x, then y about y.</summary>
        public static Quaternion Euler(float x, float y, float z) => Axis(y, 0, 1, 0) * Axis(x, 1, 0, 0) * Axis(z, 0, 0, 1);

        static Quaternion Axis(float degrees, float ax, float ay, float az)
        {
            double half = degrees * Math.PI / 360;
            float sin = (float)Math.Sin(half);
            return new Quaternion(ax * sin, ay * sin, az * sin, (float)Math.Cos(half));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color red => new Color(1, 0, 0, 1);
        public static Color black => new Color(0, 0, 0, 1);
        public static Color white => new Color(1, 1, 1, 1);
        public static Color yellow => new Color(1, 0.92f, 0.016f, 1);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
    }
}
