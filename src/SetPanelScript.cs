/*
 * Settings panel opened during a pause. OnEnable plays the slide-in tween and loads both sliders
 * from GameMain. The slider callbacks apply each volume at once, and music also goes to the
 * playing clip. close saves both values to PlayerPrefs and unpauses the game 0.1 seconds later.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;

public class SetPanelScript : MonoBehaviour
{
	public TweenPosition tp;

	private bool isClose = false;

	public GameObject btnCtrl;

	public GameObject closeBtn;

	public GameObject languageBtn;

	public UISlider sound;

	public UISlider music;

	void OnEnable()
	{
		tp.duration = 0.4f;
		tp.Play();

		sound.value = GameMain.soundVol;
		music.value = GameMain.musicVol;

		btnAppear();
	}

	private bool _isStart = false;

	public UILabel bubbleNumber;

	void Start()
	{
		User user = ((MainData)MainFacade.instance.RetrieveProxy("gamedata_proxy")).user;	
		bubbleNumber.text = user.user_id;
	}

	private void btnAppear()
	{
		// Game-only buttons appear only while a run is in progress.
		btnCtrl.SetActive(InGameUIScript.isInGamePlay);
		closeBtn.SetActive(true);
	}

	void close(GameObject go)
	{
		PlayerPrefs.SetFloat("sound", sound.value);
		// The change flag is set only for a value other than 1.0; moving back to 1.0 later does
		// not clear it.
		if (sound.value != 1.0f)
		{
			PlayerPrefs.SetString("soundChange","true");
		}
		PlayerPrefs.SetFloat("music", music.value);
		if (music.value != 1.0f)
		{
			PlayerPrefs.SetString("musicChange","true");
		}
		Invoke("delayClose",0.1f);
	}

	void delayClose()
	{
		MainFacade.instance.SendNotification("game_pause",false);
	}

	void replay()
	{
		MainFacade.instance.SendNotification("game_pause",false);
		MainFacade.instance.SendNotification("game_replay");
	}
	
	void homePage()
	{
		MainFacade.instance.SendNotification("choose_level");
	}

	void language()
	{
		MainFacade.instance.SendNotification("change_language",true);
	}

	public void soundChange()
	{
		GameMain.soundVol = sound.value;
	}

	public void musicChange()
	{
		GameMain.musicVol = music.value;
		GameMain.musicClip.volume = GameMain.musicVol;
	}

	IList<string> list = new List<string>();
}
