using PureMVC.Interfaces;
using PureMVC.Patterns;

public class BackMainCommand : SimpleCommand {
		public override void Execute (INotification notification)
		{
				// back_main carries no body. It is sent when the connection breaks under the rank
				// list or the fish book: both are closed, leaving the page beneath them.
				UILayer.removePanel("RankList");
				UILayer.removePanel("TujianPanel");
		}
}
