/*
 * Makes the object breathe: its scale grows at speed per second up to to, then shrinks back to
 * from. It starts at a random scale between the two, so several copies fall out of step.
 */
using UnityEngine;
public class ButtonBreath : MonoBehaviour
{
    public float speed = 0.1f;
    public float from = 1;
    public float to = 1.1f;
    bool reverse = false;
    // Use this for initialization
    void Start()
    {
        // Hundredths allow the integer Random.Range: with from 1 and to 1.1 it picks 1.00 to 1.09.
        int min = (int)(from * 100);
        int max = (int)(to * 100);
        float scaleNum = Random.Range(min, max) / 100f;
        // A Vector2 sets z scale to 0, and after that Update changes z together with x and y.
        transform.localScale = new Vector2(scaleNum, scaleNum);
    }

    // Update is called once per frame
    void Update()
    {
        if (reverse)
        {
            transform.localScale -= new Vector3(speed * Time.deltaTime, speed * Time.deltaTime, speed * Time.deltaTime);
            if (transform.localScale.x <= from)
            {
                reverse = false;
            }
        }
        else
        {
            transform.localScale += new Vector3(speed * Time.deltaTime, speed * Time.deltaTime, speed * Time.deltaTime);
            if (transform.localScale.x >= to)
            {
                reverse = true;
            }
        }
    }
}
