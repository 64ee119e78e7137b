using PureMVC.Interfaces;
using PureMVC.Patterns;

public class LoadingPanelCommand : SimpleCommand {
		public override void Execute (INotification notification)
		{
				// Body is a bool: true shows the loading screen, false removes it.
				if((bool)notification.Body) {
						UILayer.addPanel("prefabs/LoadingPanel");
				}else {
						UILayer.removePanel("LoadingPanel");
				}
		}
}
