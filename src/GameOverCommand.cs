/*
 * Ends a run by stopping the music, blocking input with the NoClick panel, clearing the GameMain
 * play flags, removing the in-game UI and keeping the notification's ScoreStatis. One second later
 * the Settlement panel is added and BlackBoard is shown. Once the panel loads, its script receives
 * the stored statistics.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System;
using Boomlagoon.JSON;
using com.almetor.core;
using UnityEngine;

public class GameOverCommand: SimpleCommand {
		
		private GameObject settlement;
		private ScoreStatis scoreStatis;
		
		public override void Execute (INotification notification)
		{
				GameMain.musicClip.Stop();
				UILayer.addPanel("prefabs/NoClick");
				GameMain.isUseReturnBtn = false;
				GameMain.isFinger = false;
				GameMain.isStart = false;
				CameraData.stop();
				UILayer.removePanel("InGameUI");
				scoreStatis = (ScoreStatis)notification.Body;
				// scoreStatis has to be stored before this delayed call, because gameOver and the
				// settlement callback both read it later.
				DelayInvoke.call(new Invokee(gameOver),1,"gameOver");
				GC.Collect();
		}
		
		private void gameOver() {
				UILayer.addPanel("prefabs/Settlement",new UILayer.CallBack(callBackSettlement));
				UILayer.dicPanels["BlackBoard"].SetActive(true);
		}
	
		private void callBackSettlement (GameObject go) {
				settlement = go;
				settlement.GetComponent<SettlementScript>().scoreStatis = scoreStatis;
				User user = ((MainData)MainFacade.instance.RetrieveProxy("gamedata_proxy")).user;
				settlement.SetActive(true);
		}
		private void callBackRewardBox(string json){
				MainFacade.instance.SendNotification("connection_panel",false);
				PlayerPrefs.SetInt("package",1);
				EncapsulateUserItems.retrieveUserItems(json);
				settlement.SetActive(true);
		}
}
