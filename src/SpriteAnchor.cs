using UnityEngine;

public class SpriteAnchor : MonoBehaviour
{
    void Awake()
    {
        // Requires a UISprite on the same object. It anchors to the UI root itself.
        UISprite sp = GetComponent<UISprite>();
        sp.SetAnchor(GameMain._uiRoot.gameObject);
    }
}
