/*
 * Finish-line trigger: Start picks the "allclear" or "goal" sprite from GameData.isAllClear. When
 * a BubbleFace enters, it stops the bubble's wink, disables that collider and sends
 * "game_over_level".
 */
using UnityEngine;

public class LevelComplete : MonoBehaviour {

	public UISprite completeSprite;
	
	Collider enterCollider;
	
	void Start()
	{
		if(GameData.isAllClear){
			completeSprite.spriteName = "allclear";
		}else{
			completeSprite.spriteName = "goal";
		}
		
		completeSprite.MakePixelPerfect();
	}
	
	void OnTriggerEnter(Collider other)
	{
		// Remembering the last collider keeps the same bubble from ending the level twice.
		if(other.gameObject.GetComponent<BubbleFace>()!=null && enterCollider!=other)
		{
			enterCollider = other;
			other.gameObject.GetComponent<BubbleFace>().cancelWink();
			other.enabled = false;
			MainFacade.instance.SendNotification("game_over_level");
		}			
	}
}
