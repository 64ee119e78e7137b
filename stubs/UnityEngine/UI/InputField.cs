// Stands in for uGUI's InputField (UnityEngine.UI): holds the text; the player's `type path text`
// sends OnPlayerType, which sets the text and submits it (onValueChanged, then onEndEdit).
// `show` prints input:"TEXT".
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class InputField : Selectable, IShown
    {
        /// <summary>Event type of onEndEdit (the submitted text).</summary>
        public class SubmitEvent : UnityEvent<string> { }
        /// <summary>Event type of onValueChanged (the new text).</summary>
        public class OnChangeEvent : UnityEvent<string> { }

        public SubmitEvent onEndEdit = new SubmitEvent();
        public OnChangeEvent onValueChanged = new OnChangeEvent();

        string m_Text = "";

        /// <summary>The field's text. Setting a different text raises onValueChanged, as in Unity.</summary>
        public string text
        {
            get { return m_Text; }
            set
            {
                string v = value ?? "";
                if (v == m_Text) return;
                m_Text = v;
                onValueChanged.Invoke(m_Text);
            }
        }

        /// <summary>The player's `type`: a person focuses the field, types the text and leaves it.
        /// Ignored when the field cannot be operated.</summary>
        public void OnPlayerType(string typed)
        {
            if (!CanBeOperated()) return;
            text = typed;
            onEndEdit.Invoke(m_Text);
        }

        public string Shown() { return "input:\"" + m_Text + "\""; }
    }
}
