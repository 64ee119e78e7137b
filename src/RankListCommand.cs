using PureMVC.Interfaces;
using PureMVC.Patterns;

public class RankListCommand : SimpleCommand {
		public override void Execute (INotification notification)
		{
				// Body is a bool: true opens the rank list, false closes it. RankListScript asks for its own data.
				// Its start (and the nickname panel's) spends strength through use_strength, which only
				// the Strength panel hears, so that panel opens with it (the map's level view has it open).
				if((bool)notification.Body) {
						UILayer.addPanel("prefabs/RankList");
						UILayer.addPanel("prefabs/Strength");
				}else {
						UILayer.removePanel("RankList");
						// Opened from the welcome screen, its Strength panel goes with it; the map keeps its own.
						if(!UILayer.dicPanels.ContainsKey("MainMap")) {
								UILayer.removePanel("Strength");
						}
				}
		}
}
