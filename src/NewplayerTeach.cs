/*
 * Runs the tutorial steps. Each "new_player_step" hides every child of items, stores the step in
 * the static field, stops the camera and shows the matching text. teachStep hides that text and
 * restarts the camera; on step 1 it schedules winBlock, which sends step 3 after five seconds
 * unless another step notice cancels it. startGame records the tutorial as done in PlayerPrefs and
 * moves to level selection.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using System;

public class NewplayerTeach : MonoBehaviour,IPanel
{
	public GameObject[] text;
	public Transform items;
	
	public static int step;
	
	private int stepLabel;
	public UILabel progress;
	
	void Awake()
	{
		list.Add("new_player_step");
		new MediatorCreate(this);
	}
	
	void startGame()
	{
		GameMain.fg.SetActive(true);
		PlayerPrefs.SetInt("isNewPlayer",1);
		GameData.isNewPlayer = false;
		GameMain.isUseReturnBtn = true;
		UILayer.removePanel("GamePlay");
		MainFacade.instance.SendNotification("choose_level");
	}
	
	void teachStep()
	{
		Invoke("invokeFinger",0.2f);
		text[step].SetActive(false);
		MainFacade.instance.SendNotification("item_stage_change",true);
		CameraData._targetCameraSpeed = 0.6f;
		CameraData.speed = 0.1f;
		if(step==1){
			Invoke("winBlock",5.0f);
		}
	}
	
	void invokeFinger()
	{
		GameMain.fg.SetActive(true);
	}

	void winBlock()
	{
		stepLabel++;		
		MainFacade.instance.SendNotification("new_player_step",3);
	}
	
	#region PureMVC接口
    public void receiveNotice(INotification notification)
    {
        String notiName = notification.Name;   
        if (notiName == "new_player_step")
		{
			// Once step 4 is stored, all later step notices are ignored.
			if(step!=4){//最后一步不执行
				CancelInvoke("winBlock");
				for (int i=0; i<items.childCount; i++)
				{
					items.GetChild(i).gameObject.SetActive(false);
				}
				step = (int)notification.Body;
				// Example: step 3 gives level 2; step 0 gives level 0.
				GameData.level = step-1<0 ? 0 : step-1;
				
				if(step!=0)
				{
					GameMain.fg.SetActive(false);
				}
				if(step==1){
					text[0].SetActive(false);
				}
				CameraData._targetCameraSpeed = 0;
				CameraData.speed = 0;
				// text must hold at least step+1 entries.
				text[step].SetActive(true);
				
				if(step==4)
				{
					// Only steps 3 and 4 set the counter; other steps show the last value.
					stepLabel = 2;
				}else if(step==3)
				{
					stepLabel = 1;
				}
				
				progress.text =  stepLabel.ToString();
			}
			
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
