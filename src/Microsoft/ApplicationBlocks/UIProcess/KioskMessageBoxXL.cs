using System;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

namespace Microsoft.ApplicationBlocks.UIProcess
{
	/// <summary>
	/// The kiosk message box at the XL screen size: shows its message (MessageDatabaseKey or MessageText)
	/// and one button per key of ButtonDatabaseKeys labelled by LabelDatabaseKeys, and keeps the index of
	/// the pressed button in ButtonPressed (AutoDismissButtonIndex when it dismisses itself).
	/// </summary>
	public class KioskMessageBoxXL : KioskMessageBox
	{
		/// <summary>
		/// The buttons of a Yes/No box, by index.
		/// </summary>
		public enum ButtonPressedValue
		{
			Yes = 0,
			No = 1
		}

		public KioskMessageBoxXL()
			: base()
		{
			SetXLLayout();
		}

		public KioskMessageBoxXL(ViewSettings settings)
			: base(settings)
		{
			SetXLLayout();
		}

		private void SetXLLayout()
		{
			ClientSize = new Size(1366, 520);
			messageLabel.Location = new Point(106, 40);
			messageLabel.Size = new Size(1154, 240);
			WidthPadDialogBeyondLabel = 212;
			HeightPadDialogBeyondLabel = 280;
		}

		protected override ImageButton CreateDialogButton()
		{
			return new ImageButtonWithLabel();
		}

		/// <summary>
		/// Lays out the dialog buttons, then enables each one that IsButtonEnabled allows.
		/// </summary>
		protected override void SetupButtonsAndCoordinates()
		{
			base.SetupButtonsAndCoordinates();
			foreach (Control control in Controls)
			{
				ImageButtonWithLabel button = control as ImageButtonWithLabel;
				if (button != null && button.Tag is int)
					button.Enabled = IsButtonEnabled(button);
			}
		}

		/// <summary>
		/// Whether a dialog button (its Tag is its index) may be pressed now; every button by default.
		/// </summary>
		protected virtual bool IsButtonEnabled(ImageButtonWithLabel btn)
		{
			return true;
		}

		/// <summary>
		/// The font category of the message.
		/// </summary>
		public TextCategory MessageFontCategory
		{
			get { return messageLabel.FontCategory; }
			set { messageLabel.FontCategory = value; }
		}
	}
}
