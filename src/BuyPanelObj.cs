/*
 * Shows a panel with two labels and plays its tween, then hides it again.
 */
using UnityEngine;

public class BuyPanelObj : MonoBehaviour
{
    public TweenPosition tp;
    public UILabel wareInfo;
    public UILabel wareTitle;

    public void show(string info, string title) {
        gameObject.SetActive(true);
        wareInfo.text = info;
        wareTitle.text = title;
        tp.Play();
    }

    public void hidden() {
        gameObject.SetActive(false);
        // Rewinding lets the next show replay the tween from its start.
        tp.ResetToBeginning();
    }


}
