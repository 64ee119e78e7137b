/*
 * show activates the shell object, and showEnd then enables its open label.
 */
using UnityEngine;


public class ShellCtrl : MonoBehaviour {
	public UILabel openLabel;
	
	public void show(){
		gameObject.SetActive (true);
	}
	
	public void showEnd(){
		openLabel.enabled = true;
	}
}
