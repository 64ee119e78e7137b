/*
 * Plays a combo text pop on a cubic ease-out over about 0.5 s: the object rises 50 units, shrinks
 * from 1.5 to 1 times scalePercent, and its sprite fades in. When the tween is done, parent is
 * destroyed after _stayTime.
 */
using UnityEngine;

public class ComboTextTween : MonoBehaviour
{
    public float _tweenTime = 0;//0-1
    public float _stayTime = 0;
    float _startY;
    UISprite _movieClip;
    public GameObject parent;
    void Start()
    {
        _startY = transform.localPosition.y;
        _movieClip = GetComponent<UISprite>();
        if (_movieClip != null)
        {
            // The sprite is opaque only until the first Update sets alpha to the eased value,
            // about 0.1.
            _movieClip.color = new Color(1, 1, 1, 1);
        }
    }

    void Update()
    {
        if (_tweenTime > 1)
        {
            if (parent != null)
            {
                Destroy(parent, _stayTime);
            }
        }
        else
        {
            // The rate of 2 per second ends the tween after about 0.5 s.
            _tweenTime += Time.deltaTime * 2;

            Vector3 pos = transform.localPosition;
            pos.y = _startY + easeOut(_tweenTime) * 50;
            transform.localPosition = pos;

            transform.localScale = new Vector3(1.5f - easeOut(_tweenTime) * 0.5f, 1.5f - easeOut(_tweenTime) * 0.5f, 1.5f - easeOut(_tweenTime) * 0.5f) * scalePercent;


            if (_movieClip != null)
            {
                _movieClip.color = new Color(1, 1, 1, 0 + easeOut(_tweenTime) * 1f);
            }
        }
    }

    float easeOut(float ratio)
    {
        // Ratio 0 gives 0, 0.5 gives 0.875 and 1 gives 1.
        float f = ratio - 1;
        return f * f * f + 1;
    }

    public float scalePercent = 1f;
}
