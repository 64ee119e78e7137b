/*
 * Handles objects entering a trigger below the play area. An object named completeLevel sends
 * "complete_level". An entering item is destroyed by removing its parent, and for a new player any
 * item except type "k" first reports the current teaching step.
 */
using System;

using UnityEngine;


public class BotColliderCtrl : MonoBehaviour {

    public GameObject comboCompoment;
    public static bool groupIsMiss;
    void OnTriggerEnter(Collider collider){
		ItemView itemView = collider.GetComponent<ItemView> ();
        if (collider.name.Equals("completeLevel"))
        {
            MainFacade.instance.SendNotification("complete_level");
        }
        if (GameData.isNewPlayer && itemView != null && !itemView.itemType.Equals("k"))
        {
            MainFacade.instance.SendNotification("new_player_step", NewplayerTeach.step);
        }
        if (itemView != null)
        {
            GameObject.Destroy(collider.transform.parent.gameObject);
        }
	}
	void isMiss(ItemView itv){
		groupIsMiss = true;

		// The last character of fishType is parsed as a digit; a fishType that does not end in a
		// digit throws FormatException.
		int index = int.Parse (itv.fishType.Substring (itv.fishType.Length - 1));
		GameObject comboObj = NGUITools.AddChild (this.transform.parent.gameObject, comboCompoment);
		ComboView comboView = comboObj.GetComponent<ComboView> ();
		comboView.transform.Find ("ParticleCombo").gameObject.SetActive (false);
		comboView.effectFontNum = -1;
		comboView.gameObject.SetActive (true);
		comboView.goSpecial ();
	}
}
