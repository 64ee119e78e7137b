/*
 * Returning false from the raycast filter lets UI raycasts pass through this element, so it never
 * blocks touches.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 响应对镜头部分UI元素操作（可点击喷射） 2019 06-20
/// </summary>
public class TouchIgnore : MonoBehaviour, ICanvasRaycastFilter
{ //刚体属性UI对镜头操作的ignore
  //TouchIgnore.cs 挂载到需要忽略的UI上
    public bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
    {
        return false;
    }
}
