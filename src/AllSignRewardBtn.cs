/*
 * Background sprite and label of one cumulative sign-in reward button.
 */
using UnityEngine;

public class AllSignRewardBtn : MonoBehaviour
{
	public UISprite background;

	public UILabel info;
}
