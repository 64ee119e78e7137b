/*
 * Opens or closes the payment panel, depending on a flag, and passes the created panel its payment
 * details.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;


public class ChoosePaymentCommand : SimpleCommand
{
	private object[] body;
	public override void Execute (INotification notification)
	{

		body = (object[])notification.Body;
		// The body must be an array: index 0 chooses add or remove, index 1 holds the PayInfo.
		if ((bool)body [0]) {
			UILayer.addPanel ( "prefabs/ChoosePayment" , callBack);
		}else{
			UILayer.removePanel ("ChoosePayment");
		}
	}

	void callBack(GameObject choosePayment){
		choosePayment.GetComponent<ChoosePaymentScript> ().payInfo = (PayInfo)body [1];
	}


}
