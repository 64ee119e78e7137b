/*
 * Animates a bubble each frame with a dive-in tween started by diveIntoWater. When unMove is set
 * it adds a looping squash of body's scale, and otherwise a side-to-side sway of body's x
 * position. Setting scaleStep applies the squash by moving body's scale halfway toward a target
 * between minScale and maxScale. setShakeIntensely widens that range and shortens the cycle, and
 * tweenMaxScale then eases the values back toward 0.95, 1.0 and 6.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BubbleAnimation : MonoBehaviour
{
    public GameObject body;
    public float _scaleStep = 1.0f;
    public float _offsetXPhase = 0.0f;
    /// <summary>
    /// Dive progress: 1 means idle, and diveIntoWater resets it to 0, after which it rises 0.5 per
    /// second, so a dive lasts about 2 s.
    /// </summary>
    public float _diveStep = 1.0f;
    private float _bodyScaleX = 0.6f;
    private float _bodyScaleY = 0.6f;
    public float maxScale = 0.6f;
    public float minScale = 0.55f;
    public Renderer _bubbleRender;


    public float midFrame = 6f;
    public bool unMove;
    bool isPause;
    IList<string> list = new List<string>();
    // Use this for initialization
    void Awake()
    {
        if (body == null)
        {
            body = gameObject;
        }
        // The squash phase is seeded from body's x scale.
        _scaleStep = body.transform.localScale.x;
    }


    void Update()
    {
        tweenDiveIntoWater();
        if (unMove)//整体摆动
        {
            _offsetXPhase += Time.deltaTime * 30;
            _offsetXPhase = _offsetXPhase % 70;

            // midFrame is half a cycle counted in 1/30-second frames: with 6, a full squash cycle
            // takes 12/30 = 0.4 s.
            float frame = scaleStep + Time.deltaTime * 30 / (midFrame * 2);
            if (frame > 1)
            {
                // Keeps only the fractional part so the phase stays within 0-1.
                scaleStep = frame - Mathf.Floor(frame);
            }
            else
            {
                scaleStep = frame;
            }

            tweenMaxScale();
        }
        else
        {
            _offsetXPhase = (_offsetXPhase + Time.deltaTime * 30) % 70;
            float phase = _offsetXPhase % 70;
            Vector3 pos = body.transform.localPosition;
            // Triangle wave: phase 0 gives x 5, phase 35 gives -5 and phase 70 gives 5 again,
            // about 2.3 s per swing.
            float x = -5 + 10 * Mathf.Abs(phase - 35) / 35;
            pos.x = x;

            body.transform.localPosition = pos;
        }

    }

    void tweenDiveIntoWater()
    {
        if (_diveStep < 1)
        {
            if (GameMain.isPause == false)
            {
                float x = _diveStep;
                // Horner-form polynomial in x, giving 1 at x 0 and about 1.014 at x 1.
                float newScale = ((((-27.854f * x + 59.128f) * x - 43) * x + 15.268f) * x - 3.5278f) * x + 1;

                transform.localScale = new Vector3(newScale, newScale, 1);
                // A UIPanel is required on this same object, and its alpha follows the scale
                // clamped to 0-1.
                UIPanel panel = GetComponent<UIPanel>();
                panel.alpha = Mathf.Clamp01(newScale);
                _diveStep += Time.deltaTime * 0.5f;

                // After 0.65 of the dive (about 1.3 s), any active buff is reset to normal.
                if (BuffData.currentBuff.Equals("normal") == false && _diveStep > 0.65f)
                {
                    BuffData.currentBuff = "normal";
                }
                if (_diveStep > 1)
                {
                    _diveStep = 1;
                    panel.alpha = 1;
                }
            }
        }
    }

    void tweenMaxScale()
    {
        // Each call closes a dt*0.5 fraction of the remaining gap, which gives an exponential
        // ease.
        maxScale += (1.0f - maxScale) * Time.deltaTime * 0.5f;
        minScale += (0.95f - minScale) * Time.deltaTime * 0.5f;
        midFrame += (6.0f - midFrame) * Time.deltaTime * 0.5f;

    }

    public void setShakeIntensely()
    {

        maxScale = 1.15f;
        minScale = 0.9f;
        midFrame = 4;
    }

    public float scaleStep
    {
        get
        {
            return _scaleStep;
        }
        set
        {
            _scaleStep = value;
            // Tent shape: at a step of 0.5 x targets maxScale and y targets minScale, and at 0 or
            // 1 the two swap. With 1.0 and 0.95, a step of 0.25 gives 0.975 for both.
            float maxX = maxScale - (maxScale - minScale) * Mathf.Abs(_scaleStep - 0.5f) / 0.5f;
            float maxY = minScale + (maxScale - minScale) * Mathf.Abs(_scaleStep - 0.5f) / 0.5f;
            Vector3 size = body.transform.localScale;
            // Moving only halfway per set smooths any sudden jump in the target.
            size.x += (maxX - size.x) * 0.5f;
            size.y += (maxY - size.y) * 0.5f;
            // The 10% narrowing is reapplied each set to an already narrowed x, so x settles below
            // 90% of its target.
            if (BuffData.currentBuff.Equals("rush_state"))
            {
                body.transform.localScale = new Vector3(size.x * 0.9f, size.y, size.z);
            }
            else
            {
                body.transform.localScale = size;
            }
        }
    }

    public void diveIntoWater()
    {
        // The next unpaused frames run tweenDiveIntoWater from the start.
        _diveStep = 0;
    }
}
