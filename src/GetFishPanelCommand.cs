using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class GetFishPanelCommand : SimpleCommand {
		public override void Execute (INotification notification)
		{
				// Body is {bool show, UserItems}; closing sends {false}. A batch arrives as one
				// notice per item in the same frame (type "run" on the last one), so each item
				// gets its own panel on UILayer's stack: the first is shown, the others wait
				// inactive, and removePanels shows the next one when the shown one closes.
				object[] body = (object[])notification.Body;
				if((bool)body[0]) {
						GameObject getFishPanel = UILayer.addPanels("prefabs/GetFishPanel");
						// rewardInfo credits diamonds and tickets at once, shown or waiting.
						getFishPanel.GetComponent<GetFishPanelScript>().rewardInfo((UserItems)body[1]);
						if(UILayer.dicPanelList["GetFishPanel"].Count > 1) {
								getFishPanel.SetActive(false);
						}
				}else {
						UILayer.removePanels("GetFishPanel");
				}
		}
}
