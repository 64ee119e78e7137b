/*
 * Holds the bottle slider, sprites and star widgets that InGameStatisScript drives; in
 * limited-time mode it deactivates itself on Awake.
 */
using UnityEngine;

public class LevelBottle : MonoBehaviour
{
	public UISlider bottleState;
	public UISprite bottle;
	public GameObject bottleFull;
	
	public GameObject boss;
	public GameObject bossFull;
	
	public GameObject max;
	
	//新增三星
	public UISprite star1;
	public UISprite star2;
	public UISprite star3;
	
	void Awake()
	{
		if(GameData.gameModelLimit){
			gameObject.SetActive(false);
		}
	}

}
