using PureMVC.Interfaces;
using PureMVC.Patterns;

public class BreedingPanelCommand : SimpleCommand {
		public override void Execute (INotification notification)
		{
				// Body is a bool: true opens the breeding panel, false closes it.
				if((bool)notification.Body) {
						UILayer.addPanel("prefabs/BreedingPanel");
				}else {
						UILayer.removePanel("BreedingPanel");
				}
		}
}
