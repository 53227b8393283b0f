// Stand-in for the Unity engine: objects, components and the transform hierarchy, as far as the
// game's scripts use them. Not the real engine.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // if (!obj): a missing object is false.
        public static implicit operator bool(Object o)
        {
            return o is object;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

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
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;
    }

    public class Camera : Component
    {
    }

    public sealed class GameObject : Object
    {
        public readonly List<Component> components = new List<Component>();
        public readonly RectTransform transform;
        bool active = true;

        public GameObject(string name_)
        {
            name = name_;
            transform = AddComponent<RectTransform>();
            World.roots.Add(transform);
        }

        public GameObject gameObject
        {
            get { return this; }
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

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        // A match is any component of the type or of a type derived from it.
        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        // Depth first: this object, then each child in order.
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            for (int i = 0; found == null && i < transform.children.Count; i++)
            {
                found = transform.children[i].gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        // Finds an active object by name.
        public static GameObject Find(string name_)
        {
            return World.Objects().FirstOrDefault(o => o.name == name_ && o.activeInHierarchy);
        }
    }

    public class Transform : Component
    {
        Transform parent_;
        public readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;

        public Vector3 position
        {
            get { return parent_ == null ? localPosition : parent_.position + localPosition; }
            set { localPosition = parent_ == null ? value : value - parent_.position; }
        }

        // Moves this transform to the end of the new parent's children; localPosition is kept.
        public Transform parent
        {
            get { return parent_; }
            set
            {
                siblings().Remove(this);
                parent_ = value;
                siblings().Add(this);
            }
        }

        List<Transform> siblings()
        {
            return parent_ == null ? World.roots : parent_.children;
        }

        public Transform Find(string name_)
        {
            return children.FirstOrDefault(c => c.gameObject.name == name_);
        }

        // Draws over its siblings from now on.
        public void SetAsLastSibling()
        {
            siblings().Remove(this);
            siblings().Add(this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}
