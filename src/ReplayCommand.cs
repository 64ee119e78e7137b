using PureMVC.Interfaces;
using PureMVC.Patterns;

public class ReplayCommand : SimpleCommand {
		public override void Execute (INotification notification)
		{
				// game_replay carries no body: the level in GameData.currentGameLevel, in the same
				// mode, starts again. The last round's panels are removed first, so that
				// game_start can add them anew (a panel still listed in the gateway is not added
				// twice). Callers close the settings and revive panels themselves.
				UILayer.removePanel("GamePlay");
				UILayer.removePanel("InGameUI");
				UILayer.removePanel("InGameStatis");
				UILayer.removePanel("Settlement");
				UILayer.removePanel("PassLevel");
				UILayer.removePanel("NoClick");
				MainFacade.instance.SendNotification("game_start");
		}
}
