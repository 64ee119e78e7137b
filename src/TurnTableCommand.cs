using PureMVC.Interfaces;
using PureMVC.Patterns;

public class TurnTableCommand : SimpleCommand {
		public override void Execute (INotification notification)
		{
				// Body is a bool: true opens the prize wheel, false closes it.
				if((bool)notification.Body) {
						UILayer.addPanel("prefabs/TurnTable");
				}else {
						UILayer.removePanel("TurnTable");
				}
		}
}
