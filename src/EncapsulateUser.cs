/*
 * Converts between SimpleJSON data and the game's User and UserFriend objects. Most public static
 * methods forward to one shared static instance, whose private methods end in getUserData or in a
 * loop over a friend array. createUserJson writes a User back to text by hand, using the key names
 * getUserData reads. Friend nicknames pass through Unicode2Chinese, which turns backslash-u hex
 * escapes into characters; Chinese2Unicode does the reverse for characters at or above 0x100. The
 * methods write no fields, so calls share no state beyond the instance's constant key strings.
 */
using UnityEngine;
using System.Text;
using System;
using System.Collections.Generic;
using SimpleJSON;

public class EncapsulateUser
{
    /// <summary>
    /// Json
    /// </summary>
    private string sUser = "user";
    /// <summary>
    /// Json
    /// </summary>
    private string firend_list = "friend_list";
    /// <summary>
    /// Json
    /// </summary>
    private string strength = "strength";
    /// <summary>
    /// Json
    /// </summary>
    private string id = "_id";
    /// <summary>
    /// Json
    /// </summary>
    private string uid = "uid";
    /// <summary>
    /// Json
    /// </summary>
    private string age = "age";
    /// <summary>
    /// Json
    /// </summary>
    private string best_distance = "best_distance";
    /// <summary>
    /// Json
    /// </summary>
    private string best_score = "best_score";
    /// <summary>
    /// Json
    /// </summary>
    private string all = "all";
    /// <summary>
    /// Json
    /// </summary>
    private string week = "week";
    /// <summary>
    /// Json
    /// </summary>
    private string name = "name";
    /// <summary>
    /// Json
    /// </summary>
    private string limit_strength = "limit_strength";
    /// <summary>
    /// Json
    /// </summary>
    private string pic = "pic";
    /// <summary>
    /// Json
    /// </summary>
    private string remain_seconds = "remain_seconds";
    /// <summary>
    /// Json
    /// </summary>
    private string pearls = "pearls";

    public delegate void BackPlayer(UnityEngine.GameObject player);

    /// <summary>
    /// Created once at static initialization; encapsulation and encapsulationFriend call through
    /// it, and because no method writes its fields, sharing it carries nothing from one call to the
    /// next.
    /// </summary>
    public static EncapsulateUser instance=new EncapsulateUser();

    public const string default_userId = "default";

    /// <summary>
    /// Expects the user fields nested under a "user" key, as in {"user":{"nickname":...}}; the
    /// string overload below reads them from the top level instead.
    /// </summary>
    public static User encapsulation(JSONNode jsn)
    {
        return instance.playerObj(jsn);
    }

    /// <summary>
    /// Parses text whose top level holds the user fields directly, which is the shape
    /// createUserJson produces.
    /// </summary>
    public static User encapsulation(string json)
    {
        return instance.playerObj(json);
    }

    private User playerObj(string json)
    {
        JSONNode jsn = JSON.Parse(json);

        return getUserData(jsn);
    }


    private User playerObj(JSONNode jsn)
    {

        // Unwraps the nested object so getUserData sees the same flat shape as the string
        // overload.
        JSONNode user = jsn["user"];

        return getUserData(user);
    }

    /// <summary>
    /// Copies each field by key from a flat object: text fields via Value, counters via AsInt and
    /// flags via AsBool, so a counter stored as the quoted string "100" still gives 100.
    /// getHoliday, gold and tickets are read here but createUserJson does not write them, so those
    /// three are not carried through that text.
    /// </summary>
    private User getUserData(JSONNode jsonNode)
    {
        return new User()
        {
            user_id = jsonNode["user_id"].Value,
            login_id = jsonNode["login_id"].Value,
            pwd = jsonNode["pwd"].Value,
            nickname = jsonNode["nickname"].Value,
            limit_strength = jsonNode["limit_strength"].AsBool,
            strength = jsonNode["strength"].AsInt,
            strength_ceiling = jsonNode["strength_ceiling"].AsInt,
            strength_time = jsonNode["strength_time"].Value,
            rank = jsonNode["rank"].AsInt,
            scores = jsonNode["scores"].AsInt,
            diamonds = jsonNode["diamonds"].AsInt,
            current_level = jsonNode["current_level"].AsInt,
            level_lock = jsonNode["level_lock"].AsBool,
            bubbles = jsonNode["bubbles"].Value,
            item_cols = jsonNode["item_cols"].AsInt,
            buyRevive = jsonNode["buyRevive"].AsBool,
            revive_time = jsonNode["revive_time"].Value,
            revice_num = jsonNode["revice_num"].AsInt,
            update_time = jsonNode["update_time"].Value,
            pic = jsonNode["pic"].Value,
            sign_date = jsonNode["sign_date"].Value,
            sign_in_times = jsonNode["sign_in_times"].AsInt,
            sign_days = jsonNode["sign_days"].AsInt,
            un_sign_days = jsonNode["un_sign_days"].AsInt,
            getHoliday = jsonNode["getHoliday"].AsBool,
            gold = jsonNode["gold"].AsInt,
            tickets = jsonNode["tickets"].AsInt,
        };
    }


