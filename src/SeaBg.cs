/*
 * Holds three six-entry color palettes; setBgColor paints the bgs sprites from one of them, color
 * i onto sprite i.
 */
using UnityEngine;

public class SeaBg : MonoBehaviour
{
    /// <summary>
    /// Colors built from three components get alpha 1, so every entry is opaque.
    /// </summary>
    Color[] groupA = new Color[6] {
        new Color(103f / 255f, 1f, 114f/255f),
        new Color(6f / 255f, 198f / 255f, 1, 1),
        new Color(54f / 255f, 185f / 255f, 1f),
        new Color(0f / 255f, 149f / 255f, 1),
        new Color(0f / 255f, 164f / 255f, 1),
        new Color(0f / 255f, 164f / 255f, 1)
    };

    Color[] groupB = new Color[] {
        new Color(1f, 1f, 1f),
        new Color(1, 84f / 255f, 84f / 255f),
        new Color(1f, 123f/255f, 123f / 255f),
        new Color(1, 78 / 255f, 78f / 255f),
        new Color(1, 131f / 255f, 131f / 255f),
        new Color(1, 131f / 255f, 131f / 255f)
    };

    Color[] groupC = new Color[] {
        new Color (0, 1, 1),
        new Color (155f / 255f, 1, 162f / 255f),
        new Color (55f / 255f, 1, 140f / 255f),
        new Color (166f / 255f, 1, 78f / 255f),
        new Color (147f / 255f, 1, 138f / 255f),
        new Color (147f / 255f, 1, 138f / 255f)
    };

    public UISprite[] bgs;

    void Start()
    {

    }

    void Awake()
    {
    }

    /// <summary>
    /// colors needs at least bgs.Length entries, so with these palettes bgs may hold at most six
    /// sprites.
    /// </summary>
    void setBgColor(Color[] colors)
    {
        for (int i = 0; i < bgs.Length; i++)
        {
            bgs[i].color = colors[i];
        }
    }
}
