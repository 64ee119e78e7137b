using PureMVC.Interfaces;
using PureMVC.Patterns;

public class BuyStrengthCommand : SimpleCommand {
		public override void Execute (INotification notification)
		{
				// Body is a bool: true opens the diamond store, false closes it.
				if((bool)notification.Body) {
						UILayer.addPanel("prefabs/BuyStrengthPanel");
				}else {
						UILayer.removePanel("BuyStrengthPanel");
				}
		}
}
