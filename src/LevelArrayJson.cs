/*
 * Loads level data from JSON text resources into static lookup tables. init first builds the fish
 * groups and each group's count of fish with "r_" styles. It then builds levels as lists of group
 * ids with summed counts, the fish catalogue through getTujian, and after that the fish
 * management, rubbish, gift bag, ware and speech data. getTujian localizes names with I18N.text,
 * so I18N.init must run before init or the names become "<key:N/A>" markers. A second init call
 * leaves the groups, levels and catalogue as they were.
 */
using LuaInterface;
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using SimpleJSON;

public class LevelArrayJson
{
    /// <summary>
    /// Catalogue by fish id. levelTujian holds the first fish for each nonzero appear level,
    /// tujianFishId the first id per style, and sortTujianFishId the first id per sort value.
    /// </summary>
    public static Dictionary<int, TujianFish> allTujian = new Dictionary<int, TujianFish>();
    public static Dictionary<int, TujianFish> levelTujian = new Dictionary<int, TujianFish>();
    public static Dictionary<string, int> tujianFishId = new Dictionary<string, int>();
    public static Dictionary<int, int> sortTujianFishId = new Dictionary<int, int>();

    /// <summary>
    /// Per level number, the summed count of "r_" styled fish across the level's groups.
    /// </summary>
    public static Dictionary<int, int> starsNumDic = new Dictionary<int, int>();
    /// <summary>
    /// Group id to its fish placements, in file order.
    /// </summary>
    public static Dictionary<string, List<FishData>> fishsDic = new Dictionary<string, List<FishData>>();
    /// <summary>
    /// 关卡数 和 限制鱼 键值对
    /// </summary>
    public static Dictionary<int, string> limitFishsDic = new Dictionary<int, string>();
    /// <summary>
    /// Level number, counted from 1 by position in the level file, to that level's group ids.
    /// </summary>
    public static Dictionary<int, List<string>> levelsDic = new Dictionary<int, List<string>>();
    public static Dictionary<string, FishManage> fishManageDic = new Dictionary<string, FishManage>();
    public static Dictionary<int, FishManage> fishManageLevelDic = new Dictionary<int, FishManage>();
    /// <summary>
    /// Every FishManage entry grouped by diff. Unlike fishManageDic and fishManageLevelDic, it
    /// keeps duplicates instead of overwriting them.
    /// </summary>
    public static Dictionary<int, List<FishManage>> fishManageByStarDic = new Dictionary<int, List<FishManage>>();
    public static Dictionary<string, RubbishManage> rubbishManageDic = new Dictionary<string, RubbishManage>();
    public static List<GiftBag> giftBagList = new List<GiftBag>();
    public static List<GiftBagItems> giftBagItemsList = new List<GiftBagItems>();
    public static List<DiamondWare> diamondWareList = new List<DiamondWare>();
    public static List<string> speekStr = new List<string>();

