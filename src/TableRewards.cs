/*
 * Fills one wheel slot with a reward. It shows the count as "x" plus num, then turns on the single
 * preset child in rewards that item_type selects, gives some of them the item_style sprite, and
 * finally shows the slot itself.
 */
using UnityEngine;

public class TableRewards : MonoBehaviour
{
    public GameObject[] rewards;

    public UILabel ItemCount;
    public UserItems userItem;

    public void set()
    {
        ItemCount.text = "x" + userItem.num;
        // Types 1, 2, 4, 14 and 100 map to rewards[0] to rewards[4]; any other type shows only the
        // count label.
        if (userItem.item_type == 1)
        {
            rewards[0].GetComponent<UISprite>().spriteName = userItem.item_style;

            // Only the type 1 sprite gets a TujianAtlasCtrl.
            rewards[0].AddComponent<TujianAtlasCtrl>();
            rewards[0].SetActive(true);
        }
        else if (userItem.item_type == 2)
        {
            rewards[1].GetComponent<UISprite>().spriteName = userItem.item_style;
            rewards[1].SetActive(true);
        }
        else if (userItem.item_type == 4)
        {
            rewards[2].SetActive(true);
        }
        else if (userItem.item_type == 14)
        {
            rewards[3].SetActive(true);
        }
        else if (userItem.item_type == 100)
        {
            rewards[4].GetComponent<UISprite>().spriteName = userItem.item_style;
            rewards[4].SetActive(true);
        }
        gameObject.SetActive(true);
    }
}
