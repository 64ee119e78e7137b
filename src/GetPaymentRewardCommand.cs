using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class GetPaymentRewardCommand : SimpleCommand {
		private object[] obj_arr;
		public override void Execute (INotification notification)
		{
				obj_arr = (object[])notification.Body;
				if((bool)obj_arr[0]){
						UILayer.addPanel("prefabs/GetPaymentReward",new UILayer.CallBack(callBack));
				}else {
						UILayer.removePanel("GetPaymentReward");
				}
		}
				
		private void callBack(GameObject getPaymentReward) {
				GetPaymentRewardScript script = getPaymentReward.GetComponent<GetPaymentRewardScript>();
				// More than two entries selects the three-field form; the body then needs four
				// entries, or index 3 throws.
				if(obj_arr.Length>2){
						script.setRewardInfo(obj_arr[1].ToString(),obj_arr[2].ToString(),obj_arr[3].ToString());
				}else{
						script.setRewardInfo(obj_arr[1].ToString());
				}
		}
}
