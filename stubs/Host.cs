// Stand-in for the host's part of Unity, for the example and the tests: loads a scene, runs frames
// (Updates, tweens), presses keys, clicks buttons by name and prints the screen.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameTime = 0.1f;

        // What the game logged since the screen was last printed.
        public static readonly List<string> Log = new List<string>();

        internal static List<Transform> roots = new List<Transform>();

        // An empty scene of that name over the saved game in PlayerPrefs.txt.
        public static void LoadScene(string name)
        {
            roots = new List<Transform>();
            SceneManager.activeScene = name;
            PlayerPrefs.values = null;
            Log.Clear();
        }

        public static void Frame(KeyCode key = KeyCode.None)
        {
            Input.keyDown = key;
            foreach (Component component in Active(roots).SelectMany(x => x.go.components).ToList())
            {
                if (component.gameObject.activeInHierarchy && !component.Destroyed)
                    Send(component, "Update");
            }
            LeanTween.Update(FrameTime);
            Input.keyDown = KeyCode.None;
        }

        public static void Click(string name)
        {
            Button button = Active(roots).Select(x => x.go.GetComponent<Button>()).FirstOrDefault(b => b is not null && b.name == name);
            if (button is null)
                Debug.Log("no active button " + name);
            else if (!button.interactable)
                Debug.Log(name + " is not interactable");
            else
                button.onClick();
        }

        // The log, then each active object with its texts and states, indented by depth.
        public static string Screen()
        {
            string screen = string.Concat(Log.Select(line => "> " + line + "\n")) + string.Concat(Active(roots).Select(x =>
                new string(' ', 2 * x.depth) + x.go.name + string.Concat(x.go.components.Select(c => c switch
                {
                    Text text => " \"" + text.text + "\"",
                    Button button => button.interactable ? " [button]" : " [button, not interactable]",
                    Image image => !image.enabled ? " [image off]" : " [image" + (image.sprite is null ? "" : " " + image.sprite.name) + " alpha " + image.color.a.ToString("0.00") + "]",
                    _ => ""
                })) + "\n"));
            Log.Clear();
            return screen;
        }

        internal static IEnumerable<(GameObject go, int depth)> Active(IEnumerable<Transform> level, int depth = 0) =>
            level.Where(t => t.gameObject.activeSelf).SelectMany(t => Active(t.children, depth + 1).Prepend((t.gameObject, depth)));

        internal static void Send(Component component, string message) =>
            component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
    }
}
