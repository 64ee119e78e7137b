/*
 * Ramps the shared CameraData._targetCameraSpeed by time units per second, either up to
 * targetSpeed or down to a floor set by the distance moved, then removes itself; the downward path
 * also sends a "speed_low" notification.
 */
using UnityEngine;

public class BubbleAddSpeed : MonoBehaviour
{
    public bool isSpeedUp = true;
    public float targetSpeed;
    public float time;
    // Update is called once per frame
    void Update()
    {
        if (isSpeedUp)
        {
            CameraData._targetCameraSpeed += time * Time.deltaTime;
            if (CameraData._targetCameraSpeed >= targetSpeed)
            {
                CameraData._targetCameraSpeed = targetSpeed;
                Destroy(GetComponent<BubbleAddSpeed>());
            }
        }
        else
        {
            CameraData._targetCameraSpeed -= time * Time.deltaTime;


            // Floor example: a moveDistance of 250 gives temp 5 and targetSpeed 1 - 25/250 = 0.9,
            // and from 500 on temp is 0, so the floor is 1.
            float temp = 10 - (InGameStatisScript.moveDistance / 50) >= 0 ? 10 - (InGameStatisScript.moveDistance / 50) : 0;
            // In this branch the inspector value of targetSpeed is overwritten every frame.
            targetSpeed = 1 - ((temp * temp) / 250);
            if (CameraData._targetCameraSpeed <= targetSpeed)
            {
                CameraData._targetCameraSpeed = targetSpeed;
                MainFacade.instance.SendNotification("speed_low");
                Destroy(GetComponent<BubbleAddSpeed>());
            }
        }
    }
}
