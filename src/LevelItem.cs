/*
 * Level-select entry whose initItem shows the fish and stars and hides the no-fish object.
 */
using UnityEngine;

public class LevelItem : MonoBehaviour
{
    public GameObject fish;

    public GameObject noFish;

    public GameObject stars;

    public UILabel levelNo;

    public GameObject levelBtn;

    public GameObject lockObj;

    /// <summary>
    /// levelNo, levelBtn and lockObj are left untouched.
    /// </summary>
    public void initItem()
    {
        this.fish.SetActive(true);
        this.noFish.SetActive(false);
        this.stars.SetActive(true);
    }
}
