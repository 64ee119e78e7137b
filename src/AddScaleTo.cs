/*
 * Setting target replaces any TweenScale already on this object with a new 0.1-second tween from
 * the current local scale to the new value.
 */
using UnityEngine;
public class AddScaleTo : MonoBehaviour
{
    Vector3 targetValue;
    public Vector3 target
    {
        get
        {
            return targetValue;
        }
        set
        {
            targetValue = value;
            toStart();
        }
    }
    void toStart()
    {     
        // Old tweens are removed first so that two tweens do not drive the scale at once.
        foreach (TweenScale old in this.gameObject.GetComponents<TweenScale>())
            Destroy(old);
        TweenScale addPos = this.gameObject.AddComponent<TweenScale>();
        addPos.from = transform.localScale;
        addPos.to = targetValue;
        addPos.duration = 0.1f;
        addPos.Play();
    }
}
