/*
 * Shows a kiosk screen with one large labeled button per option that the controller reports, and
 * hands the chosen option back to the controller. Each time the view is activated, any earlier
 * buttons are disposed and a fresh set is built and laid out in rows of four. Clicking a button
 * passes that button's option string to the controller's ThinkAndNavigate.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponentsXL;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Preview
{
	/// <summary>
	/// Summary description for FormBatchSelectPrintSizeXL.
	/// </summary>
	public class FormBatchSelectPrintSizeXL : Velneto.PM.GUIComponents.KioskFormBaseXL, IKioskViewTransition
    {
        private System.ComponentModel.Container components;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel[] _buttonarray;
        private IMediaSupport _mm = MediaSupport.Instance;
        
		public FormBatchSelectPrintSizeXL(Microsoft.ApplicationBlocks.UIProcess.ViewSettings viewSettings) : 
            base(viewSettings)
		{
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
		}

		
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on an explicit dispose, but the base class is
			// always given its turn.
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        private FormBatchSelectPrintSize.IController MyController
        {
            // The "as" cast yields null when the current controller does not implement this
            // interface.
            get { return (Controller) as FormBatchSelectPrintSize.IController;  }
        }

		#region IKioskViewTransition Members

		public void KioskViewActivated()
        {
            // Disposing each old button also takes it off the form, so repeated activations do not
            // pile up stale controls.
            if (_buttonarray != null)
            {
                for (int i = 0; i < _buttonarray.Length; i++)
                {
                    _buttonarray[i].Dispose();
                    _buttonarray[i] = null;
                }
                _buttonarray = null;
            }

            System.Collections.ArrayList list = MyController.AvailableOptions();
            int count = list.Count;

            _buttonarray = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel[count];

            for (int i = 0; i < count; i++)
            {
                _buttonarray[i] = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
                _buttonarray[i].StaticContentControl = false;
                // The tag holds the option's string form, and the click handler later sends it to
                // the controller.
                _buttonarray[i].Tag = list[i].ToString();

                _buttonarray[i].Size = new System.Drawing.Size(280, 260);
                _buttonarray[i].Name = "button" + i.ToString();
                // Buttons fill four columns 326 pixels apart and rows 296 pixels apart; for
                // example, i = 5 gives column 1, row 1, at (440, 460).
                _buttonarray[i].Location = new System.Drawing.Point(114 + 326 * (i % 4), 164 + 296 * (i / 4));
                _buttonarray[i].DatabaseKey = list[i].ToString();

                _buttonarray[i].Click += new System.EventHandler(this.Button_Click);

                _buttonarray[i].TextFontCategory = TextCategory.LETTERED_DIALOG_BUTTON_TEXT_S;
                _buttonarray[i].TextColorKey = "Dialog.ButtonText";
                _buttonarray[i].TextAlign = System.Drawing.ContentAlignment.TopCenter;
                // The caption is looked up through the metric-or-English variant of the option
                // key, not the raw key.
                _buttonarray[i].TextDatabaseKey = _mm.GetTextString(_mm.GetMetricOrEnglishKey(list[i].ToString()));
                this.Controls.Add(_buttonarray[i]);
                _buttonarray[i].BringToFront();
                _buttonarray[i].Visible = true;
            }
		}

		#endregion
        
        private void Button_Click(Object sender, EventArgs e)
        {
            Velneto.RetailPlatform.Gui.WinForm.ImageButton button = sender as Velneto.RetailPlatform.Gui.WinForm.ImageButton;
            
            if (sender != null)
            {
                MyController.ThinkAndNavigate(button.Tag.ToString());
            }
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.SuspendLayout();
            ButtonPlatformVisible = true;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Name = "FormBatchSelectPrintSizeXL";
            this.Text = "FormBatchSelectPrintSizeXL";
            this.ResumeLayout(false);

        }
		#endregion
	}
}
