// Stand-in for the Unity engine: vectors, input, time, randomness, logging and the attributes the
// game's scripts use. Not the real engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x_, float y_)
        {
            x = x_;
            y = y_;
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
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

        public Vector3(float x_, float y_, float z_)
        {
            x = x_;
            y = y_;
            z = z_;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        /// <summary>
        /// Compares components exactly. Unity's == treats vectors within a tiny distance of each
        /// other as equal.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b)
        {
            return a.x == b.x && a.y == b.y && a.z == b.z;
        }

        public static bool operator !=(Vector3 a, Vector3 b)
        {
            return !(a == b);
        }

        public override bool Equals(object o)
        {
            return o is Vector3 v && v == this;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(x, y, z);
        }
    }

    // A blank placeholder: a name and nothing else.
    public class Sprite : Object
    {
        public Sprite(string name_)
        {
            name = name_;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TextArea : Attribute
    {
    }

    public enum KeyCode
    {
        /// <summary>
        /// Only four keys exist here, while Unity's KeyCode has many more, so any other name fails
        /// to parse.
        /// </summary>
        Space,
        Escape,
        Return,
        KeypadEnter
    }

    // What the pointer, buttons and keys do this frame; the host sets it, the frame loop clears it.
    public static class Input
    {
        public static Vector3 mousePosition;
        public static readonly bool[] held = new bool[3];
        public static readonly bool[] down = new bool[3];
        public static readonly bool[] up = new bool[3];
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static bool GetMouseButton(int button)
        {
            return held[button];
        }

        public static bool GetMouseButtonDown(int button)
        {
            return down[button];
        }

        public static bool GetMouseButtonUp(int button)
        {
            return up[button];
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        // Unity's key names: "escape", "space", "return", and "enter" for the keypad's.
        public static bool GetKeyDown(string name)
        {
            return GetKeyDown(name == "enter" ? KeyCode.KeypadEnter : Enum.Parse<KeyCode>(name, true));
        }

        internal static void EndFrame()
        {
            Array.Clear(down);
            Array.Clear(up);
            keysDown.Clear();
        }
    }

    public static class Time
    {
        /// <summary>
        /// A plain field that nothing here advances. Unity's Time.time is read-only and moves
        /// forward each frame.
        /// </summary>
        public static float time;
    }

    public static class Random
    {
        static readonly System.Random rnd = new System.Random();

        // max is exclusive.
        public static int Range(int min, int max)
        {
            return rnd.Next(min, max);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine("log: " + message);
        }
    }

    public static class Application
    {
        /// <summary>
        /// Only sets World.quit, whereas Unity's Application.Quit closes a built player.
        /// </summary>
        public static void Quit()
        {
            World.quit = true;
        }
    }

    public static class RectTransformUtility
    {
        // Inside position ± sizeDelta/2, edges included.
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 point)
        {
            Vector3 p = rect.position;
            return Math.Abs(point.x - p.x) <= rect.sizeDelta.x / 2 && Math.Abs(point.y - p.y) <= rect.sizeDelta.y / 2;
        }
    }
}
