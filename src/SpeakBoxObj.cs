/*
 * When a speech animation ends, playEnd shows the label. If a button is set, it pops the button in
 * with a 0.2 s scale tween that removes itself once finished.
 */
using UnityEngine;

public class SpeakBoxObj : MonoBehaviour
{
    public UILabel label;
    public GameObject button;
    public void playEnd()
    {
        label.enabled = true;
        if (button != null)
        {
            button.SetActive(true);
            // A near-zero starting scale keeps the button invisible until the tween's first frame.
            button.transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);
            TweenScale ts = button.AddComponent<TweenScale>();
            if (ts == null) ts = button.AddComponent<TweenScale>();
            ts.from = Vector3.zero;
            ts.to = Vector3.one;
            ts.duration = 0.2f;
            ts.AddOnFinished(removeScaleTween);
            ts.Play();
        }
    }

    void removeScaleTween()
    {
        Destroy(button.GetComponent<TweenScale>());
    }
}
