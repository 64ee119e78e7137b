/*
 * Moves the object at a constant pixel speed along direction, scaled to world units, only while
 * the game is started and not paused.
 */
using UnityEngine;

public class StraightMove : MonoBehaviour
{
    //运动方向
    public Vector2 direction;
    //每秒移动的像素数
    public float speedInPixel;

    float speedX;
    float speedY;

    void Start()
    {
        //计算go在坐标系上的移动距离
        speedX = Mathf.Cos(Mathf.Atan2(direction.y, direction.x)) * speedInPixel * ViewConstants.PIXEL_TO_METER;
        speedY = Mathf.Sin(Mathf.Atan2(direction.y, direction.x)) * speedInPixel * ViewConstants.PIXEL_TO_METER;
    }
    void Update()
    {
        if (!GameMain.isPause && GameMain.isStart)
        {
            transform.Translate(speedX * Time.deltaTime, speedY * Time.deltaTime, 0);
        }
    }

}
