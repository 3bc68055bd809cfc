// Stand-in for the Unity engine: not Unity. It holds only the members that the game's scripts call,
// with the behaviour Unity gives them, and a frame loop (EngineLoop) that does the host's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
#pragma warning disable 660, 661
    public class Object
    {
        static int lastId;
        readonly int id = ++lastId;
        internal bool destroyed;

        public virtual string name { get; set; }

        public int GetInstanceID() { return id; }

        // A destroyed object equals null, as in Unity.
        public static bool operator ==(Object a, Object b) { return ReferenceEquals(Alive(a), Alive(b)); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        static Object Alive(Object o) { return ReferenceEquals(o, null) || o.destroyed ? null : o; }

        // Takes effect at the end of the frame.
        public static void Destroy(Object o) { if (o != null) EngineLoop.destroying.Add(o); }
        public static void DestroyImmediate(Object o) { if (o != null) o.DestroyNow(); }
        internal virtual void DestroyNow() { destroyed = true; }

        /// <summary>
        /// Casts to GameObject, so passing a component throws here, while Unity accepts a component
        /// and keeps its GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object o) { ((GameObject)o).kept = true; }

        // Active scene objects only.
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in EngineLoop.scene.ToArray())
                if (go.activeInHierarchy)
                    found.AddRange(new Object[] { go }.Concat(go.components).OfType<T>());
            return found.ToArray();
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;

        public Transform transform { get; private set; }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        // typeof(RectTransform) among the types makes a UI object.
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = (Transform)Attach(types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            EngineLoop.scene.Add(this);
            foreach (Type t in types.Where(t => t != typeof(RectTransform)))
                AddComponent(t);
        }

        /// <summary>
        /// Matches whole names only; a name containing '/' finds nothing here, while Unity's Find
        /// follows it as a path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            return FindObjectsOfType<GameObject>().FirstOrDefault(go => go.name == name);
        }

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        /// <summary>
        /// Awake runs at once even on an inactive object, and OnEnable never runs; Unity delays
        /// Awake until the object is active and then also calls OnEnable.
        /// </summary>
        public Component AddComponent(Type type)
        {
            Component c = Attach((Component)Activator.CreateInstance(type));
            EngineLoop.Call(c, "Awake", null);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        /// <summary>
        /// Only sets the flag; Unity also calls OnEnable or OnDisable on the object's scripts.
        /// </summary>
        public void SetActive(bool value) { active = value; }

        // Calls the method on each script of an active object, public or not.
        public void SendMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            if (activeInHierarchy)
                foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray())
                    received |= EngineLoop.Call(script, method, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + method + " has no receiver!");
        }

        internal override void DestroyNow()
        {
            if (destroyed)
                return;
            destroyed = true;
            EngineLoop.scene.Remove(this);
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.DestroyNow();
            foreach (Component c in components)
                c.destroyed = true;
            transform.parent = null;
        }
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }

    public class Component : Object
    {
        GameObject owner;

        // Throws once destroyed, as in Unity.
        public GameObject gameObject
        {
            get { if (destroyed) throw new MissingReferenceException("The " + GetType().Name + " has been destroyed"); return owner; }
            internal set { owner = value; }
        }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        internal override void DestroyNow()
        {
            destroyed = true;
            owner.components.Remove(this);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        // Runs to the first yield at once, then a step a frame after the Updates; ends with its object.
        public void StartCoroutine(IEnumerator routine)
        {
            // Yielded values are ignored, so WaitForSeconds or any other yield instruction waits
            // exactly one frame here, unlike Unity; nor does this stub return a Coroutine.
            if (routine.MoveNext())
                EngineLoop.coroutines.Add(Tuple.Create(this, routine));
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;

        /// <summary>
        /// Local values stay as they were when the parent changes; Unity's parent setter keeps the
        /// world position and adjusts local values to match.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null)
                    parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null)
                    value.children.Add(this);
            }
        }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin = new Vector2(.5f, .5f);
        public Vector2 anchorMax = new Vector2(.5f, .5f);
        public Vector2 pivot = new Vector2(.5f, .5f);
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta = new Vector2(100, 100);

        // Setting one offset keeps the other.
        public Vector2 offsetMin
        {
            get { return new Vector2(anchoredPosition.x - sizeDelta.x * pivot.x, anchoredPosition.y - sizeDelta.y * pivot.y); }
            set { SetOffsets(value, offsetMax); }
        }

        public Vector2 offsetMax
        {
            get { return new Vector2(anchoredPosition.x + sizeDelta.x * (1 - pivot.x), anchoredPosition.y + sizeDelta.y * (1 - pivot.y)); }
            set { SetOffsets(offsetMin, value); }
        }

        void SetOffsets(Vector2 min, Vector2 max)
        {
            sizeDelta = new Vector2(max.x - min.x, max.y - min.y);
            anchoredPosition = new Vector2(min.x + sizeDelta.x * pivot.x, min.y + sizeDelta.y * pivot.y);
        }

        public Rect rect
        {
            get
            {
                RectTransform p = parent as RectTransform;
                float width = sizeDelta.x, height = sizeDelta.y;
                if (p != null)
                {
                    width += p.rect.width * (anchorMax.x - anchorMin.x);
                    height += p.rect.height * (anchorMax.y - anchorMin.y);
                }
                return new Rect(-pivot.x * width, -pivot.y * height, width, height);
            }
        }
    }

    /// <summary>
    /// Comparison here is exact, while Unity's == on Vector2 treats nearly equal vectors as equal;
    /// ToString prints full floats, not Unity's rounded digits.
    /// </summary>
    public record struct Vector2(float x, float y)
    {
        public override string ToString() { return "(" + x + ", " + y + ")"; }
    }

    public record struct Vector3(float x, float y, float z)
    {
        /// <summary>
        /// t is not clamped here; Unity's Vector3.Lerp limits t to 0..1.
        /// </summary>
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
    }

    public record struct Color(float r, float g, float b, float a = 1)
    {
        /// <summary>
        /// t is not clamped here, unlike Unity's Color.Lerp.
        /// </summary>
        public static Color Lerp(Color c, Color d, float t)
        {
            return new Color(c.r + (d.r - c.r) * t, c.g + (d.g - c.g) * t, c.b + (d.b - c.b) * t, c.a + (d.a - c.a) * t);
        }
    }

    public record struct Rect(float x, float y, float width, float height);

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
    }

    // A frame clock: every frame is 1/60 s, so runs repeat exactly.
    public static class Time
    {
        public static float deltaTime { get { return 1 / 60f; } }
        public static float realtimeSinceStartup { get { return EngineLoop.frame / 60f; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    // Kept in PlayerPrefs.txt (key TAB value lines) in the current folder.
    public static class PlayerPrefs
    {
        const string path = "PlayerPrefs.txt";
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(path)
                        ? File.ReadAllLines(path).Select(l => l.Split('\t', 2)).ToDictionary(kv => kv[0], kv => kv[1])
                        : new Dictionary<string, string>();
                return values;
            }
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string value;
            return Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            float value;
            return float.TryParse(GetString(key, null), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value) { Values[key] = value; }
        public static void DeleteKey(string key) { Values.Remove(key); }
        public static void Save() { File.WriteAllLines(path, Values.Select(kv => kv.Key + "\t" + kv.Value)); }
    }

    public class AudioListener
    {
        public static float volume = 1;
    }

    public enum LightShadows { None, Hard, Soft }

    public class Light : Component
    {
        public LightShadows shadows;
    }

    /// <summary>
    /// Fewer languages than Unity's enum, so a culture whose English name begins with another
    /// language gives Unknown.
    /// </summary>
    public enum SystemLanguage { Chinese, English, French, German, Italian, Japanese, Portuguese, Russian, Spanish, Unknown }

    public class AsyncOperation
    {
        internal Action load;
        readonly float start = Time.realtimeSinceStartup;

        public bool allowSceneActivation = true;
        public bool isDone { get; internal set; }
        /// <summary>
        /// Rises to 1 even while allowSceneActivation is false; Unity's progress stops at 0.9 until
        /// activation is allowed.
        /// </summary>
        public float progress { get { return Math.Min(1, Time.realtimeSinceStartup - start); } }
    }

    public static class Application
    {
        public static int loadedLevel { get; private set; }
        public static string loadedLevelName { get; private set; } = "";

        // Scenes are not built, so a level is recorded by what it was asked for and the scene is emptied.
        public static void LoadLevel(int index) { Load(index, ""); }
        public static void LoadLevel(string name) { Load(-1, name); }

        static void Load(int index, string name)
        {
            foreach (GameObject go in EngineLoop.scene.ToArray())
                if (go.transform.parent == null && !go.kept)
                    go.DestroyNow();
            loadedLevel = index;
            loadedLevelName = name;
        }

        public static AsyncOperation LoadLevelAsync(int index) { return Queue(() => LoadLevel(index)); }
        public static AsyncOperation LoadLevelAsync(string name) { return Queue(() => LoadLevel(name)); }

        static AsyncOperation Queue(Action load)
        {
            AsyncOperation op = new AsyncOperation { load = load };
            EngineLoop.operations.Add(op);
            return op;
        }

        public static SystemLanguage systemLanguage
        {
            get
            {
                SystemLanguage language;
                // Follows the thread's current UI culture, where Unity reports the operating
                // system's language.
                string name = CultureInfo.CurrentUICulture.EnglishName.Split(' ')[0];
                return Enum.TryParse(name, out language) ? language : SystemLanguage.Unknown;
            }
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    // Reads the Resources folder beside the assembly: a .txt is a TextAsset; a .prefab holds one
    // component's public fields as "field: value" lines, where an asset field takes a resource path.
    public static class Resources
    {
        static readonly string root = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = Path.Combine(root, path);
            if (!Directory.Exists(folder))
                return new T[0];
            return Directory.GetFiles(folder, "*", SearchOption.AllDirectories)
                .Select(f => Path.ChangeExtension(Path.GetRelativePath(root, f), null)).Distinct()
                .Select(p => Load(p, typeof(T))).OfType<T>().ToArray();
        }

        static Object Load(string path, Type type)
        {
            string file = Path.Combine(root, path);
            if (type.IsAssignableFrom(typeof(TextAsset)) && File.Exists(file + ".txt"))
                return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file + ".txt") };
            if (!typeof(Component).IsAssignableFrom(type) || !File.Exists(file + ".prefab"))
                return null;
            GameObject asset = new GameObject(Path.GetFileName(path));
            EngineLoop.scene.Remove(asset); // an asset is not a scene object
            Component c = asset.Attach((Component)Activator.CreateInstance(type));
            foreach (string[] kv in File.ReadAllLines(file + ".prefab").Select(l => l.Split(": ", 2)).Where(kv => kv.Length == 2))
            {
                FieldInfo field = type.GetField(kv[0]);
                if (field != null)
                    field.SetValue(c, typeof(Object).IsAssignableFrom(field.FieldType)
                        ? Load(kv[1], field.FieldType)
                        : Convert.ChangeType(kv[1], field.FieldType, CultureInfo.InvariantCulture));
            }
            return c;
        }
    }

    public class ExecuteInEditModeAttribute : Attribute
    {
    }

    // The host's part: each frame runs pending Starts, the Updates of active scripts, coroutine steps,
    // finished level loads and end-of-frame destroys, then advances the clock.
    public static class EngineLoop
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal static List<Object> destroying = new List<Object>();
        internal static List<Tuple<MonoBehaviour, IEnumerator>> coroutines = new List<Tuple<MonoBehaviour, IEnumerator>>();
        internal static List<AsyncOperation> operations = new List<AsyncOperation>();
        internal static int frame;

        public static void RunFrames(int count = 1)
        {
            for (int i = 0; i < count; i++)
            {
                MonoBehaviour[] scripts = Object.FindObjectsOfType<MonoBehaviour>();
                foreach (MonoBehaviour script in scripts)
                    if (!script.started && Live(script))
                    {
                        script.started = true;
                        Call(script, "Start", null);
                    }
                foreach (MonoBehaviour script in scripts)
                    if (Live(script))
                        Call(script, "Update", null);
                foreach (var c in coroutines.ToArray())
                    if (!Live(c.Item1) || !c.Item2.MoveNext())
                        coroutines.Remove(c);
                foreach (AsyncOperation op in operations.ToArray())
                    if (op.progress >= 1 && op.allowSceneActivation)
                    {
                        operations.Remove(op);
                        op.isDone = true;
                        op.load();
                    }
                foreach (Object o in destroying.ToArray())
                    o.DestroyNow();
                destroying.Clear();
                frame++;
            }
        }

        static bool Live(MonoBehaviour script) { return script != null && script.gameObject.activeInHierarchy; }

        // Calls a method of that name, declared in the script's class or a base class, that takes no
        // argument or the one given; returns whether there was one.
        internal static bool Call(object target, string method, object value)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (m.Name != method || ps.Length > 1 || (ps.Length == 1 && value != null && !ps[0].ParameterType.IsInstanceOfType(value)))
                        continue;
                    m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, ps.Length == 1 ? new[] { value } : null, null);
                    return true;
                }
            return false;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        /// <summary>
        /// Starts null in this stub; Unity's Text starts with an empty string.
        /// </summary>
        public string text;
    }
}
