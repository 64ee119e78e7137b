/*
 * Each time it is enabled, puts one of four victory messages, picked at random, into the victory
 * text.
 */
using UnityEngine;
using UnityEngine.UI;

public class VictoryUI : MonoBehaviour {

	[Header("胜利文本")]
	public GameObject victoryTipGameObject;
	void Start () {
		
	}
	
	void Update () {
		
	}

	void OnEnable()
	{
		string[] tips = {"You are too strong!", "You have improved your skill!", "What a wonderful show!", 
        "Winner Winner Chicken Dinner"};
        victoryTipGameObject.GetComponent<Text>().text = tips[Random.Range(0, tips.Length)];
	}
}
