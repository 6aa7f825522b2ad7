// Stand-in for the Unity engine (UnityEngine and the namespaces the game imports): no engine runs here.
// Objects, GameObjects, components and transforms, the frame loop and the engine's own controls
// (Engine.Start / Frame / Quit / UnloadScene), which Unity drives itself and has no public call for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Only these two load types exist here; Unity also has AfterAssembliesLoaded,
    /// BeforeSplashScreen and SubsystemRegistration.
    /// </summary>
    public enum RuntimeInitializeLoadType
    {
        AfterSceneLoad,
        BeforeSceneLoad
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
        public RuntimeInitializeLoadType loadType { get; }

        public RuntimeInitializeOnLoadMethodAttribute() : this(RuntimeInitializeLoadType.AfterSceneLoad) { }

        public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType) => this.loadType = loadType;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public abstract class PropertyAttribute : Attribute { }

    public class TooltipAttribute : PropertyAttribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    public class RangeAttribute : PropertyAttribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    public class ExecuteAlways : Attribute { }

    public class DisallowMultipleComponent : Attribute { }

    public enum Space
    {
        World,
        Self
    }

    public class MissingReferenceException : Exception { }

    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    /// <summary>The engine's own controls: what Unity does by itself, called here by the host.</summary>
    public static class Engine
    {
        private static bool _started;
        internal static readonly List<MonoBehaviour> Behaviours = new();
        internal static readonly List<Func<bool>> Waits = new();

        /// <summary>Runs the [RuntimeInitializeOnLoadMethod] methods of the loaded assemblies once, BeforeSceneLoad ones first.</summary>
        public static void Start()
        {
            if (_started) return;
            _started = true;

            foreach (var file in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
            {
                try { Assembly.LoadFrom(file); }
                catch (BadImageFormatException) { }
            }

            var engineName = typeof(Engine).Assembly.GetName().Name;
            var methods = AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => !a.IsDynamic && a.GetReferencedAssemblies().Any(n => n.Name == engineName))
                .SelectMany(a => a.GetTypes())
                .SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Select(m => (Method: m, Attribute: m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>()))
                .Where(x => x.Attribute != null && !x.Method.ContainsGenericParameters)
                .OrderBy(x => x.Attribute.loadType == RuntimeInitializeLoadType.BeforeSceneLoad ? 0 : 1)
                .ToList();

            foreach (var (method, _) in methods)
            {
                method.Invoke(null, null);
            }
        }

        /// <summary>Advances time, runs Start and Update of the active behaviours, then the waits that are due.</summary>
        public static void Frame(float deltaTime)
        {
            Time.unscaledDeltaTime = deltaTime;
            // Time.deltaTime is not capped here, unlike Unity, which limits it to
            // Time.maximumDeltaTime.
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.unscaledTime += deltaTime;
            Time.time += Time.deltaTime;
            Time.frameCount++;

            // Only Start and Update are sent each frame; LateUpdate and FixedUpdate, which Unity
            // also calls, never run here.
            foreach (var behaviour in Behaviours.ToArray())
            {
                // Behaviour has no enabled flag in this stub, so only the GameObject's activity
                // decides, unlike Unity, which also skips a disabled behaviour.
                if (behaviour && behaviour.gameObject.activeInHierarchy && !behaviour.IsStarted)
                {
                    behaviour.IsStarted = true;
                    behaviour.Invoke("Start");
                }
            }

            foreach (var behaviour in Behaviours.ToArray())
            {
                if (behaviour && behaviour.gameObject.activeInHierarchy && behaviour.IsStarted)
                {
                    behaviour.Invoke("Update");
                }
            }

            // No host's context: continuations of the waits that complete run here, in the frame loop.
            var context = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            foreach (var wait in Waits.ToArray())
            {
                if (wait()) Waits.Remove(wait);
            }
            SynchronizationContext.SetSynchronizationContext(context);
        }

        /// <summary>Runs the given number of frames of the given length.</summary>
        public static void Frames(int count, float deltaTime = 1f / 60f)
        {
            for (var i = 0; i < count; i++) Frame(deltaTime);
        }

        /// <summary>Raises Application.quitting, as the player does when it quits.</summary>
        public static void Quit() => Application.RaiseQuitting();

        /// <summary>Destroys the scene's root objects and raises SceneManager.sceneUnloaded.</summary>
        public static void UnloadScene(Scene scene)
        {
            foreach (var gameObject in GameObject.All.Where(g => g.transform.parent == null && g.scene == scene).ToArray())
            {
                Object.Destroy(gameObject);
            }

            if (SceneManager.GetActiveScene() == scene) SceneManager.SetActiveScene(SceneManager.CreateScene("Scene"));
            SceneManager.RaiseSceneUnloaded(scene);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public static class Application
    {
        public static event Action quitting;

        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        /// <summary>
        /// Comes from the entry assembly's version, cut to three parts, or 0.0.0 when it has none,
        /// unlike Unity, which reports the version set in the Player settings.
        /// </summary>
        public static string version => Assembly.GetEntryAssembly()?.GetName().Version?.ToString(3) ?? "0.0.0";

        internal static void RaiseQuitting() => quitting?.Invoke();

        internal static void RaiseLog(string message, string stackTrace, LogType type) =>
            logMessageReceived?.Invoke(message, stackTrace, type);
    }

    public static class Debug
    {
        /// <summary>
        /// The context argument is ignored; Unity uses it to select the object when the message is
        /// clicked in the Editor console.
        /// </summary>
        public static void Log(object message, Object context = null) => Write(message, LogType.Log);
        public static void LogWarning(object message, Object context = null) => Write(message, LogType.Warning);
        public static void LogError(object message, Object context = null) => Write(message, LogType.Error);

        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine(exception);
            Application.RaiseLog(exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "", LogType.Exception);
        }

        private static void Write(object message, LogType type)
        {
            var text = message?.ToString() ?? "Null";
            if (type == LogType.Log) Console.WriteLine(text);
            else Console.Error.WriteLine(type + ": " + text);
            Application.RaiseLog(text, Environment.StackTrace, type);
        }
    }

    public class Object
    {
        private static int _nextInstanceId;
        private readonly int _instanceId = Interlocked.Increment(ref _nextInstanceId);
        internal bool IsDestroyed;

        private string _name;

        public string name
        {
            // Setting a component's name only stores it, and the getter still answers with the
            // GameObject's name, unlike Unity, where setting it renames the GameObject.
            get => this is Component component && component.gameObject is not null ? component.gameObject.name : _name;
            set => _name = value;
        }

        public int GetInstanceID() => _instanceId;

        public override string ToString() => $"{name} ({GetType().Name})";

        public override bool Equals(object other) => other is Object o && this == o;

        public override int GetHashCode() => _instanceId;

        public static implicit operator bool(Object obj) => obj is not null && !obj.IsDestroyed;

        public static bool operator ==(Object a, Object b)
        {
            if (a is null || b is null) return !(a ?? b);
            return ReferenceEquals(a, b) || a.IsDestroyed && b.IsDestroyed;
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Destroys at once, so the object tests false right after the call, unlike Unity, which
        /// defers destruction until after the current Update loop. A Transform is removed like any
        /// other component, where Unity refuses to destroy it.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (!obj) return;
            switch (obj)
            {
                case GameObject gameObject:
                    gameObject.DestroyHierarchy();
                    break;
                case Component component:
                    component.gameObject.RemoveComponent(component);
                    component.MarkDestroyed();
                    break;
                default:
                    obj.IsDestroyed = true;
                    break;
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var gameObject = target as GameObject ?? (target as Component)?.gameObject;
            if (gameObject) gameObject.transform.root.gameObject.OwnScene = SceneManager.DontDestroyOnLoadScene;
        }

        /// <summary>
        /// Looks only at components of active GameObjects, so T = GameObject finds nothing here,
        /// unlike Unity.
        /// </summary>
        public static T FindFirstObjectByType<T>() where T : Object =>
            GameObject.All.Where(g => g.activeInHierarchy)
                .SelectMany(g => g.Components)
                .OfType<T>()
                .FirstOrDefault();

        public static T Instantiate<T>(T original) where T : Object
        {
            var source = GameObject.Of(original);
            return Clone(original, null, source.transform.position, source.transform.rotation, true);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var source = GameObject.Of(original);
            return Clone(original, parent, source.transform.localPosition, source.transform.localRotation, false);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Clone(original, null, position, rotation, true);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
            Clone(original, parent, position, rotation, true);

        private static T Clone<T>(T original, Transform parent, Vector3 position, Quaternion rotation, bool world) where T : Object
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            // Only GameObjects and components can be cloned, unlike Unity, which also instantiates
            // other objects such as ScriptableObjects.
            var source = GameObject.Of(original) ?? throw new ArgumentException("Only GameObjects and components can be instantiated.");

            var map = new Dictionary<Object, Object>();
            var clone = source.CloneHierarchy(map);
            foreach (var pair in map)
            {
                if (pair.Key is Component component && component is not Transform)
                {
                    SerializedFields.Copy(component, (Component)pair.Value, map);
                }
            }

            clone.name = source.name + "(Clone)";
            clone.OwnScene = parent ? parent.gameObject.scene : SceneManager.GetActiveScene();
            clone.transform.SetParent(parent, false);
            if (world) clone.transform.SetPositionAndRotation(position, rotation);
            else clone.transform.SetLocalPositionAndRotation(position, rotation);
            clone.AwakeIfActive();
            return (T)map[original];
        }

        internal void MarkDestroyed() => IsDestroyed = true;
    }

    /// <summary>Copies the fields that Unity serializes (public, or marked [SerializeField]) from one component to its clone.</summary>
    internal static class SerializedFields
    {
        public static void Copy(Component from, Component to, Dictionary<Object, Object> map)
        {
            // Values held in auto-properties are not copied, so a clone's Collider2D offset and
            // BoxCollider2D size start at their defaults, unlike Unity, which copies them.
            for (var type = from.GetType(); type != null && type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsInitOnly || field.IsNotSerialized) continue;
                    if (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null) continue;
                    field.SetValue(to, Remap(field.GetValue(from), map));
                }
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object obj:
                    return map.TryGetValue(obj, out var clone) ? clone : obj;
                case Array array:
                    var copy = (Array)array.Clone();
                    for (var i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                    return copy;
                case IList list when value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) newList.Add(Remap(item, map));
                    return newList;
                // Any other reference, including an instance of a [Serializable] class, is shared
                // with the original, unlike Unity, which copies serialized class fields by value.
                default:
                    return value;
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> All = new();

        private readonly List<Component> _components = new();
        private bool _activeSelf = true;
        private readonly bool _isAsset;
        internal Scene OwnScene;

        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool isAsset)
        {
            this.name = name;
            _isAsset = isAsset;
            transform = new Transform();
            AttachComponent(transform);
            if (!isAsset)
            {
                OwnScene = SceneManager.GetActiveScene();
                All.Add(this);
            }
        }

        public Transform transform { get; }

        public GameObject gameObject => this;

        internal IReadOnlyList<Component> Components => _components;

        public bool activeSelf => _activeSelf;

        public bool activeInHierarchy => !_isAsset && _activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public Scene scene => transform.root.gameObject.OwnScene;

        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            _activeSelf = value;
            // Activation only runs pending Awake calls; OnEnable and OnDisable, which Unity sends,
            // are never called here.
            if (value) AwakeIfActive();
        }

        public T AddComponent<T>() where T : Component
        {
            // [DisallowMultipleComponent] is not checked, so a second copy is added, unlike Unity,
            // which refuses to add it.
            var component = (T)Activator.CreateInstance(typeof(T), true);
            AttachComponent(component);
            if (activeInHierarchy && component is MonoBehaviour behaviour) behaviour.AwakeOnce();
            return component;
        }

        public T GetComponent<T>() => _components.OfType<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var results = new List<T>();
            GetComponentsInChildren(includeInactive, results);
            return results.ToArray();
        }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
        {
            results.Clear();
            CollectComponents(includeInactive, results);
        }

        private void CollectComponents<T>(bool includeInactive, List<T> results)
        {
            if (!includeInactive && !activeInHierarchy) return;
            results.AddRange(_components.OfType<T>());
            foreach (var child in transform.Children) child.gameObject.CollectComponents(includeInactive, results);
        }

        internal static GameObject Of(Object obj) => obj switch
        {
            GameObject gameObject => gameObject,
            Component component => component.gameObject,
            _ => null
        };

        internal static GameObject CreateAsset(string name) => new(name, true);

        private void AttachComponent(Component component)
        {
            component.gameObject = this;
            _components.Add(component);
            if (component is MonoBehaviour behaviour && !_isAsset) Engine.Behaviours.Add(behaviour);
        }

        internal void RemoveComponent(Component component)
        {
            _components.Remove(component);
            if (component is MonoBehaviour behaviour)
            {
                Engine.Behaviours.Remove(behaviour);
                behaviour.CancelDestroyToken();
            }
        }

        internal void AwakeIfActive()
        {
            if (!activeInHierarchy) return;
            foreach (var behaviour in _components.OfType<MonoBehaviour>().ToArray()) behaviour.AwakeOnce();
            foreach (var child in transform.Children.ToArray()) child.gameObject.AwakeIfActive();
        }

        internal void DestroyHierarchy()
        {
            foreach (var child in transform.Children.ToArray()) child.gameObject.DestroyHierarchy();
            foreach (var component in _components.ToArray())
            {
                RemoveComponent(component);
                component.MarkDestroyed();
            }

            transform.SetParent(null, false);
            All.Remove(this);
            MarkDestroyed();
        }

        internal GameObject CloneHierarchy(Dictionary<Object, Object> map)
        {
            var clone = new GameObject(name) { _activeSelf = _activeSelf };
            map[this] = clone;
            map[transform] = clone.transform;
            clone.transform.localPosition = transform.localPosition;
            clone.transform.localRotation = transform.localRotation;
            clone.transform.localScale = transform.localScale;

            foreach (var component in _components)
            {
                if (component is Transform) continue;
                var copy = (Component)Activator.CreateInstance(component.GetType(), true);
                clone.AttachComponent(copy);
                map[component] = copy;
            }

            foreach (var child in transform.Children)
            {
                child.gameObject.CloneHierarchy(map).transform.SetParent(clone.transform, false);
            }

            return clone;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        /// <summary>
        /// Still answers after the component is destroyed, since gameObject stays set, unlike
        /// Unity, which throws MissingReferenceException.
        /// </summary>
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) =>
            gameObject.GetComponentsInChildren(includeInactive, results);
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        private bool _awoken;
        private CancellationTokenSource _destroyCancellation;
        internal bool IsStarted;

        public CancellationToken destroyCancellationToken =>
            (_destroyCancellation ??= IsDestroyed ? CancelledSource() : new CancellationTokenSource()).Token;

        private static CancellationTokenSource CancelledSource()
        {
            var source = new CancellationTokenSource();
            source.Cancel();
            return source;
        }

        internal void AwakeOnce()
        {
            if (_awoken) return;
            _awoken = true;
            Invoke("Awake");
        }

        internal void CancelDestroyToken() => _destroyCancellation?.Cancel();

        internal void Invoke(string message)
        {
            for (var type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                var method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method == null) continue;
                try
                {
                    // A Start or Update that returns IEnumerator is called but its result is
                    // dropped, so its body never runs, unlike Unity, which runs it as a coroutine.
                    method.Invoke(this, null);
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException);
                }
                return;
            }
        }
    }

    public class Transform : Component
    {
        private readonly List<Transform> _children = new();
        private Transform _parent;

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        internal IReadOnlyList<Transform> Children => _children;

        public Transform parent
        {
            get => _parent;
            set => SetParent(value);
        }

        public Transform root => _parent is null ? this : _parent.root;

        public Vector3 position
        {
            get => _parent is null ? localPosition : _parent.TransformPoint(localPosition);
            set => localPosition = _parent is null ? value : _parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => _parent is null ? localRotation : _parent.rotation * localRotation;
            set => localRotation = _parent is null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }

        public Vector3 lossyScale => _parent is null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);

        public Vector3 TransformPoint(Vector3 point)
        {
            var local = localPosition + localRotation * Vector3.Scale(localScale, point);
            return _parent is null ? local : _parent.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            var local = _parent is null ? point : _parent.InverseTransformPoint(point);
            var unrotated = Quaternion.Inverse(localRotation) * (local - localPosition);
            return new Vector3(unrotated.x / localScale.x, unrotated.y / localScale.y, unrotated.z / localScale.z);
        }

        public void SetParent(Transform parent) => SetParent(parent, true);

        /// <summary>
        /// A parent that is this transform or one of its descendants is not refused, unlike Unity;
        /// root and position would then recurse without end.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(_parent, parent)) return;
            var worldPosition = position;
            var worldRotation = rotation;
            var scene = gameObject.scene;

            _parent?._children.Remove(this);
            _parent = parent;
            _parent?._children.Add(this);
            if (_parent is null) gameObject.OwnScene = scene;

            if (worldPositionStays) SetPositionAndRotation(worldPosition, worldRotation);
        }

        public void SetAsLastSibling()
        {
            // A root transform is left where it is, unlike Unity, which moves it to the end of its
            // scene's root objects.
            if (_parent is null) return;
            _parent._children.Remove(this);
            _parent._children.Add(this);
        }

        public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
        {
            this.rotation = rotation;
            this.position = position;
        }

        public void SetLocalPositionAndRotation(Vector3 localPosition, Quaternion localRotation)
        {
            this.localPosition = localPosition;
            this.localRotation = localRotation;
        }
    }

    public class RectTransform : Transform { }

    public class TextAsset : Object
    {
        public TextAsset(string text) => this.text = text;

        public string text { get; }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset { get; set; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
    }

    public class ResourceRequest
    {
        internal ResourceRequest(Object asset) => this.asset = asset;

        public Object asset { get; }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> Loaded = new();

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        /// <summary>
        /// The asset is loaded before return, unlike Unity, which loads it asynchronously.
        /// </summary>
        public static ResourceRequest LoadAsync<T>(string path) where T : Object => new(Load(path, typeof(T)));

        /// <summary>
        /// Does nothing and returns nothing, unlike Unity, which unloads unreferenced assets and
        /// returns an AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets() { }

        internal static Object Load(string path, Type type) => LoadFrom("Resources", path, type);

        /// <summary>Reads &lt;folder&gt;/&lt;path&gt;.* under the output folder: a text file as a TextAsset, a .prefab as a blank GameObject.</summary>
        internal static Object LoadFrom(string folder, string path, Type type)
        {
            var key = folder + "/" + path + ":" + type.Name;
            if (Loaded.TryGetValue(key, out var cached) && cached) return cached;

            var full = Path.Combine(AppContext.BaseDirectory, folder, path);
            var directory = Path.GetDirectoryName(full);
            if (!Directory.Exists(directory)) return null;

            foreach (var file in Directory.GetFiles(directory, Path.GetFileName(full) + ".*"))
            {
                // A .prefab is not read: it loads as an empty GameObject with only a Transform,
                // named after the file. Any other extension loads as a TextAsset, where Unity
                // makes TextAssets only from text-like files such as .txt, .json or .bytes.
                Object asset = Path.GetExtension(file) == ".prefab"
                    ? GameObject.CreateAsset(Path.GetFileNameWithoutExtension(file))
                    : new TextAsset(File.ReadAllText(file)) { name = Path.GetFileNameWithoutExtension(file) };
                if (!type.IsInstanceOfType(asset)) continue;
                return Loaded[key] = asset;
            }

            return null;
        }
    }

    [Serializable]
    public struct Vector2 : IEquatable<Vector2>
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new(0, 0);
        public static Vector2 one => new(1, 1);

        public float magnitude => (float)Math.Sqrt(x * x + y * y);

        public static float Angle(Vector2 from, Vector2 to)
        {
            var denominator = from.magnitude * to.magnitude;
            if (denominator < 1e-15f) return 0f;
            var dot = Mathf.Clamp((from.x * to.x + from.y * to.y) / denominator, -1f, 1f);
            return (float)(Math.Acos(dot) * 180.0 / Math.PI);
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, Vector2 b) => new(a.x * b.x, a.y * b.y);
        public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
        public static Vector2 operator /(Vector2 a, float d) => new(a.x / d, a.y / d);
        public static bool operator ==(Vector2 a, Vector2 b) => (a - b).magnitude < 1e-5f;
        public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
        public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);

        public bool Equals(Vector2 other) => x.Equals(other.x) && y.Equals(other.y);
        public override bool Equals(object obj) => obj is Vector2 other && Equals(other);
        public override int GetHashCode() => HashCode.Combine(x, y);
        public override string ToString() => $"({x:F2}, {y:F2})";
    }

    [Serializable]
    public struct Vector3 : IEquatable<Vector3>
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

        public static Vector3 zero => new(0, 0, 0);
        public static Vector3 one => new(1, 1, 1);

        public float magnitude => (float)Math.Sqrt(sqrMagnitude);
        public float sqrMagnitude => x * x + y * y + z * z;
        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static Vector3 Scale(Vector3 a, Vector3 b) => new(a.x * b.x, a.y * b.y, a.z * b.z);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new(a.x / d, a.y / d, a.z / d);
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1e-10f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

        public bool Equals(Vector3 other) => x.Equals(other.x) && y.Equals(other.y) && z.Equals(other.z);
        public override bool Equals(object obj) => obj is Vector3 other && Equals(other);
        public override int GetHashCode() => HashCode.Combine(x, y, z);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    [Serializable]
    public struct Vector2Int : IEquatable<Vector2Int>
    {
        public int x;
        public int y;

        public Vector2Int(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2Int zero => new(0, 0);

        public static bool operator ==(Vector2Int a, Vector2Int b) => a.x == b.x && a.y == b.y;
        public static bool operator !=(Vector2Int a, Vector2Int b) => !(a == b);

        public bool Equals(Vector2Int other) => this == other;
        public override bool Equals(object obj) => obj is Vector2Int other && Equals(other);
        public override int GetHashCode() => HashCode.Combine(x, y);
        public override string ToString() => $"({x}, {y})";
    }

    [Serializable]
    public struct Quaternion : IEquatable<Quaternion>
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new(0, 0, 0, 1);

        public static Quaternion Inverse(Quaternion q) => new(-q.x, -q.y, -q.z, q.w);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
            a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var p = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
            return new Vector3(p.x, p.y, p.z);
        }

        public bool Equals(Quaternion other) => x.Equals(other.x) && y.Equals(other.y) && z.Equals(other.z) && w.Equals(other.w);
        public override bool Equals(object obj) => obj is Quaternion other && Equals(other);
        public override int GetHashCode() => HashCode.Combine(x, y, z, w);
    }

    [Serializable]
    public struct Color : IEquatable<Color>
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new(1, 1, 1);
        public static Color yellow => new(1, 0.92156863f, 0.015686275f);

        public static implicit operator Color(Color32 c) => new(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);

        /// <summary>
        /// Compares exactly, unlike Unity, whose Color == treats colors as equal when they differ
        /// by a tiny amount.
        /// </summary>
        public static bool operator ==(Color a, Color b) => a.Equals(b);
        public static bool operator !=(Color a, Color b) => !a.Equals(b);

        public bool Equals(Color other) => r.Equals(other.r) && g.Equals(other.g) && b.Equals(other.b) && a.Equals(other.a);
        public override bool Equals(object obj) => obj is Color other && Equals(other);
        public override int GetHashCode() => HashCode.Combine(r, g, b, a);
        public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
    }

    [Serializable]
    public struct Color32
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
        public static float Clamp01(float value) => Clamp(value, 0f, 1f);
        public static float Min(float a, float b) => a < b ? a : b;
        public static float Abs(float value) => Math.Abs(value);

        public static bool Approximately(float a, float b) =>
            Math.Abs(b - a) < Math.Max(1E-06f * Math.Max(Math.Abs(a), Math.Abs(b)), float.Epsilon * 8f);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene : IEquatable<Scene>
    {
        internal Scene(int handle) => this.handle = handle;

        public int handle { get; }

        public static bool operator ==(Scene a, Scene b) => a.handle == b.handle;
        public static bool operator !=(Scene a, Scene b) => a.handle != b.handle;

        public bool Equals(Scene other) => handle == other.handle;
        public override bool Equals(object obj) => obj is Scene other && Equals(other);
        public override int GetHashCode() => handle;
    }

    public static class SceneManager
    {
        private static int _nextHandle = 1;
        private static Scene _activeScene = CreateScene("SampleScene");
        internal static readonly Scene DontDestroyOnLoadScene = CreateScene("DontDestroyOnLoad");

        public static event Events.UnityAction<Scene> sceneUnloaded;

        public static Scene GetActiveScene() => _activeScene;

        /// <summary>
        /// Accepts any scene and answers true, unlike Unity, which returns false for a scene that
        /// is not loaded.
        /// </summary>
        public static bool SetActiveScene(Scene scene)
        {
            _activeScene = scene;
            return true;
        }

        /// <summary>
        /// The name is dropped and a duplicate name is accepted, unlike Unity, which stores it as
        /// the scene's name and refuses a name already in use.
        /// </summary>
        public static Scene CreateScene(string sceneName) => new(_nextHandle++);

        internal static void RaiseSceneUnloaded(Scene scene) => sceneUnloaded?.Invoke(scene);
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<in T0>(T0 arg0);
}

