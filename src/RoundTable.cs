using UnityEngine;

/// <summary>
/// The prize wheel. Enabling it turns the object clockwise (z falling) by deltaMove degrees plus
/// what is left to reach toMove, slowing to a stop at toMove; then it disables itself and calls
/// deleStop. E.g. deltaMove 3600 and toMove -90 give ten full turns ending at z -90.
/// </summary>
public class RoundTable : MonoBehaviour
{
    public delegate void DeleStop();

    public DeleStop deleStop;
    public float deltaMove;
    public float toMove;

    private float time = 5f;
    private float currentTime;
    private float distance;

    void OnEnable()
    {
        // A wheel enabled with no turn asked for (as it starts) stays still and calls nothing.
        if (deltaMove <= 0)
        {
            enabled = false;
            return;
        }
        currentTime = 0;
        // Degrees still to go from the current angle down to toMove, between 0 and 360.
        float rest = (transform.localRotation.eulerAngles.z - toMove) % 360;
        if (rest < 0)
        {
            rest += 360;
        }
        distance = deltaMove + rest;
    }

    void Update()
    {
        currentTime += Time.deltaTime;
        float t = currentTime / time;
        if (t >= 1)
        {
            setAngle(toMove);
            deltaMove = 0;
            enabled = false;
            if (deleStop != null)
            {
                deleStop();
            }
            return;
        }
        // Ease out (cubic): fast at first, slowing to the stop.
        float left = (1 - t) * (1 - t) * (1 - t);
        setAngle(toMove + distance * left);
    }

    void setAngle(float z)
    {
        Vector3 euler = transform.localRotation.eulerAngles;
        euler.z = z;
        transform.localRotation = Quaternion.Euler(euler);
    }
}
