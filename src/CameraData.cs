/*
 * Static camera speeds that the whole game shares. init() restores the normal values, stop() sets
 * them to zero, and setSpeed() lowers all four by the same fraction. _realTargetCameraSpeed is not
 * set by any of these methods, and standardY belongs to each instance.
 */
using UnityEngine;

public class CameraData{
    public static float speed;
    public static float _targetCameraSpeed;
    public static float _realTargetCameraSpeed;
    public static float midSpeed;
    public static float depth4Speed;

    public const float normalSpeed = 0.1f;
    public const float normalTargetSpeed = 0.6f;
    public const float maxSpeed = 1f;
    public const float addSpeed = 0.02f;
    public const float addSpeedLength = 50;
    public const float normalMidSpeed = 0.05f;
    public const float normalDepth4Speed = 0.02f;
    public int standardY;

    public static void init() {
        speed = normalSpeed;
        _targetCameraSpeed = normalTargetSpeed;
        midSpeed = normalMidSpeed;
        depth4Speed = normalDepth4Speed;
    }

    public static void stop() {
        speed = 0;
        _targetCameraSpeed = 0;
        midSpeed = 0;
        depth4Speed = 0;
    }

    /// <summary>
    /// The percent is the share of speed taken away. With percent 0.25, speed is 0.1 - 0.025 =
    /// 0.075 and the target is 0.6 - 0.15 = 0.45. A percent of 1 gives the same result as stop(),
    /// and a percent above 1 makes every speed negative.
    /// </summary>
    public static void setSpeed(float percent) {
        speed = normalSpeed - normalSpeed * percent;
        _targetCameraSpeed = normalTargetSpeed - normalTargetSpeed * percent;
        midSpeed = normalMidSpeed - normalMidSpeed * percent;
        depth4Speed = normalDepth4Speed - normalDepth4Speed * percent;
    }
}
