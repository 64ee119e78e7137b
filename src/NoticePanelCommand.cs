using PureMVC.Interfaces;
using PureMVC.Patterns;

public class NoticePanelCommand : SimpleCommand {
		public override void Execute (INotification notification)
		{
				// Body is a bool: true opens the notice board, false closes it.
				if((bool)notification.Body) {
						UILayer.addPanel("prefabs/NoticePanel");
				}else {
						UILayer.removePanel("NoticePanel");
				}
		}
}
