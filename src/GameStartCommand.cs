/*
 * Starts a run in two stages: the notification shows the loading screen, and one second later
 * showGame resets the camera, boss, game and buff data. It then adds the GamePlay and InGameUI
 * panels and removes the menu panels. Music restarts half a second after that, and the InGameUI
 * callback sends change_btn.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using com.almetor.core;

public class GameStartCommand : SimpleCommand {
		
		private int needStrength;
		public override void Execute (INotification notification)
		{
			MainFacade.instance.SendNotification("loading_game",true);
			DelayInvoke.call(new Invokee(showGame),1,"gameStart");
		}
		
		private void showGame(){
			CameraData.stop();
			BossData.init();
			GameData.init();
			// Every run starts with BuffData.HP at 1, whatever the previous run left.
			BuffData.HP = 1;
			UILayer.addPanel("prefabs/GamePlay");
			UILayer.addPanel("prefabs/InGameUI", new UILayer.CallBack(callBack));
			UILayer.dicPanels["BlackBoard"].SetActive(false);
			UILayer.removePanel("LimitGamePanel");
			UILayer.removePanel("RankList");
			UILayer.removePanel("ChooseLevels");
			UILayer.removePanel("Strength");
			UILayer.removePanel("LevelGamePanel");
			UILayer.removePanel("MainButtons");
			UILayer.removePanel("InputNicknamePanel");
			MainFacade.instance.SendNotification("main_map",new object[] {false});
			InGameUIScript.isInGamePlay = true;
			GameMain.reset();
			GameMain.isFinger = true;
			GameMain.musicClip.Stop();
			DelayInvoke.call(new Invokee(playerMusic),0.5f,"music");
		}
		
		private void callBack(GameObject go){
			MainFacade.instance.SendNotification("change_btn");
		}
		
		private void playerMusic() {
			GameMain.musicClip.clip = Resources.Load("sounds/music",typeof(AudioClip)) as AudioClip;
			GameMain.musicClip.Play();
		}
}
