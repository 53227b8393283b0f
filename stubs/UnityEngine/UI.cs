// Stand-in for the Unity engine's UI, events, event-system handlers, and the TMPro and
// SceneManagement names the scripts import. Not the real engine.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    /// <summary>
    /// Unity's Button invokes onClick itself when clicked while interactable; this stub has no
    /// interactable flag and never invokes onClick on its own.
    /// </summary>
    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.MonoBehaviour
    {
    }
}
