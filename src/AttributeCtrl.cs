using UnityEngine;

public class AttributeCtrl : MonoBehaviour
{
	/// <summary>
	/// Builds one pip row per attribute; types and attrNums are read at the same index as attrs.
	/// </summary>
	public void setAttr()
	{
		for (int i = 0; i < this.attrs.Length; i++)
		{
			this.attrs [i].spriteName = this.types [i];
			GameObject gameObject = NGUITools.AddChild (this.attrs [i].gameObject, this.values);
			for (int j = 0; j < this.attrNums[i]; j++)
			{
				GameObject gameObject2 = NGUITools.AddChild (gameObject, this.value);
				gameObject2.name = j.ToString ();
				// A value of exactly 1 shows red pips, and any higher value shows green.
				if (this.attrNums[i] == 1)
				{
					gameObject2.GetComponent<UISprite>().spriteName = "u_tujian_shuxing_hong";
				}
				else
				{
					gameObject2.GetComponent<UISprite>().spriteName = "u_tujian_shuxing_lv";
				}
				gameObject2.SetActive (true);
			}
			// Pads the row to fullAttrCount, e.g. 3 of 5 adds two empty pips; none are added once
			// attrNums[i] reaches it.
			for (int k = 0; k < this.fullAttrCount - this.attrNums[i]; k++)
			{
				GameObject gameObject3 = NGUITools.AddChild (gameObject, this.value);
				gameObject3.name = (this.attrNums[i] + k).ToString ();
				gameObject3.GetComponent<UISprite>().spriteName = "u_tujian_shuxing_no";
				gameObject3.SetActive (true);
			}
			gameObject.transform.localPosition = this.values.transform.localPosition;
			gameObject.GetComponent<UIGrid>().repositionNow = true;
			gameObject.SetActive (true);
		}
	}

	public UISprite[] attrs;

	public string[] types;

	public int[] attrNums;

	public GameObject values;

	public GameObject value;

	public int fullAttrCount;
}
