using PureMVC.Interfaces;
using PureMVC.Patterns;

public class ConnectionPanelCommand : SimpleCommand {
		public override void Execute (INotification notification)
		{
				// Body is a bool: true shows the waiting-for-network panel, false removes it.
				if((bool)notification.Body) {
						UILayer.addPanel("prefabs/ConnectionPanel");
				}else {
						UILayer.removePanel("ConnectionPanel");
				}
		}
}
