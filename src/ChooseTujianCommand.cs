/*
 * Opens or closes the ChooseTujian panel according to the boolean in body[0]; when it opens,
 * body[1] becomes the panel script's type before init runs.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class ChooseTujianCommand : SimpleCommand {
		object[] body;
		public override void Execute (INotification notification)
		{
				body = (object[])notification.Body;
				if((bool)body[0]) {
						UILayer.addPanel("prefabs/ChooseTujian",new UILayer.CallBack(callBack));
				}else {
						UILayer.removePanel("ChooseTujian");
				}
		}
		private void callBack(GameObject chooseTujian){
				ChooseTujianScript script = chooseTujian.GetComponent<ChooseTujianScript>();
				script.type = (int)body[1];
				script.init();
		}
}
