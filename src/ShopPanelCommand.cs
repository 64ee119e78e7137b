using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class ShopPanelCommand : SimpleCommand {
		
		private object[] body;
		public override void Execute (INotification notification)
		{
				// Body is {bool show, int tagType} (0 diamonds, 1 tickets); closing sends {false}.
				// tagType is read only once the shop has loaded. init switches the map's Pearls
				// balance to the tab's currency with "consume".
				body = (object[])notification.Body;
				if((bool)body[0]) {
						UILayer.addPanel("prefabs/ShopPanel",new UILayer.CallBack(callBack));
				}else {
						UILayer.removePanel("ShopPanel");
				}
		}
		
		private void callBack(GameObject shopPanel){
			ShopPanelScript script = shopPanel.GetComponent<ShopPanelScript>();
			script.tagType = (int)body[1];
			script.init();
		}
}
