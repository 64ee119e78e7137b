/*
 * Handles a message panel's confirm by comparing the shown label text with several localized
 * strings. Each check runs independently of the others, and the panel is then always closed with
 * an out_panel notification.
 */
using UnityEngine;
using PureMVC.Interfaces;

public class OutPanelScript : MonoBehaviour {
	public UILabel infoLabel;
	public GameObject tweenBtn;

	void confirm(){
		removePanel ();
	}
	
	void removePanel(){
		string message = infoLabel.text;
		UILayer.dicPanels.ContainsKey ("BuyStrengthPanel");
		if (message.Equals (I18N.text (1003))) {
			MainFacade.instance.SendNotification ("buy_strength",true);
		}
		if (message.Equals (I18N.text (1042))) {
			MainFacade.instance.SendNotification ("get_strength",true);
		}
		if (message.Equals (I18N.text (1218))) {
			Application.Quit ();
		}
		if (message.Equals (I18N.text (1250))) {
			MainFacade.instance.SendNotification ("choose_tujian",new object[]{false});
		}
		MainFacade.instance.SendNotification ("out_panel",null);
	}

	void Awake(){
		// The button appears half a second after the panel wakes, or at once when overDown is
		// called.
		Invoke ("btnAppear", 0.5f);
	}

	void btnAppear(){
		tweenBtn.SetActive (true);
	}

	public void overDown(){
		tweenBtn.SetActive (true);
	}
}
