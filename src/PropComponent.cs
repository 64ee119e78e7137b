/*
 * Holds the sprite, name label and description label of one prop display.
 */
using UnityEngine;

public class PropComponent : MonoBehaviour
{
    public UISprite item;

    public UILabel name;

    public UILabel desc;
}
