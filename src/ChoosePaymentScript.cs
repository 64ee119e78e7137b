/*
 * When a payment method is picked, sends payInfo with to_payment, closes the chooser, and shows
 * the connection panel, which loadingEnd hides five seconds later.
 */
using UnityEngine;
using System.Collections;

public class ChoosePaymentScript : MonoBehaviour {
	public GameObject[] paymentMethods;

	public PayInfo payInfo;
	private void choosePay(GameObject go){
		MainFacade.instance.SendNotification ("to_payment",payInfo);
		// choose_payment carries a one-element object array whose false closes the chooser.
		object[] param = new object[1];
		param [0] = false;
		MainFacade.instance.SendNotification ("choose_payment",param);
		MainFacade.instance.SendNotification ("connection_panel",true);
		// The chooser is removed in this frame, so the wait runs on CountDownCtrl, which stays.
		GameMain.countDownCtrl.GetComponent<CountDown> ().StartCoroutine (loadingEnd ());
	}

	IEnumerator loadingEnd(){
		yield return new WaitForSeconds (5);
		MainFacade.instance.SendNotification ("connection_panel",false);
	}

	private void close(){
		object[] param = new object[1];
		param [0] = false;
		MainFacade.instance.SendNotification ("choose_payment",param);
	}
}
