/*
 * Sends a typed code to the server and then plays out the reward. get posts the input text and the
 * cached user's id to fishes/getFish.html with the connection panel shown. callBack hides that
 * panel and, on a codeError reply, only posts text 1134. Otherwise it rebuilds user and item data
 * from the reply, adds fish and rubbish counts to the shared item dictionary, saves that
 * dictionary to PlayerPrefs and swaps the info view for the bottle view. openBottle runs after
 * callBack and sends each decoded item to the get-fish panel.
 */
using UnityEngine;
using System.Collections.Generic;
using com.almetor.core;

public class InputCodePanelScript : MonoBehaviour
{
    public UIInput inputInfo;
    public GameObject info;
    public GameObject bottle;
    public GameObject bottlePanel;
    public GameObject clickLabel;
    private int fishNo;
    private User user;
    /// <summary>
    /// callBack fills this in reply order and openBottle reads it; nothing here empties it.
    /// </summary>
    private List<UserItems> userItemList = new List<UserItems>();
    private void Awake()
    {
        // Caches the user held by the gamedata_proxy, because get needs its user_id for the
        // request.
        MainData mainData = (MainData)(MainFacade.instance.RetrieveProxy("gamedata_proxy"));
        user = mainData.user;
    }
    void get()
    {
        string code = inputInfo.value;
        // The connection panel stays up until callBack hides it.
        MainFacade.instance.SendNotification("connection_panel", true);
        // Sends the input text as it stands as code=, together with userId=; the reply string goes
        // to callBack.
        HttpResponse.sendByJava("fishes/getFish.html", this.callBack, new object[] { "code=" + code, "userId=" + user.user_id });
    }

    void callBack(string json)
    {
        MainFacade.instance.SendNotification("connection_panel", false);
        SimpleJSON.JSONNode rootNode = SimpleJSON.JSON.Parse(json);
        // AsBool on a missing key gives false, so only a reply that sets codeError stops here.
        if (rootNode["codeError"].AsBool)
        {
            MainFacade.instance.SendNotification("out_panel", I18N.text(1134));
            return;
        }
        // Closes the prop panel and blocks the return button until openBottle sets it back to
        // true.
        MainFacade.instance.SendNotification("prop_panel", new object[] { false });
        GameMain.isUseReturnBtn = false;
        SimpleJSON.JSONNode resultNode = SimpleJSON.JSON.Parse(json);
        // fishNode holds the comma-separated reward lists that the loop below decodes.
        SimpleJSON.JSONNode fishNode = resultNode["fishCode"];

        Debug.Log("fishCode.json - > " + json);
        // User items and the user are rebuilt from the reply before "consume" is sent, so
        // listeners read the new values. The one user takes no balance from it: GetFishPanelScript
        // credits a code's diamonds and tickets.
        EncapsulateUserItems.init(resultNode);
        user = EncapsulateUser.encapsulation(resultNode);
        MainFacade.instance.SendNotification("consume");
        // The four lists are parallel, and entry i of each describes one item. For example,
        // item_type "1,2", style "7,3" and num "1,4" give a fish with allTujian[7].style and count
        // 1, plus rubbish "laji_3" with count 4. An entry that is not an integer makes int.Parse
        // throw.
        string[] item_type_arr = fishNode["item_type"].Value.Split(',');
        string[] num_arr = fishNode["num"].Value.Split(',');
        string[] style_arr = fishNode["style"].Value.Split(',');
        string[] item_level_Arr = fishNode["item_level"].Value.Split(',');
        for (int i = 0; i < item_type_arr.Length; i++)
        {
            UserItems userItems = new UserItems();
            int type = int.Parse(item_type_arr[i]);
            // Type 1 is an allTujian index with a level, type 2 gets the laji_ prefix, and any
            // other type keeps the raw style.
            if (type == 1)
            {
                userItems.item_style = LevelArrayJson.allTujian[int.Parse(style_arr[i])].style;
                userItems.item_level = int.Parse(item_level_Arr[i]);
            }
            else if (type == 2)
            {
                userItems.item_style = "laji_" + style_arr[i];
            }
            else
            {
                userItems.item_style = style_arr[i];
            }
            userItems.num = int.Parse(num_arr[i]);
            userItems.item_type = type;
            // Fish and rubbish are stored: an owned style gains the count, a new one gets an entry.
            if (type == 1 || type == 2)
            {
                if (EncapsulateUserItems.userItemsDic.ContainsKey(userItems.item_style))
                {
                    EncapsulateUserItems.userItemsDic[userItems.item_style].num += userItems.num;
                }
                else
                {
                    // The new entry copies the id from the rebuilt user; item_level stays 0 for
                    // rubbish, since only type 1 sets it.
                    EncapsulateUserItems.userItemsDic.Add(userItems.item_style, new UserItems { user_id = user.user_id, item_style = userItems.item_style, item_type = type, num = userItems.num, item_level = userItems.item_level });
                }
            }
            // Every type is queued for openBottle, including types the dictionary does not store.
            userItemList.Add(userItems);
        }
        // Persists the whole dictionary, so the saved counts already include this reward.
        PlayerPrefs.SetString("userItems", JsonMapper.ToJson(EncapsulateUserItems.userItemsDic));
        info.SetActive(false);
        bottlePanel.SetActive(true);
    }

    void openBottle(GameObject go)
    {
        GameMain.isUseReturnBtn = true;
        clickLabel.SetActive(false);
        // The clicked object's collider is turned off so the bottle opens only once.
        go.GetComponent<BoxCollider>().enabled = false;
        bottle.GetComponent<Animator>().enabled = false;
        bottle.transform.localRotation = Quaternion.identity;
        bottle.transform.GetChild(0).gameObject.SetActive(true);
        for (int i = 0; i < userItemList.Count; i++)
        {
            object[] param = new object[]{true, userItemList[i]};
            // Only the last item is sent with the extra run argument, so the get-fish panel
            // receives run once, with the final item.
            if (i == (userItemList.Count - 1))
            {
                MainFacade.instance.SendNotification("get_fish_panel", param, "run");
            }
            else
            {
                MainFacade.instance.SendNotification("get_fish_panel",param);
            }
        }
        bottlePanel.SetActive(false);
    }

    void link()
    {
        MonoBehaviorFactory.getInstance<LinkCommunityScript>();
    }

    void closeLoading()
    {
        MainFacade.instance.SendNotification("connection_panel", false);
        
    }

    void close()
    {
        MainFacade.instance.SendNotification("input_code", false);
    }
}
