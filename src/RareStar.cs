/*
 * Shows a star rating by enabling the first num stars. It never hides any star, so initStar is
 * what clears an earlier rating.
 */
using UnityEngine;

public class RareStar : MonoBehaviour {
	public GameObject[] stars;
	public UIGrid grid;
	public bool isCenter;
	public float clearance;
	public float height;

	public void initStar()
	{
		for (int i = 0; i < stars.Length; i++)
		{
			stars[i].SetActive(false);
		}
	}

	public void showStar(int num)
	{
		for (int i = 0; i < num; i++)
		{
			stars[i].SetActive(true);
		}
		if (grid!=null) 
		{
			transform.localPosition = new Vector3(-30 * (num -1 ), transform.localPosition.y, 0);
			grid.repositionNow = true;
		}
		if (isCenter)
		{
			// With num 3 and clearance 10, the row moves by -20 in x and by height in y.
			transform.localPosition += new Vector3((num - 1) * -clearance, height, 0);
		}
	}
}
