/// <summary>
/// 玩家拥有的一种物品. item_type: 1 fish, 2 rubbish, 4 diamonds, 14 tickets, 50 reward box, 100 prop.
/// The player's items are kept by item_style in one dictionary (EncapsulateUserItems.userItemsDic,
/// also MainData.userItemsDic) and saved with LitJson under the PlayerPrefs key "userItems".
/// </summary>
public class UserItems
{
    /// <summary>
    /// ID
    /// </summary>
    public int id;
    /// <summary>
    /// 用户ID
    /// </summary>
    public string user_id = "";
    /// <summary>
    /// 图片名, also the key in the item dictionary.
    /// </summary>
    public string item_style = "";
    /// <summary>
    /// 物品类型
    /// </summary>
    public int item_type;
    /// <summary>
    /// 数量
    /// </summary>
    public int num;
    /// <summary>
    /// For a fish, 1 or more marks the gold photo.
    /// </summary>
    public int item_level;
}
