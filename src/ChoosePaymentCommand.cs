using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;


public class ChoosePaymentCommand : SimpleCommand
{
	private object[] obj_arr;
	public override void Execute (INotification notification)
	{

		// The body is {bool show, PayInfo}. It is kept because callBack reads element 1 later.
		obj_arr = (object[])notification.Body;
		if ((bool)obj_arr [0]) {
			UILayer.addPanel ( "prefabs/ChoosePayment" , callBack);
		}else{
			UILayer.removePanel ("ChoosePayment");
		}
	}

	void callBack(GameObject choosePayment){
		choosePayment.GetComponent<ChoosePaymentScript> ().payInfo = (PayInfo)obj_arr [1];
	}


}
