/*
 * Pages lists zero-based, onePageCount items at a time, with pageCount holding the index of the
 * last page rather than the number of pages. getPageCount must run first, since getLength,
 * checkCurrentPage and pageTurnState all read pageCount. checkCurrentPage clamps currentPage into
 * range and returns false when it had to clamp.
 */
using UnityEngine;

public class PageCtrlScript : MonoBehaviour 
{
	public int pageCount;
	public int currentPage;
	public int onePageCount;
	public GameObject prevPage;
	public GameObject nextPage;

	//页码从0开始，整除时最后一页减1
	public void getPageCount(int count)
	{
		// With onePageCount 5: count 10 gives 1 (pages 0 and 1), count 11 gives 2, and count 0
		// gives -1.
		pageCount = count%onePageCount == 0 ? count / onePageCount - 1 : count / onePageCount;
	}

	public int getLength(int count)
	{
		int length = 0;

		if (pageCount > 0)
		{
			if (currentPage == pageCount)
			{
				// The last page holds the remainder: count 11 on page 2 gives 11 - 10 = 1 item.
				length = count - currentPage * onePageCount;
			}
			else
			{
				length = onePageCount;
			}
		}
		else
		{
			length = count;
		}
		
		return length;
	}

	//大于page直接退出
	public bool checkCurrentPage()
	{
		if (currentPage < 0)
		{
			currentPage = 0;
			return false;
		}

		if (currentPage > pageCount)
		{
			currentPage = pageCount;
			return false;
		}

		return true;
	}

	public int getIndex(int currentIndex)
	{
		// Slot 3 on page 2 with five items per page maps to item 13.
		return currentIndex + currentPage * onePageCount;
	}

	//翻页可用状态
	public void pageTurnState()
	{
		// With a single page nothing is changed, so both controls keep whatever state they had.
		if (pageCount > 0)
		{
			if (currentPage == pageCount)
			{
				prevPage.SetActive(true);
				nextPage.SetActive(false);
			}
			else if (currentPage == 0)
			{
				prevPage.SetActive(false);
				nextPage.SetActive(true);
			}
			else
			{
				prevPage.SetActive(true);
				nextPage.SetActive(true);
			}
		}
	}
}
