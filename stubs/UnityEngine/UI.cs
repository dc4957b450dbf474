// Stand-in for the engine's UI and event system: components that hold what the scripts set,
// and a Button that invokes onClick when it gets a pointer click.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Empty in this stub, so entering and leaving a button does nothing; Unity's Button uses these
    /// to move into and out of its highlighted color transition.
    /// </summary>
    public class PointerEventData { }

    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
        public Font font;
        public int fontSize = 14;
        public float lineSpacing = 1;
        public TextAnchor alignment;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public struct ColorBlock
    {
        public Color highlightedColor;
    }

    public class Button : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        public class ButtonClickedEvent
        {
            readonly List<System.Action> listeners = new List<System.Action>();

            public void AddListener(System.Action call) { listeners.Add(call); }

            public void Invoke() { listeners.ForEach(l => l()); }
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public ColorBlock colors;

        public void OnPointerEnter(PointerEventData eventData) { }

        public void OnPointerExit(PointerEventData eventData) { }

        /// <summary>
        /// Invokes onClick on every click with no checks; Unity's Button only does so for a left
        /// click on a button that is active and interactable.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData) { onClick.Invoke(); }
    }

    public class ScrollRect : MonoBehaviour
    {
        public bool horizontal = true;
        public float scrollSensitivity = 1;
        public RectTransform viewport, content;
        public float verticalNormalizedPosition;
    }

    public class InputField : MonoBehaviour
    {
        public enum LineType { SingleLine, MultiLineSubmit, MultiLineNewline }

        public string text = "";
        public Text textComponent;
        public LineType lineType;
    }

    public class ContentSizeFitter : MonoBehaviour { }
}
