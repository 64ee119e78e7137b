/*
 * Shifts this object by the grid's column and row counts, then asks the UIGrid to lay out its
 * items again.
 */
using UnityEngine;

public class GridPositionCtrl : MonoBehaviour {
	public UIGrid grid;
	public int itemsCount;
	public float mheight;
	public float mWidth;
	
	public void execute(){
		grid.transform.localPosition = Vector3.zero;
		int lines = 1;
		if (itemsCount > grid.maxPerLine) {
			// This is ceiling division: 10 items with 4 per line gives 13/4 = 3 lines. The
			// itemsCount field is then capped to the column count.
			lines = (itemsCount + grid.maxPerLine - 1) / grid.maxPerLine;
			itemsCount = grid.maxPerLine;
			
		}
		float x = (itemsCount-1)*-mWidth;
		float y = (lines-1)*mheight;
		// The offset adds to the current position, so repeated calls accumulate.
		transform.localPosition += new Vector3(x, y, 0);
		grid.repositionNow = true;
	}
}