namespace UnityEngine.Pool
{
    /// <summary>Pools collections: Get hands out a cleared collection, Release takes it back.</summary>
    public static class CollectionPool<TCollection, TItem> where TCollection : class, ICollection<TItem>, new()
    {
        private static readonly Stack<TCollection> Free = new();

        public static TCollection Get() => Free.Count > 0 ? Free.Pop() : new TCollection();

        public static PooledObject<TCollection> Get(out TCollection value)
        {
            value = Get();
            return new PooledObject<TCollection>(value, Release);
        }

        public static void Release(TCollection toRelease)
        {
            toRelease.Clear();
            if (!Free.Contains(toRelease)) Free.Push(toRelease);
        }
    }

    public readonly struct PooledObject<T> : IDisposable where T : class
    {
        private readonly T _value;
        private readonly Action<T> _release;

        internal PooledObject(T value, Action<T> release)
        {
            _value = value;
            _release = release;
        }

        public void Dispose() => _release(_value);
    }
}

namespace UnityEngine.Scripting
{
    public static class GarbageCollector
    {
        public static bool CollectIncremental(ulong nanoseconds = 0)
        {
            // Runs a full blocking collection, ignores the time slice and always answers false,
            // unlike Unity, which spends at most the given time on an incremental step and answers
            // whether work remains.
            GC.Collect();
            return false;
        }
    }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName) { }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        [SerializeField] private Color m_Color = Color.white;

        public virtual Color color
        {
            get => m_Color;
            set => m_Color = value;
        }
    }
}

namespace UnityEngine.Rendering
{
    internal static class RenderingNamespace { }
}
