using PureMVC.Interfaces;
using PureMVC.Patterns;

public class RankListCommand : SimpleCommand {
		public override void Execute (INotification notification)
		{
				// Body is a bool: true opens the rank list, false closes it. RankListScript asks for its own data.
				if((bool)notification.Body) {
						UILayer.addPanel("prefabs/RankList");
				}else {
						UILayer.removePanel("RankList");
				}
		}
}
