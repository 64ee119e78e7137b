using UnityEngine;

/// <summary>
/// Fills the UISlider (or progress bar) on its object from 0 to 1, or empties it from 1 to 0 when
/// playback is true. Runs as soon as it is added and removes itself at the end.
/// </summary>
public class TweenSlider : UITweener
{
    public bool playback = false;
    private UIProgressBar slider;

    void Awake()
    {
        duration = 0.5f;
    }

    protected override void Start()
    {
        slider = GetComponent<UIProgressBar>();
        // Only the newest run drives the slider, so a run added over an unfinished one wins.
        foreach (TweenSlider other in GetComponents<TweenSlider>())
        {
            if (other != this)
            {
                Destroy(other);
            }
        }
        tweenFactor = playback ? 1 : 0;
        Play(!playback);
        base.Start();
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        if (slider != null)
        {
            slider.value = factor;
        }
        if (isFinished)
        {
            Destroy(this);
        }
    }
}
