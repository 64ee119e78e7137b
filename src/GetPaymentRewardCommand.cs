/*
 * Shows or hides the GetPaymentReward panel according to body[0]. When it is shown, the callback
 * passes setRewardInfo either body[1] alone or, if the array holds more than two items, body[1] to
 * body[3], all as strings.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class GetPaymentRewardCommand : SimpleCommand {
		private object[] body;
		public override void Execute (INotification notification)
		{
				body = (object[])notification.Body;
				if((bool)body[0]){
						UILayer.addPanel("prefabs/GetPaymentReward",new UILayer.CallBack(callBack));
				}else {
						UILayer.removePanel("GetPaymentReward");
				}
		}
				
		private void callBack(GameObject getPaymentReward) {
				GetPaymentRewardScript script = getPaymentReward.GetComponent<GetPaymentRewardScript>();
				if(body.Length>2){
						script.setRewardInfo(body[1].ToString(),body[2].ToString(),body[3].ToString());
				}else{
						script.setRewardInfo(body[1].ToString());
				}
		}
}
