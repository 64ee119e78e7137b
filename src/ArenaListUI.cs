/*
 * Arena list buttons: close the list, or pick the arena mode and open the reward view.
 */
using UnityEngine;

public class ArenaListUI : MonoBehaviour {

	public void ArenaCloseAction ()
	{
		UIManager.Instance.CloseArenaList ();
	}

	public void ArenaTimeLimitAction ()
	{
		GameManager.Instance.gameMode = GameMode.GameModeArena1;
		UIManager.Instance.ShowRewardView ();
	}
}
