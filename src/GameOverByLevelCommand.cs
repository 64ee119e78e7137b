using PureMVC.Interfaces;
using PureMVC.Patterns;
using System;
using com.almetor.core;
using UnityEngine;

public class GameOverByLevelCommand: SimpleCommand {
		
		public override void Execute (INotification notification)
		{
				// game_over_level carries no body: PassLevelScript reads the round's result from
				// GameData. The level end can be reported more than once; the panel gateway and the
				// keyed delay keep it to one PassLevel.
				GameMain.musicClip.Stop();
				// NoClick blocks input during the one-second wait; PassLevelScript removes it.
				UILayer.addPanel("prefabs/NoClick");
				GameMain.isUseReturnBtn = false;
				GameMain.isFinger = false;
				GameMain.isStart = false;
				CameraData.stop();
				UILayer.removePanel("InGameUI");
				DelayInvoke.call(new Invokee(gameOverLevel),1,"gameOverLevel");
				GC.Collect();
		}
		
		private void gameOverLevel() {
				UILayer.addPanel("prefabs/PassLevel",new UILayer.CallBack(callBackPassLevel));
				UILayer.dicPanels["BlackBoard"].SetActive(true);
		}
	
		private void callBackPassLevel (GameObject go) {
				go.SetActive(true);
		}
}
