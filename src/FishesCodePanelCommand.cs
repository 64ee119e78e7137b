using PureMVC.Interfaces;
using PureMVC.Patterns;

public class FishesCodePanelCommand : SimpleCommand {
		public override void Execute (INotification notification)
		{
				// Body is a bool: true opens the "my codes" panel, false closes it.
				if((bool)notification.Body) {
						UILayer.addPanel("prefabs/FishCodePanel");
				}else {
						UILayer.removePanel("FishCodePanel");
				}
		}
}
