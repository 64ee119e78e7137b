using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class ChooseTujianCommand : SimpleCommand {
		object[] obj_arr;
		public override void Execute (INotification notification)
		{
				// Body is {bool show, int type}; kept in a field so the load callback can still
				// read the type.
				obj_arr = (object[])notification.Body;
				if((bool)obj_arr[0]) {
						UILayer.addPanel("prefabs/ChooseTujian",new UILayer.CallBack(callBack));
				}else {
						UILayer.removePanel("ChooseTujian");
				}
		}
		private void callBack(GameObject chooseTujian){
				ChooseTujianScript script = chooseTujian.GetComponent<ChooseTujianScript>();
				script.type = (int)obj_arr[1];
				script.init();
		}
}
