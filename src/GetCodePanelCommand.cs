/*
 * With body[0] true, adds GetCodePanel and shows body[1] as its code text. With false, removes the
 * panel and forwards the same body to tujian_info, so that handler also receives false in body[0].
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class GetCodePanelCommand : SimpleCommand {
		private object[] body;
		public override void Execute (INotification notification)
		{
				body = (object[])notification.Body;
				if((bool)body[0]){
						UILayer.addPanel("prefabs/GetCodePanel",new UILayer.CallBack(callBack));
				}else{
						UILayer.removePanel("GetCodePanel");
						MainFacade.instance.SendNotification("tujian_info",body);
				}
		}
		
		private void callBack(GameObject getCodePanel){
				getCodePanel.GetComponent<GetCodePanelScript>().code.text = body[1].ToString();
		}
}
