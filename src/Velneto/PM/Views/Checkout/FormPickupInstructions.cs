namespace Velneto.PM.Views.Checkout
{
	/// <summary>
	/// The pickup instructions screen's contract with its controller: whether the screen shows at this point of the
	/// checkout (the view's When attribute, TellWhen), the text key of its instructions, after how many seconds it goes on
	/// by itself (0: it waits), and the print receipt button, shown once the view's ContinueButtonDeferSeconds are over.
	/// The XL screen (FormPickupInstructionXL, 188) uses it; the classic screen and the controller are not in the first commit.
	/// </summary>
	public static class FormPickupInstructions
	{
		public interface IController
		{
			void TellWhen(string when);

			bool ShouldShowForm { get; }

			void EnteringForm();

			string Instructions { get; }

			int AutoContinueInSec { get; }

			bool PrintReceiptVisibility { get; set; }
		}
	}
}
