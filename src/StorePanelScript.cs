/*
 * Steps through a row of intro pages one at a time; passing the last page finishes the intro.
 * startGame saves that the player is no longer new and opens level selection. It also closes this
 * panel. animationPlay and passEffectEnd run a page-turn tween and sound, then update the 1-based
 * page label.
 */
using UnityEngine;

public class StorePanelScript : MonoBehaviour {

	public GameObject[] stores;

	public UILabel currentPageLabel;

	public GameObject page;

	private int index = 0;

	public TweenPosition passEffect;

	public TweenPosition passEffectBack;

	void next()
	{
		index++;
		// index reaches stores.Length only after the last page, e.g. with 3 pages, next on index 2
		// makes 3 and starts the game.
		if (index == stores.Length)
		{
			startGame();
		}else{
			stores[index-1].SetActive(false);
			stores[index].SetActive(true);
		}
	}

	void OnSwipe(SwipeGesture gesture)
	{
	}

	private void animationPlay(TweenPosition effect)
	{
		page.SetActive(false);

		TweenAlpha tAlpha = stores[index].GetComponent<TweenAlpha>();
		tAlpha.ResetToBeginning();
		tAlpha.Play();
		
		stores[index].SetActive(true);
		
		effect.gameObject.SetActive(true);
		
		effect.ResetToBeginning();
		
		effect.Play();

		AudioSource sound = NGUITools.PlaySound((Resources.Load ("sounds/book",typeof(AudioClip))) as AudioClip);
		sound.volume = GameMain.soundVol;
	}

	public void passEffectEnd()
	{
		passEffect.gameObject.SetActive(false);

		passEffectBack.gameObject.SetActive(false);

		currentPageLabel.text = (index+1)+"";
		
		page.SetActive(true);
	}

	void startGame()
	{
		PlayerPrefs.SetInt("isNewPlayer",1);

		GameData.isNewPlayer = false;

		GameMain.isUseReturnBtn = true;

		MainFacade.instance.SendNotification("choose_level");
		MainFacade.instance.SendNotification("store_panel",false);
	}
}
