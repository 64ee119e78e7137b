// Stands in for Unity's UnityEngine.EventSystems (uGUI's event system): the pointer and drag
// handler interfaces that the player calls on `tap` and `drag`, and the event data it hands them.
// No raycasting: the player names the object it acts on.

namespace UnityEngine.EventSystems
{
    /// <summary>Base of the event data.</summary>
    public class BaseEventData
    {
    }

    /// <summary>One pointer event: where the pointer is, how far it moved, where it went down,
    /// and the object under it.</summary>
    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left = 0, Right = 1, Middle = 2 }

        /// <summary>Current screen position.</summary>
        public Vector2 position { get; set; }
        /// <summary>Movement since the last event.</summary>
        public Vector2 delta { get; set; }
        /// <summary>Screen position where the pointer went down.</summary>
        public Vector2 pressPosition { get; set; }
        /// <summary>The object under the pointer (the one the player acts on).</summary>
        public GameObject pointerEnter { get; set; }
        /// <summary>The object that received the press.</summary>
        public GameObject pointerPress { get; set; }
        /// <summary>The object being dragged.</summary>
        public GameObject pointerDrag { get; set; }
        /// <summary>Camera of the canvas that was pressed; null for a screen-space overlay.</summary>
        public Camera pressEventCamera { get; set; }
        public InputButton button { get; set; } = InputButton.Left;
        public bool dragging { get; set; }
    }

    /// <summary>Marker of every handler interface below.</summary>
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
}
