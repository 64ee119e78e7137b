using PureMVC.Interfaces;
using PureMVC.Patterns;

public class LanguagePanelCommand : SimpleCommand {
		public override void Execute (INotification notification)
		{
				// Body is a bool: true opens the language picker, false closes it.
				if((bool)notification.Body) {
						UILayer.addPanel("prefabs/LanguagePanel");
				}else {
						UILayer.removePanel("LanguagePanel");
				}
		}
}
