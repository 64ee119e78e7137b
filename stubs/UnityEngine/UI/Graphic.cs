// Stands in for uGUI's Graphic, Text and Image (UnityEngine.UI): what they hold is what a person
// would see, and `show` prints it (Text: its text in quotes; Image: image:SPRITE). Nothing is drawn.

namespace UnityEngine.UI
{
    /// <summary>Base of the drawn UI elements: a tint.</summary>
    public abstract class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    /// <summary>A UI label.</summary>
    public class Text : Graphic, IShown
    {
        /// <summary>The label's text (a field, so a prefab sets it as it is).</summary>
        public string text = "";

        public string Shown() { return "\"" + text + "\""; }
    }

    /// <summary>A UI image; the sprite is the engine's art placeholder, known by its name.</summary>
    public class Image : Graphic, IShown
    {
        public Sprite sprite;

        public string Shown() { return "image:" + (sprite != null ? sprite.name : "none"); }
    }
}
