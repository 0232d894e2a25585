// Stand-in for the Unity engine's runtime services: Time, PlayerPrefs (in memory), Debug (to the
// console), Input (set by the host), Screen, Camera, Physics raycasts against SphereColliders,
// renderers, Animator, AudioSource, Sprite, Resources, the serialization attributes, and Android's
// Java bridge (no device here: each call is logged and returns an empty object).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }

        public static float timeScale = 1;
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out var v) ? (int)Convert.ToSingle(v) : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            return values.TryGetValue(key, out var v) ? Convert.ToSingle(v) : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            values[key] = value;
        }

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class Input
    {
        internal static bool down;
        internal static bool up;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButtonDown(int button)
        {
            // Only the left button (0) ever reports here, while Unity also reports buttons 1 and
            // 2.
            return button == 0 && down;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && up;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// These sizes are fixed, while Unity reports the current window or device resolution.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            // Unity also requires the camera component to be enabled. Here only the object's
            // activity and the tag count.
            get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera")); }
        }

        /// <summary>
        /// Screen x,y is world x,y; the ray starts at the camera's depth and looks along +z.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 pos)
        {
            return new Ray(new Vector3(pos.x, pos.y, transform.position.z), Vector3.forward);
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        /// <summary>
        /// Hits the enabled SphereColliders of active objects that the ray enters in front of its
        /// origin, with the distance to the entry point.
        /// </summary>
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance)
        {
            var dir = ray.direction / ray.direction.magnitude;
            var hits = new List<RaycastHit>();
            foreach (var sphere in Object.FindObjectsOfType<SphereCollider>().Where(s => s.enabled))
            {
                var toCenter = sphere.transform.position + sphere.center - ray.origin;
                float along = toCenter.x * dir.x + toCenter.y * dir.y + toCenter.z * dir.z;
                float off = toCenter.magnitude * toCenter.magnitude - along * along;
                float r = sphere.radius;
                if (off > r * r)
                {
                    continue;
                }
                float distance = along - MathF.Sqrt(r * r - off);
                if (distance >= 0 && distance <= maxDistance)
                {
                    hits.Add(new RaycastHit { collider = sphere, distance = distance });
                }
            }
            return hits.ToArray();
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        public Vector3 center;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class ParticleSystemRenderer : Renderer
    {
    }

    public class Animator : Behaviour
    {
        public float speed = 1;

        public void SetTrigger(string name)
        {
            // This only logs, while Unity sets the trigger on the controller's state machine.
            Debug.Log("Animator " + this.name + ": trigger " + name);
        }
    }

    public class AudioSource : Behaviour
    {
        public void Play()
        {
            // This only logs and plays no clip, unlike Unity.
            Debug.Log("play " + name);
        }
    }

    /// <summary>
    /// Art is not here: a sprite is a blank placeholder with a name.
    /// </summary>
    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public static class Resources
    {
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            // Only scene components are covered, active or not. Unity also returns GameObjects,
            // assets and other non-component objects, which give an empty array here.
            return Scene.Components(false).OfType<T>().ToArray();
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class AndroidJavaObject : IDisposable
    {
        private readonly string className;

        public AndroidJavaObject(string className)
        {
            this.className = className;
        }

        public T GetStatic<T>(string fieldName)
        {
            Debug.Log("Android: " + className + "." + fieldName);
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className + "." + fieldName) : default(T);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Debug.Log("Android: " + className + "." + methodName + "(" + string.Join(", ", args.Select(a => a?.ToString())) + ")");
        }

        public void Dispose()
        {
        }

        public override string ToString()
        {
            return className;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
