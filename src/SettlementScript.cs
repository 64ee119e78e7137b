/*
 * End-of-run results screen. Start compares the run's score with the user's best, and a higher
 * score plays a sound, flashes stars, shows a crown and becomes the new best. The run also earns
 * tickets, and the user is then persisted. share saves a screenshot, waits, reads it back and
 * hands the PNG and a localized text to the Weibo component. tijiao submits the score to the
 * server, and subInfo saves the user locally when the reply comes.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using PureMVC.Interfaces;
using System.Collections.Generic;
using SimpleJSON;

public class SettlementScript : MonoBehaviour,IPanel
{

	public GameObject staticsInfo;

	public UILabel bestLabel;

	public GameObject bestDistanceCrown;

	public GameObject settlementPanel;

	public GameObject starFlash;

	public ScoreStatis scoreStatis;

	public UILabel distanceNum;

	public SubmitInfo subinfo = null;

	private User user;
	
	private AudioClip best;

	private string path;

	public UILabel boxCount;

	void Awake()
	{
		best = (Resources.Load ("sounds/best",typeof(AudioClip))) as AudioClip;
	}

	void Start()
	{
		Invoke("btnAppear", 0.5f);

		MainData mainData = (MainData)MainFacade.instance.RetrieveProxy("gamedata_proxy");

		user = mainData.user;

		// Without scoreStatis only the delayed button reveal runs.
		if (scoreStatis != null)
		{
			distanceNum.text = scoreStatis.scores+"";

			// Strictly greater counts as a new best; a tie shows "BEST:" with the old value.
			if (user.scores < scoreStatis.scores)
			{
				AudioSource bestSound = NGUITools.PlaySound(best);
				bestSound.volume = GameMain.soundVol;
				starFlash.SetActive(true);
				Invoke("delayBestShow", 0.5f);
				user.scores = scoreStatis.scores;
				bestLabel.text = "NEW BEST";
			}
			else
			{
				bestLabel.text = "BEST:" + user.scores;
			}

			// Integer division: a score of 47 gives 4 tickets, and any score under 10 gives none.
			int showTickets = scoreStatis.scores / 10;

			boxCount.text = showTickets+"";

			user.tickets += showTickets;

			Invoke("removeNoClick",0.5f);

			GameMain.isUseReturnBtn = true;


			// Persisting comes after the best score and tickets are updated, so both are saved.
			mainData.persistence();
		}
	}

	void delayBestShow()
	{
		bestDistanceCrown.SetActive(true);
	}

	private void removeNoClick()
	{
		UILayer.removePanel("NoClick");
	}
	/// <summary>
	/// Rebuilds the user from a JSON node, restarts the countdown with no callback and removes the
	/// click blocker.
	/// </summary>
	private void callBack(JSONNode jsonNode)
	{
		user = EncapsulateUser.encapsulation(jsonNode);

		GameMain.countDownCtrl.GetComponent<CountDown>().startTime(null);

		UILayer.removePanel("NoClick");
	}

	void btnAppear()
	{
		staticsInfo.SetActive(true);
	}

	public void downOver()
	{
		GameMain.isUseReturnBtn = true;
	}

	void homePage()
	{
		MainFacade.instance.SendNotification("choose_level");
	}
	
	public void replay()
	{
		MainFacade.instance.SendNotification("game_replay");
	}
	
	void share(GameObject obj)
	{
		UILayer.addPanel("prefabs/NoClick");
		// CaptureScreenshot does not write the file immediately, so getImg reads it 2 seconds
		// later while a NoClick panel blocks input.
		path = Application.dataPath + "/Resources/shareImg.png";
		ShareInfo.img_path = path;
		ScreenCapture.CaptureScreenshot(path);
		Invoke("getImg", 2);
	}

	void getImg()
	{
		MainFacade.instance.SendNotification ("loading_game", true);

		UILayer.removePanel("NoClick");

		StartCoroutine("dalayGetImg");
	}

	IEnumerator dalayGetImg()
	{
		// Loads the saved screenshot back through a file URL; on error it is only logged and
		// nothing is shared.
		WWW www = new WWW ("file://" + ShareInfo.img_path);
		
		yield return www;
		
		if (www.error != null)
		{
			Debug.Log (www.error);
		} 
		else
		{
			Texture2D texture = www.texture;

			GameMain.weibo.GetComponent<Weibo>().toShare(I18N.text(ShareInfo.textLabel1,new string[]{scoreStatis.scores+""}),texture.EncodeToPNG());
		}
	}

	void tijiao()
	{
		// An empty nickname is replaced by a localized default. Only userId and scores are sent in
		// the request.
		if (subinfo.nickName.value.Equals (""))
		{
			subinfo.nickName.value = I18N.text(1126);
		}
		if (user.scores < scoreStatis.scores)
		{
			user.scores = scoreStatis.scores;
		}

		MainFacade.instance.SendNotification("connection_panel",true);
		HttpResponse.sendByJava ("userDatas/comitScores.html",new HttpResponse.OnResponse(subInfo),"userId="+user.user_id,"scores="+scoreStatis.scores);
	}

	void subInfo(string json)
	{
		PlayerPrefs.SetString ("user", JsonMapper.ToJson(user));
		
		MainFacade.instance.SendNotification("connection_panel",false);
		// Any reply other than "continue" marks the run as no longer in play.
		if (!json.Equals("continue"))
		{
			InGameUIScript.isInGamePlay = false;
		}
	}

	void toRank()
	{
		MainFacade.instance.SendNotification("rank_list",true);
	}

	public void receiveNotice(INotification notification)
	{
	}
	
	public IList<string> noticeList()
	{
		return list;
	}
	
	private IList<string> list = new List<string>();
}
