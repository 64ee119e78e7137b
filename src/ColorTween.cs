using UnityEngine;

/// <summary>
/// Fades the widget or panel on its object to the other side: isUp tells that it is shown now, so it fades
/// down to alpha 0; otherwise it fades up to alpha 1. speed is alpha per second, so speed 2 takes
/// 0.5 s for a full fade. Runs as soon as it is added and removes itself at the end.
/// </summary>
public class ColorTween : MonoBehaviour
{
    public float speed = 1;
    public bool isUp = false;
    private UIRect widget;

    void Start()
    {
        widget = GetComponent<UIRect>();
        // Only the newest fade drives the alpha, so a fade added over an unfinished one wins.
        foreach (ColorTween other in GetComponents<ColorTween>())
        {
            if (other != this)
            {
                Destroy(other);
            }
        }
    }

    void Update()
    {
        if (widget == null)
        {
            Destroy(this);
            return;
        }
        if (isUp)
        {
            widget.alpha -= Time.deltaTime * speed;
            if (widget.alpha <= 0)
            {
                widget.alpha = 0;
                Destroy(this);
            }
        }
        else
        {
            widget.alpha += Time.deltaTime * speed;
            if (widget.alpha >= 1)
            {
                widget.alpha = 1;
                Destroy(this);
            }
        }
    }
}
