/*
 * Activates the first count stars; with fewer than three, sets x to (3 - count) half-star widths.
 */
using UnityEngine;

public class ChooseLevelStar : MonoBehaviour {
	public UISprite[] stars;
	public int count;
	void Start () {
		for (int i = 0; i < count; i++) {
			stars[i].gameObject.SetActive (true);
		}
		if (count<3) {
			transform.localPosition = new Vector3((3-count)*(stars[0].width/2f),transform.localPosition.y,0);
		}
	}
}
