/*
 * Shows a message box that tracks a byte transfer as a percentage bar. Callers set TotalBytes
 * first and then update DoneBytes, which converts the pair into a 0–100 bar value. A total of zero
 * hides the bar, and DoneBytes then stores the count without moving the bar.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;


namespace Velneto.PM.Views.Instructions
{
	/// <summary>
	/// Summary description for FileInputProgress.
	/// </summary>
	public class FileInputProgressXL : KioskMessageBoxXL                               // added for XL
	{

		private int _donebytes;
		private int _totalbytes;

		#region components
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.ProgressBar ProgressBar;
		#endregion

		public FileInputProgressXL()
		{
			//
			// Required for Windows Form Designer support
			//
			TopMost = true;
			InitializeComponent();

			// The range is fixed at 0–100 because DoneBytes writes a percentage, not a byte count.
			ProgressBar.Minimum = 0;
			ProgressBar.Maximum = 100;
			ProgressBar.Value = 0;
			ProgressBar.Update();

			Velneto.RetailPlatform.Gui.WinForm.GuiUtils.SetProgressBarColors(ProgressBar,
				Velneto.RetailPlatform.Media.MediaSupport.Instance.GetColor("ProgressBar.Background", Color.White),
				Velneto.RetailPlatform.Media.MediaSupport.Instance.GetColor("ProgressBar.Foreground", Color.Blue) );

            // Centring runs after InitializeComponent has set ClientSize to 1330×452, so it uses
            // the final size.
            base.CenterToScreen();

		}


		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

	
		/// <summary>
		/// Updates progress bar with the number of bytes transferred out of total bytes
		/// </summary>
		public int DoneBytes
		{
			get { return _donebytes; }
			set
			{
				_donebytes = value;
				// This guard skips division by zero while no total is set, leaving the bar where
				// it was.
				if (_totalbytes != 0)
				{
					// Multiplying in long keeps large transfers from overflowing: 30,000,000 of
					// 60,000,000 bytes gives 3,000,000,000 / 60,000,000 = 50.
					ProgressBar.Value = (int)((100L * _donebytes)/(_totalbytes));
				}
				ProgressBar.Update();
			}
		}

		public int TotalBytes
		{
			set
			{
				// Zero hides the bar. A later nonzero value stores the total but leaves Visible
				// unchanged.
				if (value == 0)
				{
					ProgressBar.Visible = false;
				}
				_totalbytes = value;
			}
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ProgressBar = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// messageLabel
			// 
			this.messageLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.XXLargeDialogFont;
			this.messageLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.XXLargeDialogFont;
			// 
			// ProgressBar
			// 
			this.ProgressBar.Location = new System.Drawing.Point(57, 264);
			this.ProgressBar.Name = "ProgressBar";
			this.ProgressBar.Size = new System.Drawing.Size(1217, 64);
			this.ProgressBar.TabIndex = 6;
			// 
			// FileInputProgressXL
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1330, 452);
			this.Controls.Add(this.ProgressBar);
			this.Name = "FileInputProgressXL";
			this.Controls.SetChildIndex(this.messageLabel, 0);
			this.Controls.SetChildIndex(this.ProgressBar, 0);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
