using PureMVC.Interfaces;
using PureMVC.Patterns;

public class OpenRewardBoxCommand : SimpleCommand {
		public override void Execute (INotification notification)
		{
				// Body is a bool: true opens the reward box, false closes it.
				if((bool)notification.Body) {
						UILayer.addPanel("prefabs/OpenRewardBox");
				}else {
						UILayer.removePanel("OpenRewardBox");
				}
		}
}