    public static void init()
    {
        // Local to init: group id to its "r_" fish count, used below to total each level.
        Dictionary<string, int> starNumDic = new Dictionary<string, int>();
        JSONNode starNode = JSON.Parse(Resources.Load("json/groups").ToString()).AsArray;
        for (int i = 0; i < starNode.Count; i++)//遍历竖阵
        {
            List<FishData> groupItems = new List<FishData>();
            string starId = starNode[i]["id"].Value;
            // Stops the whole loop, not just this entry, at the first id already loaded, so a
            // repeated init skips every group.
            if (fishsDic.ContainsKey(starId))
                break;
            int starCount = 0;
            JSONNode anyStarNode = starNode[i]["data"].AsArray;
                for (int j = 0; j < anyStarNode.Count; j++)//遍历竖阵详细数据
                {
                    JSONNode dataNode = anyStarNode[j];
                    FishData fishData = new FishData();
                    fishData._Id = dataNode["id"].Value;
                    // Invariant culture parses "1.5" the same on every device; a locale with comma
                    // decimals would otherwise reject or misread it.
                    fishData.size = Convert.ToSingle(dataNode["size"].Value, CultureInfo.InvariantCulture.NumberFormat);
                    fishData._Speed = Convert.ToSingle(dataNode["speed"].Value, CultureInfo.InvariantCulture.NumberFormat);
                    fishData._StartX = Convert.ToSingle(dataNode["x"].Value, CultureInfo.InvariantCulture.NumberFormat);
                    fishData._StartY = Convert.ToSingle(dataNode["y"].Value, CultureInfo.InvariantCulture.NumberFormat);
                    // Each fish gets a list holding exactly one anchor.
                    List<Vector2> anchors = new List<Vector2>();
                    Vector2 anchor = new Vector2(Convert.ToSingle(dataNode["anchor"]["x"].Value, CultureInfo.InvariantCulture.NumberFormat), Convert.ToSingle(dataNode["anchor"]["y"].Value, CultureInfo.InvariantCulture.NumberFormat));
                    anchors.Add(anchor);
                    fishData._Anthors = anchors;
                    fishData._MoveState = dataNode["moveState"].Value;
                    fishData._Style = dataNode["style"].Value;
                    if (starNode[i]["id"].Value.Equals("g_355"))
                    {
                        fishData.isFlow = dataNode["flow"].AsBool;
                    }
                    fishData.isFlow = dataNode["flow"].AsBool;
                    groupItems.Add(fishData);
                    // starCount counts only styles starting with "r_"; e.g. styles r_a, f_b, r_c
                    // give 2.
                    if (fishData._Style.StartsWith("r_"))
                    {
                        starCount++;
                    }
                }

            fishsDic.Add(starId, groupItems);
            starNumDic.Add(starId, starCount);
            int levelNo = starNode[i]["level"].AsInt;
            // Level 0 adds nothing. Groups sharing a level join a comma list; e.g. g_1 then g_2 at
            // level 3 give "g_1,g_2".
            if (levelNo != 0)
            {
                if (limitFishsDic.ContainsKey(levelNo))
                {
                    limitFishsDic[levelNo] = limitFishsDic[levelNo] + "," + starId;
                }
                else
                {
                    limitFishsDic.Add(levelNo, starId);
                }
            }
        }


        JSONNode levelNode = JSON.Parse(Resources.Load("json/level").ToString()).AsArray;
        for (int i = 0; i < levelNode.Count; i++)
        {
            List<string> levelGroups = new List<string>();
            // A level number already present stops the loop, as for groups.
            if (levelsDic.ContainsKey(i + 1))
                break;
            int starNum = 0;
            JSONNode anyLevelNode = levelNode[i].AsArray;
            for (int j = 0; j < anyLevelNode.Count; j++)
            {
                levelGroups.Add(anyLevelNode[j].Value);
                try
                {
                    // A group id missing from groups.json throws KeyNotFoundException, which is
                    // caught below. The id stays in the level's list but adds nothing to the
                    // total; e.g. g_1 (3) and g_2 (2) give 5.
                    starNum = starNum + starNumDic[anyLevelNode[j].Value];

                }
                catch (Exception)
                {
                    Debug.LogError("找不到阵型：" + anyLevelNode[j].Value);
                }
                
            }
            levelsDic.Add(i + 1, levelGroups);
            starsNumDic.Add(i + 1, starNum);

            // Runs once per level. The first call fills the catalogue, and later calls reparse
            // fishes.json and stop at its first id, which is already present. With no levels, the
            // catalogue stays empty.
            getTujian(false);
        }
        
        List<FishManage> fishManageList = JsonMapper.ToObject<List<FishManage>>(Resources.Load("json/fishManage").ToString());
        for (int i = 0; i < fishManageList.Count; i++)
        {
            FishManage fishManage = fishManageList[i];
            if (fishManageByStarDic.ContainsKey(fishManage.diff))
            {
                fishManageByStarDic[fishManage.diff].Add(fishManage);
            }
            else 
            {
                List<FishManage> list = new List<FishManage>();
                list.Add(fishManage);
                fishManageByStarDic.Add(fishManage.diff, list);
            }
            // A later entry with the same style, or the same nonzero levelNo, replaces the earlier
            // one.
            fishManageDic[fishManage.style] = fishManage;
            if (fishManage.levelNo != 0)
            {
                fishManageLevelDic[fishManage.levelNo] = fishManage;
            }
        }

        // Keyed by rubbishId, so a repeated id keeps the last entry.
        JSONNode rubbishNode = JSON.Parse(Resources.Load("json/rubbishManage").ToString());
        for (int i = 0; i < rubbishNode.Count; i++)
        {
            JSONNode item = rubbishNode[i];
            RubbishManage rubbish = new RubbishManage();
            rubbish.name = item["name"].Value;
            rubbish.rubbishId = item["rubbishId"].Value;
            rubbish.style = item["style"].Value;
            rubbishManageDic[rubbish.rubbishId] = rubbish;
        }

        UnityEngine.Object giftBagJsonObj = Resources.Load("json/giftBag");
        UnityEngine.Object itemsJsonObj = Resources.Load("json/giftBagItems");
        // These lists are replaced wholesale on each init, not appended to.
        giftBagList = JsonMapper.ToObject<List<GiftBag>>(giftBagJsonObj.ToString());
        giftBagItemsList = JsonMapper.ToObject<List<GiftBagItems>>(itemsJsonObj.ToString());
        diamondWareList = JsonMapper.ToObject<List<DiamondWare>>(Resources.Load("json/wares").ToString());
        speekStr = JsonMapper.ToObject<List<string>>(Resources.Load("json/speek").ToString());
    }

