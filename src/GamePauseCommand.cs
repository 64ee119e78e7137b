using PureMVC.Interfaces;
using PureMVC.Patterns;

public class GamePauseCommand : SimpleCommand {
		public override void Execute (INotification notification)
		{
				// Body is a bool: true pauses and shows the settings panel, false hides it and
				// resumes. SetPanel is preloaded inactive by GameMain.preLoad, so it is only
				// shown or hidden here; its OnEnable replays the slide-in. The moving parts of a
				// round stop while GameMain.isPause is set.
				bool isPause = (bool)notification.Body;
				GameMain.isPause = isPause;
				UILayer.dicPanels["SetPanel"].SetActive(isPause);
		}
}
