/*
 * Builds a row of pip sprites under each attribute sprite, with filled pips for that attribute's
 * count and then empty pips up to fullAttrCount, and lets each row's UIGrid lay them out.
 */
using UnityEngine;

public class AttributeCtrl : MonoBehaviour
{
	public void setAttr()
	{
		// types and attrNums are read with the same index, so each needs at least attrs.Length
		// entries.
		for (int i = 0; i < this.attrs.Length; i++)
		{
			this.attrs [i].spriteName = this.types [i];
			GameObject pipRow = NGUITools.AddChild (this.attrs [i].gameObject, this.values);
			for (int j = 0; j < this.attrNums[i]; j++)
			{
				GameObject pip = NGUITools.AddChild (pipRow, this.value);
				pip.name = j.ToString ();
				// A count of exactly one uses its own sprite, and every other count uses the
				// second filled sprite.
				if (this.attrNums[i] == 1)
				{
					pip.GetComponent<UISprite>().spriteName = "u_tujian_shuxing_hong";
				}
				else
				{
					pip.GetComponent<UISprite>().spriteName = "u_tujian_shuxing_lv";
				}
				pip.SetActive (true);
			}
			// For example, 3 of 5 adds empty pips named "3" and "4". If attrNums[i] is larger than
			// fullAttrCount, the bound is negative and no empty pips are added.
			for (int k = 0; k < this.fullAttrCount - this.attrNums[i]; k++)
			{
				GameObject emptyPip = NGUITools.AddChild (pipRow, this.value);
				emptyPip.name = (this.attrNums[i] + k).ToString ();
				emptyPip.GetComponent<UISprite>().spriteName = "u_tujian_shuxing_no";
				emptyPip.SetActive (true);
			}
			pipRow.transform.localPosition = this.values.transform.localPosition;
			pipRow.GetComponent<UIGrid>().repositionNow = true;
			pipRow.SetActive (true);
		}
	}

	public UISprite[] attrs;

	public string[] types;

	public int[] attrNums;

	public GameObject values;

	public GameObject value;

	public int fullAttrCount;
}
