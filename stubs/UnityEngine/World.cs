// Stand-in for the Unity engine: the world of objects, the frame loop and the text of the screen.
// Not the real engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class World
    {
        public const float width = 2560;
        public const float height = 1440;

        public static readonly List<Transform> roots = new List<Transform>();
        public static bool quit;

        // Begins again from an empty world.
        public static void Reset()
        {
            roots.Clear();
            quit = false;
            Time.time = 0;
            Input.mousePosition = new Vector3(0, 0, 0);
            Array.Clear(Input.held);
            Input.EndFrame();
        }

        // Every object in drawing order: later ones draw over earlier ones.
        public static IEnumerable<GameObject> Objects()
        {
            return roots.ToList().SelectMany(Tree);
        }

        static IEnumerable<GameObject> Tree(Transform t)
        {
            return new[] { t.gameObject }.Concat(t.children.ToList().SelectMany(Tree));
        }

        static List<MonoBehaviour> Active()
        {
            return Objects().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        // Unity's message by name, on the class or any of its base classes.
        static void Send(MonoBehaviour b, string message)
        {
            for (Type t = b.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (m != null)
                {
                    ((Action)m.CreateDelegate(typeof(Action), b))();
                    return;
                }
            }
        }

        // Awake for each component not yet awoken, then Start, then Update; time moves 1/60 s.
        public static void Frame()
        {
            if (quit) return;
            foreach (MonoBehaviour b in Active().Where(b => !b.awoken))
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            foreach (MonoBehaviour b in Active().Where(b => b.awoken && !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (MonoBehaviour b in Active().Where(b => b.started))
            {
                if (b.gameObject.activeInHierarchy) Send(b, "Update");
            }
            Time.time += 1f / 60;
            Input.EndFrame();
        }

        static bool OnScreen(Vector3 p)
        {
            return p.x >= 0 && p.x <= width && p.y >= 0 && p.y <= height;
        }

        static bool FullScreen(GameObject o)
        {
            Vector3 p = o.transform.position;
            Vector2 s = o.transform.sizeDelta;
            return o.activeInHierarchy && o.GetComponent<Image>() != null
                && p.x - s.x / 2 <= 0 && p.x + s.x / 2 >= width && p.y - s.y / 2 <= 0 && p.y + s.y / 2 >= height;
        }

        // Active, on the screen, and not under a later full-screen Image.
        public static bool Seen(GameObject o)
        {
            return o.activeInHierarchy && OnScreen(o.transform.position)
                && !Objects().SkipWhile(x => x != o).Skip(1).Any(FullScreen);
        }

        // One line for each seen object that shows something: name, "text", [sprite], (button).
        public static string Screen()
        {
            List<string> lines = new List<string>();
            foreach (GameObject o in Objects().Where(Seen))
            {
                string line = o.name;
                Text text = o.GetComponent<Text>();
                Image image = o.GetComponent<Image>();
                if (text != null && text.text != "") line += " \"" + text.text.Replace("\n", "\\n") + "\"";
                if (image != null) line += " [" + (image.sprite == null ? "" : image.sprite.name) + "]";
                if (o.GetComponent<Button>() != null) line += " (button)";
                if (line != o.name) lines.Add(line);
            }
            return string.Join("\n", lines);
        }
    }
}
