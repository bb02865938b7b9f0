using System.Drawing;

namespace Velneto.PM.CommonForms
{
	/// <summary>
	/// The file list box (FormViewFileList) at the XL screen size.
	/// </summary>
	public class FormViewFileListXL : FormViewFileList
	{
		public FormViewFileListXL()
		{
			ClientSize = new Size(1366, 520);
			messageLabel.Location = new Point(106, 40);
			messageLabel.Size = new Size(1154, 240);
			messageLabel.Font = new Font("Arial", 16F);
			WidthPadDialogBeyondLabel = 212;
			HeightPadDialogBeyondLabel = 280;
		}
	}
}
