using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class PropInfoCommand : SimpleCommand {
		object[] obj_arr;
		public override void Execute (INotification notification)
		{
				// Body is {bool show, string prop style}; closing sends {false}.
				obj_arr = (object[])notification.Body;
				if((bool)obj_arr[0]) {
						UILayer.addPanel("prefabs/PropInfo",new UILayer.CallBack(callBack));
				}else {
						UILayer.removePanel("PropInfo");
				}
		}
		private void callBack(GameObject propInfo){
				PropInfoScript script = propInfo.GetComponent<PropInfoScript>();
				script.style = obj_arr[1].ToString();
				script.init();
		}
}
