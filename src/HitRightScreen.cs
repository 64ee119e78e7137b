/*
 * Destroys its object 0.1 s after its screen point drops below y -200 or leaves the x range -100
 * to 800 of GameMain.currentCamera.
 */
using UnityEngine;

public class HitRightScreen : MonoBehaviour
{
    void Update()
    {
        if (GameMain.currentCamera.WorldToScreenPoint(transform.position).y < -200 || GameMain.currentCamera.WorldToScreenPoint(transform.position).x < -100
            || GameMain.currentCamera.WorldToScreenPoint(transform.position).x > 800)
        {
            Destroy(gameObject, 0.1f);
        }
    }
}
