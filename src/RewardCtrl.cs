/*
 * Drives the reward display after PassLevelScript activates it with itemLevel and isNew already
 * set. A fish waits for clickFish, which starts the camera shot. shotEnd then moves the fish into
 * the collection after one or three seconds, and intoEnd leads to hiddenItemTag, which passes
 * control to PassLevelStatistic.nextLevelState. Rubbish needs no click and is moved into the
 * package after one second.
 */
using UnityEngine;

public class RewardCtrl : MonoBehaviour {
	public UILabel title;
	public GameObject isNew;
	public UISprite rewardSprite;
	public UISprite rewardLaji;
	public UISprite sex;
	public UILabel fishName;
	public UILabel desc;
	public GameObject allClear;
	public GameObject light;
	public GameObject shotObj;
	public GameObject fishCol;
	public GameObject goldLight;
	public GameObject rewardFishObj;
	public GameObject fishSpeak;
	public GameObject flashWrite;
	public PassLevelStatistic pls;
	public int itemLevel;
	public UISprite itemTag;

	void Start(){
		Invoke ("delaySpeak", 2f);
		Debug.Log ("rewardSprite.gameObject.activeSelf -> " + rewardSprite.gameObject.activeSelf.ToString());

		// A fish that is not new and has itemLevel above 1 skips the click and photo: its collider
		// is turned off and it moves into the collection after one second.
		if (rewardFishObj.activeSelf && !isNew.activeSelf && itemLevel > 1) {
			rewardFishObj.GetComponent<BoxCollider> ().enabled = false;
			Invoke ("intoTujian",1f);
		}

		// Any level of 1 or more gets the 1254 title and the gold photo frame, and shotEnd checks
		// that frame to choose the three second wait.
		if (itemLevel >= 1) {
			title.text = I18N.text(1254);
			fishCol.GetComponent<UISprite>().spriteName="u_tujian_book_goldphoto";
		}else{
			title.text = "";
		}

		if (rewardLaji.gameObject.activeSelf) {
			Invoke ("intoPackage",1f);
		}
	}
	
	void delaySpeak(){
		fishSpeak.SetActive (true);
	}
	//显示名称
	void showItemTag(string style){
		// Puts the tag at a fixed height of -566 and hides its first child before showing the
		// given sprite.
		itemTag.transform.localPosition = new Vector3 (itemTag.transform.localPosition.x, -566f, 0);
		itemTag.transform.GetChild (0).gameObject.SetActive (false);
		itemTag.spriteName = style;
		itemTag.MakePixelPerfect ();
		itemTag.enabled = true;
	}

	//相机闪光结束
	public void shotEnd(){
		shotObj.SetActive (false);
		flashWrite.SetActive (true);
		title.gameObject.SetActive (true);
		NGUITools.PlaySound (Resources.Load("sounds/camera",typeof(AudioClip)) as AudioClip, GameMain.soundVol);
		fishCol.SetActive (true);
		if (fishCol.GetComponent<UISprite> ().spriteName.Equals ("u_tujian_book_goldphoto")) {
			goldLight.SetActive (true);
			Invoke ("intoTujian", 3f);
		} else {
			Invoke ("intoTujian", 1f);
		}
	}
	//放入图鉴结束
	public void intoEnd(GameObject go){
		go.SetActive (false);
		Invoke ("hiddenItemTag", 1f);

	}

	void hiddenItemTag(){
		// If the tag is already hidden, its position tween is played in reverse.
		if (!itemTag.enabled) {
			itemTag.GetComponent<TweenPosition> ().PlayReverse();
		}
		fishName.enabled = false;
		sex.enabled = false;
		itemTag.enabled = false;
		// On the reward path, this is where the level advances; the black board is hidden
		// afterwards.
		pls.nextLevelState ();
		pls.blackBoardBg.SetActive (false);
	}


	//放入图鉴
	void intoTujian(){
		rewardFishObj.GetComponent<TweenScale>().enabled = true;
		rewardFishObj.GetComponent<TweenPosition> ().enabled = true;
		itemTag.GetComponent <TweenPosition>().enabled = true;
	}

	void intoPackage(){
		rewardLaji.GetComponent<TweenScale> ().enabled = true;
		rewardLaji.GetComponent<TweenPosition> ().enabled = true;
		showItemTag ("i_i50_c1");
	}
	//被点击
	public void clickFish(){
		// An enabled fishName gates the click, and the click disables it, so only the first click
		// starts the shot.
		if (fishName.enabled) {
			CancelInvoke ("delaySpeak");
			fishName.enabled = false;
			sex.enabled = false;
			isNew.SetActive (false);
			fishSpeak.SetActive (false);
			NGUITools.PlaySound (Resources.Load("sounds/duijiao",typeof(AudioClip)) as AudioClip, GameMain.soundVol);
			shotObj.SetActive (true);
		}
	}
}
