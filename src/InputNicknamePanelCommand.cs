using PureMVC.Interfaces;
using PureMVC.Patterns;

public class InputNicknamePanelCommand : SimpleCommand {
		public override void Execute (INotification notification)
		{
				// Body is a bool: true opens the nickname panel, false closes it.
				if((bool)notification.Body) {
						UILayer.addPanel("prefabs/InputNicknamePanel");
				}else {
						UILayer.removePanel("InputNicknamePanel");
				}
		}
}
