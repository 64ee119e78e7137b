using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class ConnectionBreakCommand: SimpleCommand {
		
		private object[] body;
		public override void Execute (INotification notification)
		{
				// Body is {url, OnResponse}; stored so the panel callback can pass both to the
				// panel script. Without a body it is the last request HttpResponse sent.
				body = (object[])notification.Body ?? new object[] { HttpResponse.LAST_REQUEST, HttpResponse.LAST_CALLBACK };
				
				UILayer.addPanel("prefabs/ConnectionBreakPanel",new UILayer.CallBack(callBack));
		}
		
		private void callBack(GameObject go){
				ConnectionBreakPanelScript script = go.GetComponent<ConnectionBreakPanelScript>();
				HttpResponse.OnResponse onResponse = (HttpResponse.OnResponse)body[1];
				script.url = body[0].ToString();
				script.onResponse = onResponse;
		}
}
