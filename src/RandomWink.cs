/*
 * Blinks a UISprite by hiding it for winkTime seconds after each visible stretch of time seconds,
 * then rerolling time.
 */
using UnityEngine;

public class RandomWink : MonoBehaviour
{
    public GameObject winkCompent;
    public int time = 1;
    public float winkTime = .1f;
    private float winking;
    private float duration;
    private bool startWink = false;
    // Update is called once per frame
    void Update()
    {
        if (startWink)
        {
            if (winking >= winkTime)
            {
                winking = 0;
                startWink = false;
                winkCompent.GetComponent<UISprite>().enabled = true;
            }
            else
            {
                winking += Time.deltaTime;
            }
        }
        else
        {
            if (duration >= time)
            {
                duration = 0;
                // Integer Random.Range excludes 4, so the next visible stretch lasts 1 to 3
                // seconds.
                time = Random.Range(1, 4);
                startWink = true;
                winkCompent.GetComponent<UISprite>().enabled = false;
            }
            duration += Time.deltaTime;
        }
    }
}
