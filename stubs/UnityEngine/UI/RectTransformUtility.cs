// Stands in for Unity's UI-module helpers in the UnityEngine namespace: ICanvasRaycastFilter
// (an element that may let raycasts through) and RectTransformUtility (screen point to a point on
// a UI rectangle's plane). No canvas is drawn: a screen point maps to the rectangle's plane by
// keeping its x and y (a screen-space overlay canvas) or through the event camera.

namespace UnityEngine
{
    /// <summary>A UI element that decides whether a raycast at a screen point hits it.</summary>
    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }

    public static class RectTransformUtility
    {
        /// <summary>The world point on the rectangle's plane under a screen point. Without a
        /// camera (an overlay canvas) the screen point itself, at the rectangle's depth.</summary>
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = Vector2.zero;
            if (rect == null) return false;
            float z = rect.position.z;
            if (cam == null)
            {
                worldPoint = new Vector3(screenPoint.x, screenPoint.y, z);
                return true;
            }
            Vector3 near = cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, 0));
            Vector3 far = cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, 1));
            Vector3 dir = far - near;
            if (System.Math.Abs(dir.z) < 1e-6f) { worldPoint = new Vector3(near.x, near.y, z); return true; }
            worldPoint = near + dir * ((z - near.z) / dir.z);
            return true;
        }
    }
}