    /// <summary>
    /// Builds the text by hand; text values are quoted and escaped by JSONData. Numbers are
    /// written as quoted strings. Example: strength 100 becomes "strength":"100", and level_lock
    /// true becomes "level_lock":"True".
    /// </summary>
    public static string createUserJson(User user)
    {
        // Keys are written in a fixed order and the last pair, un_sign_days, has no trailing
        // comma, so a pair added after it must also add the comma before it.
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.Append("{");
        stringBuilder.Append("\"user_id\"").Append(":").Append(new JSONData(user.user_id).ToString()).Append(",");
        stringBuilder.Append("\"login_id\"").Append(":").Append(new JSONData(user.login_id).ToString()).Append(",");
        stringBuilder.Append("\"pwd\"").Append(":").Append(new JSONData(user.pwd).ToString()).Append(",");
        stringBuilder.Append("\"nickname\"").Append(":").Append(new JSONData(user.nickname).ToString()).Append(",");
        // limit_strength is appended as a bare bool, giving True or False without quotes, unlike
        // level_lock, which is wrapped in quotes.
        stringBuilder.Append("\"limit_strength\"").Append(":").Append(user.limit_strength).Append(",");
        stringBuilder.Append("\"strength\"").Append(":").Append("\"" + user.strength + "\"").Append(",");
        stringBuilder.Append("\"strength_ceiling\"").Append(":").Append("\"" + user.strength_ceiling + "\"").Append(",");
        stringBuilder.Append("\"strength_time\"").Append(":").Append(new JSONData(user.strength_time).ToString()).Append(",");
        stringBuilder.Append("\"rank\"").Append(":").Append("\"" + user.rank + "\"").Append(",");
        stringBuilder.Append("\"scores\"").Append(":").Append("\"" + user.scores + "\"").Append(",");
        stringBuilder.Append("\"diamonds\"").Append(":").Append("\"" + user.diamonds + "\"").Append(",");
        stringBuilder.Append("\"current_level\"").Append(":").Append("\"" + user.current_level + "\"").Append(",");
        stringBuilder.Append("\"level_lock\"").Append(":").Append("\"" + user.level_lock.ToString() + "\"").Append(",");
        stringBuilder.Append("\"bubbles\"").Append(":").Append(new JSONData(user.bubbles).ToString()).Append(",");
        stringBuilder.Append("\"item_cols\"").Append(":").Append("\"" + user.item_cols + "\"").Append(",");
        // Written unquoted, the same way as limit_strength.
        stringBuilder.Append("\"buyRevive\"").Append(":").Append(user.buyRevive).Append(",");
        stringBuilder.Append("\"revive_time\"").Append(":").Append(new JSONData(user.revive_time).ToString()).Append(",");
        stringBuilder.Append("\"revice_num\"").Append(":").Append("\"" + user.revice_num + "\"").Append(",");
        stringBuilder.Append("\"update_time\"").Append(":").Append(new JSONData(user.update_time).ToString()).Append(",");
        stringBuilder.Append("\"pic\"").Append(":").Append(new JSONData(user.pic).ToString()).Append(",");
        stringBuilder.Append("\"sign_date\"").Append(":").Append(new JSONData(user.sign_date).ToString()).Append(",");
        stringBuilder.Append("\"sign_in_times\"").Append(":").Append("\"" + user.sign_in_times + "\"").Append(",");
        stringBuilder.Append("\"sign_days\"").Append(":").Append("\"" + user.sign_days + "\"").Append(",");
        stringBuilder.Append("\"un_sign_days\"").Append(":").Append("\"" + user.un_sign_days + "\"");
        stringBuilder.Append("}");

        return stringBuilder.ToString();
    }

