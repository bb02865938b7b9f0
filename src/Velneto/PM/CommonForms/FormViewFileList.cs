using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.CommonForms
{
	/// <summary>
	/// The message box that lists the files a device holds (the selection screens show it when the
	/// customer asks for the list): one line a file in messageLabel, in place of the message text,
	/// and the box's buttons (ButtonDatabaseKeys, LabelDatabaseKeys) under it.
	/// </summary>
	public class FormViewFileList : KioskMessageBox
	{
		/// <summary>
		/// The list of files (the caller fills its Items).
		/// </summary>
		public new ListBox messageLabel;

		public FormViewFileList()
		{
			messageLabel = new ListBox();
			messageLabel.Name = "fileList";
			messageLabel.Location = new Point(56, 64);
			messageLabel.Size = new Size(560, 192);
			messageLabel.Font = new Font("Arial", 12F);
			messageLabel.HorizontalScrollbar = true;
			messageLabel.TabStop = false;
			base.messageLabel.Visible = false;
			Controls.Add(messageLabel);
			messageLabel.BringToFront();
		}
	}
}
