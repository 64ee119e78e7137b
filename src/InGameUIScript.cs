/*
 * Handles the pause and skill buttons during play. Awake registers notices, reads the user from
 * the MainData proxy and wires both clicks. A skill tap spends a "shandianqiu" item if one is
 * held, otherwise diamonds at a price that doubles each time, otherwise shows a message.
 * setSkillState then refreshes the icon and re-enables the button after half a second unless the
 * next price can't be paid. Other notifications show, hide or tween the buttons.
 */
using UnityEngine;
using System.Collections;
using System;
using PureMVC.Interfaces;
using System.Collections.Generic;

public class InGameUIScript : MonoBehaviour,IPanel {
    public GameObject setButton2;
    public GameObject skillButton;
    public static bool isInGamePlay = false;
    //玩家技能消耗钻石
    private GameObject skillBtnObj;

    private MainData mainData;
    private User user;

    private int skillTimes = 1;
    private int skillPrice = 5;
    public GameObject skillNumObj;
    public UILabel skillNumLabel;
    public GameObject diamondsObj;
    public UILabel diamondsLabel;

    void Awake()
    {
        list.Add("change_btn");
        list.Add("skill_restore");
        list.Add("choose_bubble");
		list.Add("game_over_level");
        new MediatorCreate(this);
        mainData = (MainData)MainFacade.instance.RetrieveProxy("gamedata_proxy");
        user = mainData.user;
        UIEventListener setEvent2 = UIEventListener.Get(setButton2);
        UIEventListener skillEvent = UIEventListener.Get(skillButton);
        setEvent2.onClick = gamePause;
        skillEvent.onClick = useSkill;
    }

    private void gamePause(GameObject go)
    {
        MainFacade.instance.SendNotification("game_pause", true);
    }

    private void useSkill(GameObject go)
    {
        skillBtnObj = go;
        // Disabled before paying so a second tap can't spend twice; the item and diamond paths
        // re-enable it through setSkillState.
        skillButton.GetComponent<UIButton>().isEnabled = false;

        if (mainData.userItemsDic.ContainsKey("shandianqiu") && mainData.userItemsDic["shandianqiu"].num > 0)
        {
            callBackSkill();
        }
        else if (user.diamonds - skillPrice >= 0)
        {
            callbackDiamonds();
        }
        else
        {
            MainFacade.instance.SendNotification("out_panel", I18N.text(1003));
        }

    }

    private void callbackDiamonds()
    {
        skillTimes++;
        user.diamonds -= skillPrice;
        // The price doubles after each diamond use: 5, 10, 20, 40.
        skillPrice *= 2;

        MainFacade.instance.SendNotification("use_skill");
        setSkillState();
        // The whole user is serialized to JSON under "user" so the diamond change survives a
        // restart.
        PlayerPrefs.SetString("user",JsonMapper.ToJson(user));
    }

    private void callBackSkill()
    {
        mainData.userItemsDic["shandianqiu"].num -= 1;
        MainFacade.instance.SendNotification("use_skill");       

        setSkillState();

        PlayerPrefs.SetString("userItems", JsonMapper.ToJson(mainData.userItemsDic));

    }
    //设置技能图标
    private void setSkillState()
    {
        // While any count is held under key 5, the count label is shown instead of the price and
        // the method returns early.
        if (EncapsulateUserItems.propsDic.ContainsKey(5) && EncapsulateUserItems.propsDic[5] > 0)
        {
            skillNumObj.SetActive(true);
            skillNumLabel.text = EncapsulateUserItems.propsDic[5].ToString();
            diamondsObj.SetActive(false);
            Invoke("fingerRestore", 0.5f);
            return;
        }
        else if (skillPrice > user.diamonds)
        {
            skillButton.GetComponent<UIButton>().isEnabled = false;
        }
        else
        {
            Invoke("fingerRestore", 0.5f);            
        }

        diamondsObj.SetActive(true);
        diamondsLabel.text = skillPrice.ToString();
        skillNumObj.SetActive(false);
        
    }

    void fingerRestore()
    {
        skillButton.GetComponent<UIButton>().isEnabled = true;
    }

    public void changeButton()
    {
        skillButton.SetActive(false);
        if (isInGamePlay)
        {
            setButton2.SetActive(false);
        }else{
			setButton2.SetActive(false);
		}
    }

    #region PureMVC接口	
	public void receiveNotice(INotification notification)
    {

		String notiName = notification.Name;
        if (notiName == "change_btn")
        {
            changeButton();
            return;
        }
        else if (notiName == "skill_restore")
        {
            float time = (float)notification.Body;
            // Invoked by method name; a later choose_bubble cancels it.
            Invoke("skillRestore", time);
        }
        else if (notiName == "choose_bubble") //负责出场展示用
        {
            CancelInvoke("skillRestore");
            skillButton.SetActive(true);
            setSkillState();
			// The pause button stays hidden for new players.
			setButton2.SetActive(!GameData.isNewPlayer);
            return;
        }
		else if(notiName == "game_over_level")//闯关成功tween动画
		{
			setButton2.GetComponent<TweenPosition>().enabled = true;
            skillButton.GetComponent<TweenPosition>().enabled = true;
		}

    }
	#endregion

	#region IPanel接口实现
    private IList<String> list = new List<String>();
    public IList<String> noticeList()
    {
        return list;
    }
	#endregion
}
