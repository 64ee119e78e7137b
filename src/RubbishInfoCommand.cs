/*
 * Opens the rubbish detail panel or closes it; on opening, the load callback gives the panel its
 * rubbish number, then setRubbishInfo fills it in.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class RubbishInfoCommand : SimpleCommand {
		/// <summary>
		/// Kept in a field so the load callback can still read the number.
		/// </summary>
		object[] body;
		public override void Execute (INotification notification)
		{
				// Body is {bool show, int rubbish number}; closing sends {false}.
				body = (object[])notification.Body;
				if((bool)body[0]) {
						UILayer.addPanel("prefabs/RubbishInfo",new UILayer.CallBack(callBack));
				}else {
						UILayer.removePanel("RubbishInfo");
				}
		}
		private void callBack(GameObject rubbishInfo){
				RubbishInfo script = rubbishInfo.GetComponent<RubbishInfo>();
				script.rubbishNo = (int)body[1];
				script.setRubbishInfo();
		}
}
