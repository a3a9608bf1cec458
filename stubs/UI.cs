// Stand-in for the Unity UI and event system: Text, Image, Slider, Button, ScrollRect, Canvas,
// UnityEvent and the pointer handlers. Plain state; the host clicks and points.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void RemoveAllListeners() => listeners.Clear();

        public void Invoke()
        {
            foreach (var call in listeners.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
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

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
        public TextAnchor alignment;
        public HorizontalWrapMode horizontalOverflow;
        public VerticalWrapMode verticalOverflow;
        public FontStyle fontStyle;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Slider : Behaviour
    {
        public float maxValue = 1f;
        public float value;
    }

    public class Button : Behaviour
    {
        [System.NonSerialized] public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class ScrollRect : Behaviour
    {
        public float verticalNormalizedPosition = 1f;
    }
}

namespace UnityEngine
{
    // There is no renderer, so the canvases have nothing to update.
    public class Canvas : Behaviour
    {
        public static void ForceUpdateCanvases()
        {
        }
    }

    public static class RectTransformUtility
    {
        // The screen point relative to the rect's position.
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = new Vector2(screenPoint.x - rect.position.x, screenPoint.y - rect.position.y);
            return true;
        }
    }
}
