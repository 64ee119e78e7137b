/*
 * Spins the object about its local Z axis by a per-frame step that springs toward toAngle, then
 * removes only this component once the step settles.
 */
using UnityEngine;

public class InertiaSpin : MonoBehaviour
{
    public float deltaAngle = 20;
    private float toAngle;
    private float proportion = 0.05f;
    public bool reverse = false;
    void Update()
    {
        deltaAngle = NGUIMath.SpringLerp(deltaAngle, toAngle, 5, Time.deltaTime);
        Vector3 temp = transform.localRotation.eulerAngles;
        if (reverse)
        {
            // Each frame 5% of deltaAngle is applied in degrees, so the starting value 20 turns
            // the object 1 degree per frame.
            temp += new Vector3(0, 0, deltaAngle * proportion);
        }
        else
        {
            temp -= new Vector3(0, 0, deltaAngle * proportion);
        }
        transform.localRotation = Quaternion.Euler(temp);
        // toAngle is private and never assigned here, so it stays 0 and the spin ends once
        // deltaAngle is 0.01 or below.
        if (deltaAngle <= toAngle + 0.01f)
        {
            Destroy(this);
        }
    }
}
