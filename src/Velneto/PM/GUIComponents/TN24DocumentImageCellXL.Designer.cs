using System;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.PM.GUIComponents
{
	/// <summary>
	/// Summary description for TN24DocumentImageCell.
	/// </summary>
	public class TN24DocumentImageCellXL : ImageCellSimpleXL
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
            this.imageBoxBackground.DatabaseKey = "TN24DocumentImageCellXL.RegularBackground";
            this.imageBoxBackground.IdentifierForControl = "TN24DocumentImageCellXL.RegularBackground";
            this.imageBoxBackground.Size = new System.Drawing.Size(196, 196);
            // 
            // imageBoxSelectionBox
            // 
            this.imageBoxSelectionBox.Location = new System.Drawing.Point(-5, -5);
            // 
            // imageBoxWarning
            // 
            this.imageBoxWarning.Location = new System.Drawing.Point(93, 9);
            // 
            // transparentLabelID
            // 
            this.transparentLabelID.Location = new System.Drawing.Point(145, 5);
            // 
            // imaViewer
            // 
            this.imaViewer.Location = new System.Drawing.Point(22, 27);
            this.imaViewer.Size = new System.Drawing.Size(156, 156);
            // 
            // magnifyImageBox
            // 
            this.magnifyImageBox.DatabaseKey = "TN24DocumentImageCellXL.Magnify";
            this.magnifyImageBox.IdentifierForControl = "TN24DocumentImageCellXL.Magnify";
            this.magnifyImageBox.Location = new System.Drawing.Point(167, 167);
            this.magnifyImageBox.Name = "magnifyImageBox";
            this.magnifyImageBox.Size = new System.Drawing.Size(30, 30);
            this.magnifyImageBox.StaticContentControl = false;
            this.magnifyImageBox.TabIndex = 15;
            this.Controls.Add(this.magnifyImageBox);
            // 
            // EditAbleImageCellBase
            // 
            this.RegularBackgroundDatabaseKey = "TN24DocumentImageCellXL.RegularBackground";
            this.Size = new System.Drawing.Size(196, 196);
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

        public TN24DocumentImageCellXL()
		{
			InitializeComponent();
            magnifyImageBox.BringToFront();
            this.magnifyImageBox.MouseDown += new MouseEventHandler(magnifyImageBox_MouseDown);
            this.imaViewer.MouseUp += new MouseEventHandler(imaViewer_MouseUp);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            //dispose the event.
            this.magnifyImageBox.MouseDown -= new MouseEventHandler(magnifyImageBox_MouseDown);
            this.imaViewer.MouseUp -= new MouseEventHandler(imaViewer_MouseUp);
        }

        protected virtual void magnifyImageBox_MouseDown(object sender, MouseEventArgs e)
        {
            RaiseMagnifyTouched();
        }

        protected virtual void imaViewer_MouseUp(object sender, MouseEventArgs e)
        {
            RaiseMouseUp();
        }
	}
}
