using System;

/// <summary>
/// 玩家的实体类. EncapsulateUser fills it from the server's JSON, and the game saves it with LitJson
/// under the PlayerPrefs key "user" (WeicomeScript reads it back with JsonMapper.ToObject), so every
/// field is public and of a type LitJson reads back. A new User is a new guest.
/// </summary>
public class User
{
    /// <summary>
    /// 用户ID, sent with every request. A guest starts with EncapsulateUser.default_userId.
    /// </summary>
    public string user_id = EncapsulateUser.default_userId;
    /// <summary>
    /// 登录名
    /// </summary>
    public string login_id = "";
    /// <summary>
    /// 密码
    /// </summary>
    public string pwd = "";
    /// <summary>
    /// 昵称, "" until the player types one (InputNicknamePanelScript asks for it while it is "").
    /// </summary>
    public string nickname = "";
    /// <summary>
    /// 是否取消体力限制
    /// </summary>
    public bool limit_strength = false;
    /// <summary>
    /// 体力
    /// </summary>
    public int strength = GameData.init_strength;
    /// <summary>
    /// 体力上限; CountDown adds one point per 180 s up to it.
    /// </summary>
    public int strength_ceiling = GameData.init_strength;
    /// <summary>
    /// Time strength was last counted, as DateTime.Now.ToString() writes it: CountDown reads it back
    /// with DateTime.Parse.
    /// </summary>
    public string strength_time = DateTime.Now.ToString();
    /// <summary>
    /// 排名
    /// </summary>
    public int rank = 0;
    /// <summary>
    /// 最高分
    /// </summary>
    public int scores = 0;
    /// <summary>
    /// 钻石
    /// </summary>
    public int diamonds = 0;
    /// <summary>
    /// Highest level reached, from 1. PassLevelStatistic raises it when a new level opens.
    /// </summary>
    public int current_level = 1;
    /// <summary>
    /// True while the next level waits to be unlocked (set on every sixth level reached).
    /// </summary>
    public bool level_lock = false;
    /// <summary>
    /// Comma-separated indices of the bubbles shown on ChooseBubble's ring (0 to 7). A guest sees
    /// all eight; which of them still need unlocking is kept apart.
    /// </summary>
    public string bubbles = "0,1,2,3,4,5,6,7";
    /// <summary>
    /// 道具栏数量
    /// </summary>
    public int item_cols = 0;
    /// <summary>
    /// 是否购买了复活
    /// </summary>
    public bool buyRevive = false;
    /// <summary>
    /// 复活时间
    /// </summary>
    public string revive_time = "";
    /// <summary>
    /// 复活次数
    /// </summary>
    public int revice_num = 0;
    /// <summary>
    /// 修改时间
    /// </summary>
    public string update_time = "";
    /// <summary>
    /// 头像
    /// </summary>
    public string pic = "";
    /// <summary>
    /// 签到日期
    /// </summary>
    public string sign_date = "";
    /// <summary>
    /// 签到次数
    /// </summary>
    public int sign_in_times = 0;
    /// <summary>
    /// 已签到天数
    /// </summary>
    public int sign_days = 0;
    /// <summary>
    /// 未签到天数
    /// </summary>
    public int un_sign_days = 0;
    /// <summary>
    /// 是否领取了节日奖励
    /// </summary>
    public bool getHoliday = false;
    /// <summary>
    /// 金币
    /// </summary>
    public int gold = 0;
    /// <summary>
    /// 贝壳(票)
    /// </summary>
    public int tickets = 0;
}
