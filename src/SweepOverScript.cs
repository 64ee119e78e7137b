/*
 * Opens a reward box for the current level. openBox asks the server for the reward, getFishesData
 * parses it and swaps bottle1 for bottle2, and bottle2Start plays the fish or rubbish sound and
 * effect. bottle2End then passes the item to get_fish_panel and closes this panel. openBox must
 * run first, since it sets user, which the level submit reads.
 */
using LitJson;
using UnityEngine;

public class SweepOverScript : MonoBehaviour
{
	public GameObject openNormal;
	public GameObject openNew;
	public GameObject bottle1;
	public GameObject bottle2;
	
	private AudioClip openBox_yu_ac;
	private AudioClip openBox_laji_ac;
	private UserItems userItems;
	private User user;
	private bool rewardIsFish;

	private void Awake()
	{
		openBox_yu_ac = Resources.Load("sounds/openbox-yu", typeof(AudioClip)) as AudioClip;
		openBox_laji_ac = Resources.Load("sounds/openbox-laji", typeof(AudioClip)) as AudioClip;
		NGUITools.AddChild(openNormal, Resources.Load("effects/baoxiangkaiqi3") as GameObject);
		NGUITools.AddChild(openNew, Resources.Load("effects/baoxiangkaiqi") as GameObject);
	}

	public void openBox()
	{
		user = ((MainData)MainFacade.instance.RetrieveProxy("gamedata_proxy")).user;
		// The connection panel stays up until the matching reply turns it off.
		MainFacade.instance.SendNotification("connection_panel", true);
		HttpResponse.sendByJava("userDatas/getFish.html",
		                        getFishesData,
		                        "levelNo="+GameData.currentGameLevel,
		                        "userId="+user.user_id);
	}

	private void getFishesData(string json)
	{
		MainFacade.instance.SendNotification("connection_panel", false);
		userItems = EncapsulateUserItems.retrieveUserItems(json);
		// The shown reward always counts as one item.
		userItems.num = 1;
		// item_type 1 is a fish, and any other type takes the rubbish path.
		if (userItems.item_type == 1)
		{
			rewardIsFish = true;
		}
		else 
		{
			rewardIsFish = false;
		}

		bottle1.SetActive(false);
		bottle2Start();
	}

	private void bottle2Start()
	{
		bottle2.SetActive(true);
		if (rewardIsFish)
		{
			NGUITools.PlaySound(openBox_yu_ac, GameMain.soundVol);
			// A per-level flag records the first fish from this level; until it is set the level is
			// submitted, and the server's reply sets it and raises the total count.
			if (PlayerPrefs.GetInt("fishs"+GameData.currentGameLevel)==0) 
			{
				openNew.SetActive(true);
				// bottle2End waits for the server reply here.
				HttpResponse.sendByJava("gameLevels/comitLevels.html",
				                        		callBackLevels,
				                        		"userId="+user.user_id,
				                        		"levelNo="+GameData.currentGameLevel,
				                        		"levelState=2",
				                        		"levelEvaluation=3");
			} 
			else 
			{
				openNormal.SetActive(true);
				// With no submit, bottle2End follows after a fixed 1.1 seconds; Invoke calls it by
				// name.
				Invoke("bottle2End", 1.1f);
			}
		}
		else
		{
			NGUITools.PlaySound(openBox_laji_ac, GameMain.soundVol);
			openNormal.SetActive(true);
			Invoke("bottle2End", 1.1f);
		}
	}

	private void callBackLevels (string json)
	{
		MainFacade.instance.SendNotification("connection_panel", false);
		// A failed submit leaves the flag unset, so the next fish from this level submits again.
		if (!json.Equals("error") && !json.Equals("continue"))
		{
			PlayerPrefs.SetInt("fishs"+GameData.currentGameLevel, 1);
			PlayerPrefs.SetInt("fishs", PlayerPrefs.GetInt("fishs")+1);
		}
		// This runs whether the submit succeeded or not, so the reward is shown either way.
		Invoke("bottle2End", 1.6f);
	}

	private void bottle2End()
	{
		// The reward goes out as {true, item}, and this panel is closed only after the reward
		// panel has been asked to open.
		object[] data = new object[2];
		data[0] = true;
		data[1] = userItems;
		MainFacade.instance.SendNotification("get_fish_panel", data, "run");
		MainFacade.instance.SendNotification("sweep_over_panel", false);
	}
	
} 
