using System;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.PM.GUIComponents
{
	/// <summary>
	/// Summary description for TN15DocumentImageCellXL.
	/// </summary>
	public class TN15DocumentImageCellXL : ImageCellSimpleXL
	{
        #region Designer Generated Code
        protected Velneto.RetailPlatform.Gui.WinForm.ImageBox magnifyImageBox;
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.magnifyImageBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.SuspendLayout();
            // 
            // imageBoxBackground
            // 
            this.imageBoxBackground.DatabaseKey = "TN15DocumentImageCellXL.RegularBackground";
            this.imageBoxBackground.IdentifierForControl = "TN15DocumentImageCellXL.RegularBackground";
            this.imageBoxBackground.Size = new System.Drawing.Size(254, 254);
            // 
            // imageBoxSelectionBox
            // 
            this.imageBoxSelectionBox.DatabaseKey = "TN15DocumentImageCellXL.UnSelectedIcon";
            this.imageBoxSelectionBox.IdentifierForControl = "TN15DocumentImageCellXL.UnSelectedIcon";
            this.imageBoxSelectionBox.Location = new System.Drawing.Point(-10, -11);
            this.imageBoxSelectionBox.Size = new System.Drawing.Size(55, 55);
            // 
            // imageBoxWarning
            // 
            this.imageBoxWarning.Location = new System.Drawing.Point(93, 9);
            // 
            // transparentLabelID
            // 
            this.transparentLabelID.Location = new System.Drawing.Point(204, 2);
            // 
            // imaViewer
            // 
            this.imaViewer.Location = new System.Drawing.Point(14, 14);
            this.imaViewer.Size = new System.Drawing.Size(226, 226);
            // 
            // magnifyImageBox
            // 
            this.magnifyImageBox.DatabaseKey = "TN15DocumentImageCellXL.Magnify";
            this.magnifyImageBox.IdentifierForControl = "TN15DocumentImageCellXL.Magnify";
            this.magnifyImageBox.Location = new System.Drawing.Point(216, 216);
            this.magnifyImageBox.Name = "magnifyImageBox";
            this.magnifyImageBox.Size = new System.Drawing.Size(40, 40);
            this.magnifyImageBox.StaticContentControl = false;
            this.magnifyImageBox.TabIndex = 15;
            this.Controls.Add(this.magnifyImageBox);
            // 
            // EditAbleImageCellBase
            // 
            this.RegularBackgroundDatabaseKey = "TN15DocumentImageCellXL.RegularBackground";
            this.SelectionIconNotSelectedDatabaseKey = "TN15DocumentImageCellXL.UnSelectedIcon";
            this.SelectionIconSelectedDatabaseKey = "TN15DocumentImageCellXL.SelectedIcon";
            this.Size = new System.Drawing.Size(254, 254);
            this.Controls.SetChildIndex(this.magnifyImageBox, 0);
            this.Controls.SetChildIndex(this.imageBoxBackground, 0);
            this.Controls.SetChildIndex(this.imaViewerSmall, 0);
            this.Controls.SetChildIndex(this.transparentLabelID, 0);
            this.Controls.SetChildIndex(this.transparentLabelProduct, 0);
            this.Controls.SetChildIndex(this.imageButtonEdits, 0);
            this.Controls.SetChildIndex(this.imageBoxWarning, 0);
            this.Controls.SetChildIndex(this.transparentLabelMakePictures, 0);
            this.Controls.SetChildIndex(this.transparentLabelExtractVideo, 0);
            this.Controls.SetChildIndex(this.imageButtonExtractVideo, 0);
            this.Controls.SetChildIndex(this.imageBoxVideoGlyph, 0);
            this.Controls.SetChildIndex(this.transparentLabelVideoTime, 0);
            this.Controls.SetChildIndex(this.imageBoxSelectionBox, 0);
            this.Controls.SetChildIndex(this.transparentLabelPleaseWait, 0);
            this.Controls.SetChildIndex(this.imaViewer, 0);
            this.ResumeLayout(false);

		}
        #endregion
        #region Extensability Implementation

        public event EventHandler MagnifyTouched;

        protected virtual void RaiseMagnifyTouched()
        {
            if (!this.Selectable) return;
            if (MagnifyTouched != null)
                MagnifyTouched(this, null);
        }

        public event EventHandler MouseUp;

        protected virtual void RaiseMouseUp()
        {
            if (!this.Selectable) return;
            if (MouseUp != null)
                MouseUp(this, null);
        }

        #endregion

        public TN15DocumentImageCellXL()
		{
            InitializeComponent();
            magnifyImageBox.BringToFront();
            //to add events for magnifyImageBox and its container
            this.magnifyImageBox.MouseDown += new MouseEventHandler(magnifyImageBox_MouseDown);  //CNDA_38727: Zoom Access Issue
            this.imaViewer.MouseUp += new MouseEventHandler(imaViewer_MouseUp);//CNDA_42319: Document Editor Selection Issue
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            //dispose the event.
            this.magnifyImageBox.MouseDown -= new MouseEventHandler(magnifyImageBox_MouseDown);  //CNDA_38727: Zoom Access Issue
            this.imaViewer.MouseUp -= new MouseEventHandler(imaViewer_MouseUp);//CNDA_42319: Document Editor Selection Issue
        }

        protected virtual void magnifyImageBox_MouseDown(object sender, MouseEventArgs e)
        {
            RaiseMagnifyTouched();
        }

        protected virtual void imaViewer_MouseUp(object sender, MouseEventArgs e)//CNDA_42319: Document Editor Selection Issue 
        {
            RaiseMouseUp();
        }


	}
}
