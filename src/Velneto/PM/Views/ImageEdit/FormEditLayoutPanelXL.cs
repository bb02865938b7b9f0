/*
 * A topmost kiosk panel of eight image buttons that forwards each click to an IEditLayoutPanel
 * controller as the button's Tag string, so the controller decides what every action does. The
 * controller drives the panel back through the Set...Enabled methods and showAddPageButton.
 * okButton_Click reports closure by setting EditLayoutPanelClosed and then hides the panel. When
 * button names are passed in, label and database keys for the first two buttons are read from
 * configuration, after InitializeComponent has created the buttons.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Velneto.PM.GUIComponents;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.ImageEdit
{
    public class FormEditLayoutPanelXL : KioskPanelBaseXL
    {
        #region EventHandlers
        private delegate void AutoEnhanceDelegate();
        private delegate void MoreEditsDelegate();
        public delegate void ZoomPanPropertiesReadyHandler();
        #endregion

        private const int _maxNumberImagesInClipboard = 3;
        private ArrayList _buttonNames = new ArrayList();
        private ArrayList _buttonLabelNames = new ArrayList();
        private ArrayList _buttonDatabaseNames = new ArrayList();
        private ArrayList _buttonUserModes = new ArrayList();
        private bool _isEditing;
        private IContainer components;
        private LoggingHelper _logger;
        protected IProductItem _dragImage;
        private ImageButtonWithLabel[] panelButtons;
        private bool _showAddPageButton = true;
        private IEditLayoutPanel _controller;
        private ImageButtonWithLabel ShufflePictures;
        private ImageButtonWithLabel UnShufflePictures;
        private ImageButtonWithLabel MakePictureBigger;
        private ImageButtonWithLabel EditPicture;
        private ImageButtonWithLabel Rotate;
        private ImageButtonWithLabel DeletePicture;
        private ImageButtonWithLabel AddText;
        private ImageButtonWithLabel makePictureSmaller;



        public FormEditLayoutPanelXL(IEditLayoutPanel controller)
        {
            _controller = controller;
            _logger = new LoggingHelper("FormEditPagePanel");

            InitializeComponent();
            // This needs InitializeComponent to have run first, because that is where the button
            // is created; the flag starts true.
            UnShufflePictures.Visible = _showAddPageButton;
            // Places the panel against the right edge of the primary screen at y 81, replacing the
            // designer location. For example, a 1920-pixel-wide screen and a form Width of 438
            // give x = 1482.
            this.Location = new Point((System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width) - this.Width, 81);

            setTitle = "EditPanel.EditPage";
        }

        public FormEditLayoutPanelXL(IEditLayoutPanel controller, ArrayList ButtonNames)
        {
            _controller = controller;
            _buttonNames = ButtonNames;
            _logger = new LoggingHelper("FormEditPagePanel");

            InitializeComponent();
            UnShufflePictures.Visible = _showAddPageButton;
            this.Location = new Point((System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width) - this.Width, 81);
            // This must follow InitializeComponent, because it copies the button references into
            // panelButtons.
            CreateButtonLists();
            setTitle = "EditPanel.EditPage";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds three lists that line up with _buttonNames by index, reading section
        /// "EditPanelButtons\&lt;name&gt;" with empty defaults. Entries 0 and 1 then go to
        /// ShufflePictures and UnShufflePictures. With only one name, index 1 throws and the
        /// exception is logged. ShufflePictures keeps its new keys, and UnShufflePictures keeps its
        /// designer keys.
        /// </summary>
        private void CreateButtonLists()
        {
            panelButtons = new ImageButtonWithLabel[] { ShufflePictures, UnShufflePictures };

            try
            {
                for (int i = 0; i < _buttonNames.Count; i++)
                {
                    this._buttonLabelNames.Add(Cfg.GetString("EditPanelButtons\\" + _buttonNames[i].ToString(), "LabelTextKey", ""));
                    this._buttonDatabaseNames.Add(Cfg.GetString("EditPanelButtons\\" + _buttonNames[i].ToString(), "DatabaseKey", ""));
                    this._buttonUserModes.Add(Cfg.GetString("EditPanelButtons\\" + _buttonNames[i].ToString(), "UserMode", ""));
                }

                for (int i = 0; i < panelButtons.Length; i++)
                {
                    panelButtons[i].DatabaseKey = _buttonDatabaseNames[i].ToString();
                    panelButtons[i].TextDatabaseKey = _buttonLabelNames[i].ToString();
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("FormEditPagePanel: Error Creating Button List!" + ex + ex.StackTrace);
            }
        }


        public bool IsEditing
        {
            get { return _isEditing; }
            set { _isEditing = value; }
        }

        /// <summary>
        /// Write-only. Setting it shows or hides UnShufflePictures at once, as well as storing the
        /// flag.
        /// </summary>
        public bool showAddPageButton
        {
            set
            {
                _showAddPageButton = value;
                UnShufflePictures.Visible = _showAddPageButton;
            }
        }

        /// <summary>
        /// The eight buttons share size and styling. They differ only in keys, Tag and position on
        /// a two-column grid: x 20 or 227, and rows at y 190, 366, 542 and 718. Each
        /// SetChildIndex(…, 0) call moves a button to the front, so DeletePicture ends frontmost.
        /// </summary>
        private void InitializeComponent()
        {
            this.ShufflePictures = new ImageButtonWithLabel();
            this.UnShufflePictures = new ImageButtonWithLabel();
            this.MakePictureBigger = new ImageButtonWithLabel();
            this.makePictureSmaller = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.EditPicture = new ImageButtonWithLabel();
            this.Rotate = new ImageButtonWithLabel();
            this.DeletePicture = new ImageButtonWithLabel();
            this.AddText = new ImageButtonWithLabel();
            this.SuspendLayout();
            // 
            // ShufflePictures
            // 
            this.ShufflePictures.ButtonSize = new System.Drawing.Size(111, 91);
            this.ShufflePictures.Checked = false;
            this.ShufflePictures.DatabaseKey = "FormBorderCompositionEditPanel2.Shuffle";
            this.ShufflePictures.FontCategory = TextCategory.TextButton;
            this.ShufflePictures.Hilighted = false;
            this.ShufflePictures.IdentifierForControl = null;
            this.ShufflePictures.Location = new Point(20, 190);
            this.ShufflePictures.Name = "ShufflePictures";
            this.ShufflePictures.SecureLogging = false;
            this.ShufflePictures.Size = new Size(191, 153);
            this.ShufflePictures.StaticContentControl = true;
            this.ShufflePictures.TabIndex = 92;
            this.ShufflePictures.Tag = "ShufflePictures";
            this.ShufflePictures.Text = "ShufflePictures";
            this.ShufflePictures.TextAlign = ContentAlignment.TopCenter;
            this.ShufflePictures.TextAlignLocked = false;
            this.ShufflePictures.TextColorKey = "Form.SmallButtonLabel";
            this.ShufflePictures.TextDatabaseKey = "FormBorderCompositionEditPanel2.Shuffle";
            this.ShufflePictures.TextFontCategory = TextCategory.TextButton;
            this.ShufflePictures.TextImageRelation = TextImageRelation.ImageAboveText;
            this.ShufflePictures.TextMargin = 0;
            this.ShufflePictures.TextOpacity = ((byte)(255));
            this.ShufflePictures.TextTrimming = StringTrimming.Word;
            this.ShufflePictures.TextUseParentText = false;
            this.ShufflePictures.Trimming = StringTrimming.Word;
            this.ShufflePictures.UseVisualStyleBackColor = true;
            this.ShufflePictures.Click += new EventHandler(any_button_Click);
            // 
            // UnShufflePictures
            // 
            this.UnShufflePictures.ButtonSize = new System.Drawing.Size(111, 91);
            this.UnShufflePictures.Checked = false;
            this.UnShufflePictures.DatabaseKey = "FormBorderCompositionEditPanel2.Shuffle";
            this.UnShufflePictures.FontCategory = TextCategory.TextButton;
            this.UnShufflePictures.Hilighted = false;
            this.UnShufflePictures.IdentifierForControl = null;
            this.UnShufflePictures.Location = new Point(227, 190);
            this.UnShufflePictures.Name = "UnShufflePictures";
            this.UnShufflePictures.SecureLogging = false;
            this.UnShufflePictures.Size = new Size(191, 153);
            this.UnShufflePictures.StaticContentControl = true;
            this.UnShufflePictures.TabIndex = 93;
            this.UnShufflePictures.Tag = "UnShufflePictures";
            this.UnShufflePictures.Text = "UnShufflePictures";
            this.UnShufflePictures.TextAlign = ContentAlignment.TopCenter;
            this.UnShufflePictures.TextAlignLocked = false;
            this.UnShufflePictures.TextColorKey = "Form.SmallButtonLabel";
            this.UnShufflePictures.TextDatabaseKey = "FormBorderCompositionEditPanel2.UnShuffle";
            this.UnShufflePictures.TextFontCategory = TextCategory.TextButton;
            this.UnShufflePictures.TextImageRelation = TextImageRelation.ImageAboveText;
            this.UnShufflePictures.TextMargin = 0;
            this.UnShufflePictures.TextOpacity = ((byte)(255));
            this.UnShufflePictures.TextTrimming = StringTrimming.Word;
            this.UnShufflePictures.TextUseParentText = false;
            this.UnShufflePictures.Trimming = StringTrimming.Word;
            this.UnShufflePictures.UseVisualStyleBackColor = true;
            this.UnShufflePictures.Click += new EventHandler(any_button_Click);
            // 
            // MakePictureBigger
            // 
            this.MakePictureBigger.ButtonSize = new System.Drawing.Size(111, 91);
            this.MakePictureBigger.Checked = false;
            this.MakePictureBigger.DatabaseKey = "FormBorderCompositionEditPanel2.PictureBigger";
            this.MakePictureBigger.FontCategory = TextCategory.TextButton;
            this.MakePictureBigger.Hilighted = false;
            this.MakePictureBigger.IdentifierForControl = null;
            this.MakePictureBigger.Location = new Point(20, 366);
            this.MakePictureBigger.Name = "MakePictureBigger";
            this.MakePictureBigger.SecureLogging = false;
            this.MakePictureBigger.Size = new Size(191, 153);
            this.MakePictureBigger.StaticContentControl = true;
            this.MakePictureBigger.TabIndex = 94;
            this.MakePictureBigger.Tag = "MakePictureBigger";
            this.MakePictureBigger.Text = "MakePictureBigger";
            this.MakePictureBigger.TextAlign = ContentAlignment.TopCenter;
            this.MakePictureBigger.TextAlignLocked = false;
            this.MakePictureBigger.TextColorKey = "Form.SmallButtonLabel";
            this.MakePictureBigger.TextDatabaseKey = "FormBorderCompositionEditPanel2.BiggerPicture";
            this.MakePictureBigger.TextFontCategory = TextCategory.TextButton;
            this.MakePictureBigger.TextImageRelation = TextImageRelation.ImageAboveText;
            this.MakePictureBigger.TextMargin = 0;
            this.MakePictureBigger.TextOpacity = ((byte)(255));
            this.MakePictureBigger.TextTrimming = StringTrimming.Word;
            this.MakePictureBigger.TextUseParentText = false;
            this.MakePictureBigger.Trimming = StringTrimming.Word;
            this.MakePictureBigger.UseVisualStyleBackColor = true;
            this.MakePictureBigger.Click += new EventHandler(any_button_Click);
            // 
            // makePictureSmaller
            // 
            this.makePictureSmaller.ButtonSize = new System.Drawing.Size(111, 91);
            this.makePictureSmaller.Checked = false;
            this.makePictureSmaller.DatabaseKey = "FormBorderCompositionEditPanel2.PictureSmaller";
            this.makePictureSmaller.FontCategory = TextCategory.TextButton;
            this.makePictureSmaller.Hilighted = false;
            this.makePictureSmaller.IdentifierForControl = null;
            this.makePictureSmaller.Location = new Point(227, 366);
            this.makePictureSmaller.Name = "makePictureSmaller";
            this.makePictureSmaller.SecureLogging = false;
            this.makePictureSmaller.Size = new Size(191, 153);
            this.makePictureSmaller.StaticContentControl = true;
            this.makePictureSmaller.TabIndex = 95;
            this.makePictureSmaller.Tag = "MakePictureSmaller";
            this.makePictureSmaller.Text = "MakePictureSmaller";
            this.makePictureSmaller.TextAlign = ContentAlignment.TopCenter;
            this.makePictureSmaller.TextAlignLocked = false;
            this.makePictureSmaller.TextColorKey = "Form.SmallButtonLabel";
            this.makePictureSmaller.TextDatabaseKey = "FormBorderCompositionEditPanel2.SmallerPicture";
            this.makePictureSmaller.TextFontCategory = TextCategory.TextButton;
            this.makePictureSmaller.TextImageRelation = TextImageRelation.ImageAboveText;
            this.makePictureSmaller.TextMargin = 0;
            this.makePictureSmaller.TextOpacity = ((byte)(255));
            this.makePictureSmaller.TextTrimming = StringTrimming.Word;
            this.makePictureSmaller.TextUseParentText = false;
            this.makePictureSmaller.Trimming = StringTrimming.Word;
            this.makePictureSmaller.UseVisualStyleBackColor = true;
            this.makePictureSmaller.Click += new EventHandler(any_button_Click);
            // 
            // EditPicture
            // 
            this.EditPicture.ButtonSize = new System.Drawing.Size(111, 91);
            this.EditPicture.Checked = false;
            this.EditPicture.DatabaseKey = "FormBorderCompositionEditPanel2.EditPicture";
            this.EditPicture.FontCategory = TextCategory.TextButton;
            this.EditPicture.Hilighted = false;
            this.EditPicture.IdentifierForControl = null;
            this.EditPicture.Location = new Point(227, 542);
            this.EditPicture.Name = "EditPicture";
            this.EditPicture.SecureLogging = false;
            this.EditPicture.Size = new Size(191, 153);
            this.EditPicture.StaticContentControl = true;
            this.EditPicture.TabIndex = 97;
            this.EditPicture.Tag = "EditPicture";
            this.EditPicture.Text = "EditPicture";
            this.EditPicture.TextAlign = ContentAlignment.TopCenter;
            this.EditPicture.TextAlignLocked = false;
            this.EditPicture.TextColorKey = "Form.SmallButtonLabel";
            this.EditPicture.TextDatabaseKey = "FormBorderCompositionEditPanel2.EditPicture";
            this.EditPicture.TextFontCategory = TextCategory.TextButton;
            this.EditPicture.TextImageRelation = TextImageRelation.ImageAboveText;
            this.EditPicture.TextMargin = 0;
            this.EditPicture.TextOpacity = ((byte)(255));
            this.EditPicture.TextTrimming = StringTrimming.Word;
            this.EditPicture.TextUseParentText = false;
            this.EditPicture.Trimming = StringTrimming.Word;
            this.EditPicture.UseVisualStyleBackColor = true;
            this.EditPicture.Click += new EventHandler(any_button_Click);
            // 
            // Rotate
            // 
            this.Rotate.ButtonSize = new System.Drawing.Size(111, 91);
            this.Rotate.Checked = false;
            this.Rotate.DatabaseKey = "FormBorderCompositionEditPanel2.Rotate";
            this.Rotate.FontCategory = TextCategory.TextButton;
            this.Rotate.Hilighted = false;
            this.Rotate.IdentifierForControl = null;
            this.Rotate.Location = new Point(20, 542);
            this.Rotate.Name = "Rotate";
            this.Rotate.SecureLogging = false;
            this.Rotate.Size = new Size(191, 153);
            this.Rotate.StaticContentControl = true;
            this.Rotate.TabIndex = 96;
            this.Rotate.Tag = "Rotate";
            this.Rotate.Text = "Rotate";
            this.Rotate.TextAlign = ContentAlignment.TopCenter;
            this.Rotate.TextAlignLocked = false;
            this.Rotate.TextColorKey = "Form.SmallButtonLabel";
            this.Rotate.TextDatabaseKey = "FormBorderCompositionEditPanel2.Rotate";
            this.Rotate.TextFontCategory = TextCategory.TextButton;
            this.Rotate.TextImageRelation = TextImageRelation.ImageAboveText;
            this.Rotate.TextMargin = 0;
            this.Rotate.TextOpacity = ((byte)(255));
            this.Rotate.TextTrimming = StringTrimming.Word;
            this.Rotate.TextUseParentText = false;
            this.Rotate.Trimming = StringTrimming.Word;
            this.Rotate.UseVisualStyleBackColor = true;
            this.Rotate.Click += new EventHandler(any_button_Click);
            // 
            // DeletePicture
            // 
            this.DeletePicture.ButtonSize = new System.Drawing.Size(111, 91);
            this.DeletePicture.Checked = false;
            this.DeletePicture.DatabaseKey = "FormBorderCompositionEditPanel2.RemovePicture";
            this.DeletePicture.FontCategory = TextCategory.TextButton;
            this.DeletePicture.Hilighted = false;
            this.DeletePicture.IdentifierForControl = null;
            this.DeletePicture.Location = new Point(227, 718);
            this.DeletePicture.Name = "DeletePicture";
            this.DeletePicture.SecureLogging = false;
            this.DeletePicture.Size = new Size(191, 153);
            this.DeletePicture.StaticContentControl = true;
            this.DeletePicture.TabIndex = 99;
            this.DeletePicture.Tag = "DeletePicture";
            this.DeletePicture.Text = "DeletePicture";
            this.DeletePicture.TextAlign = ContentAlignment.TopCenter;
            this.DeletePicture.TextAlignLocked = false;
            this.DeletePicture.TextColorKey = "Form.SmallButtonLabel";
            this.DeletePicture.TextDatabaseKey = "PhotoBook.DeltePicture";
            this.DeletePicture.TextFontCategory = TextCategory.TextButton;
            this.DeletePicture.TextImageRelation = TextImageRelation.ImageAboveText;
            this.DeletePicture.TextMargin = 0;
            this.DeletePicture.TextOpacity = ((byte)(255));
            this.DeletePicture.TextTrimming = StringTrimming.Word;
            this.DeletePicture.TextUseParentText = false;
            this.DeletePicture.Trimming = StringTrimming.Word;
            this.DeletePicture.UseVisualStyleBackColor = true;
            this.DeletePicture.Click += new EventHandler(any_button_Click);
            // 
            // AddText
            // 
            this.AddText.ButtonSize = new System.Drawing.Size(111, 91);
            this.AddText.Checked = false;
            this.AddText.DatabaseKey = "FormBorderCompositionEditPanel2.AddText";
            this.AddText.FontCategory = TextCategory.TextButton;
            this.AddText.Hilighted = false;
            this.AddText.IdentifierForControl = null;
            this.AddText.Location = new Point(20, 718);
            this.AddText.Name = "AddText";
            this.AddText.SecureLogging = false;
            this.AddText.Size = new Size(191, 153);
            this.AddText.StaticContentControl = true;
            this.AddText.TabIndex = 98;
            this.AddText.Tag = "AddText";
            this.AddText.Text = "AddText";
            this.AddText.TextAlign = ContentAlignment.TopCenter;
            this.AddText.TextAlignLocked = false;
            this.AddText.TextColorKey = "Form.SmallButtonLabel";
            this.AddText.TextDatabaseKey = "FormBorderCompositionEditPanel2.AddText";
            this.AddText.TextFontCategory = TextCategory.TextButton;
            this.AddText.TextImageRelation = TextImageRelation.ImageAboveText;
            this.AddText.TextMargin = 0;
            this.AddText.TextOpacity = ((byte)(255));
            this.AddText.TextTrimming = StringTrimming.Word;
            this.AddText.TextUseParentText = false;
            this.AddText.Trimming = StringTrimming.Word;
            this.AddText.UseVisualStyleBackColor = true;
            this.AddText.Click += new EventHandler(any_button_Click);
            // 
            // FormEditLayoutPanelXL
            // 
            this.AutoScaleBaseSize = new Size(5, 13);
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.ClientSize = new Size(438, 981);
            this.ControlBox = false;
            this.Controls.Add(this.DeletePicture);
            this.Controls.Add(this.AddText);
            this.Controls.Add(this.EditPicture);
            this.Controls.Add(this.Rotate);
            this.Controls.Add(this.makePictureSmaller);
            this.Controls.Add(this.MakePictureBigger);
            this.Controls.Add(this.UnShufflePictures);
            this.Controls.Add(this.ShufflePictures);
            this.Location = new Point(704, 79);
            this.Name = "FormEditLayoutPanelXL";
            this.Text = "FormEditPagePanel";
            this.TopMost = true;
            this.Activated += new EventHandler(FormEditPagePanel_Activated);
            this.Controls.SetChildIndex(this.ShufflePictures, 0);
            this.Controls.SetChildIndex(this.UnShufflePictures, 0);
            this.Controls.SetChildIndex(this.MakePictureBigger, 0);
            this.Controls.SetChildIndex(this.makePictureSmaller, 0);
            this.Controls.SetChildIndex(this.Rotate, 0);
            this.Controls.SetChildIndex(this.EditPicture, 0);
            this.Controls.SetChildIndex(this.AddText, 0);
            this.Controls.SetChildIndex(this.DeletePicture, 0);
            this.ResumeLayout(false);

        }

        #region Events methods

        public override void okButton_Click(object sender, EventArgs e)
        {
            // The flag is set before hiding so the controller sees the closure. The form is
            // hidden, not disposed.
            _controller.EditLayoutPanelClosed = true;
            this.Visible = false;
        }

        private void FormEditPagePanel_Activated(object sender, EventArgs e)
        {
        }

        protected virtual void any_button_Click(object sender, EventArgs e)
        {
            // The Tag, not the Name, is the action id. makePictureSmaller sends
            // "MakePictureSmaller", which differs in case from its Name.
            ImageButton BtnSender = (ImageButton)sender;
            _controller.editLayoutButtonClick(BtnSender.Tag.ToString());
        }

        #endregion

        #region XL method changes

        public void SetUnShufflePicturesEnabled(bool enabled)
        {
            this.UnShufflePictures.Enabled = enabled;
        }

        public void SetMakePictureBiggerEnabled(bool enabled)
        {
            this.MakePictureBigger.Enabled = enabled;
        }

        public void SetShufflePicturesEnabled(bool enabled)
        {
            this.ShufflePictures.Enabled = enabled;
        }

        public void SetMakePictureSmallerEnabled(bool enabled)
        {
            this.makePictureSmaller.Enabled = enabled;
        }
        /// <summary>
        /// Toggles five buttons together. MakePictureBigger, makePictureSmaller and AddText keep
        /// their current state.
        /// </summary>
        public void SetEditPictureButtonsEnabled(bool enabled)
        {
            this.DeletePicture.Enabled = enabled;
            this.Rotate.Enabled = enabled;
            this.EditPicture.Enabled = enabled;
            this.ShufflePictures.Enabled = enabled;
            this.UnShufflePictures.Enabled = enabled;
        }

        #endregion
    }
}
