using PureMVC.Interfaces;
using PureMVC.Patterns;

public class ChoosePropCommand : SimpleCommand {
		public override void Execute (INotification notification)
		{
				// Body is {bool show}: true opens the inventory, false closes it. ChoosePropScript
				// fills its tabs by itself.
				object[] body = (object[])notification.Body;
				if((bool)body[0]) {
						UILayer.addPanel("prefabs/ChooseProp");
				}else {
						UILayer.removePanel("ChooseProp");
				}
		}
}
