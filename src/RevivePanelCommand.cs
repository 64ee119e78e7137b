using PureMVC.Interfaces;
using PureMVC.Patterns;

public class RevivePanelCommand : SimpleCommand {
		public override void Execute (INotification notification)
		{
				// Body is a bool: true opens the revive offer, false closes it.
				if((bool)notification.Body) {
						// The round holds still while the offer is open: PauseGo undoes each of
						// these when to_revive resumes play, and a refusal ends the round.
						GameMain.isPause = true;
						GameMain.isFinger = false;
						CameraData.stop();
						UILayer.addPanel("prefabs/Revice");
				}else {
						UILayer.removePanel("Revice");
				}
		}
}
