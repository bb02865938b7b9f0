namespace Velneto.PM.GUIComponents
{
    partial class PictureGroup2XL
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.groupBackground.Click -= new System.EventHandler(this.imaViewer1_Click);
                this.imaViewer1.Click -= new System.EventHandler(this.imaViewer1_Click);
                this.selectGroupToggle.Click -= new System.EventHandler(this.selectGroupToggle_Click);
                this.groupLabel.Click -= new System.EventHandler(this.imaViewer1_Click);
                this.groupName.Click -= new System.EventHandler(this.imaViewer1_Click);
                this.selectGroupLabel.Click -= new System.EventHandler(this.imaViewer1_Click);
                this.picturesSelectedLabel.Click -= new System.EventHandler(this.imaViewer1_Click);
                this.imageBoxVideoGlyph1.Click -= new System.EventHandler(this.imaViewer1_Click);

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
            this.groupBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.imaViewer1 = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.selectGroupToggle = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.groupLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.selectGroupLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.openGroupLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.picturesSelectedLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentPanel1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentPanel();
            this.imageBoxVideoGlyph1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.imageBoxViewerBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.totalSelectedLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.videosSelectedLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.audiosSelectedLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.groupName = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // groupBackground
            // 
            this.groupBackground.DatabaseKey = "FormSelectInputsByGroup.GroupBarBackground";
            this.groupBackground.IdentifierForControl = "FormSelectInputsByGroup.GroupBarBackground";
            this.groupBackground.Location = new System.Drawing.Point(0, 0);
            this.groupBackground.Name = "groupBackground";
            this.groupBackground.Size = new System.Drawing.Size(1381, 215);
            this.groupBackground.StaticContentControl = false;
            this.groupBackground.TabIndex = 0;
            this.groupBackground.Click += new System.EventHandler(this.imaViewer1_Click);
            // 
            // imaViewer1
            // 
            this.imaViewer1.BackColor = System.Drawing.Color.SteelBlue;
            this.imaViewer1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.imaViewer1.ForeColor = System.Drawing.Color.White;
            this.imaViewer1.Location = new System.Drawing.Point(95, 47);
            this.imaViewer1.Name = "imaViewer1";
            this.imaViewer1.Size = new System.Drawing.Size(118, 118);
            this.imaViewer1.TabIndex = 1;
            this.imaViewer1.Click += new System.EventHandler(this.imaViewer1_Click);
            // 
            // selectGroupToggle
            // 
            this.selectGroupToggle.Checked = false;
            this.selectGroupToggle.DatabaseKey = "PictureGroup.SelectedAllButton";
            this.selectGroupToggle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.selectGroupToggle.Hilighted = false;
            this.selectGroupToggle.IdentifierForControl = null;
            this.selectGroupToggle.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.selectGroupToggle.Location = new System.Drawing.Point(1070, 26);
            this.selectGroupToggle.Name = "selectGroupToggle";
            this.selectGroupToggle.SecureLogging = false;
            this.selectGroupToggle.Size = new System.Drawing.Size(48, 48);
            this.selectGroupToggle.StaticContentControl = true;
            this.selectGroupToggle.TabIndex = 4;
            this.selectGroupToggle.Text = null;
            this.selectGroupToggle.TextAlignLocked = false;
            this.selectGroupToggle.TextColorKey = null;
            this.selectGroupToggle.TextDatabaseKey = null;
            this.selectGroupToggle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.selectGroupToggle.TextMargin = 0;
            this.selectGroupToggle.TextOpacity = ((byte)(255));
            this.selectGroupToggle.TextTrimming = System.Drawing.StringTrimming.Word;
            this.selectGroupToggle.TextUseParentText = false;
            this.selectGroupToggle.Trimming = System.Drawing.StringTrimming.Word;
            this.selectGroupToggle.Click += new System.EventHandler(this.selectGroupToggle_Click);
            // 
            // groupLabel
            // 
            this.groupLabel.DatabaseKey = null;
            this.groupLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.groupLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BodyItalic;
            this.groupLabel.ForeColor = System.Drawing.Color.White;
            this.groupLabel.IdentifierForControl = null;
            this.groupLabel.Location = new System.Drawing.Point(264, 77);
            this.groupLabel.Name = "groupLabel";
            this.groupLabel.Size = new System.Drawing.Size(220, 101);
            this.groupLabel.StaticContentControl = true;
            this.groupLabel.TabIndex = 6;
            this.groupLabel.Text = "groupLabel";
            this.groupLabel.TextAlignLocked = false;
            this.groupLabel.TextColorKey = "Common.Color.LTGray";
            this.groupLabel.TextDatabaseKey = null;
            this.groupLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BodyItalic;
            this.groupLabel.TextMargin = 0;
            this.groupLabel.TextOpacity = ((byte)(255));
            this.groupLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.groupLabel.TextUseParentText = true;
            this.groupLabel.Trimming = System.Drawing.StringTrimming.Word;
            this.groupLabel.Click += new System.EventHandler(this.imaViewer1_Click);
            // 
            // selectGroupLabel
            // 
            this.selectGroupLabel.DatabaseKey = "XL_PictureGroup.SelectGroup";
            this.selectGroupLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.selectGroupLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.selectGroupLabel.ForeColor = System.Drawing.Color.White;
            this.selectGroupLabel.IdentifierForControl = null;
            this.selectGroupLabel.Location = new System.Drawing.Point(865, 41);
            this.selectGroupLabel.Name = "selectGroupLabel";
            this.selectGroupLabel.Size = new System.Drawing.Size(180, 26);
            this.selectGroupLabel.StaticContentControl = true;
            this.selectGroupLabel.TabIndex = 7;
            this.selectGroupLabel.Text = "selectGroupLabel";
            this.selectGroupLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.selectGroupLabel.TextAlignLocked = false;
            this.selectGroupLabel.TextColorKey = "Dialog.ButtonText";
            this.selectGroupLabel.TextDatabaseKey = "XL_PictureGroup.SelectGroup";
            this.selectGroupLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.selectGroupLabel.TextMargin = 0;
            this.selectGroupLabel.TextOpacity = ((byte)(255));
            this.selectGroupLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.selectGroupLabel.TextUseParentText = true;
            this.selectGroupLabel.Trimming = System.Drawing.StringTrimming.Word;
            this.selectGroupLabel.Click += new System.EventHandler(this.imaViewer1_Click);
            // 
            // openGroupLabel
            // 
            this.openGroupLabel.DatabaseKey = "XL_PictureGroup.ShowGroup";
            this.openGroupLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.openGroupLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.openGroupLabel.ForeColor = System.Drawing.Color.White;
            this.openGroupLabel.IdentifierForControl = null;
            this.openGroupLabel.Location = new System.Drawing.Point(658, 41);
            this.openGroupLabel.Name = "openGroupLabel";
            this.openGroupLabel.Size = new System.Drawing.Size(166, 64);
            this.openGroupLabel.StaticContentControl = true;
            this.openGroupLabel.TabIndex = 8;
            this.openGroupLabel.Text = "openGroupLabel";
            this.openGroupLabel.TextAlignLocked = false;
            this.openGroupLabel.TextColorKey = "ToggleLabel.Text";
            this.openGroupLabel.TextDatabaseKey = "XL_PictureGroup.ShowGroup";
            this.openGroupLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.openGroupLabel.TextMargin = 0;
            this.openGroupLabel.TextOpacity = ((byte)(255));
            this.openGroupLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.openGroupLabel.TextUseParentText = true;
            this.openGroupLabel.Trimming = System.Drawing.StringTrimming.Word;
            this.openGroupLabel.Click += new System.EventHandler(this.openGroupLabel_Click);
            // 
            // picturesSelectedLabel
            // 
            this.picturesSelectedLabel.DatabaseKey = null;
            this.picturesSelectedLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.picturesSelectedLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BodyItalic;
            this.picturesSelectedLabel.ForeColor = System.Drawing.Color.White;
            this.picturesSelectedLabel.IdentifierForControl = null;
            this.picturesSelectedLabel.Location = new System.Drawing.Point(1172, 77);
            this.picturesSelectedLabel.Name = "picturesSelectedLabel";
            this.picturesSelectedLabel.Size = new System.Drawing.Size(178, 26);
            this.picturesSelectedLabel.StaticContentControl = true;
            this.picturesSelectedLabel.TabIndex = 9;
            this.picturesSelectedLabel.Text = "picturesSelectedLabel";
            this.picturesSelectedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.picturesSelectedLabel.TextAlignLocked = false;
            this.picturesSelectedLabel.TextColorKey = "Common.Color.LTGray";
            this.picturesSelectedLabel.TextDatabaseKey = null;
            this.picturesSelectedLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BodyItalic;
            this.picturesSelectedLabel.TextMargin = 0;
            this.picturesSelectedLabel.TextOpacity = ((byte)(255));
            this.picturesSelectedLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.picturesSelectedLabel.TextUseParentText = true;
            this.picturesSelectedLabel.Trimming = System.Drawing.StringTrimming.Word;
            this.picturesSelectedLabel.Click += new System.EventHandler(this.imaViewer1_Click);
            // 
            // transparentPanel1
            // 
            this.transparentPanel1.BorderColor = System.Drawing.Color.Yellow;
            this.transparentPanel1.BorderRoundedPercent = 0D;
            this.transparentPanel1.BorderVisible = false;
            this.transparentPanel1.BorderWidth = 3F;
            this.transparentPanel1.IdentifierForControl = null;
            this.transparentPanel1.LocalizedCoordsLanguage = "";
            this.transparentPanel1.Location = new System.Drawing.Point(0, 0);
            this.transparentPanel1.Name = "transparentPanel1";
            this.transparentPanel1.Size = new System.Drawing.Size(1365, 205);
            this.transparentPanel1.StaticContentControl = true;
            this.transparentPanel1.TabIndex = 12;
            // 
            // imageBoxVideoGlyph1
            // 
            this.imageBoxVideoGlyph1.DatabaseKey = "TN6ImageCell.VideoGlyphSmaller";
            this.imageBoxVideoGlyph1.IdentifierForControl = "TN6ImageCell.VideoGlyphSmaller";
            this.imageBoxVideoGlyph1.Location = new System.Drawing.Point(110, 71);
            this.imageBoxVideoGlyph1.Name = "imageBoxVideoGlyph1";
            this.imageBoxVideoGlyph1.Size = new System.Drawing.Size(87, 74);
            this.imageBoxVideoGlyph1.StaticContentControl = false;
            this.imageBoxVideoGlyph1.TabIndex = 20;
            this.imageBoxVideoGlyph1.Visible = false;
            this.imageBoxVideoGlyph1.Click += new System.EventHandler(this.imaViewer1_Click);
            // 
            // imageBoxViewerBackground
            // 
            this.imageBoxViewerBackground.DatabaseKey = "PictureGroup2.ViewerBackground";
            this.imageBoxViewerBackground.IdentifierForControl = "PictureGroup2.ViewerBackground";
            this.imageBoxViewerBackground.Location = new System.Drawing.Point(78, 29);
            this.imageBoxViewerBackground.Name = "imageBoxViewerBackground";
            this.imageBoxViewerBackground.Size = new System.Drawing.Size(156, 156);
            this.imageBoxViewerBackground.StaticContentControl = false;
            this.imageBoxViewerBackground.TabIndex = 21;
            // 
            // totalSelectedLabel
            // 
            this.totalSelectedLabel.DatabaseKey = "XL_PictureGroup.Selected";
            this.totalSelectedLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.totalSelectedLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.totalSelectedLabel.ForeColor = System.Drawing.Color.White;
            this.totalSelectedLabel.IdentifierForControl = null;
            this.totalSelectedLabel.Location = new System.Drawing.Point(1172, 41);
            this.totalSelectedLabel.Name = "totalSelectedLabel";
            this.totalSelectedLabel.Size = new System.Drawing.Size(210, 26);
            this.totalSelectedLabel.StaticContentControl = true;
            this.totalSelectedLabel.TabIndex = 22;
            this.totalSelectedLabel.Text = "totalSelectedLabel";
            this.totalSelectedLabel.TextAlignLocked = false;
            this.totalSelectedLabel.TextColorKey = "Dialog.ButtonText";
            this.totalSelectedLabel.TextDatabaseKey = "XL_PictureGroup.Selected";
            this.totalSelectedLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.totalSelectedLabel.TextMargin = 0;
            this.totalSelectedLabel.TextOpacity = ((byte)(255));
            this.totalSelectedLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.totalSelectedLabel.TextUseParentText = true;
            this.totalSelectedLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // videosSelectedLabel
            // 
            this.videosSelectedLabel.DatabaseKey = null;
            this.videosSelectedLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.videosSelectedLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BodyItalic;
            this.videosSelectedLabel.ForeColor = System.Drawing.Color.White;
            this.videosSelectedLabel.IdentifierForControl = null;
            this.videosSelectedLabel.Location = new System.Drawing.Point(1172, 116);
            this.videosSelectedLabel.Name = "videosSelectedLabel";
            this.videosSelectedLabel.Size = new System.Drawing.Size(178, 26);
            this.videosSelectedLabel.StaticContentControl = true;
            this.videosSelectedLabel.TabIndex = 23;
            this.videosSelectedLabel.Text = "videosSelectedLabel";
            this.videosSelectedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.videosSelectedLabel.TextAlignLocked = false;
            this.videosSelectedLabel.TextColorKey = "Common.Color.LTGray";
            this.videosSelectedLabel.TextDatabaseKey = null;
            this.videosSelectedLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BodyItalic;
            this.videosSelectedLabel.TextMargin = 0;
            this.videosSelectedLabel.TextOpacity = ((byte)(255));
            this.videosSelectedLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.videosSelectedLabel.TextUseParentText = true;
            this.videosSelectedLabel.Trimming = System.Drawing.StringTrimming.Word;
            this.videosSelectedLabel.Visible = false;
            // 
            // audiosSelectedLabel
            // 
            this.audiosSelectedLabel.DatabaseKey = null;
            this.audiosSelectedLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.audiosSelectedLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BodyItalic;
            this.audiosSelectedLabel.ForeColor = System.Drawing.Color.White;
            this.audiosSelectedLabel.IdentifierForControl = null;
            this.audiosSelectedLabel.Location = new System.Drawing.Point(1172, 155);
            this.audiosSelectedLabel.Name = "audiosSelectedLabel";
            this.audiosSelectedLabel.Size = new System.Drawing.Size(178, 26);
            this.audiosSelectedLabel.StaticContentControl = true;
            this.audiosSelectedLabel.TabIndex = 24;
            this.audiosSelectedLabel.Text = "audiosSelectedLabel";
            this.audiosSelectedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.audiosSelectedLabel.TextAlignLocked = false;
            this.audiosSelectedLabel.TextColorKey = "Common.Color.LTGray";
            this.audiosSelectedLabel.TextDatabaseKey = null;
            this.audiosSelectedLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BodyItalic;
            this.audiosSelectedLabel.TextMargin = 0;
            this.audiosSelectedLabel.TextOpacity = ((byte)(255));
            this.audiosSelectedLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.audiosSelectedLabel.TextUseParentText = true;
            this.audiosSelectedLabel.Trimming = System.Drawing.StringTrimming.Word;
            this.audiosSelectedLabel.Visible = false;
            // 
            // groupName
            // 
            this.groupName.DatabaseKey = null;
            this.groupName.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.groupName.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.groupName.ForeColor = System.Drawing.Color.White;
            this.groupName.IdentifierForControl = null;
            this.groupName.Location = new System.Drawing.Point(264, 41);
            this.groupName.Name = "groupName";
            this.groupName.Size = new System.Drawing.Size(333, 26);
            this.groupName.StaticContentControl = true;
            this.groupName.TabIndex = 25;
            this.groupName.Text = "groupName";
            this.groupName.TextAlignLocked = false;
            this.groupName.TextColorKey = "Dialog.ButtonText";
            this.groupName.TextDatabaseKey = null;
            this.groupName.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.groupName.TextMargin = 0;
            this.groupName.TextOpacity = ((byte)(255));
            this.groupName.TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
            this.groupName.TextUseParentText = true;
            this.groupName.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
            this.groupName.Click += new System.EventHandler(this.imaViewer1_Click);
            // 
            // PictureGroup2XL
            // 
            this.Controls.Add(this.groupName);
            this.Controls.Add(this.picturesSelectedLabel);
            this.Controls.Add(this.audiosSelectedLabel);
            this.Controls.Add(this.videosSelectedLabel);
            this.Controls.Add(this.totalSelectedLabel);
            this.Controls.Add(this.imaViewer1);
            this.Controls.Add(this.imageBoxViewerBackground);
            this.Controls.Add(this.openGroupLabel);
            this.Controls.Add(this.selectGroupLabel);
            this.Controls.Add(this.selectGroupToggle);
            this.Controls.Add(this.groupLabel);
            this.Controls.Add(this.groupBackground);
            this.Controls.Add(this.transparentPanel1);
            this.Controls.Add(this.imageBoxVideoGlyph1);
            this.Name = "PictureGroup2XL";
            this.Size = new System.Drawing.Size(1365, 205);
            this.ResumeLayout(false);

        }
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox groupBackground;
        private Velneto.RetailPlatform.Gui.WinForm.ImaViewer imaViewer1;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton selectGroupToggle;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel selectGroupLabel;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel openGroupLabel;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel picturesSelectedLabel;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel groupLabel;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentPanel transparentPanel1;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBoxVideoGlyph1;
        private string _numPicturesString;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBoxViewerBackground;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel totalSelectedLabel;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel videosSelectedLabel;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel audiosSelectedLabel;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel groupName;

        #endregion

        // Control array for image viewer
        protected Velneto.RetailPlatform.Gui.WinForm.ImaViewer[] _imaViewerArray;

        // Number of pictures in the group
        protected int _numPictures;

        // Number of videos in the group
        protected int _numVideos;

        protected int _numAudio;

        protected int _numOther;

        // Number of selected pictures
        protected int _selectedPictures;

        // Number of selected videos
        protected int _selectedVideos;

        // Number of selected audios
        protected int _selectedAudios;

        // background only pane flag
        protected bool _backgroundOnly;

        // Control array for video glyphs
        protected Velneto.RetailPlatform.Gui.WinForm.ImageBox[] _videoGlyphArray;
        protected bool _groupOpen;
        private int _openGroupXOffset = -1;        
    }
}
