using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class MainMapCommand : SimpleCommand {
		public override void Execute (INotification notification)
		{
				// Body is {bool show, UILayer.CallBack}. The callback gets the map once it is in
				// UILayer.dicPanels["MainMap"]; closing sends only {false}.
				object[] body = (object[])notification.Body;
				if((bool)body[0]) {
						// The map follows the welcome screen, which nothing else removes.
						UILayer.removePanel("Weicome");
						UILayer.addPanel("prefabs/MainMap",(UILayer.CallBack)body[1]);
						// The balance and the ship view's bottom bar come with the map:
						// choose_level removes both before it reopens the map, and MainMapScript
						// only adds the bar again when it switches back to the ship view.
						UILayer.addPanel("prefabs/Pearls",new UILayer.CallBack(callBackPearls));
						UILayer.addPanel("prefabs/MainButtons");
				}else {
						UILayer.removePanel("MainMap");
				}
		}

		private void callBackPearls(GameObject pearls){
			PearlsScript script = pearls.GetComponent<PearlsScript>();
			script.reset();
		}
}
