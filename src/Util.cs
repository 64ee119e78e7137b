/*
 * Static helpers for angles in degrees: turning a heading and a magnitude into a horizontal force,
 * and finding the smaller gap between two headings.
 */
using UnityEngine;

public class Util
{
    public static Vector3 GetForceByAngles(float angles = 0, float force = 0)
    {
        // 0 degrees points along +z and 90 along +x; e.g. angle 90 with force 10 gives (10, 0, 0).
        float radians = angles * Mathf.Deg2Rad;
        float forceX = force * Mathf.Sin(radians);
        float forceZ = force * Mathf.Cos(radians);
        return new Vector3(forceX, 0, forceZ);
    }
    /// <summary>
    /// 获取最小的角度差
    /// </summary>
    /// <param name="angleA"></param>
    /// <param name="angleB"></param>
    /// <returns></returns>
    public static float GetMinAngleByAngles(float angleA, float angleB)
    {
        float deltaAngle = Mathf.Abs(angleA - angleB);
        // Folds gaps above 180 once; e.g. 350 and 10 differ by 340, which becomes 20.
        if (deltaAngle > 180)
        {
            deltaAngle = 360 - deltaAngle;
        }
        return deltaAngle;
    }
}
