using PureMVC.Interfaces;
using PureMVC.Patterns;

public class QuitGameCommand : SimpleCommand {
		public override void Execute (INotification notification)
		{
				// Body is a bool: true opens the quit dialog, false closes it.
				if((bool)notification.Body) {
						UILayer.addPanel("prefabs/QuitPanel");
				}else {
						UILayer.removePanel("QuitPanel");
				}
		}
}
