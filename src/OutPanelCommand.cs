using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class OutPanelCommand : SimpleCommand {
		private string text;
		public override void Execute (INotification notification)
		{
				// Body is the message text; null closes the dialog. OutPanelScript acts on the text
				// when confirmed, so it is set exactly as sent.
				if(notification.Body != null) {
						text = notification.Body.ToString();
						UILayer.addPanel("prefabs/OutPanel",new UILayer.CallBack(callBack));
				}else {
						UILayer.removePanel("OutPanel");
				}
		}
		private void callBack(GameObject outPanel){
				outPanel.GetComponent<OutPanelScript>().infoLabel.text = text;
		}
}
