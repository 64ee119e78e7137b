using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class StorePanelCommand : SimpleCommand {
		public override void Execute (INotification notification)
		{
				// Body is a bool: true opens the new-player story, false closes it.
				if((bool)notification.Body) {
						// The story follows the welcome screen, which nothing else removes.
						UILayer.removePanel("Weicome");
						UILayer.addPanel("prefabs/StorePanel",new UILayer.CallBack(callBack));
				}else {
						UILayer.removePanel("StorePanel");
				}
		}
		private void callBack(GameObject storePanel){
				// choose_level showed the loading screen; here nothing else hides it.
				MainFacade.instance.SendNotification("loading_game",false);
		}
}
