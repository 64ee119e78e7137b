using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// The player's items and their conversion from the server's JSON. userItemsDic is the one item
/// store of the game: MainData.userItemsDic hands on to it, so both names always mean the same
/// dictionary.
/// </summary>
public class EncapsulateUserItems
{
    /// <summary>
    /// 玩家的物品, keyed by item_style.
    /// </summary>
    public static Dictionary<string, UserItems> userItemsDic = new Dictionary<string, UserItems>();

    /// <summary>
    /// 道具数量, keyed by prop number (5 the skill, 6 revive). Only init fills it.
    /// </summary>
    public static Dictionary<int, int> propsDic = new Dictionary<int, int>();

    /// <summary>
    /// Rebuilds the store from a reply: every entry of the "userItems" array, and the prop counts of
    /// the "props" array ({"id":5,"num":2}). A reply without one of the keys leaves that part as it
    /// is. The dictionaries are refilled in place, so references held elsewhere stay valid.
    /// </summary>
    public static void init(JSONNode jsonNode)
    {
        JSONNode items = jsonNode["userItems"];
        if (items != null)
        {
            userItemsDic.Clear();
            for (int i = 0; i < items.Count; i++)
            {
                UserItems userItems = retrieveUserItems(items[i]);
                userItemsDic[userItems.item_style] = userItems;
            }
        }
        JSONNode props = jsonNode["props"];
        if (props != null)
        {
            propsDic.Clear();
            for (int i = 0; i < props.Count; i++)
            {
                propsDic[props[i]["id"].AsInt] = props[i]["num"].AsInt;
            }
        }
    }

    /// <summary>
    /// Reads one item whose fields are at the top level of the text. The store is not changed.
    /// </summary>
    public static UserItems retrieveUserItems(string json)
    {
        return retrieveUserItems(JSON.Parse(json));
    }

    /// <summary>
    /// Reads one item from a node holding its fields; absent fields come through as "" or 0. The
    /// store is not changed: callers that credit the item do it themselves.
    /// </summary>
    public static UserItems retrieveUserItems(JSONNode jsonNode)
    {
        UserItems userItems = new UserItems();
        userItems.id = jsonNode["id"].AsInt;
        userItems.user_id = jsonNode["user_id"].Value;
        userItems.item_style = jsonNode["item_style"].Value;
        userItems.item_type = jsonNode["item_type"].AsInt;
        userItems.num = jsonNode["num"].AsInt;
        userItems.item_level = jsonNode["item_level"].AsInt;
        return userItems;
    }
}
