/*
 * Makes two buttons act as a pair: clicking one disables it and enables the other, and the first
 * starts disabled.
 */
using UnityEngine;
using PureMVC.Interfaces;

public class RankButtonCheckBox : MonoBehaviour {
	public UIButton swfButton1;
	public UIButton swfButton2;

	void Awake(){
		UIEventListener.Get (swfButton1.gameObject).onClick = button1;
		UIEventListener.Get (swfButton2.gameObject).onClick = button2;
		swfButton1.isEnabled = false;
	}

	void button1(GameObject go){
		swfButton1.isEnabled = false;
		swfButton2.isEnabled = true;
	}

	void button2(GameObject go){
		swfButton1.isEnabled = true;
		swfButton2.isEnabled = false;
	}
}
