/*
 * Anchors this object's UIAnchor to the UI root's parent and enables it on wake.
 */
using UnityEngine;
using PureMVC.Patterns;

public class ButtonAnchor : MonoBehaviour
{
    void Awake()
    {
        UIAnchor anchor = GetComponent<UIAnchor>();
        anchor.container = GameMain._uiRoot.parent.gameObject;
        anchor.enabled = true;
    }
}
