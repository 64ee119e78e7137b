/*
 * Wanders this object inside the local box minWidth to maxWidth by minHeight to maxHeigth, at
 * random speeds of 0.15 to 0.3 units per second on each axis. Whenever it reaches an edge it picks
 * a new speed pointing back inside. It moves only while the game is started and unpaused and
 * isMove is true.
 */
using UnityEngine;

public class RandomPath : MonoBehaviour
{
    public float minWidth;
    public float minHeight;
    public float maxWidth;
    public float maxHeigth;
    float speedX;
    float speedY;

    float randomXMin = 0.15f;
    float randomXMax = 0.3f;
    float randomYMin = 0.15f;
    float randomYMax = 0.3f;

    public bool isMove = true;

	// Use this for initialization
	void Start ()
    {
        speedX = Random.Range(randomXMin, randomXMax);
        speedY = Random.Range(-randomYMin, -randomYMax);

	}
	
	// Update is called once per frame
	void Update ()
    {
		if (!GameMain.isPause && GameMain.isStart && isMove)
        {
            transform.Translate(new Vector3(speedX * Time.deltaTime, speedY * Time.deltaTime, 0));

            // Bounds are checked after the move, so the object can pass an edge by one frame's
            // step before turning.
            if (transform.localPosition.x <= minWidth)
            {
                speedX = Random.Range(randomXMin, randomXMax);
            }
            else if (transform.localPosition.x >= maxWidth)
            {
                speedX = Random.Range(-randomXMin, -randomXMax);
            }

            if (transform.localPosition.y <= minHeight)
            {
                speedY = Random.Range(randomYMin, randomYMax);
            }
            else if (transform.localPosition.y >= maxHeigth)
            {
                speedY = Random.Range(-randomYMin, -randomYMax);
            }
        }
	}
}
