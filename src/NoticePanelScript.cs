/*
 * Sets up a notice panel with one language-dependent image, an empty title and text, a close
 * notification and a link that toLink opens.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class NoticePanelScript : MonoBehaviour {
	public UILabel text;
	public UILabel buttonText;
	public UILabel title;
	public GameObject[] imgs;
	[HideInInspector]
	public string link;

	void Awake () {
		// All images are hidden first, then zh_CN shows index 0 and any other language shows index
		// 1, so the array needs at least two entries.
		for (int i = 0; i < imgs.Length; i++) {
			imgs [i].SetActive (false);
		}
		if (I18N.language.Equals ("zh_CN")) {
			imgs [0].SetActive(true);
		}else{
			imgs [1].SetActive(true);
		}
		text.enabled = true;
	}

	// Use this for initialization
	void Start () {
		NoticeModel nm = (NoticeModel)MainFacade.instance.RetrieveProxy ("NoticeModel_PROXY");
		string LanguagePath = "<"+I18N.language+">";
		string title_str = "";
		string text_str = "";
		title.text = title_str;
		text.text = text_str;
	}

	void close(){
		MainFacade.instance.SendNotification ("notice_panel",false);
	}

	public void toLink(){
		Application.OpenURL (link);
	}
}
