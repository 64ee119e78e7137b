using PureMVC.Interfaces;
using PureMVC.Patterns;

/// <summary>
/// Registered for return_btn, which nothing sends, so it does nothing.
/// </summary>
public class ReturnBtnCommand : SimpleCommand {
		public override void Execute (INotification notification)
		{
		}
}
