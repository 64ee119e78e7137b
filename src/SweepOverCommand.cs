using PureMVC.Interfaces;
using PureMVC.Patterns;

public class SweepOverCommand : SimpleCommand {
		public override void Execute (INotification notification)
		{
				// Body is a bool: true opens the quick-game treasure box, false closes it.
				if((bool)notification.Body) {
						UILayer.addPanel("prefabs/SweepOver");
				}else {
						UILayer.removePanel("SweepOver");
				}
		}
}
