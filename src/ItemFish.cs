/*
 * Shows one fish slot. setFishColInfo fills the sprite, frame, count and new marker from
 * userItems, or shows the not-got placeholder when userItems is null. The shadow and check methods
 * switch the slot between dimmed, selectable and checked, and _isCheck mirrors checkMark so that
 * toggling stays in step.
 */
using UnityEngine;

public class ItemFish : MonoBehaviour {
	public UISprite fish;
	public UISprite fishCol;
	public UISprite num_sprite;
	public UILabel num;
	public GameObject UnGetFish;
	public UILabel NoFish;
	public string userId;
	public UserItems userItems;	
	public GameObject isNew;
	public GameObject checkMark;
	private bool _isCheck;

	/// <summary>
	/// Awake runs as soon as the object is created, so a userItems assigned later only shows after
	/// setFishColInfo is called again.
	/// </summary>
	void Awake()
	{
		setFishColInfo();
	}
	
	public void setFishColInfo()
	{
		// The toggle state starts from the mark's current visibility rather than from false.
		if(checkMark != null)
		{
			_isCheck = checkMark.activeSelf;
		}
		if (userItems != null)
		{
			string fishStyle = userItems.item_style;
			this.fish.spriteName = fishStyle;
			fish.gameObject.AddComponent<TujianAtlasCtrl>();
			fish.MakePixelPerfect();
			fish.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			// An item level of 1 or more swaps in the gold frame.
			if (userItems.item_level >= 1)
			{
				fishCol.spriteName = "u_tujian_book_goldphoto";
				fishCol.MakePixelPerfect();
			}

			if (PlayerPrefs.GetInt("fishtujian" + fishStyle) != 0)
			{
				isNew.SetActive(true);
			}
			else
			{
				fish.gameObject.SetActive(true);
			}
			
			if (num != null)
			{
				num.text = userItems.num.ToString();

				if (userItems.num == 0)
				{
					num_sprite.spriteName = "u_tujian_geshu_0";
				}
			}
		}
		else
		{
			fish.gameObject.SetActive(false);
			UnGetFish.SetActive(true);
		}
	}
	
	//根据isCheck是否选中
	public void setFishShadow(bool isCheck)
	{
		if (!isCheck)
		{
			fish.color = new Color(0f, 0f, 0f, 1);

			GetComponent<BoxCollider>().enabled = false;
		}
		else 
		{
			_isCheck = true;
			checkMark.SetActive(true);
		}
	}

	public void cancelShadow()
	{
		fish.color = new Color(1, 1, 1, 1);
		GetComponent<BoxCollider>().enabled = true;
	}
	
	public void checkFish()
	{
		_isCheck = !_isCheck;
		checkMark.SetActive(_isCheck);
	}
}
