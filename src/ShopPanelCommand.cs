using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class ShopPanelCommand : SimpleCommand {
		
		private object[] obj_arr;
		public override void Execute (INotification notification)
		{
				// Body is {bool show, int tagType} (0 diamonds, 1 tickets); closing sends {false}.
				// tagType is read only once the shop has loaded. init switches the map's Pearls
				// balance to the tab's currency with "consume".
				obj_arr = (object[])notification.Body;
				if((bool)obj_arr[0]) {
						UILayer.addPanel("prefabs/ShopPanel",new UILayer.CallBack(callBack));
				}else {
						UILayer.removePanel("ShopPanel");
				}
		}
		
		private void callBack(GameObject shopPanel){
			ShopPanelScript script = shopPanel.GetComponent<ShopPanelScript>();
			script.tagType = (int)obj_arr[1];
			script.init();
		}
}
