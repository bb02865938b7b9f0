/*
 * A dialog that lets the user mark each enabled local thermal destination as behind-the-counter.
 * On load, it adds a checkbox button and a label for each destination, stacked in rows, with the
 * checkboxes set from DestinationMgr. It then takes a snapshot image of itself. OK writes each
 * checkbox back by index and closes with OK; Cancel closes without writing anything.
 */
#region Using directives
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.DestinationSupport;

using Microsoft.ApplicationBlocks.UIProcess;

#endregion

namespace Velneto.PM.Views.Setup.MultiHeadSetup
{
	/// <summary>
	/// Summary description for FormPrintReleaseSetupCustomDialog.
	/// </summary>
    public class FormPrintReleaseSetupCustomDialog : WindowsFormView
    {
        private BorderPanel borderPanel1;
        private TransparentLabel messageLabel;
        private ImageButton okButton;
        private TransparentLabel saveLabel;
        private ImageButton cancelButton;
        private TransparentLabel transparentLabel1;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Image of the form taken at the end of loading. It is disposed when replaced and when the
        /// form is disposed.
        /// </summary>
        private Image _snapshotCtrl;

        /// <summary>
        /// buttons and dests (below) are parallel arrays: buttons[i] is the checkbox for dests[i].
        /// </summary>
        private ImageToggleButton[] buttons = null;
        private string[] dests = null;

