using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class CreateCodePanelCommand : SimpleCommand {
		
		private object[] body;
		public override void Execute (INotification notification)
		{
				// Body is {bool show, int level number}; index 1 is read only once the code panel
				// has loaded.
				body = (object[])notification.Body;
				if((bool)body[0]) {
					// Opening closes TujianInfo first, as the book's own close does, so the book
					// swipes again; closing removes both panels that are opened together here.
					MainFacade.instance.SendNotification("tujian_info", new object[] { false });
					UILayer.addPanel("prefabs/Pearls",new UILayer.CallBack(callBackPearls));
					UILayer.addPanel("prefabs/CreateCodePanel",new UILayer.CallBack(callBackCreateCode));
				}else {
					UILayer.removePanel("Pearls");
					UILayer.removePanel("CreateCodePanel");
				}
		}
		
		private void callBackPearls(GameObject pearls){
			PearlsScript script = pearls.GetComponent<PearlsScript>();
			script.reset();
		}
		
		private void callBackCreateCode(GameObject createCodePanel){
			CreateCodePanel script = createCodePanel.GetComponent<CreateCodePanel>();
			script.chooseLevelNum = (int)body[1];
		}
}
