using UnityEngine;

/// <summary>
/// The warning marker of a falling stone. It blinks where the stone will come from, then places the
/// stone at its own height, activates it and removes itself; the stone's ItemCtrl then moves it
/// along its path.
/// </summary>
public class DropStone : MonoBehaviour
{
    public GameObject dropStone;
    private float warnTime = 1f;
    private float blinkInterval = 0.2f;
    private float currentTime = 0;
    private float blinkTime = 0;
    private UIWidget sign;

    void Start()
    {
        sign = GetComponent<UIWidget>();
    }

    void Update()
    {
        if (GameMain.isPause)
        {
            return;
        }
        currentTime += Time.deltaTime;
        blinkTime += Time.deltaTime;
        if (blinkTime >= blinkInterval)
        {
            blinkTime = 0;
            if (sign != null)
            {
                sign.alpha = sign.alpha > 0.5f ? 0.3f : 1f;
            }
        }
        if (currentTime >= warnTime)
        {
            releaseStone();
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// ItemCtrl places the stone at its fishData start when it starts, so the marker's height (in
    /// the stone's parent) becomes that start; x is already the marker's column.
    /// </summary>
    void releaseStone()
    {
        // A stone that is already out (an active template) keeps its own start.
        if (dropStone == null || dropStone.activeSelf)
        {
            return;
        }
        dropStone.transform.position = transform.position;
        ItemCtrl ctrl = dropStone.GetComponent<ItemCtrl>();
        if (ctrl != null && ctrl.fishData != null)
        {
            ctrl.fishData._StartY = dropStone.transform.localPosition.y;
        }
        dropStone.SetActive(true);
    }
}
