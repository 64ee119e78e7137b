using PureMVC.Interfaces;
using PureMVC.Patterns;

/// <summary>
/// Registered for return_btn, which GameMain sends when the back key goes down: opens the Quit
/// panel where GameMain.isUseReturnBtn allows the back key, and does nothing otherwise or in a
/// round (InGameUIScript.isInGamePlay).
/// </summary>
public class ReturnBtnCommand : SimpleCommand {
		public override void Execute (INotification notification)
		{
				if(GameMain.isUseReturnBtn && !InGameUIScript.isInGamePlay) {
						MainFacade.instance.SendNotification("quit_game", true);
				}
		}
}
