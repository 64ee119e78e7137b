/*
 * Moves the object back and forth between start and end, given in pixels and scaled to world
 * units, at constant speed while the game is started and not paused. turnOver sets up each leg's
 * per-axis velocity and remaining length, and Update follows it until less than one frame's step
 * is left.
 */
using UnityEngine;

public class LineMove : MonoBehaviour {

    public Vector2 start;
    public Vector2 end;
    public float speedInPixel;

    private float speed;
    private float remainDistance;
    private Vector2[] targets;
    private int currentTargetIndex;

    private Vector2 distance;
    private float speedX;
    private float speedY;

    void Start()
    {
        // Start must run before Update because targets and speed are built only here.
        targets = new Vector2[2] {start*ViewConstants.PIXEL_TO_METER, end* ViewConstants.PIXEL_TO_METER};
        currentTargetIndex = 0;
        speed = speedInPixel * ViewConstants.PIXEL_TO_METER;
        turnOver();
    }

    void Update()
    {
        if (!GameMain.isPause && GameMain.isStart)
        {
            // The leftover distance is moved exactly so the object lands on the target rather than
            // overshooting, then the next leg begins on the following frame.
            if (remainDistance < speed * Time.deltaTime)
            {
                //计算方向
                float angle = Mathf.Atan2(distance.y, distance.x);
                transform.Translate(remainDistance * Mathf.Cos(angle), remainDistance * Mathf.Sin(angle), 0);
                turnOver();
                return;
            }

            transform.Translate(speedX * Time.deltaTime, speedY * Time.deltaTime, 0);
            remainDistance -= speed * Time.deltaTime;
        }

        
    }

    void turnOver()
    {
        //根据end数组更新Target
        Vector2 startP = targets[currentTargetIndex];
        // The index wraps over the two targets, so legs alternate 0 to 1, then 1 back to 0.
        currentTargetIndex = (currentTargetIndex + 1) % targets.Length;
        Vector2 endP = targets[currentTargetIndex];
        //方向向量
        distance = endP - startP;
        speedX = Mathf.Cos(Mathf.Atan2(distance.y, distance.x)) * speed;
        speedY = Mathf.Sin(Mathf.Atan2(distance.y, distance.x)) * speed;
        remainDistance = distance.magnitude;
    }

}
