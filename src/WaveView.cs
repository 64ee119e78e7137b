/*
 * Picks a random scale, toScale plus or minus rangeScale, and ping-pongs an attached TweenScale to
 * it over 2 s after a random 0.1 to 1 s delay. Without a TweenScale, the scale is set directly on
 * all three axes.
 */
using UnityEngine;

public class WaveView : MonoBehaviour
{
	float phase = 0;
	public float rangeScale;
	public float toScale;
	TweenScale ts;

	void Awake ()
	{
        ts = gameObject.GetComponent<TweenScale>();
        float targetScale = Random.Range(-rangeScale, rangeScale) + toScale;
        if (ts != null)
        {
            ts.to = new Vector3(targetScale, targetScale, 1);
            ts.duration = 2;
            ts.delay = Random.Range(0.1f, 1);
            ts.style = UITweener.Style.PingPong;
            ts.enabled = true;
        } else 
        {
            gameObject.transform.localScale = new Vector3(targetScale, targetScale, targetScale);
        }
	}
}
