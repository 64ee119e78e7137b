// Stands in for uGUI's Selectable and Button (UnityEngine.UI): a button that raises onClick when
// the player taps it (IPointerClickHandler), unless the component is disabled, its object is
// inactive or it is not interactable. `show` prints [button] ([button:off] when it cannot be pressed).
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>Base of the UI controls a person can operate.</summary>
    public class Selectable : MonoBehaviour
    {
        /// <summary>Whether the control accepts input.</summary>
        public bool interactable = true;

        /// <summary>Enabled, on an active object, and interactable.</summary>
        protected bool CanBeOperated()
        {
            return interactable && enabled && gameObject.activeInHierarchy;
        }
    }

    public class Button : Selectable, IPointerClickHandler, IShown
    {
        /// <summary>The event type of onClick.</summary>
        public class ButtonClickedEvent : UnityEvent { }

        /// <summary>Raised on each click; the prefab loader binds "path:Component.method" to it.</summary>
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            if (eventData != null && eventData.button != PointerEventData.InputButton.Left) return;
            if (!CanBeOperated()) return;
            onClick.Invoke();
        }

        public string Shown() { return CanBeOperated() ? "[button]" : "[button:off]"; }
    }
}
