using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class TuJianInfoCommand : SimpleCommand {
		object[] body;
		public override void Execute (INotification notification)
		{
				// Body is {bool show, int fish id, bool owned[, int item_level]}; closing sends
				// {false, ...}. Kept in a field so the load callback can still read it.
				body = (object[])notification.Body;
				if((bool)body[0]) {
						UILayer.addPanel("prefabs/TujianInfo",new UILayer.CallBack(callBack));
				}else {
						UILayer.removePanel("TujianInfo");
						// The fish book waits for this to put the opened fish back and swipe again,
						// and redraws its page, as counts may have changed behind the detail
						// (breeding, codes). A detail opened from the inventory (as TujianInfo
						// tells it) is not the book's.
						if(UILayer.dicPanels.ContainsKey("TujianPanel") && !UILayer.dicPanels.ContainsKey("ChooseProp")) {
								MainFacade.instance.SendNotification("tujian_swipe",false);
								MainFacade.instance.SendNotification("refresh_tujian");
						}
				}
		}
		private void callBack(GameObject tujianInfo){
				TujianInfo script = tujianInfo.GetComponent<TujianInfo>();
				script.chooseLevelNum = (int)body[1];
				script.hasFish = (bool)body[2];
				// Only the fish book sends the level; the other callers leave it at 0.
				if(body.Length > 3) {
						script.item_level = (int)body[3];
				}
				script.setFishInfo();
		}
}
