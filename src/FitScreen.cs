/*
 * Awake stores the screen-to-standard size ratios per axis in static fields; propo and isFit are
 * not set here.
 */
using UnityEngine;

public class FitScreen : MonoBehaviour
{
	public static float propo;

	public static float xPercent;

	public static float yPercent;

	public bool isFit = true;

	private void Awake()
	{
		float heightRatio = (float)Screen.height / (float)StageConstant.STANDARD_HEIGHT;
		FitScreen.xPercent = (float)Screen.width / (float)StageConstant.STANDARD_WIDTH;
		FitScreen.yPercent = heightRatio;
	}
}
