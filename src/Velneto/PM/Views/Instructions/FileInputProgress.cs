/*
 * Kiosk message box that reports byte progress as a percentage bar. Callers set TotalBytes first,
 * then DoneBytes repeatedly, and each DoneBytes set recomputes and redraws the bar.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.Views.Keyboards;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Instructions
{
	/// <summary>
	/// Summary description for FileInputProgress.
	/// </summary>
	public class FileInputProgress : KioskMessageBox
	{
		private System.ComponentModel.Container components;
        private System.Windows.Forms.ProgressBar ProgressBar;
		private int _donebytes;
		private int _totalbytes;

        public FileInputProgress():base()
		{
			base.TopMost = true;
			InitializeComponent();
            // A 0–100 range lets DoneBytes write a percentage straight into Value.
            ProgressBar.Minimum = 0;
            ProgressBar.Maximum = 100;
            ProgressBar.Value = 0;
            ProgressBar.Update();
			GuiUtils.SetProgressBarColors(
				ProgressBar
				, MediaSupport.Instance.GetColor("ProgressBar.Background", Color.White)
				, MediaSupport.Instance.GetColor("ProgressBar.Foreground", Color.Blue)
				);
			base.CenterToScreen();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		public int DoneBytes
		{
			set 
			{
				_donebytes = value;
			    // A zero total skips the division, leaving the bar's value unchanged.
			    if (_totalbytes != 0)
			    {
                    // 100L forces long math so large counts don't overflow int: done 50,000,000 of
                    // 200,000,000 gives 5,000,000,000 / 200,000,000 = 25.
                    long percent = (100L * _donebytes) / _totalbytes;
                    // Clamping keeps Value in range when done exceeds total or is negative, since
                    // WinForms throws on out-of-range values.
                    ProgressBar.Value = (int)Math.Max(0L, Math.Min(100L, percent));
			    }
                ProgressBar.Update();
			}
		}
		
		public int TotalBytes
		{
			set 
			{
                // A zero total gives no meaningful percentage, so the bar is hidden.
                if (value == 0)
                {
                    ProgressBar.Visible = false;
                }
				// Only stored here; the bar shows the new total on the next DoneBytes set.
				_totalbytes = value;
			}
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.ProgressBar = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // ProgressBar
            // 
            this.ProgressBar.Location = new System.Drawing.Point(54, 264);
            this.ProgressBar.Name = "ProgressBar";
            this.ProgressBar.Size = new System.Drawing.Size(559, 52);
            this.ProgressBar.TabIndex = 6;
            // 
            // FileInputProgress
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(666, 416);
            this.Controls.Add(this.ProgressBar);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "FileInputProgress";
            this.Controls.SetChildIndex(this.ProgressBar, 0);
            this.ResumeLayout(false);
        }



		#endregion

    }
}
