using PureMVC.Interfaces;
using PureMVC.Patterns;

public class DailySignInPanelCommand : SimpleCommand {
		public override void Execute (INotification notification)
		{
				// Body is a bool: true opens the sign-in panel, false closes it.
				if((bool)notification.Body) {
						UILayer.addPanel("prefabs/DailySignInPanel");
				}else {
						UILayer.removePanel("DailySignInPanel");
				}
		}
}
