using PureMVC.Interfaces;
using PureMVC.Patterns;

public class TujianPanelCommand : SimpleCommand {
		public override void Execute (INotification notification)
		{
				// Body is a bool: true opens the fish book, false closes it.
				if((bool)notification.Body) {
						UILayer.addPanel("prefabs/TujianPanel");
				}else {
						UILayer.removePanel("TujianPanel");
				}
		}
}
