/*
 * Shakes this object's x and y around a saved position when setShakeCamera is called, then
 * restores that position. ShakeTime counts down by a fixed 0.0167 per frame rather than by real
 * time. eventShake receives false when a shake starts and true when it ends, so it must be
 * assigned before the first shake.
 */
using System;
using UnityEngine;

public class CameraSnake : MonoBehaviour
{
    public Action<bool> eventShake;

    // Use this for initialization
    void Start()
    {
        // The inspector ShakeTime is replaced here by the private default duration of 0.5.
        ShakeTime = DurationTime;
        FrameCount = ShakeFrame;
        BeforePos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        snakeCamera(DurationTime);

    }
    /// <summary>
    /// Each axis lands between BeforePos - 0.005 and BeforePos + 0.015, because the random part
    /// spans 0 to 0.02.
    /// </summary>
    private float shakeDelta = 0.005f;
    public float ShakeTime = 1f;
    /// <summary>
    /// Number of frames each offset is held: with 1, a new offset comes every second frame.
    /// </summary>
    public int ShakeFrame = 1;
    public bool isShake = false;
    private float DurationTime = 0.5f;
    private Vector3 BeforePos = Vector3.zero;
    private int FrameCount;

    private void snakeCamera(float snaketime)
    {
        if (isShake && ShakeTime > 0)
        {
            // A duration of 0.5 lasts 30 frames, which is half a second only at 60 fps.
            ShakeTime -= 0.0167f;
            if (ShakeTime <= 0)
            {
                isShake = false;
                eventShake(true);
                // Reloaded from the last duration passed in; setShakeCamera sets it again.
                ShakeTime = snaketime;
                transform.position = new Vector3(BeforePos.x, BeforePos.y, transform.position.z);
                return;
            }

            if (FrameCount >= ShakeFrame)
            {
                FrameCount = 0;
                transform.position = new Vector3(BeforePos.x - shakeDelta + 0.02f * UnityEngine.Random.value, BeforePos.y - shakeDelta + 0.02f * UnityEngine.Random.value, transform.position.z);
            }
            else
            {
                FrameCount++;
            }
        }
    }

    public void setShakeCamera(float durationTime)
    {
        // Calls made during a shake are ignored, so BeforePos is never taken from a shaken
        // position.
        if (!isShake)
        {
            isShake = true;
            eventShake(false);
            BeforePos = transform.position;
            this.DurationTime = durationTime;
            ShakeTime = durationTime;
        }
    }
}
