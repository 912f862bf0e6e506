// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement,
// UnityEngine.Advertisements): only the members that the scripts, the start and the tests call.
// Engine takes the place of Unity's player loop: the scene's objects, the frame and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        internal Object Copy()
        {
            return (Object)MemberwiseClone();
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = Engine.Clone(original, null);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            return Engine.Clone(original, parent);
        }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        public Transform transform;
        internal List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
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
            active = value;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        // The host's physics calls a message such as OnTriggerEnter on every component that has it.
        public void SendMessage(string methodName, object value)
        {
            foreach (Component component in components.ToList())
            {
                Engine.Call(component, methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here, so turning it on or off never calls OnEnable or OnDisable as it does
        /// in Unity.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(routine);
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion rotation;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Transform parent
        {
            get { return parentTransform; }
            // Unlike Unity, which keeps the world position when the parent changes, this keeps
            // localPosition, so the object's world position moves with the new parent.
            set
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
            }
        }

        public Transform Find(string childName)
        {
            return children.FirstOrDefault(c => c.gameObject.name == childName);
        }

        internal void Detach()
        {
            parentTransform = null;
            children = new List<Transform>();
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

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { eulerAngles = new Vector3(x, y, z) };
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

    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class Collider : Component { }
    public class Animator : Behaviour { }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class SpriteMask : Behaviour
    {
        public float alphaCutoff;
    }

    // No sound device here: every clip played is kept in played.
    public class AudioSource : Behaviour
    {
        public static List<AudioClip> played = new List<AudioClip>();
        public float volume = 1;

        public void PlayOneShot(AudioClip clip)
        {
            played.Add(clip);
        }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 s here, while Unity's deltaTime is the measured length of each frame.
        /// </summary>
        public static readonly float deltaTime = 0.02f;
    }

    public static class Input
    {
        // Set by the host: whether the touch is held, and where.
        public static bool held;
        public static Vector3 mousePosition;
        internal static bool heldLastFrame;

        /// <summary>
        /// The button number is ignored here; any button reports the one held state, unlike Unity,
        /// which tells the buttons apart.
        /// </summary>
        public static bool GetMouseButton(int button)
        {
            return held;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return heldLastFrame && !held;
        }
    }

    // Kept in a small text file in the working folder, so the values last from one run to the next.
    public static class PlayerPrefs
    {
        const string file = "playerprefs.txt";
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values()
        {
            if (values == null)
            {
                values = File.Exists(file)
                    ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                    : new Dictionary<string, int>();
            }
            return values;
        }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return Values().TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values()[key] = value;
            // Written to disk on every call here, while Unity writes its preferences out on Save
            // or on quitting.
            File.WriteAllLines(file, values.Select(p => p.Key + "\t" + p.Value));
        }

        public static void DeleteAll()
        {
            values = new Dictionary<string, int>();
            File.Delete(file);
        }
    }

    public static class Resources
    {
        // One asset per file in Resources/path beside the assemblies, named after the file, in
        // ordinal order of name.
        public static T[] LoadAll<T>(string path) where T : Object, new()
        {
            return Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources", path))
                .Select(f => Path.GetFileNameWithoutExtension(f))
                .OrderBy(n => n, StringComparer.Ordinal)
                .Select(n => new T { name = n })
                .ToArray();
        }
    }

    public enum SystemLanguage { Chinese, ChineseSimplified, ChineseTraditional, English, Unknown }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static SystemLanguage systemLanguage = Language(CultureInfo.CurrentUICulture);
        /// <summary>
        /// A settable field here, so the tests can go offline. In Unity this is a read-only
        /// property.
        /// </summary>
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        static SystemLanguage Language(CultureInfo culture)
        {
            string name = culture.Name;
            if (name == "zh") return SystemLanguage.Chinese;
            if (name.StartsWith("zh-CN") || name.StartsWith("zh-Hans")) return SystemLanguage.ChineseSimplified;
            if (name.StartsWith("zh-TW") || name.StartsWith("zh-HK") || name.StartsWith("zh-Hant")) return SystemLanguage.ChineseTraditional;
            return culture.TwoLetterISOLanguageName == "en" ? SystemLanguage.English : SystemLanguage.Unknown;
        }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            // The maximum is never returned here, unlike Unity's float Range, which includes it.
            return min + (float)generator.NextDouble() * (max - min);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Coroutine
    {
        IEnumerator routine;
        float wait;
        Coroutine waitFor;
        int lastFrame;
        internal bool done;

        internal Coroutine(IEnumerator routine)
        {
            this.routine = routine;
            Advance();
        }

        // Runs to the next yield and notes what that yield waits for.
        void Advance()
        {
            lastFrame = Engine.frameCount;
            if (!routine.MoveNext())
            {
                done = true;
                return;
            }
            WaitForSeconds seconds = routine.Current as WaitForSeconds;
            wait = seconds == null ? 0 : seconds.seconds;
            waitFor = routine.Current as Coroutine;
        }

        internal void Step()
        {
            if (lastFrame == Engine.frameCount) return;
            wait -= Time.deltaTime;
            if (wait > 0.0001f || (waitFor != null && !waitFor.done)) return;
            Advance();
        }
    }

    // What Unity itself would be: the scene's objects, the frame and scene loading.
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string scene;
        internal static string pendingScene;
        internal static int frameCount;
        static List<Coroutine> coroutines = new List<Coroutine>();
        static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        public static void LoadScene(string name)
        {
            objects.Clear();
            coroutines.Clear();
            started.Clear();
            scene = name;
            scenes[name]();
        }

        // Takes a prefab and its children out of the scene: it is only cloned, never updated or found.
        public static GameObject Prefab(GameObject prefab)
        {
            objects.Remove(prefab);
            foreach (Transform child in prefab.transform.children)
            {
                Prefab(child.gameObject);
            }
            return prefab;
        }

        // One frame: Start once for new components, then Update and FixedUpdate, then coroutines.
        public static void RunFrame()
        {
            frameCount++;
            List<MonoBehaviour> live = objects.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
            foreach (MonoBehaviour behaviour in live)
            {
                if (started.Add(behaviour)) Call(behaviour, "Start", null);
            }
            foreach (MonoBehaviour behaviour in live) Call(behaviour, "Update", null);
            // Unity runs FixedUpdate on its own fixed step, zero or more times per frame and
            // before Update. Here it runs once per frame, after Update.
            foreach (MonoBehaviour behaviour in live) Call(behaviour, "FixedUpdate", null);
            foreach (Coroutine coroutine in coroutines.ToList()) coroutine.Step();
            coroutines.RemoveAll(c => c.done);
            Input.heldLastFrame = Input.held;
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        internal static Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(routine);
            if (!coroutine.done) coroutines.Add(coroutine);
            return coroutine;
        }

        internal static void Call(object target, string methodName, object value)
        {
            string key = target.GetType().FullName + "." + methodName;
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
            {
                method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[key] = method;
            }
            if (method != null)
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }

        // Clones the whole hierarchy with its components; references inside it point at the clone's parts.
        internal static GameObject Clone(GameObject original, Transform parent)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(original, map);
            clone.name = original.name + "(Clone)";
            foreach (Object copy in map.Values)
            {
                for (Type type = copy.GetType(); copy is Component && type != typeof(Object); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        Object value = field.GetValue(copy) as Object;
                        if (value != null && map.ContainsKey(value)) field.SetValue(copy, map[value]);
                    }
                }
            }
            clone.transform.parent = parent;
            return clone;
        }

        static GameObject CloneTree(GameObject original, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name);
            copy.SetActive(original.activeSelf);
            copy.components.Clear();
            map[original] = copy;
            foreach (Component component in original.components)
            {
                Component componentCopy = (Component)component.Copy();
                componentCopy.gameObject = copy;
                copy.components.Add(componentCopy);
                map[component] = componentCopy;
            }
            copy.transform = (Transform)map[original.transform];
            copy.transform.Detach();
            foreach (Transform child in original.transform.children)
            {
                CloneTree(child.gameObject, map).transform.parent = copy.transform;
            }
            return copy;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene is built after the frame ends, as Unity would load it.
        public static void LoadSceneAsync(string sceneName)
        {
            // Unity loads the scene over later frames; here it is built at the end of the current
            // frame.
            Engine.pendingScene = sceneName;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = string.Empty;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.Advertisements
{
    public class Advertisement
    {
    }
}
