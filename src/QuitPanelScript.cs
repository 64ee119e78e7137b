/*
 * Confirms or cancels quitting; the confirm button appears half a second after the panel wakes.
 */
using UnityEngine;
using PureMVC.Interfaces;

public class QuitPanelScript : MonoBehaviour {
	public GameObject tweenBtn;

	void cancel(){
		MainFacade.instance.SendNotification ("quit_game",false);
	}

	void confirm(){
		Application.Quit ();
	}

	void Awake(){
		Invoke ("btnAppear", 0.5f);
	}

	void btnAppear(){
		tweenBtn.SetActive (true);
	}

	public void overDown(){
	}
}
