/*
 * Runs a panel that shows a code. copy and copyFinished each replay one of the TweenAlpha
 * components on copySuccess, while the other handlers open the community link or send
 * notifications that hide loading or close the panel.
 */
using UnityEngine;
using com.almetor.core;

public class GetCodePanelScript : MonoBehaviour {
	public UILabel code;
	public GameObject copySuccess;
	private TweenAlpha[] t_arr;

	private void Awake () {
		// copy indexes the first TweenAlpha found and copyFinished the second, so copySuccess
		// needs at least two.
		t_arr = copySuccess.GetComponents<TweenAlpha> ();
	}

	private void copy(){
		t_arr [0].ResetToBeginning ();
		t_arr [0].Play ();
	}

	private void link(){
		MonoBehaviorFactory.getInstance<LinkCommunityScript> ();
	}

	private void closeLoading () {
		MainFacade.instance.SendNotification ("loading_game", false);
	}

    public void copyFinished () {
		t_arr [1].ResetToBeginning ();
		t_arr [1].Play ();
	}

	private void close () {
        MainFacade.instance.SendNotification("get_code", new object[] { false });
	}
}