    /// <summary>
    /// Fills the catalogue tables from fishes.json. Without forced, an already loaded catalogue
    /// ends the loop at its first id and nothing changes. forced clears three tables first, so
    /// every entry, including its name and description in the current I18N.language, is rebuilt.
    /// </summary>
    public static void getTujian(bool forced)
    {
        JSONNode tujianNode = JSON.Parse(Resources.Load("json/fishes").ToString()).AsArray;

        // sortTujianFishId is not cleared, so after a forced reload each sort value keeps the id
        // it was first given.
        if (forced)
        {
            allTujian.Clear();
            levelTujian.Clear();
            tujianFishId.Clear();
        }

        for (int i = 0; i < tujianNode.Count; i++)
        {
            JSONNode dataNode = tujianNode[i];
            int fishId = dataNode["id"].AsInt;
            // Stops at the first id already present, so a duplicate id later in the file also ends
            // reading there.
            if (allTujian.ContainsKey(fishId))
                break;
            TujianFish tmpFish = new TujianFish();
            tmpFish.fishId = fishId;
            tmpFish.getDiff = dataNode["star"].AsInt;
            tmpFish.style = dataNode["style"].Value;
            tmpFish.appearLevel = dataNode["appear"].AsInt;
            tmpFish.sex = dataNode["sex"].Value;
            // Keys are the style plus a suffix; e.g. style f_1 looks up "<f_1_name>", and a
            // missing entry yields "<f_1_name:N/A>".
            tmpFish.name = I18N.text(tmpFish.style + "_name");
            tmpFish.desc = I18N.text(tmpFish.style + "_desc");
            tmpFish.sort = dataNode["sort"].AsInt;

            allTujian.Add(fishId, tmpFish);
            // The first fish wins for each sort value and for each style.
            if (!sortTujianFishId.ContainsKey(tmpFish.sort))
            {
                sortTujianFishId.Add(tmpFish.sort, tmpFish.fishId);
            }
            if (!tujianFishId.ContainsKey(tmpFish.style))
            {
                tujianFishId.Add(tmpFish.style, fishId);
            }
            // Only nonzero appear levels are recorded, keeping the first fish per level.
            if (tmpFish.appearLevel != 0 && !levelTujian.ContainsKey(tmpFish.appearLevel))
            {
                levelTujian.Add(tmpFish.appearLevel, tmpFish);
            }
        }
    }
}
