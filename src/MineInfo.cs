/*
 * Groups the name, score and rank labels assigned in the inspector.
 */
using UnityEngine;

public class MineInfo : MonoBehaviour {
	public UILabel name;
	public UILabel score;
	public UILabel rank;
}
