/*
 * Groups the crown, two rank displays, name and score that RankChangeScript fills.
 */
using UnityEngine;

public class RankPlayer : MonoBehaviour {
	public UISprite crown;
	public UISprite rank1;
	public UILabel rank2;
	public UILabel name;
	public UILabel scores;
}
