/*
 * Moves and resizes the help dialog's controls for a 1140 by 780 window after the base constructor
 * has built them. Page counting and navigation stay the same. Layout properties set by a screen
 * afterwards still override these positions.
 */
using System.Drawing;

namespace Velneto.PM.Views.OnlineHelp
{
	/// <summary>
	/// The on-line help dialog (PopUpHelp) at the XL screen size.
	/// </summary>
	public class PopUpHelpXL : PopUpHelp
	{
		public PopUpHelpXL(string helpTable)
			: this(helpTable, 0)
		{
		}

		public PopUpHelpXL(string device, int errorCode, params string[] args)
			: base(device, errorCode, args)
		{
			SuspendLayout();
			ClientSize = new Size(1140, 780);
			backgroundPanel.Bounds = new Rectangle(0, 0, 1140, 780);
			picPlatform.Bounds = new Rectangle(270, 40, 600, 360);
			// AlignTextWithImage would move the text to 410, under the picture's bottom edge at
			// 400, with a height of 220.
			helpTextLabel.Bounds = new Rectangle(60, 420, 1020, 200);
			borderPanel1.Bounds = new Rectangle(60, 640, 1020, 3);
			cancelButton.Location = new Point(90, 660);
			previousBtn.Location = new Point(330, 660);
			pageInfoLabel.Location = new Point(490, 675);
			nextButton.Location = new Point(730, 660);
			okButton.Location = new Point(950, 660);
			cancelLabel.Location = new Point(70, 720);
			transparentLabel2.Location = new Point(310, 720);
			transparentLabel3.Location = new Point(710, 720);
			transparentLabel1.Location = new Point(930, 720);
			Name = "PopUpHelpXL";
			ResumeLayout(false);
		}
	}
}
