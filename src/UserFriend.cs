/// <summary>
/// 排行榜上的玩家. EncapsulateUser.getFriendUser fills it from the server's list; the nickname comes
/// already converted from \u escapes.
/// </summary>
public class UserFriend
{
    public string user_id = "";

    /// <summary>
    /// 昵称, "" when the player has not set one.
    /// </summary>
    public string nickname = "";

    /// <summary>
    /// 最高分
    /// </summary>
    public int scores;
}
