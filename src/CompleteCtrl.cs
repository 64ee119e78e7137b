/*
 * Reveals one star object by index, after playing a star sound at the shared game volume.
 */
using UnityEngine;

public class CompleteCtrl : MonoBehaviour
{
    public GameObject[] stars;

    public void showStar(int index)
    {
        NGUITools.PlaySound((Resources.Load("sounds/plusStar", typeof(AudioClip)) as AudioClip), GameMain.soundVol);
        // The index must lie within stars, or this throws after the sound has already played.
        stars[index].SetActive(true);
    }
}
