/*
 * Runs a page-editing side panel: its buttons pass their Tag strings to an IEditPagePanel
 * controller, and a three-slot clipboard holds pictures that can be dragged onto the page. Each
 * slot is an ImaViewer whose Tag holds its PictureInfo, or null when empty. Each slot is paired by
 * index with an ImageBox background whose DatabaseKey marks the selection, and
 * _numberImagesInClipboard counts the filled slots. Pressing a filled slot selects it and opens a
 * half-opacity DragWindow, handing this panel to StartDragging as its IDragWindowTarget. WasLetGo
 * then asks the controller to place the picture and empties the slot on success. Pictures enter
 * through dropPicOnClipboard or insertImageIntoClipboard, and getCurrentClipboardImages exports a
 * picture-to-slot map that the second constructor can restore.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.PM.GUIComponents;
using Velneto.PM.GUIComponentsXL;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Views.Preview;

namespace Velneto.PM.Views.ImageEdit
{ 
	public class FormEditPagePanelXL : KioskPanelBaseXL, IDragWindowTarget
	{
        #region Private Delegates

        private delegate void MoreEditsDelegate();
        private delegate void AutoEnhanceDelegate();

        #endregion

        #region Public Events

        public delegate void ZoomPanPropertiesReadyHandler();
        #endregion

        #region Private Variables
        /// <summary>
        /// Cap used by isClipboardFull; it equals the number of viewers in _clipboardViewers, so a
        /// count of 3 means every slot is filled.
        /// </summary>
        private const int _maxNumberImagesInClipboard = 3;
        private bool _isEditing;
        /// <summary>
        /// These four lists are filled only by the constructor that takes button names, through
        /// CreateButtonLists; entry i of each list belongs to _buttonNames[i].
        /// </summary>
        private ArrayList _buttonNames = new ArrayList();
        private ArrayList _buttonLabelNames = new ArrayList();
        private ArrayList _buttonDatabaseNames = new ArrayList();
        private ArrayList _buttonUserModes = new ArrayList();
        private System.ComponentModel.IContainer components;
        private DragWindow _dragWindow = null;
        /// <summary>
        /// Drop point of the current drag. The mouse-down handlers set it to the drag window's
        /// screen location, the Position setter can overwrite it, and WasLetGo reads it and then
        /// resets it to (0, 0).
        /// </summary>
        private Point _dropPosition;
        private LoggingHelper _logger; 
        protected IProductItem _dragImage = null;
        private TransparentLabel clipboardLabel;
        private ImageButton[] panelButtons;
        private TransparentLabel[] panelLabels;
        /// <summary>
        /// Slot order is fixed by the constructors as top-left, top-right, bottom-left; a slot's
        /// index is also its index in _clipboardBackgrounds and the value stored in the
        /// picture-to-slot dictionary.
        /// </summary>
        public ImaViewer[] _clipboardViewers; 
        public ImageBox[] _clipboardBackgrounds;
        /// <summary>
        /// Maps each clipboard picture to its slot index (0 to 2); getCurrentClipboardImages
        /// rebuilds it from the viewer Tags.
        /// </summary>
        Dictionary<PictureInfo, int> _currentClipboardImages =
        new Dictionary<PictureInfo, int>();
        /// <summary>
        /// Counter kept beside the viewer Tags: insertions add one, removePictureFromClipboard
        /// subtracts one but never below zero, and removeAllPicturesFromClipboard resets it to
        /// zero.
        /// </summary>
        private int _numberImagesInClipboard;
        private IEditPagePanel _controller;
        private bool _isClipboardImageSelected;
        /// <summary>
        /// True from the moment a slot press opens a drag window until WasLetGo ends the drag;
        /// while it is set, further presses on slots are ignored.
        /// </summary>
        private bool addingPicture;
        private bool _showAddPageButton = true;
        private bool _showClipboard = true;
        private ImageButtonWithLabel changeBackground;
        private ImageButtonWithLabel addPage;
        private ImageButtonWithLabel deletePicture;
        private ImageButtonWithLabel getMorePictures;
        private ImageButtonWithLabel movePicture;
        private ImaViewer clipboardImageTopRight;
        private ImaViewer clipboardImageBottomLeft;
        private ImaViewer clipboardImageTopLeft;
        private ImageBox clipboardImageTopLeftBackground;
        private ImageBox clipboardImageTopRightBackground;
        private ImageBox clipboardImageBottomLeftBackground;
        /// <summary>
        /// Picture in the currently highlighted slot, or null when the selection is on the page
        /// instead.
        /// </summary>
        private PictureInfo _selectedClipboardImage;
        
        #endregion

        #region Constructors

        /// <summary>
        /// All three constructors place the panel flush with the right edge of the primary screen
        /// at y = 81. They build the viewer and background arrays after InitializeComponent,
        /// because the controls exist only from that point.
        /// </summary>
        public FormEditPagePanelXL(IEditPagePanel controller)
        {
            _controller = controller;
            _logger = new LoggingHelper("FormEditPagePanel");
            InitializeComponent();
            addPage.Visible = _showAddPageButton;
            Location = new Point(Screen.PrimaryScreen.Bounds.Width - this.Width, 81);
            this.setTitle = "EditPanel.EditPage";
            _clipboardViewers = new ImaViewer[] { this.clipboardImageTopLeft, clipboardImageTopRight, clipboardImageBottomLeft };
            _clipboardBackgrounds = new ImageBox[] { this.clipboardImageTopLeftBackground, clipboardImageTopRightBackground, clipboardImageBottomLeftBackground };
        }

        /// <summary>
        /// Restores a clipboard from a picture-to-slot map such as the one
        /// getCurrentClipboardImages returns. A slot index outside 0 to 2 throws; that is caught
        /// and logged, and the pictures placed before it stay in place.
        /// </summary>
        public FormEditPagePanelXL(IEditPagePanel controller, Dictionary<PictureInfo, int> clipboardImages)
        {
            _controller = controller;
            _logger = new LoggingHelper("FormEditPagePanel");
            InitializeComponent();
            addPage.Visible = _showAddPageButton;
            Location = new Point(Screen.PrimaryScreen.Bounds.Width - this.Width, 81);
            this.setTitle = "EditPanel.EditPage";
            _clipboardViewers = new ImaViewer[] { this.clipboardImageTopLeft, clipboardImageTopRight, clipboardImageBottomLeft };
            _clipboardBackgrounds = new ImageBox[] { this.clipboardImageTopLeftBackground, clipboardImageTopRightBackground, clipboardImageBottomLeftBackground };
            try
            {
                if (clipboardImages != null)
                {
                    // Each entry fills the viewer at its stored index and adds one to the count,
                    // so a map with two entries leaves the count at 2.
                    foreach (PictureInfo Image in clipboardImages.Keys)                    
                    {
                        _clipboardViewers[clipboardImages[Image]].Tag = Image;
                        _clipboardViewers[clipboardImages[Image]].PreRenderedImageSource = Image._picture;
                        _numberImagesInClipboard++;
                    }
                    // Visibility is set only when a map was passed; a null map leaves the designer
                    // defaults.
                    foreach (ImaViewer viewer in _clipboardViewers)
                    {
                        viewer.Visible = _showClipboard;
                    }
                    clipboardLabel.Visible = _showClipboard;
                    clipboardImageBottomLeft.Visible = _showClipboard;
                    clipboardImageTopLeft.Visible = _showClipboard;
                    clipboardImageTopRight.Visible = _showClipboard;
                    clipboardImageBottomLeftBackground.Visible = _showClipboard;
                    clipboardImageTopLeftBackground.Visible = _showClipboard;
                    clipboardImageTopRightBackground.Visible = _showClipboard;
                    movePicture.Visible = _showClipboard;
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("FormEditPagePanel: Error Setting up saved Images!" + e + e.StackTrace);
            }
        }

        /// <summary>
        /// Only this constructor reads button settings from configuration, through
        /// CreateButtonLists.
        /// </summary>
        public FormEditPagePanelXL(IEditPagePanel controller, ArrayList ButtonNames)
        {
            _controller = controller;
            _buttonNames = ButtonNames;
            _logger = new LoggingHelper("FormEditPagePanel");
            InitializeComponent();
            addPage.Visible = _showAddPageButton;
            Location = new Point(Screen.PrimaryScreen.Bounds.Width - this.Width, 81);
            CreateButtonLists();
            this.setTitle = "EditPanel.EditPage";
            _clipboardViewers = new ImaViewer[] { this.clipboardImageTopLeft, clipboardImageTopRight, clipboardImageBottomLeft };
            _clipboardBackgrounds = new ImageBox[] { this.clipboardImageTopLeftBackground, clipboardImageTopRightBackground, clipboardImageBottomLeftBackground };
        }
        
        #endregion

        #region Private Methods

        protected override void Dispose(bool disposing )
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

        /// <summary>
        /// Looks up the label key, database key and user mode of each named button under
        /// configuration section "EditPanelButtons\&lt;name&gt;", with "" as the default. It then
        /// gives the first two entries to changeBackground and addPage, in that order. With fewer
        /// than two names the index lookup throws, and the error is logged.
        /// </summary>
        private void CreateButtonLists() 
        {
          panelButtons = new ImageButton[] { changeBackground, addPage };

            try 
            {
                for (int i = 0; i < _buttonNames.Count; i++ ) 
                {
                    _buttonLabelNames.Add(RetailPlatform.Config.Cfg.GetString("EditPanelButtons" + '\\' + _buttonNames[i].ToString(), "LabelTextKey", ""));
                    _buttonDatabaseNames.Add(RetailPlatform.Config.Cfg.GetString("EditPanelButtons" + '\\' + _buttonNames[i].ToString(), "DatabaseKey", ""));
                    _buttonUserModes.Add(RetailPlatform.Config.Cfg.GetString("EditPanelButtons" + '\\' + _buttonNames[i].ToString(), "UserMode", ""));
                }
                for (int i = 0; i < panelButtons.Length; i++) 
                {
                    panelButtons[i].DatabaseKey = _buttonDatabaseNames[i].ToString();
                    panelButtons[i].TextDatabaseKey = _buttonLabelNames[i].ToString();
                }
            }
            catch (Exception e) 
            {
                _logger.LogErr("FormEditPagePanel: Error Creating Button List!" + e + e.StackTrace);
            }
        }

        #endregion

        #region Public Properties

        public IProductItem dragImage
        {
            get { return this._dragImage; }
            set { this._dragImage = value; }
        }
        public bool IsEditing
        {
            get { return this._isEditing; }
            set { this._isEditing = value; }
        }
        /// <summary>
        /// Write-only; the value is applied to the button at once and is also used by every
        /// constructor.
        /// </summary>
        public bool showAddPageButton 
        {
            set 
            {
                _showAddPageButton = value;
                addPage.Visible = _showAddPageButton;
            }
        }

        /// <summary>
        /// Shows or hides the whole clipboard area: the three viewers and their backgrounds, the
        /// label, and the movePicture button.
        /// </summary>
        public bool showClipboard
        {
            set
            {
                _showClipboard = value;
                foreach (ImaViewer viewer in _clipboardViewers)
                    viewer.Visible = _showClipboard;
                clipboardLabel.Visible = _showClipboard;
                clipboardImageBottomLeft.Visible = _showClipboard;
                clipboardImageTopLeft.Visible = _showClipboard;
                clipboardImageTopRight.Visible = _showClipboard;
                clipboardImageBottomLeftBackground.Visible = _showClipboard;
                clipboardImageTopLeftBackground.Visible = _showClipboard;
                clipboardImageTopRightBackground.Visible = _showClipboard;
                movePicture.Visible = _showClipboard;
            }
        }

        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
		private void InitializeComponent()
		{
            this.clipboardLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.changeBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.addPage = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.deletePicture = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.getMorePictures = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.movePicture = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.clipboardImageTopRight = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.clipboardImageBottomLeft = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.clipboardImageTopLeft = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.clipboardImageTopLeftBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.clipboardImageTopRightBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.clipboardImageBottomLeftBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.SuspendLayout();
            // 
            // clipboardLabel
            // 
            this.clipboardLabel.AutoEllipsis = true;
            this.clipboardLabel.DatabaseKey = "Photobook.Clipboard";
            this.clipboardLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.clipboardLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SmallBold;
            this.clipboardLabel.ForeColor = System.Drawing.Color.White;
            this.clipboardLabel.IdentifierForControl = null;
            this.clipboardLabel.Location = new System.Drawing.Point(71, 611);
            this.clipboardLabel.Name = "clipboardLabel";
            this.clipboardLabel.Size = new System.Drawing.Size(295, 33);
            this.clipboardLabel.StaticContentControl = false;
            this.clipboardLabel.TabIndex = 84;
            this.clipboardLabel.Text = "ClipboardLbl";
            this.clipboardLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.clipboardLabel.TextAlignLocked = false;
            this.clipboardLabel.TextColorKey = null;
            this.clipboardLabel.TextDatabaseKey = "Photobook.Clipboard";
            this.clipboardLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SmallBold;
            this.clipboardLabel.TextMargin = 0;
            this.clipboardLabel.TextOpacity = byte.MaxValue;
            this.clipboardLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.clipboardLabel.TextUseParentText = true;
            this.clipboardLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // changeBackground
            // 
            this.changeBackground.ButtonSize = new System.Drawing.Size(111, 91);
            this.changeBackground.Checked = false;
            this.changeBackground.DatabaseKey = "Edit.ChangeBackground";
            this.changeBackground.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SmallLabel;
            this.changeBackground.Hilighted = false;
            this.changeBackground.IdentifierForControl = null;
            this.changeBackground.Location = new System.Drawing.Point(20, 190);
            this.changeBackground.Name = "changeBackground";
            this.changeBackground.SecureLogging = false;
            this.changeBackground.Size = new System.Drawing.Size(191, 153);
            this.changeBackground.StaticContentControl = true;
            this.changeBackground.TabIndex = 106;
            this.changeBackground.Tag = "changeBackground";
            this.changeBackground.Text = "changeBackground";
            this.changeBackground.TextAlignLocked = false;
            this.changeBackground.TextColorKey = "Form.SmallButtonLabel";
            this.changeBackground.TextDatabaseKey = "Collage.ChangeBackground";
            this.changeBackground.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SmallLabel;
            this.changeBackground.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.changeBackground.TextMargin = 0;
            this.changeBackground.TextOpacity = ((byte)(255));
            this.changeBackground.TextTrimming = System.Drawing.StringTrimming.Word;
            this.changeBackground.TextUseParentText = false;
            this.changeBackground.Trimming = System.Drawing.StringTrimming.Word;
            this.changeBackground.UseVisualStyleBackColor = true;
            this.changeBackground.Click += new System.EventHandler(this.any_button_Click);
            // 
            // addPage
            // 
            this.addPage.ButtonSize = new System.Drawing.Size(111, 91);
            this.addPage.Checked = false;
            this.addPage.DatabaseKey = "PhotoBook.AddPage";
            this.addPage.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SmallLabel;
            this.addPage.Hilighted = false;
            this.addPage.IdentifierForControl = null;
            this.addPage.Location = new System.Drawing.Point(227, 190);
            this.addPage.Name = "addPage";
            this.addPage.SecureLogging = false;
            this.addPage.Size = new System.Drawing.Size(191, 153);
            this.addPage.StaticContentControl = true;
            this.addPage.TabIndex = 107;
            this.addPage.Tag = "addPage";
            this.addPage.Text = "addPage";
            this.addPage.TextAlignLocked = false;
            this.addPage.TextColorKey = "Form.SmallButtonLabel";
            this.addPage.TextDatabaseKey = "PhotoBook.AddPage";
            this.addPage.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SmallLabel;
            this.addPage.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.addPage.TextMargin = 0;
            this.addPage.TextOpacity = ((byte)(255));
            this.addPage.TextTrimming = System.Drawing.StringTrimming.Word;
            this.addPage.TextUseParentText = false;
            this.addPage.Trimming = System.Drawing.StringTrimming.Word;
            this.addPage.UseVisualStyleBackColor = true;
            this.addPage.Click += new System.EventHandler(this.any_button_Click);
            // 
            // deletePicture
            // 
            this.deletePicture.ButtonSize = new System.Drawing.Size(111, 91);
            this.deletePicture.Checked = false;
            this.deletePicture.DatabaseKey = "PhotoBook.DeletePicture";
            this.deletePicture.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SmallLabel;
            this.deletePicture.Hilighted = false;
            this.deletePicture.IdentifierForControl = null;
            this.deletePicture.Location = new System.Drawing.Point(20, 366);
            this.deletePicture.Name = "deletePicture";
            this.deletePicture.SecureLogging = false;
            this.deletePicture.Size = new System.Drawing.Size(191, 153);
            this.deletePicture.StaticContentControl = true;
            this.deletePicture.TabIndex = 108;
            this.deletePicture.Tag = "deletePicture";
            this.deletePicture.Text = "deletePicture";
            this.deletePicture.TextAlignLocked = false;
            this.deletePicture.TextColorKey = "Form.SmallButtonLabel";
            this.deletePicture.TextDatabaseKey = "PhotoBook.DeltePicture";
            this.deletePicture.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SmallLabel;
            this.deletePicture.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.deletePicture.TextMargin = 0;
            this.deletePicture.TextOpacity = ((byte)(255));
            this.deletePicture.TextTrimming = System.Drawing.StringTrimming.Word;
            this.deletePicture.TextUseParentText = false;
            this.deletePicture.Trimming = System.Drawing.StringTrimming.Word;
            this.deletePicture.UseVisualStyleBackColor = true;
            this.deletePicture.Click += new System.EventHandler(this.any_button_Click);
            // 
            // getMorePictures
            // 
            this.getMorePictures.ButtonSize = new System.Drawing.Size(111, 91);
            this.getMorePictures.Checked = false;
            this.getMorePictures.DatabaseKey = "EditPanel.GetMorePictures";
            this.getMorePictures.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SmallLabel;
            this.getMorePictures.Hilighted = false;
            this.getMorePictures.IdentifierForControl = null;
            this.getMorePictures.Location = new System.Drawing.Point(227, 366);
            this.getMorePictures.Name = "getMorePictures";
            this.getMorePictures.SecureLogging = false;
            this.getMorePictures.Size = new System.Drawing.Size(191, 153);
            this.getMorePictures.StaticContentControl = true;
            this.getMorePictures.TabIndex = 109;
            this.getMorePictures.Tag = "getMorePictures";
            this.getMorePictures.Text = "getMorePictures";
            this.getMorePictures.TextAlignLocked = false;
            this.getMorePictures.TextColorKey = "Form.SmallButtonLabel";
            this.getMorePictures.TextDatabaseKey = "EditPanel.GetMorePictures";
            this.getMorePictures.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SmallLabel;
            this.getMorePictures.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.getMorePictures.TextMargin = 0;
            this.getMorePictures.TextOpacity = ((byte)(255));
            this.getMorePictures.TextTrimming = System.Drawing.StringTrimming.Word;
            this.getMorePictures.TextUseParentText = false;
            this.getMorePictures.Trimming = System.Drawing.StringTrimming.Word;
            this.getMorePictures.UseVisualStyleBackColor = true;
            this.getMorePictures.Click += new System.EventHandler(this.any_button_Click);
            // 
            // movePicture
            // 
            this.movePicture.ButtonSize = new System.Drawing.Size(111, 91);
            this.movePicture.Checked = false;
            this.movePicture.DatabaseKey = "PhotoBook.PicToClip";
            this.movePicture.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SmallLabel;
            this.movePicture.Hilighted = false;
            this.movePicture.IdentifierForControl = null;
            this.movePicture.Location = new System.Drawing.Point(123, 792);
            this.movePicture.Name = "movePicture";
            this.movePicture.SecureLogging = false;
            this.movePicture.Size = new System.Drawing.Size(191, 183);
            this.movePicture.StaticContentControl = true;
            this.movePicture.TabIndex = 113;
            this.movePicture.Tag = "movePictureToClipboard";
            this.movePicture.Text = "movePictureToClipboard";
            this.movePicture.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.movePicture.TextAlignLocked = false;
            this.movePicture.TextColorKey = "Form.SmallButtonLabel";
            this.movePicture.TextDatabaseKey = "PhotoBook.Remove";
            this.movePicture.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SmallLabel;
            this.movePicture.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.movePicture.TextMargin = 0;
            this.movePicture.TextOpacity = ((byte)(255));
            this.movePicture.TextTrimming = System.Drawing.StringTrimming.Word;
            this.movePicture.TextUseParentText = false;
            this.movePicture.Trimming = System.Drawing.StringTrimming.Word;
            this.movePicture.UseVisualStyleBackColor = true;
            this.movePicture.Click += new System.EventHandler(this.any_button_Click);
            // 
            // clipboardImageTopRight Setup
            // 
            this.clipboardImageTopRight.BackColor = System.Drawing.Color.White;
            this.clipboardImageTopRight.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.clipboardImageTopRight.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.clipboardImageTopRight.Location = new System.Drawing.Point(154, 657);
            this.clipboardImageTopRight.Name = "clipboardImageTopRight";
            this.clipboardImageTopRight.Size = new System.Drawing.Size(129, 129);
            this.clipboardImageTopRight.TabIndex = 112;
            this.clipboardImageTopRight.MouseDown += new System.Windows.Forms.MouseEventHandler(this.clipboardImageTopRight_MouseDown);
            // 
            // clipboardImageBottomLeft Setup
            // 
            this.clipboardImageBottomLeft.BackColor = System.Drawing.Color.White;
            this.clipboardImageBottomLeft.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.clipboardImageBottomLeft.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.clipboardImageBottomLeft.Location = new System.Drawing.Point(298, 657);
            this.clipboardImageBottomLeft.Name = "clipboardImageBottomLeft";
            this.clipboardImageBottomLeft.Size = new System.Drawing.Size(129, 129);
            this.clipboardImageBottomLeft.TabIndex = 111;
            this.clipboardImageBottomLeft.MouseDown += new System.Windows.Forms.MouseEventHandler(this.clipboardImageBottomLeft_MouseDown);
            // 
            // clipboardImageTopLeft Setup
            // 
            this.clipboardImageTopLeft.BackColor = System.Drawing.Color.White;
            this.clipboardImageTopLeft.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.clipboardImageTopLeft.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.clipboardImageTopLeft.Location = new System.Drawing.Point(10, 657);
            this.clipboardImageTopLeft.Name = "clipboardImageTopLeft";
            this.clipboardImageTopLeft.Size = new System.Drawing.Size(129, 129);
            this.clipboardImageTopLeft.TabIndex = 110;
            this.clipboardImageTopLeft.MouseDown += new System.Windows.Forms.MouseEventHandler(this.clipboardImageTopLeft_MouseDown);
            // 
            // clipboardImageTopLeftBackground
            // 
            this.clipboardImageTopLeftBackground.DatabaseKey = "EditPanel.ClipboardImageBackground";
            this.clipboardImageTopLeftBackground.IdentifierForControl = "EditPanel.ClipboardImageBackground";
            this.clipboardImageTopLeftBackground.Location = new System.Drawing.Point(10, 657);
            this.clipboardImageTopLeftBackground.Name = "clipboardImageTopLeftBackground";
            this.clipboardImageTopLeftBackground.Size = new System.Drawing.Size(129, 129);
            this.clipboardImageTopLeftBackground.StaticContentControl = false;
            this.clipboardImageTopLeftBackground.TabIndex = 114;
            // 
            // clipboardImageTopRightBackground
            // 
            this.clipboardImageTopRightBackground.DatabaseKey = "EditPanel.ClipboardImageBackground";
            this.clipboardImageTopRightBackground.IdentifierForControl = "EditPanel.ClipboardImageBackground";
            this.clipboardImageTopRightBackground.Location = new System.Drawing.Point(154, 657);
            this.clipboardImageTopRightBackground.Name = "clipboardImageTopRightBackground";
            this.clipboardImageTopRightBackground.Size = new System.Drawing.Size(129, 129);
            this.clipboardImageTopRightBackground.StaticContentControl = false;
            this.clipboardImageTopRightBackground.TabIndex = 115;
            // 
            // clipboardImageBottomLeftBackground
            // 
            this.clipboardImageBottomLeftBackground.DatabaseKey = "EditPanel.ClipboardImageBackground";
            this.clipboardImageBottomLeftBackground.IdentifierForControl = "EditPanel.ClipboardImageBackground";
            this.clipboardImageBottomLeftBackground.Location = new System.Drawing.Point(298, 657);
            this.clipboardImageBottomLeftBackground.Name = "clipboardImageBottomLeftBackground";
            this.clipboardImageBottomLeftBackground.Size = new System.Drawing.Size(129, 129);
            this.clipboardImageBottomLeftBackground.StaticContentControl = false;
            this.clipboardImageBottomLeftBackground.TabIndex = 116;
            // 
            // FormEditPagePanelXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.ClientSize = new System.Drawing.Size(438, 981);
            this.ControlBox = false;
            this.Controls.Add(this.clipboardImageBottomLeft);
            this.Controls.Add(this.clipboardImageBottomLeftBackground);
            this.Controls.Add(this.clipboardImageTopRight);
            this.Controls.Add(this.clipboardImageTopRightBackground);
            this.Controls.Add(this.clipboardImageTopLeft);
            this.Controls.Add(this.clipboardImageTopLeftBackground);
            this.Controls.Add(this.movePicture);
            this.Controls.Add(this.getMorePictures);
            this.Controls.Add(this.deletePicture);
            this.Controls.Add(this.addPage);
            this.Controls.Add(this.changeBackground);
            this.Controls.Add(this.clipboardLabel);
            this.Location = new System.Drawing.Point(704, 79);
            this.Name = "FormEditPagePanelXL";
            this.Text = "FormEditPagePanel";
            this.TopMost = true;
            this.Activated += new System.EventHandler(this.FormEditPagePanel_Activated);
            this.Controls.SetChildIndex(this.clipboardLabel, 0);
            this.Controls.SetChildIndex(this.changeBackground, 0);
            this.Controls.SetChildIndex(this.addPage, 0);
            this.Controls.SetChildIndex(this.deletePicture, 0);
            this.Controls.SetChildIndex(this.getMorePictures, 0);
            this.Controls.SetChildIndex(this.movePicture, 0);
            this.Controls.SetChildIndex(this.clipboardImageTopLeftBackground, 0);
            this.Controls.SetChildIndex(this.clipboardImageTopLeft, 0);
            this.Controls.SetChildIndex(this.clipboardImageTopRightBackground, 0);
            this.Controls.SetChildIndex(this.clipboardImageTopRight, 0);
            this.Controls.SetChildIndex(this.clipboardImageBottomLeftBackground, 0);
            this.Controls.SetChildIndex(this.clipboardImageBottomLeft, 0);
            this.ResumeLayout(false);

		}
		#endregion
        /// <summary>
        /// Tells the controller that the panel was closed, then hides the form without disposing
        /// it, so the same instance can be shown again.
        /// </summary>
        public override void okButton_Click(object sender, EventArgs e)
        {
            _controller.EditPagePanelClosed = true;

            this.Visible = false;            
        }

        #region Events
        private void FormEditPagePanel_Activated(object sender, System.EventArgs e)
        {
        }
        #endregion

        #region Secondary EditPage Functionality

        /// <summary>
        /// Every button shares this handler. The button's Tag string ("changeBackground",
        /// "addPage", "deletePicture", "getMorePictures", "movePictureToClipboard" or
        /// "movePictureToPage") tells the controller which action to run.
        /// </summary>
        protected virtual void any_button_Click(object sender, System.EventArgs e)
        {
            ImageButton button = (ImageButton)sender;
            _controller.editPageButtonClick(button.Tag.ToString());
        }

        /// <summary>
        /// The three slot MouseDown handlers follow the same steps. Each ignores an empty slot or a
        /// drag already in progress, selects the slot, then opens a drag window.
        /// </summary>
        private void clipboardImageTopLeft_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (clipboardImageTopLeft.Tag == null || addingPicture)
                    return;
                selectClipboardImage(sender as ImaViewer, ViewerBackground(sender as ImaViewer));
                addingPicture = true;
                _dragWindow = new DragWindow();
                _dragWindow.Opacity = .5;

                MouseEventArgs args = (MouseEventArgs)e;
                // Centres the half-size drag window on the cursor. Example: slot at x = 10, press
                // at e.X = 60, picture 400 wide gives XPos = 10 + 60 - 100 = -30; the window is
                // 200 wide, so the cursor sits 100 px in, at its centre.
                int XPos = clipboardImageTopLeft.Location.X + args.X - ((PictureInfo)clipboardImageTopLeft.Tag)._picture.Width / 4;
                int YPos = clipboardImageTopLeft.Location.Y + args.Y - ((PictureInfo)clipboardImageTopLeft.Tag)._picture.Height / 4;

                // The slot's Location is in form client coordinates, so PointToScreen turns the
                // result into the screen point the drag window needs.
                _dragWindow.Location = this.PointToScreen(new Point(XPos, YPos));
                _dropPosition = _dragWindow.Location;

                _dragWindow.Image = ((PictureInfo)clipboardImageTopLeft.Tag)._picture;         
                _dragWindow.Tag = clipboardImageTopLeft.Tag;
                _dragWindow.TopMost = true;
                _dragWindow.Show();
                _dragWindow.Width = ((PictureInfo)clipboardImageTopLeft.Tag)._picture.Width / 2;
                _dragWindow.Height = ((PictureInfo)clipboardImageTopLeft.Tag)._picture.Height / 2;
                _dragWindow.BringToFront();

                _dragWindow.StartDragging(this);    
            }
            catch (Exception ex)
            {
                _logger.LogErr("FormEditPagePanel: Error making the drag window for Top Left Image!" + ex + ex.StackTrace);
            }
        }

       
        /// <summary>
        /// Moves the selection to a clipboard slot. All backgrounds go back to normal and the
        /// touched one is highlighted. The movePicture button switches to "to page" mode, so its
        /// click sends "movePictureToPage". The controller is told to deselect its own picture.
        /// </summary>
        private void selectClipboardImage(ImaViewer cellTouched, ImageBox backgroundTouched)
        {
            SetDefaultClipboardImageBackgrounds();
            movePicture.Name = "movePictureToPage";
            movePicture.DatabaseKey = "PhotoBook.PicToPage";
            movePicture.Tag = "movePictureToPage";
            movePicture.TextDatabaseKey = "PhotoBook.Add";
            _selectedClipboardImage = cellTouched.Tag as PictureInfo;
            backgroundTouched.DatabaseKey = "EditPanel.ClipboardImageBackgroundSelected";
            _controller.UnSelectImage();
            _isClipboardImageSelected = true;
        }

        /// <summary>
        /// Opposite of selectClipboardImage: clears the clipboard selection and returns movePicture
        /// to "to clipboard" mode. It does not call back into the controller.
        /// </summary>
        public void selectPagePicture()
        {
            SetDefaultClipboardImageBackgrounds();
            movePicture.Name = "movePictureToClipboard";
            movePicture.DatabaseKey = "PhotoBook.PicToClip";
            movePicture.Tag = "movePictureToClipboard";
            movePicture.TextDatabaseKey = "PhotoBook.Remove";
            _selectedClipboardImage = null;
            _isClipboardImageSelected = false;
        }

        private void SetDefaultClipboardImageBackgrounds()
        {
            clipboardImageTopLeftBackground.DatabaseKey = "EditPanel.ClipboardImageBackground";
            clipboardImageBottomLeftBackground.DatabaseKey = "EditPanel.ClipboardImageBackground";
            clipboardImageTopRightBackground.DatabaseKey = "EditPanel.ClipboardImageBackground";
        }
        

        public bool SetMovePictureButtonEnabled
        {
            set { movePicture.Enabled = value; }
        }

            public bool isClipboardImageSelected
        {
            get { return _isClipboardImageSelected; }
            set { _isClipboardImageSelected = value; }
        }
        

        /// <summary>
        /// Same steps as the top-left handler, for the middle slot.
        /// </summary>
        private void clipboardImageTopRight_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (clipboardImageTopRight.Tag == null || addingPicture)
                    return;

                selectClipboardImage(sender as ImaViewer, ViewerBackground(sender as ImaViewer));
                addingPicture = true;

                _dragWindow = new DragWindow();
                _dragWindow.Opacity = .5;

                MouseEventArgs args = (MouseEventArgs)e;
                int XPos = clipboardImageTopRight.Location.X + args.X - ((PictureInfo)clipboardImageTopRight.Tag)._picture.Width / 4;
                int YPos = clipboardImageTopRight.Location.Y + args.Y - ((PictureInfo)clipboardImageTopRight.Tag)._picture.Height / 4;

                _dragWindow.Location = this.PointToScreen(new Point(XPos, YPos));
                _dropPosition = _dragWindow.Location;

                _dragWindow.Tag = clipboardImageTopRight.Tag;
                _dragWindow.Image = ((PictureInfo)clipboardImageTopRight.Tag)._picture;

                _dragWindow.Width = ((PictureInfo)clipboardImageTopRight.Tag)._picture.Width / 2;
                _dragWindow.Height = ((PictureInfo)clipboardImageTopRight.Tag)._picture.Height / 2;

                _dragWindow.TopMost = true;
                _dragWindow.Show();
                _dragWindow.BringToFront();

                _dragWindow.StartDragging(this);
            }
            catch (Exception ex)
            {
                _logger.LogErr("FormEditPagePanel: Error making the drag window for Top Right Image!" + ex + ex.StackTrace);
            }
        }

        /// <summary>
        /// Same steps as the top-left handler, for the right-hand slot at x = 298.
        /// </summary>
        private void clipboardImageBottomLeft_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (clipboardImageBottomLeft.Tag == null || addingPicture)
                    return;

                selectClipboardImage(sender as ImaViewer, ViewerBackground(sender as ImaViewer));
                addingPicture = true;

                _dragWindow = new DragWindow();
                _dragWindow.Opacity = .5;

                MouseEventArgs args = (MouseEventArgs)e;
                int XPos = clipboardImageBottomLeft.Location.X + args.X - ((PictureInfo)clipboardImageBottomLeft.Tag)._picture.Width / 4;
                int YPos = clipboardImageBottomLeft.Location.Y + args.Y - ((PictureInfo)clipboardImageBottomLeft.Tag)._picture.Height / 4;

                _dragWindow.Location = this.PointToScreen(new Point(XPos, YPos));
                _dropPosition = _dragWindow.Location;

                _dragWindow.Image = ((PictureInfo)clipboardImageBottomLeft.Tag)._picture;
                _dragWindow.Tag = clipboardImageBottomLeft.Tag;

                _dragWindow.Width = ((PictureInfo)clipboardImageBottomLeft.Tag)._picture.Width / 2;
                _dragWindow.Height = ((PictureInfo)clipboardImageBottomLeft.Tag)._picture.Height / 2;

                _dragWindow.TopMost = true;
                _dragWindow.Show();
                _dragWindow.BringToFront();

                _dragWindow.StartDragging(this);
            }
            catch (Exception ex)
            {
                _logger.LogErr("FormEditPagePanel: Error making the drag window for Bottom Left Image!" + ex + ex.StackTrace);
            }
        }

        private int numberImagesInCliboard
        {
            get { return _numberImagesInClipboard; }
            set { _numberImagesInClipboard = value; }
        }

        /// <summary>
        /// Adds a dragged picture to the clipboard if it is not full and the drop point falls on a
        /// slot. If that slot is taken, insertImageIntoClipboard uses the first empty slot instead.
        /// The loop then finds the slot that really received the picture so that slot is the one
        /// selected. Returns false when the clipboard is full, the drop misses every slot, or no
        /// slot is free.
        /// </summary>
        public bool dropPicOnClipboard(PictureInfo item, Point screenDropPoint)
        {
            ImaViewer whatCell = new ImaViewer();
            if (isClipboardFull())
                return false;

            if ((isOverClipboardCell(screenDropPoint, out whatCell)) && (insertImageIntoClipboard(item, whatCell)))
            {
                // Compares references: for example, a drop on the taken middle slot while top-left
                // is empty puts the picture in top-left, so this test fails on the middle slot and
                // the loop selects top-left.
                if (whatCell.Tag != (object)item)
                {
                    foreach (ImaViewer clipViewer in _clipboardViewers)
                    {
                        if (clipViewer.Tag == (object)item)
                        {
                            whatCell = clipViewer;
                            break;
                        }
                    }
                }
                selectClipboardImage(whatCell, ViewerBackground(whatCell));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the background paired with a viewer; any viewer other than the bottom-left or
        /// top-left one gets the top-right background.
        /// </summary>
        public ImageBox ViewerBackground(ImaViewer viewer)
        {
            if (viewer.Equals(clipboardImageBottomLeft))
                return clipboardImageBottomLeftBackground;
            else if (viewer.Equals(clipboardImageTopLeft))
                return clipboardImageTopLeftBackground;
            else
                return clipboardImageTopRightBackground;

        }

        /// <summary>
        /// Fills the given viewer if it is empty, otherwise the first empty slot in array order,
        /// and adds one to the count. Returns false only when every slot is taken or an exception
        /// is logged.
        /// </summary>
        public bool insertImageIntoClipboard(PictureInfo item, ImaViewer viewer)
        {
            try
            { 
                if (viewer.Tag == null)
                {
                    viewer.Tag = item;
                    viewer.PreRenderedImageSource = item._picture;
                    _numberImagesInClipboard++;
                    return true;
                }
                else
                {
                    foreach (ImaViewer clipViewer in _clipboardViewers)
                    {
                        if (clipViewer.Tag == null)
                        {
                            clipViewer.Tag = item;
                            clipViewer.PreRenderedImageSource = item._picture;
                            _numberImagesInClipboard++;
                            return true;
                        }
                    }
                    return false;
                }

            }
            catch (Exception e)
            {
                _logger.LogErr("FormEditPagePanel: Error Inserting image into clipboard!" + e + e.StackTrace);
                return false;
            }
        }


        public Dictionary<PictureInfo, int> CurrentClipboardImages
        {
            get { return _currentClipboardImages; }
            set { _currentClipboardImages = value; }
        }
        /// <summary>
        /// Rebuilds and returns the shared dictionary itself, not a copy, so the next call clears
        /// what an earlier caller holds. Empty slots are skipped but still advance the index:
        /// pictures in slots 0 and 2 give {A: 0, B: 2}. If the same picture sits in two slots,
        /// Dictionary.Add throws and the method returns null.
        /// </summary>
        public Dictionary<PictureInfo, int> getCurrentClipboardImages()
        {
            try
            {
                _currentClipboardImages.Clear();
                int loop = 0;
                foreach (ImaViewer viewer in _clipboardViewers)
                {
                    if (viewer.Tag != null)
                        _currentClipboardImages.Add((PictureInfo)viewer.Tag, loop);
                    loop++;
                }
                return _currentClipboardImages;
            }
            catch (Exception e)
            {
                _logger.LogErr("FormEditPagePanel: Error getting current clipboard images!" + e + e.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Empties only the first slot whose Tag equals the picture. It then clears the clipboard
        /// selection and asks the controller to select an image again; if nothing matches, no state
        /// changes.
        /// </summary>
        public void removePictureFromClipboard(PictureInfo imageToRemove)
        {
            try
            {
                foreach (ImaViewer viewer in _clipboardViewers)
                {
                    if ((viewer.Tag != null) && (viewer.Tag.Equals(imageToRemove)))
                    {
                        viewer.ClearImage();
                        viewer.Tag = null;
                        _selectedClipboardImage = null;
                        SetDefaultClipboardImageBackgrounds();
                        _controller.SelectImage();
                        if (_numberImagesInClipboard > 0)
                            _numberImagesInClipboard--;
                        return;
                    }
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("FormEditPagePanel: Error removing a picture from clipboard!" + e + e.StackTrace);
                return;
            }
        }

        public PictureInfo SelectedClipboardImage
        {
            get { return _selectedClipboardImage; }
            set { _selectedClipboardImage = value; }
        }

        /// <summary>
        /// Selects the filled slot with the highest index, scanning from the last slot down.
        /// Nothing happens when the counter says the clipboard is empty.
        /// </summary>
        public void SelectClipboardImage()
        {
            if (!isClipboardEmpty())
            {
                for (int loop = _clipboardViewers.Length - 1; loop >= 0; loop--)
                {
                        if (_clipboardViewers[loop].Tag != null)
                        {
                            selectClipboardImage(
                                _clipboardViewers[loop], _clipboardBackgrounds[loop]);
                            break;
                        }
                }
            }
        }

        public void removeAllPicturesFromClipboard()
        {
            try
            {
                foreach (ImaViewer viewer in _clipboardViewers)
                {
                    if (viewer.Tag != null)
                    {
                        viewer.Tag = null;
                        viewer.ClearImage();
                    }
                }
                _numberImagesInClipboard = 0;
            }
            catch (Exception e)
            {
                _logger.LogErr("FormEditPagePanel: Error removing all pictures from clipboard!" + e + e.StackTrace);
                return;
            }
        }
        
        /// <summary>
        /// Depends on the counter, not on the viewer Tags, so the two must stay in step for the
        /// full/empty checks to be right.
        /// </summary>
        public bool isClipboardFull()
        {
            if (_numberImagesInClipboard >= _maxNumberImagesInClipboard)
                return true;
            return false;
        }

       public bool isClipboardEmpty()
       {
           if (_numberImagesInClipboard == 0)
               return true;
           return false;
       }

 
        public void SetAddPageButtonEnabled(bool enabled)
        {
            addPage.Enabled = enabled;
        }

        public void SetDeletePictureButtonEnabled(bool enabled)
        {
            deletePicture.Enabled = enabled;
        }

        public void SetChangeBackgroundButtonEnabled(bool enabled)
        {
            changeBackground.Enabled = enabled;
        }

        public void SetGetMorePicturesButtonEnabled(bool enabled)
        {
            getMorePictures.Enabled = enabled;
        }

        /// <summary>
        /// Converts the screen point into form coordinates by subtracting the form's Bounds origin,
        /// then tests it against each viewer's Bounds. The struct parameter is a copy, so the
        /// caller's point is unchanged. Returns the first viewer hit, or null with false.
        /// </summary>
        private bool isOverClipboardCell(Point screenDropPoint, out ImaViewer whatCell)
        {
            try
            {
                screenDropPoint.X -= this.Bounds.X;
                screenDropPoint.Y -= this.Bounds.Y;
                foreach (ImaViewer viewer in _clipboardViewers)
                    if (viewer.Bounds.Contains(screenDropPoint))
                    {
                        whatCell = viewer;
                        return true;
                    }

                whatCell = null;
                return false;
            }
            catch (Exception e)
            {
                _logger.LogErr("FormEditPagePanel: Error figuring out if we dragged an image over a clipboard cell!" + e + e.StackTrace);
                whatCell = null;
                return false;
            }
        }
        #endregion
   
        #region IDragWindowTarget Members

        // Retrieve position the window was let go.  Space coordinates.
        public Point Position
        {
            // Overwrites the drop position set when the drag started; WasLetGo compares this value
            // with the controller's rectangles as it stands, so both must be in the same
            // coordinate space.
            set { _dropPosition = value; }

        }

        /// <summary>
        /// Ends a drag. A drop inside the large previewer or the scroller asks the controller to
        /// place the picture. A picture placed in the previewer leaves the clipboard unless
        /// CurrentPreviewPage is 0; one placed in the scroller leaves it only if pageAdded is not
        /// 0.
        /// </summary>
        public void WasLetGo(DragWindow dw)
        {
            // Null means the drop hit neither area; false means the controller refused the
            // picture.
            bool? picWasAdded = null;
            int pageAdded = 0;
            ImaViewer whatCell = new ImaViewer();
            Rectangle previewerBounds = _controller.previewerBounds;
            if (previewerBounds.Contains(_dropPosition))
            {
                picWasAdded = _controller.AddPictureToPageLargePreview(
                    (PictureInfo)dw.Tag, _dropPosition, out pageAdded);
                if (picWasAdded.HasValue && picWasAdded.Value)
                {
                    if(_controller.CurrentPreviewPage != 0)
                        removePictureFromClipboard((PictureInfo)dw.Tag);

                }
            }
            else if (_controller.scrollerBounds.Contains(_dropPosition))
            {
                picWasAdded = _controller.AddPictureToPageOnSmoothScroller(
                    (PictureInfo)dw.Tag, _dropPosition, out pageAdded);
                if (picWasAdded.HasValue && picWasAdded.Value)
                {
                    if (pageAdded != 0)
                        removePictureFromClipboard((PictureInfo)dw.Tag);
                }
            }

            // Cleanup runs whatever the outcome, so the next slot press starts from a fresh drop
            // position and no drag window is left open.
            _dropPosition = new Point(0, 0);
            
            if (_dragWindow != null)
            {
                _dragWindow.Dispose();
                _dragWindow = null;                
            }
            // A drop outside both areas leaves this null, so the max-pictures warning appears only
            // after a refusal, and never while preview page 0 is current.
            if (picWasAdded.HasValue && !picWasAdded.Value)
            {
                if(_controller.CurrentPreviewPage != 0)
                    _controller.ShowMaxPicturesPerPageWarning(this);   

                
            }
            // Cleared last so that slot presses are accepted again only after the drag window is
            // disposed.
            addingPicture = false;
        }

        #endregion
    }
}
