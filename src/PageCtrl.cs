/*
 * Keeps a one-based page number for a left and a right UIButton and an optional label. Awake hooks
 * the buttons' clicks. init must run before use, to reset to page 1 and set which buttons are
 * enabled. Each click moves currentPage by one and disables the button that reached an end.
 */
using UnityEngine;

/// <summary>
/// 翻页
/// </summary>
public class PageCtrl : MonoBehaviour 
{
	private int currentPage = 1;
	public int pageCount = 1;
	public UIButton left;
	public UIButton right;
	public UILabel currentPageLabel;
	// Use this for initialization
	void Awake () 
	{
		UIEventListener.Get (left.gameObject).onClick = clickLeft;
		UIEventListener.Get (right.gameObject).onClick = clickRight;
	}

	private void clickLeft(GameObject go)
	{
		currentPage--;

		// Disabling left at page 1 is what stops further decrements; clickLeft itself does not
		// check the range.
		if (currentPage == 1)
		{
			left.isEnabled = false;
		}

		if (!right.isEnabled)
		{
			right.isEnabled = true;
		}

		pageLabelValue ();
	}

	private void clickRight(GameObject go)
	{
		currentPage++;

		if (currentPage == pageCount)
		{
			right.isEnabled = false;
		}
		
		if (!left.isEnabled)
		{
			left.isEnabled = true;
		}

		pageLabelValue ();
	}

	private void pageLabelValue()
	{
		if (currentPageLabel != null) 
		{
			currentPageLabel.text = currentPage.ToString ();			
		}
	}

	public void init()
	{
		currentPage = 1;

		pageLabelValue ();

		if (currentPage == 1)
		{
			left.isEnabled = false;
		}
		
		// With pageCount 1 both buttons end up disabled. init never enables left; clickRight does
		// that on the first step forward.
		if (currentPage == pageCount)
		{
			right.isEnabled = false;
		}
		else
		{
			right.isEnabled = true;
		}
	}
}
