// Stands in for uGUI's LayoutGroup and GridLayoutGroup (UnityEngine.UI): holds the grid settings
// the scripts read and set (cell size, constraint count). Nothing is laid out: positions are not
// part of what `show` prints.

namespace UnityEngine.UI
{
    public abstract class LayoutGroup : MonoBehaviour { }

    public class GridLayoutGroup : LayoutGroup
    {
        /// <summary>Size of one cell.</summary>
        public Vector2 cellSize = new Vector2(100, 100);
        /// <summary>Number of rows or columns the grid is held to.</summary>
        public int constraintCount = 2;
    }
}
