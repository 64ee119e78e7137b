/*
 * Shows the feedback for one combo hit. Start sends a copy of the flyStars template off from the
 * bubble's position. goSpecial picks a rating sprite and sound from effectFontNum, returns the
 * score for that rating, and destroys this object 0.35 s later. comboEffect only schedules that
 * same destruction.
 */
using System;
using UnityEngine;

public class ComboView : MonoBehaviour
{
	public GameObject comboCountMov;

	public UILabel comboShowNum;

	public int comboCount;

	public Transform bubbleViewObj;

	public GameObject comboSpecial;

	public int effectFontNum;

	public GameObject flyStars;

	private float width = 62f;

	private void Awake()
	{
	}

	private void Start()
	{
		// The copy goes under the template's own parent, so the template stays untouched. Its
		// tween starts at the bubble's local position and keeps the template's end point.
		TweenPosition starTween = NGUITools.AddChild(flyStars.transform.parent.gameObject, this.flyStars).GetComponent<TweenPosition>();
		starTween.transform.localPosition = this.bubbleViewObj.localPosition;
		starTween.duration = 0.6f;
		starTween.from = starTween.transform.localPosition;
		starTween.gameObject.SetActive(true);
		starTween.Play();
	}

	public void comboEffect()
	{
		UnityEngine.Object.Destroy(base.gameObject, 0.35f);
	}

	public int goSpecial()
	{
		// The score stays 0 for a miss (-1), for 0 and for any other value not handled below. For
		// example, effectFontNum 3 shows "u_combo_cool", plays the cool sound and returns 400.
		int result = 0;
		// Values above 4 count as perfect and score 800. The switch below matches none of them, so
		// only one sprite is spawned.
		if (this.effectFontNum > 4)
		{
			UISprite sprite = NGUITools.AddChild(this.comboSpecial.transform.parent.gameObject, this.comboSpecial).GetComponent<UISprite>();
			sprite.spriteName = "u_combo_perfect";
			sprite.transform.localPosition = this.comboSpecial.transform.localPosition;
			sprite.gameObject.SetActive(true);
			// PlaySound returns the AudioSource it used, and its volume is set to the shared game
			// sound level.
			NGUITools.PlaySound(Resources.Load("sounds/perfect", typeof(AudioClip)) as AudioClip).volume = GameMain.soundVol;
			result = 800;
		}
		switch (this.effectFontNum)
		{
		case 1:
		{
			UISprite sprite = NGUITools.AddChild(this.comboSpecial.transform.parent.gameObject, this.comboSpecial).GetComponent<UISprite>();
			sprite.spriteName = "u_combo_good";
			sprite.transform.localPosition = this.comboSpecial.transform.localPosition;
			sprite.gameObject.SetActive(true);
			NGUITools.PlaySound(Resources.Load("sounds/good", typeof(AudioClip)) as AudioClip).volume = GameMain.soundVol;
			result = 100;
			break;
		}
		case 2:
		{
			UISprite sprite = NGUITools.AddChild(this.comboSpecial.transform.parent.gameObject, this.comboSpecial).GetComponent<UISprite>();
			sprite.spriteName = "u_combo_great";
			sprite.transform.localPosition = this.comboSpecial.transform.localPosition;
			sprite.gameObject.SetActive(true);
			NGUITools.PlaySound(Resources.Load("sounds/great", typeof(AudioClip)) as AudioClip).volume = GameMain.soundVol;
			result = 200;
			break;
		}
		case 3:
		{
			UISprite sprite = NGUITools.AddChild(this.comboSpecial.transform.parent.gameObject, this.comboSpecial).GetComponent<UISprite>();
			sprite.spriteName = "u_combo_cool";
			sprite.transform.localPosition = this.comboSpecial.transform.localPosition;
			sprite.gameObject.SetActive(true);
			NGUITools.PlaySound(Resources.Load("sounds/cool", typeof(AudioClip)) as AudioClip).volume = GameMain.soundVol;
			result = 400;
			break;
		}
		case 4:
		{
			UISprite sprite = NGUITools.AddChild(this.comboSpecial.transform.parent.gameObject, this.comboSpecial).GetComponent<UISprite>();
			sprite.spriteName = "u_combo_perfect";
			sprite.transform.localPosition = this.comboSpecial.transform.localPosition;
			sprite.gameObject.SetActive(true);
			NGUITools.PlaySound(Resources.Load("sounds/perfect", typeof(AudioClip)) as AudioClip).volume = GameMain.soundVol;
			result = 800;
			break;
		}
		// A miss shows its sprite but plays no sound and adds no score.
		case -1:
		{
			UISprite sprite = NGUITools.AddChild(this.comboSpecial.transform.parent.gameObject, this.comboSpecial).GetComponent<UISprite>();
			sprite.spriteName = "u_combo_miss";
			sprite.transform.localPosition = this.comboSpecial.transform.localPosition;
			sprite.gameObject.SetActive(true);
			break;
		}
		}
		UnityEngine.Object.Destroy(base.gameObject, 0.35f);
		return result;
	}
}