		public FormPrintReleaseSetupCustomDialog()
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
			// Managed resources are freed only on an explicit dispose, not from the finalizer.
			if( disposing )
			{
				if(_snapshotCtrl != null)
				{
					_snapshotCtrl.Dispose();
					_snapshotCtrl = null;
				}
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.borderPanel1 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.messageLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.okButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.saveLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.cancelButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.transparentLabel1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // borderPanel1
            // 
            this.borderPanel1.DatabaseKey = "Dialog.Background.Question";
            this.borderPanel1.Location = new System.Drawing.Point(0, 0);
            this.borderPanel1.Name = "borderPanel1";
            this.borderPanel1.Size = new System.Drawing.Size(666, 417);
            this.borderPanel1.TabIndex = 0;
            // 
            // messageLabel
            // 
            this.messageLabel.DatabaseKey = "FormPrintReleaseSetup.CustomDialog.Instructions";
            this.messageLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.messageLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TextCategory2;
            this.messageLabel.ForeColor = System.Drawing.Color.White;
            this.messageLabel.Location = new System.Drawing.Point(111, 24);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new System.Drawing.Size(525, 79);
            this.messageLabel.TabIndex = 1;
            this.messageLabel.Text = "transparentLabel1";
            this.messageLabel.TextAlignLocked = false;
            this.messageLabel.TextColorKey = null;
            this.messageLabel.TextDatabaseKey = "FormPrintReleaseSetup.CustomDialog.Instructions";
            this.messageLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TextCategory2;
            this.messageLabel.TextMargin = 0;
            this.messageLabel.TextOpacity = 255;
            this.messageLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.messageLabel.TextUseParentText = true;
            this.messageLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // okButton
            // 
            this.okButton.DatabaseKey = "Common.SmallDone";
            this.okButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TextCategory12;
            this.okButton.Hilighted = false;
            this.okButton.Location = new System.Drawing.Point(216, 284);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(77, 77);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "imageButton1";
            this.okButton.TextAlignLocked = false;
            this.okButton.TextColorKey = null;
            this.okButton.TextDatabaseKey = null;
            this.okButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TextCategory12;
            this.okButton.TextMargin = 0;
            this.okButton.TextOpacity = 255;
            this.okButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.okButton.TextUseParentText = false;
            this.okButton.Trimming = System.Drawing.StringTrimming.Word;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // saveLabel
            // 
            this.saveLabel.DatabaseKey = "Navigate.Save";
            this.saveLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.saveLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TextCategory3;
            this.saveLabel.ForeColor = System.Drawing.Color.White;
            this.saveLabel.Location = new System.Drawing.Point(184, 365);
            this.saveLabel.Name = "saveLabel";
            this.saveLabel.Size = new System.Drawing.Size(141, 40);
            this.saveLabel.TabIndex = 3;
            this.saveLabel.Text = "transparentLabel1";
            this.saveLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.saveLabel.TextAlignLocked = false;
            this.saveLabel.TextColorKey = null;
            this.saveLabel.TextDatabaseKey = "Navigate.Save";
            this.saveLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TextCategory3;
            this.saveLabel.TextMargin = 0;
            this.saveLabel.TextOpacity = 255;
            this.saveLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.saveLabel.TextUseParentText = true;
            this.saveLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // cancelButton
            // 
            this.cancelButton.DatabaseKey = "Common.SmallRedCancel";
            this.cancelButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TextCategory12;
            this.cancelButton.Hilighted = false;
            this.cancelButton.Location = new System.Drawing.Point(377, 284);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(77, 77);
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Text = "imageButton1";
            this.cancelButton.TextAlignLocked = false;
            this.cancelButton.TextColorKey = null;
            this.cancelButton.TextDatabaseKey = null;
            this.cancelButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TextCategory12;
            this.cancelButton.TextMargin = 0;
            this.cancelButton.TextOpacity = 255;
            this.cancelButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.cancelButton.TextUseParentText = false;
            this.cancelButton.Trimming = System.Drawing.StringTrimming.Word;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // transparentLabel1
            // 
            this.transparentLabel1.DatabaseKey = "Common.Cancel";
            this.transparentLabel1.Font = new System.Drawing.Font("Arial", 10F);
            this.transparentLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TextCategory3;
            this.transparentLabel1.ForeColor = System.Drawing.Color.White;
            this.transparentLabel1.Location = new System.Drawing.Point(345, 365);
            this.transparentLabel1.Name = "transparentLabel1";
            this.transparentLabel1.Size = new System.Drawing.Size(141, 40);
            this.transparentLabel1.TabIndex = 5;
            this.transparentLabel1.Text = "transparentLabel1";
            this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.transparentLabel1.TextAlignLocked = false;
            this.transparentLabel1.TextColorKey = null;
            this.transparentLabel1.TextDatabaseKey = "Common.Cancel";
            this.transparentLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TextCategory3;
            this.transparentLabel1.TextMargin = 0;
            this.transparentLabel1.TextOpacity = 255;
            this.transparentLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel1.TextUseParentText = true;
            this.transparentLabel1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormPrintReleaseSetupCustomDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(666, 417);
            this.Controls.Add(this.transparentLabel1);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.saveLabel);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.messageLabel);
            this.Controls.Add(this.borderPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormPrintReleaseSetupCustomDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.FormPrintReleaseSetupCustomDialog_Load);
            this.ResumeLayout(false);

        }
		#endregion

        #region WinForm overrides

        /// <summary>
        /// Painting nothing here leaves the area for the background drawn behind the form.
        /// </summary>
        protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs pevent)
        {
            // Leave this blank to avoid screen flash on exit.  The
            // desktop view will take care of painting the background.
        }

        #endregion WinForm overrides        

        private void FormPrintReleaseSetupCustomDialog_Load(object sender, EventArgs e)
        {
            // Returns null or empty when there are no such destinations, and then no rows are
            // added.
            DestinationMgr.Mgr.GetEnabledThermalLocalDestinations(out dests);
            if (dests != null && dests.Length > 0)
            {
                // Rows start at y 132 and step by 70, so three destinations sit at 132, 202 and
                // 272.
                int y = 132;

                buttons = new ImageToggleButton[dests.Length];
                for (int i = 0; i < dests.Length; i++)
                {
                    string d = dests[i];
                    ImageToggleButton b = new ImageToggleButton();
                    b.Size = new Size(55, 55);
                    b.Location = new Point(135, y);
                    b.DatabaseKey = "Setup.CheckboxSmall";
                    b.Checked = DestinationMgr.Mgr.GetBehindTheCounterForDestination(d);
                    buttons[i] = b;

                    TransparentLabel label = new TransparentLabel();
                    label.Size = new Size(380, 55);
                    label.Location = new Point(195, y);
                    label.TextAlign = ContentAlignment.MiddleLeft;
                    label.TextAlignLocked = true;
                    label.TextTrimming = StringTrimming.Word;
                    label.TextFontCategory = TextCategory.TextCategory5;
                    // Each row's text comes from a resource key built from the destination name.
                    label.TextDatabaseKey = "FormPrintReleaseSetup.CustomDialog." + d;
                    this.Controls.Add(b);
                    this.Controls.Add(label);
                    // Controls added later sit lower in the z-order than borderPanel1, so both are
                    // brought to the front to show above the panel.
                    b.BringToFront();
                    label.BringToFront();

                    y +=  70;
                }
                // Update paints at once, so the snapshot taken just after includes the new rows.
                this.Invalidate();
                this.Update();
            }

            if (_snapshotCtrl != null)
            {
                _snapshotCtrl.Dispose();
            }

            _snapshotCtrl = GuiUtils.SnapshotControl(this);
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // An empty dests leaves buttons null, but the loop does not run, so buttons is only
            // indexed when it exists.
            if(dests != null)
            {
                for (int i = 0; i < dests.Length; i++)
                {
                    DestinationMgr.Mgr.SetBehindTheCounterForDestination(dests[i], buttons[i].Checked);
                }
            }
            // Set before closing, so the caller can tell the choices were saved.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            // Nothing is written, so the destination flags keep their previous values.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
} // namespace
