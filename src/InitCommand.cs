using PureMVC.Interfaces;
using PureMVC.Patterns;

public class InitCommand : SimpleCommand {
		public override void Execute (INotification notification)
		{
				// game_init carries no body. The welcome panel plays the logo, then starts guest
				// play or finishes the login by itself.
				UILayer.addPanel("prefabs/Weicome");
		}
}
