/*
 * Shows one random line from LevelArrayJson.speekStr; the int Random.Range excludes its upper
 * bound, so the index is always valid.
 */
using UnityEngine;

public class RandomSpeekScript : MonoBehaviour {
	public UILabel info;
	void Start () {
		int index = Random.Range(0,LevelArrayJson.speekStr.Count);
		info.text = LevelArrayJson.speekStr[index];
	}
}
