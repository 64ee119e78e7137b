/*
 * Drives the breeding screen, where the player picks two fish, a rubbish item and an optional
 * prop, and one roll then produces a new fish that is saved into the collection. Picks go out as
 * "choose_tujian" notifications and come back through receiveNotice as "choose_prop", which fills
 * ChooseBreed and re-checks the start button. startBreed sums the two fish difficulties, and
 * callBackToBreed spends the inputs, stores the result and shows Breeding's finished state.
 * Collecting plays effects and, one second later, hands the fish to the get-fish panel and resets
 * both views.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using PureMVC.Patterns;
using UnityEngine;
using PureMVC.Interfaces;
using pet;

public class BreedingPanelScript : MonoBehaviour, IPanel
{
	private IList<string> list = new List<string>();
	public UISlider timeBar;
	public UILabel needTime;
	public ChooseBreed chooseBreed;
	public Breeding breeding;
	private MainData mainData;
	private User user;
	private int breedSecond;
	/// <summary>
	/// This field is static, so a result that has not been collected survives the panel being
	/// destroyed; Awake restores the finished state from it, and delayGetFish clears it.
	/// </summary>
	private static UserItems newUserItems;
	public GameObject propPanel;
	public GameObject mainPanel;

	/// <summary>
	/// 0 while the left fish is being chosen and 1 for the right; receiveNotice reads it to decide
	/// which slot a returned fish fills.
	/// </summary>
	private int sexFlag;

	/// <summary>
	/// Stays empty until a prop is chosen, and delayGetFish empties it again.
	/// </summary>
	private string itemStyle = "";

	private UserItems getUserItems;

	void Awake ()
	{
		list.Add("choose_prop");
		list.Add("breed_comp");
		// 创建仲裁类PureMVC提供
		new MediatorCreate(this);
		authStartBreedBtn();
		// Shows the same price of 100 that immeditely checks against the diamond balance.
		breeding.getPrice.text = 100.ToString();
		mainData = (MainData)MainFacade.instance.RetrieveProxy("gamedata_proxy");
		user = mainData.user;

		GameObject effect = Resources.Load<GameObject>("effects/baoxiangkaiqi3");
		NGUITools.AddChild(breeding.openEffectNormal, effect);

		// A pending uncollected result reopens the screen directly in its finished state, with the
		// machine moved away.
		if(newUserItems != null){
			moveBreedMachine(false);
			breeding.breedCompShow();
			propColState();
			timeBar.gameObject.SetActive(false);
		}
	}

	/**
	* 关闭合成界面
	*/
	private void close ()
	{
		MainFacade.instance.SendNotification("breeding", false);
	}

	/**
	* 选择完之后调用的方法
	*/
	private void chooseEnd (){
		startBreed();
	}

	/// <summary>
	/// True slides the main panel back to the origin; false moves it to y 1280. Either move takes
	/// 0.2 seconds.
	/// </summary>
	private void moveBreedMachine (bool moveBack)
	{
		if(moveBack){
			TweenPosition.Begin(mainPanel, 0.2f, Vector3.zero);
		}else{
			TweenPosition.Begin(mainPanel, 0.2f, new Vector3(0, 1280, 0));
		}
	}

	/**
	* 选择道具
	*/
	private void chooseItem ()
	{
		// The second element is the request code: 3 here, 2 for rubbish, and 0 or 1 for the two
		// fish sides.
		object[] o = { true, 3 };
		MainFacade.instance.SendNotification("choose_tujian", o);
	}

	/**
	* 选择垃圾
	*/
	private void chooseRubbish ()
	{
		object[] o = { true, 2 };
		MainFacade.instance.SendNotification("choose_tujian", o);
	}

	/**
	* 选择鱼 - 左边
	*/
	private void chooseFishLeft ()
	{
		sexFlag = 0;
		object[] o = { true, sexFlag };
		MainFacade.instance.SendNotification("choose_tujian", o);
	}

	/**
	* 选择鱼 - 右边
	*/
	private void chooseFishRight ()
	{
		sexFlag = 1;
		object[] o = { true, sexFlag };
		MainFacade.instance.SendNotification("choose_tujian", o);
	}

	/**
	* 合成按钮授权
	*/
	private void authStartBreedBtn ()
	{
		// Rubbish can be picked only once both fish are shown, and start is enabled only after a
		// rubbish pick has hidden the rubbish button.
		if(chooseBreed.leftFish.gameObject.activeSelf && chooseBreed.rightFish.gameObject.activeSelf){
			chooseBreed.rubbishBtn.GetComponent<UIButton>().isEnabled = true;
			if(!chooseBreed.rubbishBtn.activeSelf)
			{
				chooseBreed.startBreedBtn.isEnabled = true;
			}else{
				chooseBreed.startBreedBtn.isEnabled = false;
			}
		}else{
			chooseBreed.startBreedBtn.isEnabled = false;
		}

	}

	private void startBreed ()
	{
		propPanel.SetActive(false);
		string fishStyleLeft = chooseBreed.leftFish.spriteName;
		string fishStyleRight = chooseBreed.rightFish.spriteName;
		string fishStyleRubbish = chooseBreed.rubbish.spriteName;
		// Stars are the sum of both fish difficulty values, looked up by sprite name; for example,
		// diffs 1 and 2 roll on the 3-star table.
		int stars = LevelArrayJson.fishManageDic[fishStyleLeft].diff + LevelArrayJson.fishManageDic[fishStyleRight].diff;

		chooseBreed.leftSlider.AddComponent<TweenSlider>().playback = true;
		chooseBreed.rightSlider.AddComponent<TweenSlider>().playback = true;
		TweenPosition.Begin(chooseBreed.leftFish.gameObject, 0.2f, new Vector3(0f, 80f, 0f));
		TweenPosition.Begin(chooseBreed.rightFish.gameObject, 0.2f, new Vector3(0f, 80f, 0f));

		//设置完了 做道具扣除操作
		propColState();

		callBackToBreed(stars);
	}

	private void propColState(){
		// With no prop chosen the no-prop marker shows; otherwise the prop animation starts.
		if(itemStyle.Equals("")){ 
			breeding.noProp.SetActive(true);
		}else{
			breeding.colAni.enabled = true;
		}
	}

	private void callBackToBreed (int allStars){
		int breedResult = BreedFormula.instance().getBreedResult(allStars);
		// A fish is drawn evenly from all fish listed under the rolled tier.
		IList<FishManage> fishManageList = LevelArrayJson.fishManageByStarDic[breedResult];
		FishManage fishManage = fishManageList[Random.Range(0, fishManageList.Count)];
		// Each input loses one count, so choosing the same style for both fish takes two from that
		// entry.
		mainData.userItemsDic[chooseBreed.leftFish.spriteName].num--;
		mainData.userItemsDic[chooseBreed.rightFish.spriteName].num--;
		mainData.userItemsDic[chooseBreed.rubbish.spriteName].num--;
		
		moveBreedMachine(false);

		//立即获得道具
		getUserItems = new UserItems();
		getUserItems.num = 1;
		getUserItems.item_style = fishManage.style;
		getUserItems.item_type = 1;
		getUserItems.user_id = user.user_id;
		// The roll runs from 0 to 99, and any value below 30 gives level 1, which is a 30% chance.
		getUserItems.item_level = (Random.Range(0,100)<30) ? 1:0;
		// A style already owned only gains count and level, and the new object is then used only
		// for display. A new style is stored as it is, adds one to the "tujian" counter and sets
		// that style's "fishtujian" flag to 1.
		if(mainData.userItemsDic.ContainsKey(fishManage.style)){
			mainData.userItemsDic[fishManage.style].num ++;
			mainData.userItemsDic[fishManage.style].item_level += getUserItems.item_level;
		}else{
			mainData.userItemsDic.Add(fishManage.style, getUserItems);
			PlayerPrefs.SetInt("tujian",PlayerPrefs.GetInt("tujian")+1);
			PlayerPrefs.SetInt("fishtujian"+fishManage.style,1);
		}
		newUserItems = getUserItems;

		//道具可以使用，那么设置回所有道具
		if(chooseBreed.prop.gameObject.activeSelf){
			reduceItems(chooseBreed.prop.spriteName);
		}
		// The whole collection is saved as JSON after every breed, the spent prop included.
		PlayerPrefs.SetString("userItems",JsonMapper.ToJson(mainData.userItemsDic));

		breeding.breedCompShow();
		propColState();
		timeBar.gameObject.SetActive(false);
	}

	private void toCountDown(){
		CountDownView countDownView = (this.gameObject.GetComponent<CountDownView>() != null)?  this.gameObject.GetComponent<CountDownView>() : this.gameObject.AddComponent<CountDownView>();
		countDownView.begin(breedSecond, callBackCountDown);
	}

	private void callBackCountDown(string time, int remainSecond){
		needTime.text = time;
		// The fill is the remaining fraction; for example, 30 of 60 seconds gives 0.5. At zero,
		// the finished state is shown.
		timeBar.value = (float)remainSecond/(float)breedSecond;
		if(remainSecond <= 0)
		{
			hiddenLabel();
			breeding.breedCompShow();
			timeBar.gameObject.SetActive(false);
		}
	}

	//隐藏时间条
	private void hiddenLabel(){
		timeBar.gameObject.SetActive(false);
		needTime.text = "";
		propColState();
	}

	private void reduceItems (string style)
	{	
		EncapsulateUserItems.userItemsDic[style].num -- ;
	}

	private void addItems (string style)
	{
		EncapsulateUserItems.userItemsDic[style].num ++;
	}


	//放到道具框里面
	private void toGet (GameObject go){
		// Disabling the button first keeps a second tap from starting the collect sequence again,
		// and init re-enables it.
		go.GetComponent<UIButton>().isEnabled = false;
		callBackGetBreed();
	}

	//立即获得宝宝
	private void immeditely (GameObject go){
		// Needs at least 100 diamonds, the price shown on the label. This method deducts nothing
		// itself: it stops any running countdown and then notifies.
		if(user.diamonds < 100) {
			MainFacade.instance.SendNotification("out_panel", I18N.text(1003));
		} else {
			if(this.gameObject.GetComponent<CountDownView>() != null)
			{
				this.gameObject.GetComponent<CountDownView>().cancel();
			}
			go.GetComponent<UIButton>().isEnabled = false;
			MainFacade.instance.SendNotification("connection_panel",true);
		}
	}

	/**
	* 获得鱼
	*/
	private void callBackGetBreed ()
	{
		breeding.openEffectNormal.SetActive(true);
		breedSecond = 0;
		breeding.closeBtnObj.SetActive(false);
		timeBar.gameObject.SetActive(false);
		breeding.breedingLabel.text = I18N.text(1201);
		ColorTween colorTween = breeding.sun.gameObject.AddComponent<ColorTween>();
		colorTween.speed = 4;
		colorTween.isUp = false;
		breeding.effectBoom.Play();
		// Invoke finds the method by its name, so renaming delayGetFish means changing this string
		// as well.
		Invoke("delayGetFish", 1f);
	}

	private void delayGetFish(){
		object[] objs = new object[2];
		objs[0] = true;
		objs[1] = newUserItems;
		MainFacade.instance.SendNotification("get_fish_panel", objs, "run");
		// Both views, the prop choice and the static result are reset here, so the next breed
		// starts from empty selections.
		breeding.init();
		chooseBreed.init();
		itemStyle = "";
		moveBreedMachine(true);
		newUserItems = null;
	}

	public void receiveNotice (INotification notification)
	{
		string noticeName = notification.Name;
		// Only "choose_prop" is handled; its UserItems body's item_type picks the slot: 1 for a
		// fish, 2 for rubbish and 100 for a prop.
		if(noticeName == "choose_prop"){
			UserItems userItems = (UserItems)notification.Body;
			if(userItems.item_type == 1){//鱼
				if(sexFlag == 0){
					chooseBreed.leftFish.transform.localPosition = new Vector3(0, 200, 0);
					chooseBreed.leftFish.spriteName = userItems.item_style;
					chooseBreed.leftFish.gameObject.AddComponent<TujianAtlasCtrl>();
					chooseBreed.leftFish.MakePixelPerfect();
					chooseBreed.leftFish.gameObject.SetActive(true);
					chooseBreed.leftSlider.AddComponent<TweenSlider>().playback = false;
				}else{
					chooseBreed.rightFish.transform.localPosition = new Vector3(0, 200, 0);
					chooseBreed.rightFish.spriteName = userItems.item_style;
					chooseBreed.rightFish.gameObject.AddComponent<TujianAtlasCtrl>();
					chooseBreed.rightFish.MakePixelPerfect();
					chooseBreed.rightFish.gameObject.SetActive(true);
					chooseBreed.rightSlider.AddComponent<TweenSlider>().playback = false;
				}
				authStartBreedBtn();
			}else if(userItems.item_type == 2){//垃圾
				chooseBreed.rubbish.spriteName = userItems.item_style;
				chooseBreed.rubbish.gameObject.SetActive(true);
				// authStartBreedBtn treats the hidden rubbish button as the sign that rubbish has
				// been chosen.
				chooseBreed.rubbishBtn.SetActive(false);
				authStartBreedBtn();
			}else if(userItems.item_type == 100){//道具
				itemStyle = userItems.item_style;
				chooseBreed.prop.spriteName = userItems.item_style;
				chooseBreed.propSprite.spriteName = userItems.item_style;
				chooseBreed.prop.gameObject.SetActive(true);
				chooseBreed.propSprite.gameObject.SetActive(true);
				chooseBreed.itemsBtn.SetActive(false);
			}
		}
	}

	public IList<string> noticeList ()
	{
		return list;
	}

}
