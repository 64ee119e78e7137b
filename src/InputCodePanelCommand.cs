using PureMVC.Interfaces;
using PureMVC.Patterns;

public class InputCodePanelCommand : SimpleCommand {
		public override void Execute (INotification notification)
		{
				// Body is a bool: true opens the code input panel, false closes it.
				if((bool)notification.Body) {
						UILayer.addPanel("prefabs/InputCodePanel");
				}else {
						UILayer.removePanel("InputCodePanel");
				}
		}
}
