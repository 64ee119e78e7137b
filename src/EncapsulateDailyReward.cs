using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// The daily sign-in data from the server, kept in static fields so that a later opening of the
/// sign-in panel reuses it. The setDailyReward reply holds four arrays ("dailyRewards",
/// "dailySignRecords", "allSignRecords", "dailyAllSigns") and the record "currentSignRecord"; the
/// sign replies hold "dailySignRecord" and "allSignRecord". Absent fields come through as "" or 0.
/// </summary>
public class EncapsulateDailyReward
{
    /// <summary>
    /// 每日奖励, one a date. DailyReward is a MonoBehaviour used here as plain data.
    /// </summary>
    public static List<DailyReward> dailyRewardList = new List<DailyReward>();

    /// <summary>
    /// 签到记录, keyed by sign_date.
    /// </summary>
    public static Dictionary<string, DailySignRecord> dailySignRecordDic = new Dictionary<string, DailySignRecord>();

    /// <summary>
    /// 累计签到奖励的状态, keyed by rewardLevel.
    /// </summary>
    public static Dictionary<int, AllSignRecord> allSignRecordDic = new Dictionary<int, AllSignRecord>();

    /// <summary>
    /// 累计签到奖励, keyed by reward level.
    /// </summary>
    public static Dictionary<int, DailyAllSign> dailyAllSignDic = new Dictionary<int, DailyAllSign>();

    /// <summary>
    /// Today's record.
    /// </summary>
    public static DailySignRecord currentSign;

    /// <summary>
    /// Replaces dailyRewardList with the "dailyRewards" array: id, rewardStyle, rewardNum, typeId,
    /// reward_date.
    /// </summary>
    public static void encapulateDailyReward(JSONNode jsonNode)
    {
        JSONNode rewards = jsonNode["dailyRewards"];
        dailyRewardList.Clear();
        for (int i = 0; i < rewards.Count; i++)
        {
            JSONNode rewardNode = rewards[i];
            DailyReward dailyReward = new DailyReward();
            dailyReward.id = rewardNode["id"].AsInt;
            dailyReward.rewardStyle = rewardNode["rewardStyle"].Value;
            dailyReward.rewardNum = rewardNode["rewardNum"].Value;
            dailyReward.typeId = rewardNode["typeId"].Value;
            dailyReward.reward_date = rewardNode["reward_date"].Value;
            dailyRewardList.Add(dailyReward);
        }
    }

    /// <summary>
    /// Replaces dailySignRecordDic with the "dailySignRecords" array.
    /// </summary>
    public static void encapulateDailySignRecord(JSONNode jsonNode)
    {
        JSONNode records = jsonNode["dailySignRecords"];
        dailySignRecordDic.Clear();
        for (int i = 0; i < records.Count; i++)
        {
            DailySignRecord record = retrieveDailySignRecord(records[i]);
            dailySignRecordDic[record.sign_date] = record;
        }
    }

    /// <summary>
    /// Replaces allSignRecordDic with the "allSignRecords" array.
    /// </summary>
    public static void encapulateAllSignRecord(JSONNode jsonNode)
    {
        JSONNode records = jsonNode["allSignRecords"];
        allSignRecordDic.Clear();
        for (int i = 0; i < records.Count; i++)
        {
            retrieveAllSignRecord(records[i]);
        }
    }

    /// <summary>
    /// Replaces dailyAllSignDic with the "dailyAllSigns" array: rewardLevel, rewardStyle, rewardNum,
    /// typeId.
    /// </summary>
    public static void encapulateDailyAllSign(JSONNode jsonNode)
    {
        JSONNode allSigns = jsonNode["dailyAllSigns"];
        dailyAllSignDic.Clear();
        for (int i = 0; i < allSigns.Count; i++)
        {
            JSONNode allSignNode = allSigns[i];
            DailyAllSign dailyAllSign = new DailyAllSign();
            dailyAllSign.rewardStyle = allSignNode["rewardStyle"].Value;
            dailyAllSign.rewardNum = allSignNode["rewardNum"].Value;
            dailyAllSign.typeId = allSignNode["typeId"].Value;
            dailyAllSignDic[allSignNode["rewardLevel"].AsInt] = dailyAllSign;
        }
    }

    /// <summary>
    /// Reads one sign record (id, state, sign_date) from a node holding its fields.
    /// </summary>
    public static DailySignRecord retrieveDailySignRecord(JSONNode jsonNode)
    {
        DailySignRecord record = new DailySignRecord();
        record.id = jsonNode["id"].AsInt;
        record.state = jsonNode["state"].AsInt;
        record.sign_date = jsonNode["sign_date"].Value;
        return record;
    }

    /// <summary>
    /// Reads one all-sign record (rewardLevel, state) and keeps it in allSignRecordDic under its
    /// level, so the next opening of the panel shows the new state.
    /// </summary>
    public static AllSignRecord retrieveAllSignRecord(JSONNode jsonNode)
    {
        AllSignRecord record = new AllSignRecord();
        record.rewardLevel = jsonNode["rewardLevel"].AsInt;
        record.state = jsonNode["state"].AsInt;
        allSignRecordDic[record.rewardLevel] = record;
        return record;
    }
}
