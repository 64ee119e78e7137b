/*
 * Fills one inventory cell from its userItem for one of three pages. pageType 0, 1 and 2 fill the
 * itemFish, iremRubbish and itemProp sprites with the item style. Fish cells also show a sex
 * marker, and fish and rubbish cells show newFlag from a PlayerPrefs key. The count label and
 * collider are set last.
 */
using System;
using UnityEngine;

public class PropCol : MonoBehaviour
{
    public GameObject check;

    public UserItems userItem;

    public UILabel num;

    public UISprite itemProp;

    public UISprite itemFish;

    public GameObject[] sex;

    public UISprite iremRubbish;

    public GameObject newFlag;

    public void setProp(int pageType)
    {
        // An empty cell (no userItem, or num zero or below) skips all filling. It is still
        // activated at the end, and its collider is left as it was.
        if (this.userItem != null && this.userItem.num > 0)
        {
            if (pageType == 0)
            {
                this.itemFish.spriteName = this.userItem.item_style;
                this.itemFish.gameObject.AddComponent<TujianAtlasCtrl>();
                this.itemFish.MakePixelPerfect();
                this.itemFish.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
                // The tujian entry is found by mapping the style through tujianFishId. A sex of
                // "f" activates sex[0], and any other value activates sex[1].
                if (LevelArrayJson.allTujian[LevelArrayJson.tujianFishId[this.userItem.item_style]].sex.Equals("f"))
                {
                    this.sex[0].SetActive(true);
                }
                else
                {
                    this.sex[1].SetActive(true);
                }
                // A missing PlayerPrefs key reads as 0, so the new flag shows only where a nonzero
                // value was stored for this style.
                if (PlayerPrefs.GetInt("fishpackage" + this.userItem.item_style) != 0)
                {
                    this.newFlag.SetActive(true);
                }
                this.itemFish.gameObject.SetActive(true);
            }
            else if (pageType == 1)
            {
                this.iremRubbish.spriteName = this.userItem.item_style;
                if (PlayerPrefs.GetInt("rubbish" + this.userItem.item_style) != 0)
                {
                    this.newFlag.SetActive(true);
                }
                this.iremRubbish.gameObject.SetActive(true);
            }
            else if (pageType == 2)
            {
                this.itemProp.spriteName = this.userItem.item_style;
                this.itemProp.MakePixelPerfect();
                this.itemProp.gameObject.SetActive(true);
            }
            // Any other pageType sets no sprite but still writes the count, e.g. num 3 shows "x3".
            this.num.text = "x" + this.userItem.num;
            this.GetComponent<BoxCollider>().enabled = true;
        }
        base.gameObject.SetActive(true);
    }
}
