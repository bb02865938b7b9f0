using Velneto.PM.Views.Keyboards;

namespace Velneto.DPS.ManageOrders
{
	/// <summary>
	/// The PIN pad that opens a private completed order (CompletedOrderPrivacySettings): the password pad of the XL
	/// screens with the prompt and the warning of the wrong PINs entered so far; GetPlainText gives the PIN entered.
	/// </summary>
	public class FormPinEntryDialog : PasswordKeyboardXL
	{
		public FormPinEntryDialog()
		{
			SetPasswordMode(true);
		}

		public void SetPromptText(string textKey)
		{
			setTitle(textKey);
		}

		public void SetWarningText(string text)
		{
			setWarningText(text);
		}

		/// <summary>Whether the simple mode's queues opened the pad.</summary>
		public bool SimpleMode { get; private set; }

		public void SetSimpleMode(bool bSimpleMode)
		{
			SimpleMode = bSimpleMode;
		}
	}
}
