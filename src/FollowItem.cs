/*
 * When a collider named "Near" enters the trigger, the bubble switches to face 4 and a "game_over"
 * notice is sent with gameOver's result.
 */
using System;
using UnityEngine;

public class FollowItem : MonoBehaviour
{
	public BubbleCtrl bubble;

	private void OnTriggerEnter(Collider collider)
	{
		if (collider.name.Equals("Near"))
		{
			this.bubble.faceScript.changeFace(4);
			MainFacade.instance.SendNotification("game_over", this.bubble.gameOver());
		}
	}
}
