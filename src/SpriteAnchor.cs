/*
 * Anchors this object's UISprite to the UI root on wake.
 */
using UnityEngine;

public class SpriteAnchor : MonoBehaviour
{
    void Awake()
    {
        GetComponent<UISprite>().SetAnchor(GameMain._uiRoot.gameObject);
    }
}