    /// <summary>
    /// Expects text whose top level is a JSON array of friend objects; each element becomes one
    /// UserFriend, in array order.
    /// </summary>
    public static List<UserFriend> encapsulationFriend(string json)
    {
        return instance.getFriendUser(json);
    }

    private List<UserFriend> getFriendUser(string json)
    {

        List<UserFriend> userFriends = new List<UserFriend>();
        JSONArray jsn = JSON.Parse(json).AsArray;
        // An empty array gives an empty list, not null.
        for (int i = 0; i < jsn.Count; i++)
        {
            UserFriend userFriend = new UserFriend();
            // Nicknames may arrive as backslash-u escapes and are turned back into characters; a
            // nickname with no escape passes through unchanged, and an empty one stays empty.
            userFriend.nickname = Unicode2Chinese(jsn[i]["nickname"].Value);
            userFriend.scores = jsn[i]["scores"].AsInt;
            userFriend.user_id = jsn[i]["user_id"].Value;
            userFriends.Add(userFriend);
        }
        return userFriends;
    }

    /// <summary>
    /// Takes an already parsed array node instead of text; otherwise it builds the list exactly
    /// like the private overload above.
    /// </summary>
    public static List<UserFriend> getFriendUser(SimpleJSON.JSONNode jsonNode)
    {

        List<UserFriend> userFriends = new List<UserFriend>();
        JSONArray jsn = jsonNode.AsArray;
        for (int i = 0; i < jsn.Count; i++)
        {
            UserFriend userFriend = new UserFriend();
            userFriend.nickname = Unicode2Chinese(jsn[i]["nickname"].Value);
            userFriend.scores = jsn[i]["scores"].AsInt;
            userFriend.user_id = jsn[i]["user_id"].Value;
            userFriends.Add(userFriend);
        }
        return userFriends;
    }

    #region 字符转换
    /// 中文到Unicode
    public static string Chinese2Unicode(string strChinese)
    {
        StringBuilder unicode = new StringBuilder();
        // Empty input returns an empty string; the input must not be null, since Equals is called
        // on it.
        if (!strChinese.Equals(""))
        {
            foreach (char c in strChinese.ToCharArray())
            {
                string escaped = "\\u" + ((int)c).ToString("x");
                if (escaped.Length <= 4)
                {
                    escaped = c.ToString();
                }
                unicode.Append(escaped);
            }
        }
        return unicode.ToString();
    }

    /// Unicode到中文
    public static string Unicode2Chinese(string strUnicode)
    {
        StringBuilder chinese = new StringBuilder();
        // Empty input returns an empty string; null is not accepted.
        if (!strUnicode.Equals(""))
        {
            string[] chars = new string[] { "\\u" };
            string[] strs = strUnicode.Split(chars, StringSplitOptions.RemoveEmptyEntries);
            List<string> Afterstrs = new List<string>();
            Afterstrs.AddRange(strs);
            // Text before the first marker is not an escape, so it is copied as is and removed
            // before decoding; input with no marker at all is handled entirely here and comes back
            // unchanged.
            if (!strUnicode.StartsWith("\\u"))
            {
                chinese.Append(Afterstrs[0]);
                Afterstrs.RemoveAt(0);
            }
            foreach (string c in Afterstrs)
            {
                string s = "";
                string sin = "";
                if (c.Length > 4)
                {
                    s = c.Substring(4);
                    sin = c.Substring(0, 4);
                }
                else
                {
                    sin = c;
                }
                byte[] bt = new byte[2];
                int first = Convert.ToInt32(sin.Substring(0, 2), 16);
                int end = Convert.ToInt32(sin.Substring(2), 16);
                bt[0] = (byte)end;
                bt[1] = (byte)first;
                chinese.Append(Encoding.Unicode.GetString(bt, 0, bt.Length));
                chinese.Append(s);
            }
        }
        return chinese.ToString();
    }
    #endregion

}
