using PureMVC.Interfaces;
using PureMVC.Patterns;

public class ChoosePropCommand : SimpleCommand {
		public override void Execute (INotification notification)
		{
				// Body is {bool show}: true opens the inventory, false closes it. ChoosePropScript
				// fills its tabs by itself.
				object[] obj_arr = (object[])notification.Body;
				if((bool)obj_arr[0]) {
						UILayer.addPanel("prefabs/ChooseProp");
				}else {
						UILayer.removePanel("ChooseProp");
				}
		}
}
