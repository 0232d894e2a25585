// Stand-in for the Unity engine's object model: the scene's GameObjects, their components and
// transforms, and the lifecycle calls (Awake, OnEnable, Start, Update, OnDisable, OnDestroy) made by
// name, as Unity makes them. EngineHost is what the host program (the Unity player) drives.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string objectName;

        public string name
        {
            get { return this is Component c ? c.gameObject.objectName : objectName; }
            set
            {
                if (this is Component c)
                {
                    c.gameObject.objectName = value;
                }
                else
                {
                    objectName = value;
                }
            }
        }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && destroyed;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Scene.Components(true).OfType<T>().ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;

        public string tag = "Untagged";

        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Scene.objects.Add(this);
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            var before = transform.SelfAndDescendants().Select(t => (t.gameObject, t.gameObject.activeInHierarchy)).ToList();
            active = value;
            foreach (var (go, wasActive) in before)
            {
                if (go.activeInHierarchy != wasActive)
                {
                    Scene.ActiveChanged(go, !wasActive);
                }
            }
        }

        public T AddComponent<T>() where T : Component
        {
            var component = (T)Activator.CreateInstance(typeof(T), true);
            component.gameObject = this;
            components.Add(component);
            // Before the first EngineHost.Step, Awake and OnEnable wait for that Step, while Unity
            // calls them inside AddComponent on an active object.
            if (Scene.started && activeInHierarchy && component is MonoBehaviour mb)
            {
                Scene.Enable(mb);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return transform.SelfAndDescendants().Where(t => t.gameObject.activeInHierarchy)
                .SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return gameObject.GetComponentsInChildren<T>();
        }

        public T GetComponentInParent<T>()
        {
            return gameObject.GetComponentInParent<T>();
        }

        public bool CompareTag(string tag)
        {
            return gameObject.tag == tag;
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field, so changing it calls neither OnEnable nor OnDisable at once, as
        /// Unity would. A script never enabled before gets OnEnable at the next Step. Turning one
        /// off and on again gets no further calls.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal bool enableCalled;
    }

    public class Transform : Component
    {
        private Transform parentTransform;
        private readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get { return parentTransform; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Vector3 position
        {
            // This adds the parent's position without turning the offset by the parent's rotation
            // or scaling it, while Unity applies both. The two agree only under unrotated,
            // unscaled parents.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Quaternion rotation
        {
            // Rotations combine by adding Euler angles, which matches Unity's quaternion product
            // only for turns about one shared axis. A parent at (0, 90, 0) with local (0, 30, 0)
            // gives (0, 120, 0) in both, while mixed axes differ.
            get { return parentTransform == null ? localRotation : Quaternion.Euler(parentTransform.rotation.eulerAngles + localRotation.eulerAngles); }
            set { localRotation = parentTransform == null ? value : Quaternion.Euler(value.eulerAngles - parentTransform.rotation.eulerAngles); }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        // Keeps the world position and rotation, as Unity's SetParent does by default.
        public void SetParent(Transform newParent)
        {
            var worldPosition = position;
            var worldRotation = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            position = worldPosition;
            rotation = worldRotation;
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void LookAt(Transform target)
        {
            var d = target.position - position;
            float yaw = MathF.Atan2(d.x, d.z) * Mathf.Rad2Deg;
            float pitch = -MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)) * Mathf.Rad2Deg;
            rotation = Quaternion.Euler(pitch, yaw, 0);
        }

        internal IEnumerable<Transform> SelfAndDescendants()
        {
            yield return this;
            foreach (var child in children.ToList())
            {
                foreach (var t in child.SelfAndDescendants())
                {
                    yield return t;
                }
            }
        }
    }

    /// <summary>
    /// The scene's registry and the lifecycle calls.
    /// </summary>
    internal static class Scene
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static bool started;
        internal static int? pendingLoad;
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static IEnumerable<Component> Components(bool activeOnly)
        {
            return objects.ToList().Where(go => !activeOnly || go.activeInHierarchy).SelectMany(go => go.components.ToList());
        }

        internal static IEnumerable<MonoBehaviour> Behaviours()
        {
            return Components(true).OfType<MonoBehaviour>();
        }

        internal static void Call(MonoBehaviour mb, string method)
        {
            var type = mb.GetType();
            if (!methods.TryGetValue((type, method), out var info))
            {
                for (var t = type; info == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    info = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[(type, method)] = info;
            }
            if (info == null)
            {
                return;
            }
            try
            {
                info.Invoke(mb, null);
            }
            catch (TargetInvocationException e)
            {
                // Unity logs an exception thrown by a script and goes on with the frame.
                Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + type.Name + "." + method + ")");
            }
        }

        internal static void Enable(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && !mb.enableCalled && !mb.destroyed)
            {
                mb.enableCalled = true;
                Call(mb, "OnEnable");
            }
        }

        internal static void Disable(MonoBehaviour mb)
        {
            if (mb.enableCalled)
            {
                mb.enableCalled = false;
                Call(mb, "OnDisable");
            }
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (!started)
            {
                return;
            }
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (nowActive)
                {
                    Enable(mb);
                }
                else
                {
                    Disable(mb);
                }
            }
        }
    }

    /// <summary>
    /// What the host program drives: frames, the pointer and scene unloading.
    /// </summary>
    public static class EngineHost
    {
        private static Vector3 nextMouse;
        private static bool nextDown;
        private static bool nextUp;

        /// <summary>
        /// Called with the scene index at the end of the frame in which SceneManager.LoadScene ran,
        /// after the scene was unloaded.
        /// </summary>
        public static Action<int> SceneLoader;

        public static IEnumerable<GameObject> Objects
        {
            get { return Scene.objects.ToList(); }
        }

        public static void Step(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Input.mousePosition = nextMouse;
            Input.down = nextDown;
            Input.up = nextUp;
            nextDown = nextUp = false;

            Scene.started = true;
            foreach (var mb in Scene.Behaviours().ToList())
            {
                Scene.Enable(mb);
            }
            foreach (var mb in Scene.Behaviours().Where(b => b.enabled && !b.started && !b.destroyed).ToList())
            {
                mb.started = true;
                Scene.Call(mb, "Start");
            }
            foreach (var mb in Scene.Behaviours().Where(b => b.enabled && b.started).ToList())
            {
                if (!mb.destroyed && mb.gameObject.activeInHierarchy)
                {
                    Scene.Call(mb, "Update");
                }
            }
            DG.Tweening.TweenRunner.Step(Time.deltaTime);

            Input.down = Input.up = false;
            if (Scene.pendingLoad.HasValue)
            {
                int scene = Scene.pendingLoad.Value;
                UnloadScene();
                SceneLoader?.Invoke(scene);
            }
        }

        public static void PressMouse(Vector2 pos)
        {
            nextMouse = pos;
            nextDown = true;
        }

        public static void MoveMouse(Vector2 pos)
        {
            nextMouse = pos;
        }

        public static void ReleaseMouse()
        {
            nextUp = true;
        }

        public static void UnloadScene()
        {
            var all = Scene.Components(false).OfType<MonoBehaviour>().ToList();
            foreach (var mb in all)
            {
                Scene.Disable(mb);
            }
            foreach (var mb in all.Where(b => b.awoken))
            {
                Scene.Call(mb, "OnDestroy");
            }
            foreach (var go in Scene.objects)
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            Scene.objects.Clear();
            Scene.started = false;
            Scene.pendingLoad = null;
            DG.Tweening.TweenRunner.Clear();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            Scene.pendingLoad = sceneBuildIndex;
        }
    }
}
