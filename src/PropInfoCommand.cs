/*
 * Opens the prop detail panel or closes it; on opening, the load callback hands the panel its prop
 * style, then calls init to fill it in.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class PropInfoCommand : SimpleCommand {
		/// <summary>
		/// Kept in a field so the load callback can still read the style.
		/// </summary>
		object[] body;
		public override void Execute (INotification notification)
		{
				// Body is {bool show, string prop style}; closing sends {false}.
				body = (object[])notification.Body;
				if((bool)body[0]) {
						UILayer.addPanel("prefabs/PropInfo",new UILayer.CallBack(callBack));
				}else {
						UILayer.removePanel("PropInfo");
				}
		}
		private void callBack(GameObject propInfo){
				PropInfoScript script = propInfo.GetComponent<PropInfoScript>();
				script.style = body[1].ToString();
				script.init();
		}
}
