// Stand-in for the Unity engine's object model, lifecycle, scenes, physics step, time, logging,
// PlayerPrefs and Application: not the engine, only enough of it for the game's scripts to run
// on .NET. EngineLoop is the host's side: it builds scenes, runs frames and clears the world.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;
        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static implicit operator bool(Object o) { return o is not null && !o.destroyed; }

        /// <summary>As in the engine, a destroyed object compares equal to null.</summary>
        public static bool operator ==(Object a, Object b) { return a ? ReferenceEquals(a, b) : !b; }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static void Destroy(Object o) { if (o) EngineLoop.destroyQueue.Add(o); }

        public static void DontDestroyOnLoad(Object o)
        {
            var go = o as GameObject ?? ((Component)o).gameObject;
            while (go.transform.parent != null) go = go.transform.parent.gameObject;
            go.keep = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (var go in EngineLoop.objects)
                if (go.activeInHierarchy)
                    foreach (var c in go.components)
                        if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return EngineLoop.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).ToArray();
        }

        /// <summary>Copies the object with its children and components; references inside the copy point at the copy.</summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            var copy = Clone(original, parent, map);
            foreach (var pair in map.Where(p => p.Value is MonoBehaviour))
                for (var t = pair.Value.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(pair.Value) is Object o && map.TryGetValue(o, out var mapped))
                            f.SetValue(pair.Value, mapped);
            if (!EngineLoop.building && copy.activeInHierarchy) EngineLoop.Activate(copy);
            return copy;
        }

        static GameObject Clone(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(original.name) { tag = original.tag, layer = original.layer };
            go.activeSelf = original.activeSelf;
            map[original] = go;
            map[original.transform] = go.transform;
            go.transform.localPosition = original.transform.localPosition;
            go.transform.localRotation = original.transform.localRotation;
            go.transform.localScale = original.transform.localScale;
            go.transform.parent = parent;
            foreach (var c in original.components.Where(c => !(c is Transform)))
            {
                var copy = (Component)c.MemberwiseClone();
                copy.gameObject = go;
                if (copy is Behaviour b) b.awoken = b.started = b.onEnableCalled = false;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in original.transform)
                Clone(child.gameObject, go.transform, map);
            return go;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool keep;
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            EngineLoop.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            activeSelf = value;
            if (!value) EngineLoop.Deactivate(this);
            else if (!EngineLoop.building && activeInHierarchy) EngineLoop.Activate(this);
        }

        public bool CompareTag(string t) { return tag == t; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.type) == null) AddComponent(r.type);
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            for (var t = type; t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (typeof(Events.UnityEventBase).IsAssignableFrom(f.FieldType) && f.GetValue(c) == null && !f.FieldType.IsAbstract)
                        f.SetValue(c, Activator.CreateInstance(f.FieldType));
            components.Add(c);
            if (c is Behaviour && !EngineLoop.building && activeInHierarchy) EngineLoop.Activate(this);
            return c;
        }

        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T GetComponentInChildren<T>()
        {
            var found = GetComponent<T>();
            if (found != null) return found;
            foreach (Transform child in transform)
                if (child.gameObject.activeInHierarchy && (found = child.gameObject.GetComponentInChildren<T>()) != null)
                    return found;
            return default;
        }

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default;
        }

        /// <summary>
        /// Matches the whole name only, so a name with slashes is never walked as a path in this
        /// stub, unlike Unity's GameObject.Find, which follows a path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            return EngineLoop.objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public bool CompareTag(string t) { return gameObject.CompareTag(t); }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
    }

    public class Behaviour : Component
    {
        internal bool awoken, started, onEnableCalled;
        bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (value == isEnabled) return;
                isEnabled = value;
                if (!value) EngineLoop.Disable(this);
                else if (value && !EngineLoop.building && gameObject.activeInHierarchy) EngineLoop.Wake(this);
            }
        }
        public bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour { }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Only runs the constructor in this stub; Unity's CreateInstance also calls the new
        /// object's Awake and OnEnable.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)Activator.CreateInstance(typeof(T)); }
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
            set { localPosition = parent == null ? value : parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); } }

        public Vector3 TransformPoint(Vector3 point) { return position + rotation * Vector3.Scale(lossyScale, point); }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 v = Quaternion.Inverse(rotation) * (point - position), s = lossyScale;
            return new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
        }

        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
                if ((t = t.children.FirstOrDefault(c => c.name == part)) == null) return null;
            return t;
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>
        /// Every frame here lasts a fixed 0.02 seconds, so Run(1) is 50 frames; in Unity deltaTime
        /// is the measured length of the last frame.
        /// </summary>
        public static float deltaTime { get { return 0.02f; } }
        public static float timeSinceLevelLoad { get { return time - EngineLoop.levelLoadTime; } }
    }

    public static class Debug
    {
        /// <summary>
        /// Always true in this stub; in Unity it is true only in the editor and in development
        /// builds.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogFormat(string format, params object[] args) { Console.WriteLine(format, args); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
    }

    public static class Application
    {
        /// <summary>
        /// Settable, and "." until the host sets it; Unity's is read-only and points at a folder
        /// chosen per platform.
        /// </summary>
        public static string persistentDataPath { get; set; } = ".";
        /// <summary>
        /// Only sets a flag that stops Run before its next frame; Unity's Quit closes the player.
        /// </summary>
        public static void Quit() { EngineLoop.quitRequested = true; }
    }

    /// <summary>Kept as a JSON file of whole numbers under Application.persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

        static Dictionary<string, int> Read()
        {
            return File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(FilePath)) : new Dictionary<string, int>();
        }

        public static int GetInt(string key, int defaultValue = 0) { return Read().TryGetValue(key, out var v) ? v : defaultValue; }

        public static void SetInt(string key, int value)
        {
            var prefs = Read();
            prefs[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(prefs));
        }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// Writes public fields and public properties here, while Unity's JsonUtility writes public
        /// and [SerializeField] fields and no properties.
        /// </summary>
        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), new JsonSerializerOptions { IncludeFields = true }); }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// <summary>
        /// Compares boxes along the world axes: the centre follows rotation, but the half sizes are
        /// never rotated, unlike Unity, whose box colliders are oriented boxes.
        /// </summary>
        internal bool Overlaps(BoxCollider other)
        {
            Vector3 a = transform.TransformPoint(center), b = other.transform.TransformPoint(other.center);
            Vector3 ha = Vector3.Scale(size, transform.lossyScale) * 0.5f, hb = Vector3.Scale(other.size, other.transform.lossyScale) * 0.5f;
            return Mathf.Abs(a.x - b.x) <= Mathf.Abs(ha.x) + Mathf.Abs(hb.x)
                && Mathf.Abs(a.y - b.y) <= Mathf.Abs(ha.y) + Mathf.Abs(hb.y)
                && Mathf.Abs(a.z - b.z) <= Mathf.Abs(ha.z) + Mathf.Abs(hb.z);
        }
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    /// <summary>
    /// Velocity is only stored; nothing in this stub moves the object by it, whereas Unity's
    /// physics integrates it every fixed step.
    /// </summary>
    public class Rigidbody : Component { public Vector3 velocity; }

    public class Terrain : Component
    {
        /// <summary>The ground's height at a point, as the scene shapes it.</summary>
        public Func<Vector3, float> height = p => 0;
        public static Terrain activeTerrain { get { return FindObjectOfType<Terrain>(); } }
        public float SampleHeight(Vector3 worldPosition) { return height(worldPosition) - transform.position.y; }
    }

    /// <summary>The host's side: scenes in build order, frames, and clearing the world between runs.</summary>
    public static class EngineLoop
    {
        public static string[] buildOrder = new string[0];
        public static Action<string> buildScene;
        public static bool quitRequested;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static bool building;
        internal static float levelLoadTime;
        internal static string pendingScene;
        internal static SceneManagement.Scene activeScene;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; m == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return methods[(type, name)] = m;
        }

        internal static void Send(Behaviour b, string message, object arg = null)
        {
            var m = b is MonoBehaviour ? Method(b.GetType(), message) : null;
            if (m == null) return;
            try { m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        internal static void Wake(Behaviour b)
        {
            if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
            if (b.enabled && !b.onEnableCalled && b.gameObject.activeInHierarchy) { b.onEnableCalled = true; Send(b, "OnEnable"); }
        }

        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var b in go.components.OfType<Behaviour>().ToList()) Wake(b);
            foreach (Transform child in go.transform) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (var b in go.components.OfType<Behaviour>().ToList()) Disable(b);
            foreach (Transform child in go.transform) Deactivate(child.gameObject);
        }

        internal static void Disable(Behaviour b)
        {
            if (b.onEnableCalled) { b.onEnableCalled = false; Send(b, "OnDisable"); }
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                Deactivate(go);
                foreach (Transform child in go.transform) DestroyNow(child.gameObject);
                foreach (var c in go.components.ToList()) DestroyNow(c);
                go.transform.parent = null;
                objects.Remove(go);
            }
            else if (o is Component c)
            {
                if (c is Behaviour b)
                {
                    Disable(b);
                    if (b.awoken) Send(b, "OnDestroy");
                }
                if (!(c is Transform)) c.gameObject.components.Remove(c);
            }
            o.destroyed = true;
        }

        static List<Behaviour> Live() { return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Cast<Behaviour>().ToList(); }

        public static void Frame()
        {
            foreach (var b in Live())
                if (!b.started && b.isActiveAndEnabled) { b.started = true; Send(b, "Start"); }
            // FixedUpdate runs exactly once before each Update here; Unity may run it zero or
            // several times a frame to keep its fixed timestep.
            foreach (var b in Live())
                if (b.started && b.isActiveAndEnabled) Send(b, "FixedUpdate");
            PhysicsStep();
            foreach (var b in Live())
                if (b.started && b.isActiveAndEnabled) Send(b, "Update");
            EndOfFrame();
            Time.time += Time.deltaTime;
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Mathf.RoundToInt(seconds / Time.deltaTime) && !quitRequested; i++) Frame();
        }

        static void PhysicsStep()
        {
            // Only enabled BoxColliders take part and no Rigidbody is needed, whereas Unity sends
            // collision and trigger messages only when at least one of the pair has a Rigidbody;
            // only Enter messages are sent here, never Stay or Exit.
            var colliders = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<BoxCollider>()).Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    BoxCollider a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || !a.Overlaps(b)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    foreach (var (self, other) in new[] { (a, b), (b, a) })
                        foreach (var m in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                            if (trigger) Send(m, "OnTriggerEnter", other);
                            else Send(m, "OnCollisionEnter", new Collision { collider = other });
                }
            touching = now;
        }

        static void EndOfFrame()
        {
            while (destroyQueue.Count > 0)
            {
                var queued = destroyQueue.ToList();
                destroyQueue.Clear();
                queued.ForEach(DestroyNow);
            }
            if (pendingScene == null) return;
            string scene = pendingScene;
            pendingScene = null;
            foreach (var go in objects.Where(g => g.transform.parent == null && !g.keep).ToList()) DestroyNow(go);
            activeScene = new SceneManagement.Scene { name = scene, buildIndex = Array.IndexOf(buildOrder, scene) };
            levelLoadTime = Time.time;
            building = true;
            try { buildScene(scene); }
            finally { building = false; }
            foreach (var go in objects.Where(g => g.transform.parent == null).ToList()) Activate(go);
            EndOfFrame();
        }

        /// <summary>Destroys every object, kept ones included, and sets the clock back, so that a new run starts empty.</summary>
        public static void Clear()
        {
            foreach (var go in objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(go);
            objects.Clear();
            destroyQueue.Clear();
            touching.Clear();
            pendingScene = null;
            quitRequested = false;
            activeScene = default;
            Time.time = levelLoadTime = 0;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return EngineLoop.activeScene; }
        public static void LoadScene(int sceneBuildIndex) { LoadScene(EngineLoop.buildOrder[sceneBuildIndex]); }

        public static void LoadScene(string sceneName)
        {
            if (Array.IndexOf(EngineLoop.buildOrder, sceneName) < 0)
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it is not in the build order");
            else
                EngineLoop.pendingScene = sceneName;
        }
    }
}
