using UnityEngine;

/// <summary>
/// The wheel that DragSpin turns. While the finger drives it (isMoveAngle) it does nothing; enabled
/// after a drag past minAngle or maxAngle, it springs back to the bound and disables itself.
/// deltaAngle and toAngle are sizes of the z angle: reverse true sets z to +deltaAngle (the
/// maxAngle side), false to -deltaAngle (the minAngle side), while deltaAngle eases to toAngle.
/// </summary>
public class RootSpinObject : MonoBehaviour
{
    public bool isMoveAngle;
    public float toAngle;
    public bool reverse;
    public float minAngle;
    public float maxAngle;
    public float deltaAngle;

    private float strength = 8f;

    void Update()
    {
        if (isMoveAngle)
        {
            return;
        }
        // Nothing left to turn (also the state before any drag): rest without touching the angle.
        if (Mathf.Abs(deltaAngle - toAngle) <= 0.01f)
        {
            enabled = false;
            return;
        }
        deltaAngle = NGUIMath.SpringLerp(deltaAngle, toAngle, strength, Time.deltaTime);
        if (Mathf.Abs(deltaAngle - toAngle) <= 0.01f)
        {
            deltaAngle = toAngle;
        }
        Vector3 euler = transform.localRotation.eulerAngles;
        euler.z = reverse ? deltaAngle : -deltaAngle;
        transform.localRotation = Quaternion.Euler(euler);
    }
}
