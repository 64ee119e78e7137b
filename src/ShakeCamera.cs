using UnityEngine;

/// <summary>
/// Shakes the camera's object for a moment, with an offset that shrinks to nothing, then removes
/// itself. Only its own offset is added and taken away each frame, so the camera may keep moving.
/// </summary>
public class ShakeCamera : MonoBehaviour
{
    private float time = 0.5f;
    private float strength = 12f;
    private float currentTime = 0;
    private Vector3 offset = Vector3.zero;

    void Update()
    {
        currentTime += Time.deltaTime;
        transform.localPosition -= offset;
        if (currentTime >= time)
        {
            offset = Vector3.zero;
            Destroy(this);
            return;
        }
        // The range falls linearly from strength to 0 over time.
        float range = strength * (1 - currentTime / time);
        offset = new Vector3(Random.Range(-range, range), Random.Range(-range, range), 0);
        transform.localPosition += offset;
    }
}
