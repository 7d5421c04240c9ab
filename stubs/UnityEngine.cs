// Stand-in for the Unity engine: a plain scene of GameObjects, not a rebuild of Unity. Only the
// members the store calls, plus Host.cs, the host's part for the example and the tests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        // Destroyed objects compare equal to null, as in Unity.
        internal virtual bool Destroyed => false;

        public static bool operator ==(Object a, Object b) => a is null || a.Destroyed ? b is null || b.Destroyed : (object)a == b;
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Only prefabs from Resources.Load can be instantiated here; any other object fails the
        /// cast, unlike Unity, which clones any object.
        /// </summary>
        public static Object Instantiate(Object original) => ((Prefab)original).Build();

        /// <summary>
        /// Destruction is immediate and accepts only GameObjects, while Unity also destroys
        /// components and delays it until after the current Update.
        /// </summary>
        public static void Destroy(Object obj) => ((GameObject)obj).transform.Detach();
    }

    public class ScriptableObject : Object { }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class GameObject : Object
    {
        public string tag;
        public bool activeSelf = true;
        public readonly RectTransform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
            transform.SetParent(null);
        }

        internal override bool Destroyed => transform.parent is null ? !Host.roots.Contains(transform) : transform.parent.gameObject.Destroyed;

        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public T[] GetComponentsInChildren<T>() => Host.Active(new[] { transform }).Select(x => x.go.GetComponent<T>()).Where(c => c is not null).ToArray();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>
        /// Awake runs at once even on an inactive object, and no OnEnable or Start ever follows,
        /// unlike Unity, which waits for activation and then calls all three.
        /// </summary>
        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            Host.Send(component, "Awake");
            return component;
        }

        public static GameObject Find(string name) => Host.Active(Host.roots).Select(x => x.go).FirstOrDefault(go => go.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => Host.Active(Host.roots).Select(x => x.go).FirstOrDefault(go => go.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool Destroyed => gameObject.Destroyed;
        public RectTransform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component { }

    public class Transform : Component
    {
        public Transform parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localScale = Vector3.one;

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent)
        {
            Detach();
            parent = newParent;
            (parent is null ? Host.roots : parent.children).Add(this);
        }

        // Out of the scene: a detached object is destroyed.
        internal void Detach()
        {
            (parent is null ? Host.roots : parent.children).Remove(this);
            parent = null;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }

    public struct Vector2
    {
        public float x, y;
        public static Vector2 zero => new Vector2();
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 one => new Vector3(1f, 1f, 1f);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1, 1);
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        internal static KeyCode keyDown;

        public static bool GetKeyDown(KeyCode key) => key == keyDown;
    }

    public static class Debug
    {
        /// <summary>
        /// Lines go to Host.Log for the printed screen, not to a console.
        /// </summary>
        public static void Log(object message) => Host.Log.Add(message.ToString());
    }

    // The device: says which clip played.
    public class AudioSource : Component
    {
        /// <summary>
        /// Logs the clip's name instead of playing sound.
        /// </summary>
        public void PlayOneShot(AudioClip clip) => Debug.Log("sound: " + clip.name);
    }

    // Saved game: key=value lines in PlayerPrefs.txt in the working directory.
    public static class PlayerPrefs
    {
        /// <summary>
        /// Values stay in memory until Save writes the file, while Unity also writes them on a
        /// normal quit.
        /// </summary>
        const string path = "PlayerPrefs.txt";
        internal static Dictionary<string, int> values;

        static Dictionary<string, int> Values => values ??= (File.Exists(path) ? File.ReadAllLines(path) : new string[0])
            .Select(line => line.Split('=')).Where(pair => pair.Length == 2).ToDictionary(pair => pair[0].Trim(), pair => int.Parse(pair[1]));

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value) => Values[key] = value;

        public static void Save() => File.WriteAllLines(path, Values.Select(pair => pair.Key + "=" + pair.Value));
    }

    public static class Resources
    {
        internal static readonly string Root = Path.Combine(AppContext.BaseDirectory, "Resources") + "/";

        /// <summary>
        /// A missing asset throws here, while Unity's Resources.Load returns null.
        /// </summary>
        public static Object Load(string path) => new Prefab { lines = File.ReadAllLines(Root + path + ".txt") };

        /// <summary>
        /// Does nothing here and returns nothing, while Unity unloads assets and returns an
        /// operation.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }

    // A prefab in plain text: one object a line, indented two spaces a level, as
    // "Name: Component Component -> Type.Method [int]" (a button's click bound to the nearest
    // Type above), then "Type.field = Name Name" lines filling the fields of that component.
    internal class Prefab : Object
    {
        internal string[] lines;

        internal GameObject Build()
        {
            var objects = new Dictionary<string, GameObject>();
            var path = new List<GameObject>();
            foreach (string line in lines.Where(l => l.Trim().Length > 0))
            {
                string[] parts = line.Trim().Split(" -> ");
                if (line.Contains(" = "))
                {
                    SetField(line.Split(" = "), objects);
                    continue;
                }
                int depth = (line.Length - line.TrimStart().Length) / 2;
                string[] head = parts[0].Split(':');
                var gameObject = new GameObject(head[0]);
                path.RemoveRange(depth, path.Count - depth);
                if (depth > 0)
                    gameObject.transform.SetParent(path[depth - 1].transform);
                path.Add(gameObject);
                objects[gameObject.name] = gameObject;
                foreach (string type in head.Skip(1).SelectMany(h => h.Split(' ', StringSplitOptions.RemoveEmptyEntries)))
                    gameObject.AddComponent(FindType(type));
                if (parts.Length > 1)
                {
                    string[] call = parts[1].Split('.', ' ');
                    Component target = path.AsEnumerable().Reverse().Select(o => o.GetComponent(FindType(call[0]))).First(c => c is not null);
                    object[] arguments = call.Length > 2 ? new object[] { int.Parse(call[2]) } : null;
                    gameObject.GetComponent<UI.Button>().onClick = () => target.GetType().GetMethod(call[1]).Invoke(target, arguments);
                }
            }
            return path[0];
        }

        static void SetField(string[] sides, Dictionary<string, GameObject> objects)
        {
            string[] target = sides[0].Split('.');
            Type type = FindType(target[0]);
            Component owner = objects.Values.Select(o => o.GetComponent(type)).First(c => c is not null);
            FieldInfo field = type.GetField(target[1]);
            Type elementType = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
            object[] values = sides[1].Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(value =>
                elementType == typeof(GameObject) ? objects[value]
                : typeof(Component).IsAssignableFrom(elementType) ? objects[value].GetComponent(elementType)
                : elementType == typeof(Sprite) ? new Sprite { name = value }
                : JsonSerializer.Deserialize(File.ReadAllText(Resources.Root + value + ".json"), elementType, new JsonSerializerOptions { IncludeFields = true })).ToArray();
            if (field.FieldType.IsArray)
            {
                Array array = Array.CreateInstance(elementType, values.Length);
                Array.Copy(values, array, values.Length);
                field.SetValue(owner, array);
            }
            else
                field.SetValue(owner, values[0]);
        }

        static Type FindType(string name) => AppDomain.CurrentDomain.GetAssemblies()
            .SelectMany(a => new[] { a.GetType(name), a.GetType("UnityEngine." + name), a.GetType("UnityEngine.UI." + name) }).First(t => t is not null);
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
        internal static string activeScene;

        public static Scene GetActiveScene() => new Scene { name = activeScene };
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Color color = Color.white;
        public bool enabled = true;
        public Sprite sprite;
    }

    public class Button : Component
    {
        public bool interactable = true;
        /// <summary>
        /// A single Action replaces Unity's ButtonClickedEvent, so a click calls one bound method
        /// and listeners cannot be added.
        /// </summary>
        internal Action onClick;
    }
}
