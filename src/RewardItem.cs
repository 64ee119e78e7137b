/*
 * Shows one reward. Awake maps each typeIds entry to its slot in rewardSprites and shows the
 * sprite for typeId, named from Style.
 */
using System.Collections.Generic;
using UnityEngine;

public class RewardItem : MonoBehaviour
{
    [HideInInspector]
    public string Style;

    public UILabel num;

    public int typeId;

    public Dictionary<int, int> typeToIndex = new Dictionary<int, int>();

    public int[] typeIds;

    public UISprite[] rewardSprites;

    private void Awake()
    {
        for (int i = 0; i < typeIds.Length; i++)
        {
            typeToIndex.Add(typeIds[i], i);
        }
        UISprite sprite = rewardSprites[typeToIndex[typeId]];
        bool makePix = true;
        if (typeId == 1)
        {
            // For typeId 1, Style holds a tujian index and is replaced with that entry's style.
            Style = LevelArrayJson.allTujian[int.Parse(Style)].style;
        }
        else if (typeId == 2)
        {
            // For typeId 2, Style gets the prefix "laji_" (e.g. "7" becomes "laji_7"), and the
            // sprite keeps its set size.
            Style = "laji_" + Style;
            makePix = false;
        }
        sprite.spriteName = Style;
        if (makePix)
        {
            sprite.MakePixelPerfect();
        }
        sprite.gameObject.SetActive(true);
    }
}
