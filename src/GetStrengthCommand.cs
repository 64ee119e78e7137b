using PureMVC.Interfaces;
using PureMVC.Patterns;

public class GetStrengthCommand : SimpleCommand {
		public override void Execute (INotification notification)
		{
				// Body is a bool: true opens the strength refill panel, false closes it.
				if((bool)notification.Body) {
						UILayer.addPanel("prefabs/GetStrengthPanel");
				}else {
						UILayer.removePanel("GetStrengthPanel");
				}
		}
}
