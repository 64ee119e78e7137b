/*
 * Shows the fish codes the user still holds, three per page. Start requests them, and callBack
 * copies the reply array into itemList and sets the page count. getItems rebuilds the visible page
 * from a fresh copy of the grid template and reveals it after 0.2 s. pageUp and pageDown move the
 * pager and rebuild only when checkCurrentPage accepts the new page.
 */
using UnityEngine;
using SimpleJSON;
using System.Collections.Generic;
using com.almetor.core;

public class FishCodePanelScript : MonoBehaviour {

    /// <summary>
    /// Holds every returned item; pages pick entries out of it through the pager's indices.
    /// </summary>
    private List<JSONNode> itemList = new List<JSONNode>();

    private User user;

    public GameObject cloneFish;

    public GameObject grid;

    public GameObject haveNotCode;

    private PageCtrlScript pageCtrlScript;

    public GameObject up, down;

    private GameObject currentGrid;

    void Awake()
    {
        user = ((MainData)MainFacade.instance.RetrieveProxy("gamedata_proxy")).user;
        pageCtrlScript = MonoBehaviorFactory.getInstance<PageCtrlScript>(this.gameObject);
        pageCtrlScript.onePageCount = 3;
        pageCtrlScript.prevPage = up;
        pageCtrlScript.nextPage = down;
    }
    
    void Start ()
    {
        HttpResponse.sendByJava("fishes/surplus_fishes_code.html", callBack, "userId=" + user.user_id);
    }

    void callBack(string json)
    {
        // On a failed connection the panel closes itself after reporting the break.
        if (json.Equals("error"))
        {
            MainFacade.instance.SendNotification("connection_break");
            MainFacade.instance.SendNotification("fishescodes_panel", false);
            return;
        }
        JSONNode jsonArray = JSON.Parse(json).AsArray;
        // An empty reply shows the no-code notice, yet getItems still runs and builds an empty
        // grid.
        if (jsonArray.Count <= 0)
        {
            haveNotCode.SetActive(true);
        }
        else
        {
            haveNotCode.SetActive(false);
            pageCtrlScript.getPageCount(jsonArray.Count);
            for (int i = 0; i < jsonArray.Count; i++)
            {
                itemList.Add(jsonArray[i]);
            }
        }
        getItems();
    }

    private void getItems()
    {
        // Each page gets a new copy of the template grid and the previous copy is destroyed, so
        // rows from an earlier page never remain.
        if(currentGrid != null)
        {
            UnityEngine.Object.Destroy(currentGrid);
        }
        GameObject clone = NGUITools.AddChild(grid.transform.parent.gameObject, grid);
        clone.transform.localPosition = grid.transform.localPosition;
        currentGrid = clone;
        float localx = 0;
        for (int i = 0; i < pageCtrlScript.getLength(itemList.Count); i++)
        {
            int index = pageCtrlScript.getIndex(i);
            // The item's style number selects the fish entry in LevelArrayJson.allTujian.
            TujianFish tf = LevelArrayJson.allTujian[itemList[index]["style"].AsInt];
            FishInfo fi = NGUITools.AddChild(currentGrid, cloneFish).GetComponent<FishInfo>();
            fi.fishId.text = "No." + tf.fishId;
            fi.name.text = I18N.text(tf.style +"_name");
            fi.fish_face.spriteName = tf.style;
            fi.fish_face.gameObject.AddComponent<TujianAtlasCtrl>();
            fi.fish_face.MakePixelPerfect();
            if (tf.sex.Equals("m"))
            {
                fi.fish_sex.spriteName = "sex_m";
            }
            else
            {
                fi.fish_sex.spriteName = "sex_f";
            }
            fi.fish_sex.MakePixelPerfect();
            fi.fish_sex.transform.localScale = Vector3.one * 0.7f;
            // All five stars are hidden first, then the first getDiff of them are shown.
            for(int j = 0; j < 5; j ++)
            {
                fi.stars[j].SetActive(false);
            }
            for(int j = 0; j < tf.getDiff; j ++)
            {
                fi.stars[j].SetActive(true);
            }
            // The star row moves right by 12.5 for each unlit star to stay centred. A difficulty
            // of 2 gives 37.5; a difficulty of 5 gives 0.
            switch (tf.getDiff)
            {
                case 1:
                    localx = 50;
                    break;
                case 2:
                    localx = 37.5f;
                    break;
                case 3:
                    localx = 25;
                    break;
                case 4:
                    localx = 12.5f;
                    break;
                case 5:
                    localx = 0;
                    break;
            }
            fi.star_move.localPosition = new Vector3(fi.star_move.localPosition.x + localx, fi.star_move.localPosition.y, 0);
            fi.fish_code.text = itemList[index]["fish_code"].Value;
            fi.gameObject.SetActive(true);
        }
        currentGrid.GetComponent<UIGrid>().repositionNow = true;
        // The delay gives the grid time to reposition before the pager updates its buttons and the
        // page becomes visible.
        Invoke("delayShowFishesCode", 0.2f);
    }

    private void delayShowFishesCode()
    {
        pageCtrlScript.pageTurnState();
        currentGrid.SetActive(true);
    }

	public void pageUp()
    {
        pageCtrlScript.currentPage--;
        if(pageCtrlScript.checkCurrentPage())      
        {
            getItems();
        }        
    }

    public void pageDown()
    {
        pageCtrlScript.currentPage++;
        if (pageCtrlScript.checkCurrentPage())
        {
            getItems();
        }
    }

    public void copy(FishInfo fishInfo)
    {
        Debug.Log(fishInfo.fish_code.text);
    }

    void close()
    {
        MainFacade.instance.SendNotification("fishescodes_panel", false);
    }

}
