using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class RubbishInfoCommand : SimpleCommand {
		object[] obj_arr;
		public override void Execute (INotification notification)
		{
				// Body is {bool show, int rubbish number}; closing sends {false}.
				obj_arr = (object[])notification.Body;
				if((bool)obj_arr[0]) {
						UILayer.addPanel("prefabs/RubbishInfo",new UILayer.CallBack(callBack));
				}else {
						UILayer.removePanel("RubbishInfo");
				}
		}
		private void callBack(GameObject rubbishInfo){
				RubbishInfo script = rubbishInfo.GetComponent<RubbishInfo>();
				script.rubbishNo = (int)obj_arr[1];
				script.setRubbishInfo();
		}
}
