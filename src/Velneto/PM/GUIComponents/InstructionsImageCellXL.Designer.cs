using System;
using System.ComponentModel;
using System.Drawing;

namespace Velneto.PM.GUIComponents
{
    partial class InstructionsImageCellXL
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private Velneto.RetailPlatform.Gui.WinForm.ImaViewer imaViewer;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox BackgroundBitmap;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel PleaseWaitLabel;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel FrameNumberLabel;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBoxSelectionBox;
        private bool _showSelectedStatus;
        private bool _selected;
        private string _selectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
        private string _selectionIconUnSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
        private System.Windows.Forms.Timer _pleasewaittimer;



        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.imaViewer.Click -= new System.EventHandler(this.imaViewer_Click);
                this.BackgroundBitmap.Click -= new System.EventHandler(this.imaViewer_Click);
                this.FrameNumberLabel.Click -= new System.EventHandler(this.imaViewer_Click);
                this.imageBoxSelectionBox.Click -= new System.EventHandler(this.imaViewer_Click);
                this.imageBoxSelectionBox.DoubleClick -= new System.EventHandler(this.imaViewer_Click);

                if (this._pleasewaittimer != null)
                {
                    this._pleasewaittimer.Tick -= new System.EventHandler(this._pleaseWaitTimer_Tick);
                    this._pleasewaittimer.Stop();
                    this._pleasewaittimer.Dispose();
                    this._pleasewaittimer = null;
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.imaViewer = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.BackgroundBitmap = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.FrameNumberLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.PleaseWaitLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imageBoxSelectionBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.SuspendLayout();
            // 
            // imaViewer
            // 
            this.imaViewer.BackColor = System.Drawing.Color.LightGray;
            this.imaViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.imaViewer.ForeColor = System.Drawing.Color.LightGray;
            this.imaViewer.Location = new System.Drawing.Point(19, 30);
            this.imaViewer.Name = "imaViewer";
            this.imaViewer.Size = new System.Drawing.Size(138, 138);
            this.imaViewer.TabIndex = 0;
            this.imaViewer.Visible = false;
            this.imaViewer.Click += new System.EventHandler(this.imaViewer_Click);
            // 
            // BackgroundBitmap
            // 
            this.BackgroundBitmap.DatabaseKey = "TN32ImageCellXL.RegularBackground";
            this.BackgroundBitmap.Location = new System.Drawing.Point(0, 0);
            this.BackgroundBitmap.Name = "BackgroundBitmap";
            this.BackgroundBitmap.Size = new System.Drawing.Size(180, 203);
            this.BackgroundBitmap.TabIndex = 1;
            this.BackgroundBitmap.Click += new System.EventHandler(this.imaViewer_Click);
            // 
            // FrameNumberLabel
            // 
            this.FrameNumberLabel.DatabaseKey = null;
            this.FrameNumberLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.FrameNumberLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.kCustom;
            this.FrameNumberLabel.ForeColor = System.Drawing.Color.White;
            this.FrameNumberLabel.IdentifierForControl = null;
            this.FrameNumberLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.FrameNumberLabel.Location = new System.Drawing.Point(120, 8);
            this.FrameNumberLabel.Name = "FrameNumberLabel";
            this.FrameNumberLabel.Size = new System.Drawing.Size(48, 19);
            this.FrameNumberLabel.StaticContentControl = true;
            this.FrameNumberLabel.TabIndex = 2;
            this.FrameNumberLabel.Text = "FrameNumberLabel";
            this.FrameNumberLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.FrameNumberLabel.TextAlignLocked = true;
            this.FrameNumberLabel.TextColorKey = "ImageCell.ID";
            this.FrameNumberLabel.TextDatabaseKey = null;
            this.FrameNumberLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.kCustom;
            this.FrameNumberLabel.TextMargin = 0;
            this.FrameNumberLabel.TextOpacity = ((byte)(255));
            this.FrameNumberLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.FrameNumberLabel.TextUseParentText = true;
            this.FrameNumberLabel.Trimming = System.Drawing.StringTrimming.Word;
            this.FrameNumberLabel.Click += new System.EventHandler(this.imaViewer_Click);
            // 
            // PleaseWaitLabel
            // 
            this.PleaseWaitLabel.DatabaseKey = "TN6ImageCell.PleaseWait";
            this.PleaseWaitLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.PleaseWaitLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.kCustom;
            this.PleaseWaitLabel.ForeColor = System.Drawing.Color.White;
            this.PleaseWaitLabel.IdentifierForControl = null;
            this.PleaseWaitLabel.Location = new System.Drawing.Point(19, 30);
            this.PleaseWaitLabel.Name = "PleaseWaitLabel";
            this.PleaseWaitLabel.Size = new System.Drawing.Size(138, 138);
            this.PleaseWaitLabel.StaticContentControl = true;
            this.PleaseWaitLabel.TabIndex = 3;
            this.PleaseWaitLabel.Text = "transparentLabel1";
            this.PleaseWaitLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.PleaseWaitLabel.TextAlignLocked = false;
            this.PleaseWaitLabel.TextColorKey = "ImageCell.PleaseWait";
            this.PleaseWaitLabel.TextDatabaseKey = "TN6ImageCell.PleaseWait";
            this.PleaseWaitLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.kCustom;
            this.PleaseWaitLabel.TextMargin = 0;
            this.PleaseWaitLabel.TextOpacity = ((byte)(255));
            this.PleaseWaitLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.PleaseWaitLabel.TextUseParentText = true;
            this.PleaseWaitLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imageBoxSelectionBox
            // 
            this.imageBoxSelectionBox.DatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
            this.imageBoxSelectionBox.Location = new System.Drawing.Point(0, 0);
            this.imageBoxSelectionBox.Name = "imageBoxSelectionBox";
            this.imageBoxSelectionBox.Size = new System.Drawing.Size(40, 41);
            this.imageBoxSelectionBox.TabIndex = 1;
            this.imageBoxSelectionBox.Visible = false;
            this.imageBoxSelectionBox.Click += new System.EventHandler(this.imaViewer_Click);
            this.imageBoxSelectionBox.DoubleClick += new System.EventHandler(this.imaViewer_Click);
            //
            // InstructionsImageCell
            //
            this.Controls.Add(this.imageBoxSelectionBox);
            this.Controls.Add(this.PleaseWaitLabel);
            this.Controls.Add(this.FrameNumberLabel);
            this.Controls.Add(this.imaViewer);
            this.Controls.Add(this.BackgroundBitmap);
            this.Name = "InstructionsImageCell";
            this.Size = new System.Drawing.Size(180, 203);
            this.ResumeLayout(false);

        }
        #endregion

