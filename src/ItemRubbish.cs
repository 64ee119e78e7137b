/*
 * Shows one rubbish slot from userItems, or the not-got placeholder when it is null. It switches
 * between dimmed, selectable and checked in the same way as the fish slot.
 */
using UnityEngine;

public class ItemRubbish : MonoBehaviour {
	public UISprite rubbish;
	public GameObject unGetRubbish;
	public UILabel num;
	public UISprite num_sprite;
	public UserItems userItems;
	public int rubbishId;
	/// <summary>
	/// Starts false, whatever checkMark shows.
	/// </summary>
	private bool ischeck;
	public GameObject checkMark;

	/// <summary>
	/// This runs in Start, after creation, so a userItems assigned right after instantiating is
	/// already seen here.
	/// </summary>
	void Start () 
	{
		if (userItems!=null) 
		{
			rubbish.gameObject.SetActive(true);
			rubbish.spriteName = userItems.item_style;
			rubbish.MakePixelPerfect();
			num.text = userItems.num.ToString();
			if (userItems.num == 0)
			{
				num_sprite.spriteName = "u_tujian_geshu_0";
			}
			rubbish.transform.localScale = new Vector3(2f/3, 2f/3, 2f/3);
		} 
		else 
		{
			unGetRubbish.SetActive(true);
		}
	}
	
	//根据isCheck是否选中
	public void setRubShadow(bool isCheck)
	{
		// False tints the sprite black and disables the collider so the slot cannot be clicked.
		if (!isCheck)
		{
			rubbish.color = new Color(0f, 0f, 0f, 1);
			GetComponent<BoxCollider>().enabled = false;
		}
		else 
		{
			ischeck = true;
			checkMark.SetActive(true);
		}
	}
	
	public void cancelShadow()
	{
		rubbish.color = new Color(1, 1, 1, 1);
		GetComponent<BoxCollider>().enabled = true;
	}
	
	public void checkRubbish()
	{
		ischeck = !ischeck;
		checkMark.SetActive(ischeck);
	}
}
