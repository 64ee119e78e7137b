using UnityEngine;
using PureMVC.Interfaces;

/// <summary>
/// Plays the box-opening animation and hands a random reward of item type 14 to the fish panel.
/// </summary>
public class OpenRewardBoxScript : MonoBehaviour {
	public GameObject boxAni1;
	public GameObject boxAni2;
	public GameObject openEffectNormal;
	User user;
	object[] body;

	public void openBox(){
		callBackOpenBox ();
	}
	
	/// <summary>
	/// Order matters: the reward is built and stored in body before the delayed call reads it.
	/// </summary>
	void callBackOpenBox(){
		//音效
		NGUITools.PlaySound((AudioClip)Resources.Load("sounds/openbox",typeof(AudioClip)),GameMain.soundVol);
		boxAni1.SetActive (false);
		boxAni2.SetActive (true);
		int item_type = 14;   //固定14
		// Random.Range with ints excludes the upper bound, so count is 1 to 10.
		int count = Random.Range(1,11);
		UserItems userItems = new UserItems();
		userItems.item_type = item_type;
		userItems.num = count;
		body = new object[2]{ true, userItems };
		openEffectNormal.SetActive (true);
		// The 1.1 second delay lets the opening effect play before the panel is replaced.
		Invoke ("delayReward",1.1f);
	}

	/// <summary>
	/// Shows the reward, then reports the consumption, then closes this panel with false.
	/// </summary>
	void delayReward(){
		MainFacade.instance.SendNotification ("get_fish_panel",body,"run");
		MainFacade.instance.SendNotification ("open_box_consume");
		MainFacade.instance.SendNotification ("open_reward_box",false);
	}

	void Awake(){
		user = ((MainData)MainFacade.instance.RetrieveProxy ("gamedata_proxy")).user;
		GameObject openBox = Resources.Load ("effects/baoxiangkaiqi3") as GameObject;
		NGUITools.AddChild (openEffectNormal, openBox);
	}
}
