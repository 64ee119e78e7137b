using UnityEngine;

/// <summary>
/// Enabling it plays a pop: the object grows from its scale to maxScale times it, then shrinks back.
/// startReverse is called when the shrinking begins and endReverse when the scale is back; then it
/// disables itself, so enabling it again plays it again.
/// </summary>
public class ScaleCtrl : MonoBehaviour
{
    public delegate void ScaleDele();

    public ScaleDele startReverse;
    public ScaleDele endReverse;

    // Scale factor per second: 0.5 s up to maxScale and 0.5 s back.
    private float speed = 0.6f;
    private float maxScale = 1.3f;
    private bool reverse = false;
    private Vector3 baseScale;
    private float current = 1;

    void OnEnable()
    {
        baseScale = transform.localScale;
        current = 1;
        reverse = false;
    }

    void Update()
    {
        if (reverse == false)
        {
            current += Time.deltaTime * speed;
            if (current >= maxScale)
            {
                current = maxScale;
                reverse = true;
                transform.localScale = baseScale * current;
                if (startReverse != null)
                {
                    startReverse();
                }
                return;
            }
            transform.localScale = baseScale * current;
        }
        else
        {
            current -= Time.deltaTime * speed;
            if (current <= 1)
            {
                transform.localScale = baseScale;
                enabled = false;
                if (endReverse != null)
                {
                    endReverse();
                }
                return;
            }
            transform.localScale = baseScale * current;
        }
    }
}