        public event System.EventHandler ImageCellTouched;
        public string FrameNumber
        {
            get { return FrameNumberLabel.Text; }
            set { FrameNumberLabel.Text = value; }
        }
        public string Background
        {
            set { BackgroundBitmap.DatabaseKey = value; }
        }
        public Image DisplayedImage
        {
            set
            {
                if (value != null)
                {
                    this.imaViewer.Visible = true;
                    this.PleaseWaitLabel.Visible = false;
                    this.imaViewer.PreRenderedImageSource = value;
                    this._pleasewaittimer.Stop();
                }
                else
                {
                    this.imaViewer.Visible = false;
                    this.PleaseWaitLabel.Visible = true;
                    this._pleasewaittimer.Start();
                }
            }
        }

        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Selected
        {
            get
            {
                return _selected;
            }
            set
            {
                if (_selected == value)
                {
                    return;
                }
                _selected = value;
                if (_selected)
                {
                    imageBoxSelectionBox.DatabaseKey = _selectionIconSelectedDatabaseKey;
                }
                else
                {
                    imageBoxSelectionBox.DatabaseKey = _selectionIconUnSelectedDatabaseKey;
                }
            }
        }

        public bool ShowSelectedStatus
        {
            get
            {
                return _showSelectedStatus;
            }
            set
            {
                _showSelectedStatus = value;
                imageBoxSelectionBox.Visible = _showSelectedStatus;
            }
        }

        private void imaViewer_Click(object sender, EventArgs e)
        {
            //raise the click event
            if (ImageCellTouched != null)
            {
                ImageCellTouched(this, null);
            }
        }
        private void _pleaseWaitTimer_Tick(object sender, EventArgs e)
        {
            if (this._pleasewaittimer == null)
            {
                return;
            }

            this.PleaseWaitLabel.Visible = !this.PleaseWaitLabel.Visible;
        }

    }

}
