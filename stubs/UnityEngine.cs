// Stand-in for the Unity engine (UnityEngine, UnityEngine.SocialPlatforms): the objects, components
// and static services that the game's scripts call, with no physics and no drawing. The engine's
// part, loading the scene and running its lifecycle, is done by the host in example/.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return GetComponent<Transform>(); } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        /// <summary>
        /// Only sets the flag in this stub; Unity also sends OnEnable or OnDisable to the object's
        /// scripts.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
        }

        /// <summary>
        /// Unity calls Awake on a script added to an active object; this stub calls nothing, and
        /// the host sends the lifecycle messages.
        /// </summary>
        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            component.name = name;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    /// <summary>
    /// Position without rotation or scale: a child's world position is its parent's plus its own
    /// local one.
    /// </summary>
    public class Transform : Component
    {
        private readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1.0f, 1.0f, 1.0f);
        public Quaternion rotation;

        public Transform parent { get; private set; }
        public int childCount { get { return children.Count; } }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// Unlike Unity, this stub does not remove the transform from its old parent's children,
        /// and a null parent throws.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            parent = newParent;
            newParent.children.Add(this);
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Vector2 size;
        public bool flipX;
        public int sortingOrder;
    }

    public class Rigidbody2D : Component
    {
        public bool simulated = true;
        public Vector2 velocity;
        public float angularVelocity;
    }

    /// <summary>
    /// Rebind, Play and SetTrigger do nothing in this stub, while Unity's change what the animator
    /// plays.
    /// </summary>
    public class Animator : Behaviour
    {
        public void Rebind()
        {
        }

        public void Play(string stateName)
        {
        }

        public void SetTrigger(string name)
        {
        }
    }

    public class ParticleSystem : Component
    {
        public struct ShapeModule
        {
            public Vector3 box;
        }

        public int maxParticles;
        public ShapeModule shape;

        public void Play()
        {
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            Playing(true);
        }

        public void Pause()
        {
            Playing(false);
        }

        public void UnPause()
        {
            Playing(true);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
        }

        private void Playing(bool value)
        {
            isPlaying = value;
            Console.WriteLine(name + (value ? ": playing" : ": paused"));
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Settable in this stub; in Unity it is read-only and finds the enabled camera tagged
        /// MainCamera.
        /// </summary>
        public static Camera main { get; set; }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0.0f);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0.0f, 1.0f);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
    }

    public struct Quaternion
    {
        /// <summary>
        /// Returns the default all-zero value whatever the angles, while Unity builds the rotation.
        /// </summary>
        public static Quaternion Euler(Vector3 euler)
        {
            return new Quaternion();
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color(1.0f, 1.0f, 1.0f, 1.0f); } }
    }

    public static class Mathf
    {
        public static float Sin(float f)
        {
            return MathF.Sin(f);
        }

        public static float Abs(float f)
        {
            return MathF.Abs(f);
        }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>
        /// The maximum is excluded.
        /// </summary>
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }

        /// <summary>
        /// The maximum is included.
        /// </summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * random.Next(0, 1 << 24) / ((1 << 24) - 1);
        }
    }

    /// <summary>
    /// The host sets the fixed frame time.
    /// </summary>
    public static class Time
    {
        public static float deltaTime { get; set; }
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    /// <summary>
    /// The host sets the key that is down for the current frame.
    /// </summary>
    public static class Input
    {
        public static KeyCode keyDown { get; set; }

        public static bool GetKeyDown(KeyCode key)
        {
            return key == keyDown;
        }
    }

    public enum SystemLanguage
    {
        Czech,
        English,
        Slovak
    }

    public static class Application
    {
        public static event Action quitting;

        /// <summary>
        /// Follows the LANG environment variable: sk gives Slovak, cs Czech, anything else English.
        /// </summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = Environment.GetEnvironmentVariable("LANG") ?? string.Empty;
                return lang.StartsWith("sk") ? SystemLanguage.Slovak : lang.StartsWith("cs") ? SystemLanguage.Czech : SystemLanguage.English;
            }
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("open url: " + url);
        }

        /// <summary>
        /// Only raises quitting in this stub; a Unity player also exits.
        /// </summary>
        public static void Quit()
        {
            quitting?.Invoke();
        }
    }

    /// <summary>
    /// Int values by key; Save writes them to the file that the host loads at the next start.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, int> values = new Dictionary<string, int>();
        private static string file;

        public static void Load(string path)
        {
            file = path;
            values = File.Exists(path) ? File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1])) : new Dictionary<string, int>();
        }

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            return values.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void Save()
        {
            File.WriteAllLines(file, values.Select(pair => pair.Key + "=" + pair.Value));
        }
    }

    public static class Social
    {
        public static ISocialPlatform Active { get; set; }

        public static void ShowLeaderboardUI()
        {
            Active.ShowLeaderboardUI();
        }

        public static void ShowAchievementsUI()
        {
            Active.ShowAchievementsUI();
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
        void ShowLeaderboardUI();
        void ShowAchievementsUI();
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = string.Empty;
        public Color color;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
    }
}
