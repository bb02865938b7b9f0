/*
 * Runs the right-hand edit panel of a page editor: four action buttons, a move button and a
 * three-cell clipboard of image ids. Each button click forwards the button's Tag string to the
 * controller. Pressing a filled clipboard cell selects it and opens a half-transparent DragWindow,
 * which later calls back into WasLetGo. WasLetGo routes the stored drop point to the large preview
 * or the page scroller through the second controller and removes the image from the clipboard when
 * the add succeeds. Clipboard state lives in three places: each viewer's Tag (the image id, or
 * null when the cell is empty), the _numberImagesInClipboard counter, and the selected id. The
 * addingPicture flag blocks a new drag until WasLetGo clears it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;

using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.GreetingCard;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;

using Velneto.PM.GUIComponents;
using Velneto.PM.MIKEObjects;

namespace Velneto.PM.Views.ImageEdit
{
	public class FormEditPagePanel2XL : Velneto.PM.GUIComponents.KioskPanelBaseXL, IDragWindowTarget
	{
		#region private data...
        /// <summary>
        /// Capacity checked by isClipboardFull; it matches the three viewers in _clipboardViewers,
        /// so raising this number alone gives no extra cells.
        /// </summary>
        private const int _maxNumberImagesInClipboard = 3;
        private bool       _isEditing;
        private System.ComponentModel.IContainer components;
        private DragWindow         _dragWindow;
        /// <summary>
        /// Drop point in screen coordinates. The mouse-down handlers set it to the drag window's
        /// start location, the Position setter replaces it, and WasLetGo reads it and then resets
        /// it to (0,0).
        /// </summary>
        private Point              _dropPosition;
        /// <summary>
        /// Button names come only from the ArrayList constructor; each name selects an
        /// EditPanelButtons config section that CreateButtonLists reads.
        /// </summary>
        private System.Collections.ArrayList   _buttonNames = new System.Collections.ArrayList();
        /// <summary>
        /// These three lists run parallel to _buttonNames: entry i holds the label key, database
        /// key and user mode read for name i.
        /// </summary>
        private System.Collections.ArrayList   _buttonLabelNames = new System.Collections.ArrayList();
        private System.Collections.ArrayList   _buttonDatabaseNames = new System.Collections.ArrayList();
        private System.Collections.ArrayList   _buttonUserModes = new System.Collections.ArrayList();
        private LoggingHelper      _logger;
        ImaViewer clipboardImageTopRight;
        ImaViewer clipboardImageBottomLeft;
        ImaViewer clipboardImageTopLeft;
        protected IProductItem     _dragImage;
        TransparentLabel clipboardLabel;
        ImageButton[] panelButtons;
        TransparentLabel[] panelLabels;
        ImageBox clipboardImageTopRightBackground;
        ImageBox clipboardImageTopLeftBackground;
        ImageBox clipboardImageBottomLeftBackground;
        /// <summary>
        /// Cells in fixed order top-left, top-right, bottom-left; each index matches the same index
        /// in _clipboardBackgrounds, which SelectClipboardImage relies on.
        /// </summary>
        public ImaViewer[] _clipboardViewers;
        public ImageBox[] _clipboardBackgrounds;
        /// <summary>
        /// Reused result of getCurrentClipboardImages, mapping viewer Name to image id.
        /// </summary>
        private Dictionary<string, string> _currentClipboardImages = new Dictionary<string, string>();
        /// <summary>
        /// Count of filled cells; it is updated by the insert and remove methods and is never
        /// recomputed from the Tags.
        /// </summary>
        private int _numberImagesInClipboard;
        IEditPagePanel _controller;
        IEditPagePanel2 _controller2;
        private bool _showAddPageButton = true;
        private bool _showClipboard = true;
        /// <summary>
        /// Set by selectClipboardImage and cleared by selectPagePicture, so it tells which of the
        /// two kinds of selection happened last.
        /// </summary>
        private bool _isClipboardImageSelected;

        private delegate void AutoEnhanceDelegate();
        private delegate void MoreEditsDelegate();
        public delegate void ZoomPanPropertiesReadyHandler();

        #endregion private data...
        /// <summary>
        /// Blocks a second drag: set when a clipboard mouse-down opens a drag window and cleared
        /// only at the end of WasLetGo.
        /// </summary>
        bool addingPicture = false;
        ImageButtonWithLabel changeBackground;
        ImageButtonWithLabel addPage;
        ImageButtonWithLabel getMorePictures;
        ImageButtonWithLabel deletePicture;
        ImageButtonWithLabel movePicture;
        /// <summary>
        /// Image id of the selected clipboard cell, or null when none is selected.
        /// </summary>
        private string _selectedClipboardImage;
		#region ctor...
        /// <summary>
        /// _controller2 is left null with this constructor, yet the clipboard insert and drop paths
        /// call it.
        /// </summary>
        public FormEditPagePanel2XL(IEditPagePanel controller)
        {
            _controller = controller;
            _logger = new LoggingHelper("FormEditPagePanel");
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Must follow InitializeComponent, which is what creates addPage.
            this.addPage.Visible = _showAddPageButton;
            // Place edit page panel in the position to the right
            Rectangle workArea = Screen.PrimaryScreen.Bounds;
            // Right-aligns the panel on the primary screen: on a 1920-pixel-wide screen, a panel
            // 438 pixels wide lands at x = 1482.
            Location = new Point(workArea.Width - this.Width, 81);
            setTitle = "EditPanel.EditPage";
            // The arrays are built after InitializeComponent because the viewer fields are still
            // null before it runs.
            _clipboardViewers = new ImaViewer[3] { clipboardImageTopLeft, clipboardImageTopRight, clipboardImageBottomLeft };
            _clipboardBackgrounds = new ImageBox[3] { clipboardImageTopLeftBackground, clipboardImageTopRightBackground, clipboardImageBottomLeftBackground };
         }

        public FormEditPagePanel2XL(IEditPagePanel controller, IEditPagePanel2 controller2, Dictionary<string, string> clipboardImages)
        {
            _controller = controller;
            _controller2 = controller2;
            _logger = new LoggingHelper("FormEditPagePanel");
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            this.addPage.Visible = _showAddPageButton;
            // Place edit page panel in the position to the right
            Rectangle workArea = Screen.PrimaryScreen.Bounds;
            Location = new Point(workArea.Width - this.Width, 81);
            setTitle = "EditPanel.EditPage";
            _clipboardViewers = new ImaViewer[3] { clipboardImageTopLeft, clipboardImageTopRight, clipboardImageBottomLeft };
            _clipboardBackgrounds = new ImageBox[3] {clipboardImageTopLeftBackground, clipboardImageTopRightBackground, clipboardImageBottomLeftBackground};
            // Restores a saved clipboard. Each key is a viewer Name, in the form
            // getCurrentClipboardImages writes, and it picks the cell; any unknown key falls to
            // top-left (index 0). For example, {"clipboardImageTopRight": "id7"} sets cell 1's Tag
            // to "id7" and loads its image from _controller2.
            try
            {
                if (clipboardImages != null)
                {
                    int index = 0;
                    foreach(KeyValuePair<string, string> pair in clipboardImages)
                    {
                        if (pair.Key.Equals(clipboardImageBottomLeft.Name))
                        {
                            index = 2;
                        }
                        else if (pair.Key.Equals(clipboardImageTopRight.Name))
                        {
                            index = 1;
                        }
                        else
                            index = 0;
                        _clipboardViewers[index].Tag = pair.Value;
                        _clipboardViewers[index].PreRenderedImageSource = _controller2.GetImageForId(pair.Value);
                        // The counter rises once per entry, so two unknown keys both count
                        // although they share the top-left cell and only the last one shows.
                        _numberImagesInClipboard++;
                    }
                    // Visibility is reapplied here only when saved images were passed;
                    // _showClipboard still holds its default true at this point.
                    foreach (Velneto.RetailPlatform.Gui.WinForm.ImaViewer viewers in _clipboardViewers)
                    {
                        viewers.Visible = _showClipboard;
                    }
                    this.clipboardLabel.Visible = _showClipboard;
                    this.clipboardImageBottomLeft.Visible = _showClipboard;
                    this.clipboardImageTopLeft.Visible = _showClipboard;
                    this.clipboardImageTopRight.Visible = _showClipboard;

                    this.clipboardImageBottomLeftBackground.Visible = _showClipboard;
                    this.clipboardImageTopLeftBackground.Visible = _showClipboard;
                    this.clipboardImageTopRightBackground.Visible = _showClipboard;
                    this.movePicture.Visible = _showClipboard;
                }
              }
            catch (Exception e)
            {
                _logger.LogErr("FormEditPagePanel: Error Setting up saved Images!" + e + e.StackTrace);
           }
        }

        /// <summary>
        /// CreateButtonLists must run after InitializeComponent because it reads changeBackground
        /// and addPage; this constructor loads no clipboard images.
        /// </summary>
        public FormEditPagePanel2XL(IEditPagePanel controller, IEditPagePanel2 controller2, ArrayList ButtonNames)
        {
            _controller = controller;
             _controller2 = controller2;
            _buttonNames = ButtonNames;
            _logger = new LoggingHelper("FormEditPagePanel");
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            this.addPage.Visible = _showAddPageButton;
            // Place edit page panel in the position to the right
            Rectangle workArea = Screen.PrimaryScreen.Bounds;
            Location = new Point(workArea.Width - this.Width, 81);
            CreateButtonLists();
            setTitle = "EditPanel.EditPage";
            _clipboardViewers = new ImaViewer[3]{clipboardImageTopLeft, clipboardImageTopRight, clipboardImageBottomLeft};
            _clipboardBackgrounds = new ImageBox[3] { clipboardImageTopLeftBackground, clipboardImageTopRightBackground, clipboardImageBottomLeftBackground };
        }
		#endregion ctor...

		#region Clean up...

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
        {
			// Designer components are released only on explicit disposal; base.Dispose runs in
			// both cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #endregion Clean up...

		#region Windows Form Designer generated code
         /// <summary>
         /// Reads three config values per configured name, then copies entries 0 and 1 onto
         /// changeBackground and addPage, replacing their designer keys. With fewer than two names,
         /// indexing the lists throws; the error is logged and the designer keys are kept from the
         /// first missing entry on.
         /// </summary>
         private void CreateButtonLists()
        {
            //Crate the enough buttons to fit the list
            panelButtons = new ImageButton[2] {changeBackground, addPage };
            try
            {
                for (int i = 0; i < _buttonNames.Count; i++)
                {
                    _buttonLabelNames.Add(Cfg.GetString("EditPanelButtons\\" + _buttonNames[i].ToString(), "LabelTextKey", ""));
                    _buttonDatabaseNames.Add(Cfg.GetString("EditPanelButtons\\" + _buttonNames[i].ToString(), "DatabaseKey", ""));
                    _buttonUserModes.Add(Cfg.GetString("EditPanelButtons\\" + _buttonNames[i].ToString(), "UserMode", ""));
                }

                // Button i takes the config read for name i; names beyond the second are read but
                // never applied.
                for (int i = 0; i < this.panelButtons.Length; i++)
                {
                    panelButtons[i].DatabaseKey = _buttonDatabaseNames[i].ToString();
                    ((ImageButtonWithLabel)panelButtons[i]).TextDatabaseKey = _buttonLabelNames[i].ToString();
                }
            }
            catch(Exception e)
            {
                _logger.LogErr("FormEditPagePanel: Error Creating Button List!" + e + e.StackTrace);
            }
        }

        #region Properties
        public IProductItem dragImage
        {
            get
            {
                return _dragImage;
            }
            set
            {
                _dragImage = value;
            }
        }

        public bool IsEditing
        {
            get
            {
                return _isEditing;

            }

            set
            {
                _isEditing = value;
            }
        }

        /// <summary>
        /// Write-only; applies visibility at once, whereas the constructors only apply the field's
        /// default.
        /// </summary>
        public bool showAddPageButton
        {
            set
            {
                _showAddPageButton = value;
                this.addPage.Visible = _showAddPageButton;
            }
        }

        /// <summary>
        /// Write-only; shows or hides the clipboard label, the three cells, their backgrounds and
        /// the move button together.
        /// </summary>
        public bool showClipboard
        {
            set
            {
                _showClipboard = value;
                // Needs _clipboardViewers to exist, so it works only after a constructor has
                // finished.
                foreach(ImaViewer viewers in _clipboardViewers)
                {
                    viewers.Visible = _showClipboard;
                }
                this.clipboardLabel.Visible = _showClipboard;
                this.clipboardImageBottomLeft.Visible = _showClipboard;
                this.clipboardImageTopLeft.Visible = _showClipboard;
                this.clipboardImageTopRight.Visible = _showClipboard;

                this.clipboardImageBottomLeftBackground.Visible = _showClipboard;
                this.clipboardImageTopLeftBackground.Visible = _showClipboard;
                this.clipboardImageTopRightBackground.Visible = _showClipboard;
                this.movePicture.Visible = _showClipboard;
            }
        }

        #endregion Properties

        
        /// <summary>
        /// Designer layout: three 129x129 clipboard cells at y 657, each exactly over a background
        /// box, plus five buttons whose Tag strings any_button_Click forwards. Each SetChildIndex
        /// call moves a control to the front, so the backgrounds, moved first, end up behind the
        /// viewers, and movePicture ends up frontmost.
        /// </summary>
        private void InitializeComponent()
        {
            this.clipboardImageTopRight = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.clipboardImageBottomLeft = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.clipboardImageTopLeft = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.changeBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.addPage = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.clipboardLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.clipboardImageTopRightBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.clipboardImageTopLeftBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.clipboardImageBottomLeftBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.getMorePictures = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.deletePicture = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.movePicture = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.SuspendLayout();
            // 
            // clipboardImageTopRight
            // 
            this.clipboardImageTopRight.BackColor = System.Drawing.Color.White;
            this.clipboardImageTopRight.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.clipboardImageTopRight.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.clipboardImageTopRight.Location = new System.Drawing.Point(154, 657);
            this.clipboardImageTopRight.Name = "clipboardImageTopRight";
            this.clipboardImageTopRight.Size = new System.Drawing.Size(129, 129);
            this.clipboardImageTopRight.TabIndex = 81;
            this.clipboardImageTopRight.MouseDown += new System.Windows.Forms.MouseEventHandler(this.clipboardImageTopRight_MouseDown);
            // 
            // clipboardImageBottomLeft
            // 
            this.clipboardImageBottomLeft.BackColor = System.Drawing.Color.White;
            this.clipboardImageBottomLeft.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.clipboardImageBottomLeft.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.clipboardImageBottomLeft.Location = new System.Drawing.Point(298, 657);
            this.clipboardImageBottomLeft.Name = "clipboardImageBottomLeft";
            this.clipboardImageBottomLeft.Size = new System.Drawing.Size(129, 129);
            this.clipboardImageBottomLeft.TabIndex = 80;
            this.clipboardImageBottomLeft.MouseDown += new System.Windows.Forms.MouseEventHandler(this.clipboardImageBottomLeft_MouseDown);
            // 
            // clipboardImageTopLeft
            // 
            this.clipboardImageTopLeft.BackColor = System.Drawing.Color.White;
            this.clipboardImageTopLeft.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.clipboardImageTopLeft.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.clipboardImageTopLeft.Location = new System.Drawing.Point(10, 657);
            this.clipboardImageTopLeft.Name = "clipboardImageTopLeft";
            this.clipboardImageTopLeft.Size = new System.Drawing.Size(129, 129);
            this.clipboardImageTopLeft.TabIndex = 79;
            this.clipboardImageTopLeft.MouseDown += new System.Windows.Forms.MouseEventHandler(this.clipboardImageTopLeft_MouseDown);
            // 
            // changeBackground
            // 
            this.changeBackground.ButtonSize = new System.Drawing.Size(111, 91);
            this.changeBackground.Checked = false;
            this.changeBackground.DatabaseKey = "Edit.ChangeBackground";
            this.changeBackground.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Content2;
            this.changeBackground.Hilighted = false;
            this.changeBackground.IdentifierForControl = null;
            this.changeBackground.Location = new System.Drawing.Point(20, 190);
            this.changeBackground.Name = "changeBackground";
            this.changeBackground.SecureLogging = false;
            this.changeBackground.Size = new System.Drawing.Size(191, 153);
            this.changeBackground.StaticContentControl = true;
            this.changeBackground.TabIndex = 89;
            this.changeBackground.Tag = "changeBackground";
            this.changeBackground.Text = "ChangeBackground";
            this.changeBackground.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.changeBackground.TextAlignLocked = false;
            this.changeBackground.TextColorKey = "Form.SmallButtonLabel";
            this.changeBackground.TextDatabaseKey = "Collage.ChangeBackground";
            this.changeBackground.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Content2;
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
            this.addPage.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Content2;
            this.addPage.Hilighted = false;
            this.addPage.IdentifierForControl = null;
            this.addPage.Location = new System.Drawing.Point(227, 190);
            this.addPage.Name = "addPage";
            this.addPage.SecureLogging = false;
            this.addPage.Size = new System.Drawing.Size(191, 153);
            this.addPage.StaticContentControl = true;
            this.addPage.TabIndex = 90;
            this.addPage.Tag = "addPage";
            this.addPage.Text = "AddPage";
            this.addPage.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.addPage.TextAlignLocked = false;
            this.addPage.TextColorKey = "Form.SmallButtonLabel";
            this.addPage.TextDatabaseKey = "PhotoBook.AddPage";
            this.addPage.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Content2;
            this.addPage.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.addPage.TextMargin = 0;
            this.addPage.TextOpacity = ((byte)(255));
            this.addPage.TextTrimming = System.Drawing.StringTrimming.Word;
            this.addPage.TextUseParentText = false;
            this.addPage.Trimming = System.Drawing.StringTrimming.Word;
            this.addPage.UseVisualStyleBackColor = true;
            this.addPage.Click += new System.EventHandler(this.any_button_Click);
            // 
            // clipboardLabel
            // 
            this.clipboardLabel.AutoEllipsis = true;
            this.clipboardLabel.DatabaseKey = "Photobook.Clipboard";
            this.clipboardLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.clipboardLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Content1;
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
            this.clipboardLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Content1;
            this.clipboardLabel.TextMargin = 0;
            this.clipboardLabel.TextOpacity = ((byte)(255));
            this.clipboardLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.clipboardLabel.TextUseParentText = true;
            this.clipboardLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // clipboardImageTopRightBackground
            // 
            this.clipboardImageTopRightBackground.DatabaseKey = "EditPanel.ClipboardImageBackground";
            this.clipboardImageTopRightBackground.IdentifierForControl = "EditPanel.ClipboardImageBackground";
            this.clipboardImageTopRightBackground.Location = new System.Drawing.Point(154, 657);
            this.clipboardImageTopRightBackground.Name = "clipboardImageTopRightBackground";
            this.clipboardImageTopRightBackground.Size = new System.Drawing.Size(129, 129);
            this.clipboardImageTopRightBackground.StaticContentControl = false;
            this.clipboardImageTopRightBackground.TabIndex = 86;
            // 
            // clipboardImageTopLeftBackground
            // 
            this.clipboardImageTopLeftBackground.DatabaseKey = "EditPanel.ClipboardImageBackground";
            this.clipboardImageTopLeftBackground.IdentifierForControl = "EditPanel.ClipboardImageBackground";
            this.clipboardImageTopLeftBackground.Location = new System.Drawing.Point(10, 657);
            this.clipboardImageTopLeftBackground.Name = "clipboardImageTopLeftBackground";
            this.clipboardImageTopLeftBackground.Size = new System.Drawing.Size(129, 129);
            this.clipboardImageTopLeftBackground.StaticContentControl = false;
            this.clipboardImageTopLeftBackground.TabIndex = 87;
            // 
            // clipboardImageBottomLeftBackground
            // 
            this.clipboardImageBottomLeftBackground.DatabaseKey = "EditPanel.ClipboardImageBackground";
            this.clipboardImageBottomLeftBackground.IdentifierForControl = "EditPanel.ClipboardImageBackground";
            this.clipboardImageBottomLeftBackground.Location = new System.Drawing.Point(298, 657);
            this.clipboardImageBottomLeftBackground.Name = "clipboardImageBottomLeftBackground";
            this.clipboardImageBottomLeftBackground.Size = new System.Drawing.Size(129, 129);
            this.clipboardImageBottomLeftBackground.StaticContentControl = false;
            this.clipboardImageBottomLeftBackground.TabIndex = 88;
            // 
            // getMorePictures
            // 
            this.getMorePictures.ButtonSize = new System.Drawing.Size(111, 91);
            this.getMorePictures.Checked = false;
            this.getMorePictures.DatabaseKey = "EditPanel.GetMorePictures";
            this.getMorePictures.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Content2;
            this.getMorePictures.Hilighted = false;
            this.getMorePictures.IdentifierForControl = null;
            this.getMorePictures.Location = new System.Drawing.Point(227, 366);
            this.getMorePictures.Name = "getMorePictures";
            this.getMorePictures.SecureLogging = false;
            this.getMorePictures.Size = new System.Drawing.Size(191, 153);
            this.getMorePictures.StaticContentControl = true;
            this.getMorePictures.TabIndex = 92;
            this.getMorePictures.Tag = "getMorePictures";
            this.getMorePictures.Text = "GetMorePictures";
            this.getMorePictures.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.getMorePictures.TextAlignLocked = false;
            this.getMorePictures.TextColorKey = "Form.SmallButtonLabel";
            this.getMorePictures.TextDatabaseKey = "EditPanel.GetMorePictures";
            this.getMorePictures.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Content2;
            this.getMorePictures.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.getMorePictures.TextMargin = 0;
            this.getMorePictures.TextOpacity = ((byte)(255));
            this.getMorePictures.TextTrimming = System.Drawing.StringTrimming.Word;
            this.getMorePictures.TextUseParentText = false;
            this.getMorePictures.Trimming = System.Drawing.StringTrimming.Word;
            this.getMorePictures.UseVisualStyleBackColor = true;
            this.getMorePictures.Click += new System.EventHandler(this.any_button_Click);
            // 
            // deletePicture
            // 
            this.deletePicture.ButtonSize = new System.Drawing.Size(111, 91);
            this.deletePicture.Checked = false;
            this.deletePicture.DatabaseKey = "PhotoBook.DeletePicture";
            this.deletePicture.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Content2;
            this.deletePicture.Hilighted = false;
            this.deletePicture.IdentifierForControl = null;
            this.deletePicture.Location = new System.Drawing.Point(20, 366);
            this.deletePicture.Name = "deletePicture";
            this.deletePicture.SecureLogging = false;
            this.deletePicture.Size = new System.Drawing.Size(191, 153);
            this.deletePicture.StaticContentControl = true;
            this.deletePicture.TabIndex = 91;
            this.deletePicture.Tag = "deletePicture";
            this.deletePicture.Text = "DeletePicture";
            this.deletePicture.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.deletePicture.TextAlignLocked = false;
            this.deletePicture.TextColorKey = "Form.SmallButtonLabel";
            this.deletePicture.TextDatabaseKey = "PhotoBook.DeltePicture";
            this.deletePicture.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Content2;
            this.deletePicture.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.deletePicture.TextMargin = 0;
            this.deletePicture.TextOpacity = ((byte)(255));
            this.deletePicture.TextTrimming = System.Drawing.StringTrimming.Word;
            this.deletePicture.TextUseParentText = false;
            this.deletePicture.Trimming = System.Drawing.StringTrimming.Word;
            this.deletePicture.UseVisualStyleBackColor = true;
            this.deletePicture.Click += new System.EventHandler(this.any_button_Click);
            // 
            // movePicture
            // 
            this.movePicture.ButtonSize = new System.Drawing.Size(111, 91);
            this.movePicture.Checked = false;
            this.movePicture.DatabaseKey = "PhotoBook.PicToClip";
            this.movePicture.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Content2;
            this.movePicture.Hilighted = false;
            this.movePicture.IdentifierForControl = null;
            this.movePicture.Location = new System.Drawing.Point(123, 792);
            this.movePicture.Name = "movePicture";
            this.movePicture.SecureLogging = false;
            this.movePicture.Size = new System.Drawing.Size(191, 183);
            this.movePicture.StaticContentControl = true;
            this.movePicture.TabIndex = 93;
            this.movePicture.Tag = "movePictureToClipboard";
            this.movePicture.Text = "movePictureToClipboard";
            this.movePicture.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.movePicture.TextAlignLocked = false;
            this.movePicture.TextColorKey = "Form.SmallButtonLabel";
            this.movePicture.TextDatabaseKey = "PhotoBook.Remove";
            this.movePicture.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Content2;
            this.movePicture.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.movePicture.TextMargin = 0;
            this.movePicture.TextOpacity = ((byte)(255));
            this.movePicture.TextTrimming = System.Drawing.StringTrimming.Word;
            this.movePicture.TextUseParentText = false;
            this.movePicture.Trimming = System.Drawing.StringTrimming.Word;
            this.movePicture.UseVisualStyleBackColor = true;
            this.movePicture.Click += new System.EventHandler(this.any_button_Click);
            // 
            // FormEditPagePanel2XL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.ClientSize = new System.Drawing.Size(438, 981);
            this.ControlBox = false;
            this.Controls.Add(this.movePicture);
            this.Controls.Add(this.getMorePictures);
            this.Controls.Add(this.deletePicture);
            this.Controls.Add(this.addPage);
            this.Controls.Add(this.changeBackground);
            this.Controls.Add(this.clipboardImageTopRight);
            this.Controls.Add(this.clipboardLabel);
            this.Controls.Add(this.clipboardImageBottomLeft);
            this.Controls.Add(this.clipboardImageTopLeft);
            this.Controls.Add(this.clipboardImageBottomLeftBackground);
            this.Controls.Add(this.clipboardImageTopLeftBackground);
            this.Controls.Add(this.clipboardImageTopRightBackground);
            this.Location = new System.Drawing.Point(704, 79);
            this.Name = "FormEditPagePanel2XL";
            this.Text = "FormEditPagePanel";
            this.TopMost = true;
            this.Activated += new System.EventHandler(this.FormEditPagePanel_Activated);
            this.Controls.SetChildIndex(this.clipboardImageTopRightBackground, 0);
            this.Controls.SetChildIndex(this.clipboardImageTopLeftBackground, 0);
            this.Controls.SetChildIndex(this.clipboardImageBottomLeftBackground, 0);
            this.Controls.SetChildIndex(this.clipboardImageTopLeft, 0);
            this.Controls.SetChildIndex(this.clipboardImageBottomLeft, 0);
            this.Controls.SetChildIndex(this.clipboardLabel, 0);
            this.Controls.SetChildIndex(this.clipboardImageTopRight, 0);
            this.Controls.SetChildIndex(this.changeBackground, 0);
            this.Controls.SetChildIndex(this.addPage, 0);
            this.Controls.SetChildIndex(this.deletePicture, 0);
            this.Controls.SetChildIndex(this.getMorePictures, 0);
            this.Controls.SetChildIndex(this.movePicture, 0);
            this.ResumeLayout(false);

        }
        #endregion Windows Form Designer generated code

		#region EventHandlers
		/// <summary>
		/// Tells the controller the panel was closed, then hides the form without disposing it.
		/// </summary>
		public override void okButton_Click(object sender, EventArgs e)
        {
            _controller.EditPagePanelClosed = true;
            this.Visible = false;

        }

        private void FormEditPagePanel_Activated(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Each button's Tag doubles as the command name, such as "addPage". movePicture's Tag
        /// switches between "movePictureToClipboard" and "movePictureToPage" with the selection, so
        /// the same button sends two different commands. A sender with a null Tag throws here.
        /// </summary>
        protected virtual void any_button_Click(object sender, EventArgs e)
        {
            ImageButton button = (ImageButton)sender;
            _controller.editPageButtonClick(button.Tag.ToString());
        }

        /// <summary>
        /// Starts a drag from the top-left cell; an empty cell (null Tag) or a drag already in
        /// progress is ignored. The cell is selected first. A half-transparent window carrying the
        /// cell's image and id is then placed near the pointer and handed control by
        /// StartDragging(this), which returns through WasLetGo.
        /// </summary>
        private void clipboardImageTopLeft_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (this.clipboardImageTopLeft.Tag == null || addingPicture)
                {
                    return;
                }
                selectClipboardImage(sender as ImaViewer, ViewerBackground(sender as ImaViewer));
                addingPicture = true;
                this._dragWindow = new DragWindow();

                this._dragWindow.Opacity = 0.5;

                MouseEventArgs m = (MouseEventArgs)e;
                // Shifts back by a quarter of the cell so the pointer sits inside the drag image.
                // With the cell at x 10, width 129 and a press at m.X 60: x = 10 + 60 - 32 = 38 in
                // form coordinates, then converted to screen.
                int x = this.clipboardImageTopLeft.Location.X + m.X - (this.clipboardImageTopLeft.Width / 4);
                int y = this.clipboardImageTopLeft.Location.Y + m.Y - (this.clipboardImageTopLeft.Height / 4);
                this._dragWindow.Location = this.PointToScreen(new Point(x, y));

                // The drop point starts at the window's start location, so a release without
                // movement is tested at that point.
                this._dropPosition = this._dragWindow.Location;
                this._dragWindow.Image = this.clipboardImageTopLeft.Image;
                _dragWindow.Tag = this.clipboardImageTopLeft.Tag;

                this._dragWindow.TopMost = true;

                this._dragWindow.Show();

                // The window is sized only after Show, to the image's own pixel size rather than
                // the 129-pixel cell.
                this._dragWindow.Width = this._dragWindow.Image.Width;
                this._dragWindow.Height = this._dragWindow.Image.Height;

                this._dragWindow.BringToFront();

                this._dragWindow.StartDragging(this);
            }
            catch (Exception ex)
            {
                _logger.LogErr("FormEditPagePanel: Error making the drag window for Top Left Image!" + ex + ex.StackTrace);
            }
        }

        /// <summary>
        /// Shared selection step. It resets all backgrounds, switches movePicture to its to-page
        /// mode, records the cell's id and highlights its background. It then has the controller
        /// unselect the page image, so only one selection exists. cellTouched must have a non-null
        /// Tag.
        /// </summary>
        private void selectClipboardImage(ImaViewer cellTouched, ImageBox backgroundTouched)
        {
            SetDefaultClipboardImageBackgrounds();
            movePicture.Name = "movePictureToPage";
            movePicture.DatabaseKey = "PhotoBook.PicToPage";
            movePicture.Tag = "movePictureToPage";
            movePicture.TextDatabaseKey = "PhotoBook.Add";
            _selectedClipboardImage = cellTouched.Tag.ToString();
            backgroundTouched.DatabaseKey = "EditPanel.ClipboardImageBackgroundSelected";
            _controller.UnSelectImage();
            _isClipboardImageSelected = true;
        }

        /// <summary>
        /// Reverse of selectClipboardImage, used when a page picture becomes selected: it restores
        /// movePicture's to-clipboard mode and clears the clipboard selection without touching the
        /// cells.
        /// </summary>
        public void selectPagePicture()
        {
            this.SetDefaultClipboardImageBackgrounds();
            movePicture.Name = "movePictureToClipboard";
            movePicture.DatabaseKey = "PhotoBook.PicToClip";
            movePicture.Tag = "movePictureToClipboard";
            movePicture.TextDatabaseKey = "PhotoBook.Remove";
            this.SelectedClipboardImage = null;
            _isClipboardImageSelected = false;
        }

        /// <summary>
        /// Highlighting is carried by DatabaseKey alone; selectClipboardImage sets the selected
        /// key.
        /// </summary>
        private void SetDefaultClipboardImageBackgrounds()
        {
            this.clipboardImageTopLeftBackground.DatabaseKey = "EditPanel.ClipboardImageBackground";
            this.clipboardImageBottomLeftBackground.DatabaseKey = "EditPanel.ClipboardImageBackground";
            this.clipboardImageTopRightBackground.DatabaseKey = "EditPanel.ClipboardImageBackground";
        }

        public bool SetMovePictureButtonEnabled
        {
            set
            {
                this.movePicture.Enabled = value;
            }
        }

        public bool isClipboardImageSelected
        {
            get
            {
                return _isClipboardImageSelected;
            }
            set
            {
                _isClipboardImageSelected = value;
            }
        }

        /// <summary>
        /// Same drag start as the top-left handler, for the top-right cell.
        /// </summary>
        private void clipboardImageTopRight_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (this.clipboardImageTopRight.Tag == null || addingPicture)
                {
                    return;
                }
                selectClipboardImage(sender as ImaViewer, ViewerBackground(sender as ImaViewer));
                addingPicture = true;
                this._dragWindow = new DragWindow();

                this._dragWindow.Opacity = 0.5;

                MouseEventArgs m = (MouseEventArgs)e;
                int x = this.clipboardImageTopRight.Location.X + m.X - (this.clipboardImageTopRight.Width / 4);
                int y = this.clipboardImageTopRight.Location.Y + m.Y - (this.clipboardImageTopRight.Height / 4);

                this._dragWindow.Location = this.PointToScreen(new Point(x, y));

                this._dropPosition = this._dragWindow.Location;
                this._dragWindow.Tag = this.clipboardImageTopRight.Tag;
                _dragWindow.Image = this.clipboardImageTopRight.Image;
                this._dragWindow.TopMost = true;

                this._dragWindow.Show();
                this._dragWindow.Width = _dragWindow.Image.Width;
                this._dragWindow.Height = _dragWindow.Image.Height;

                this._dragWindow.BringToFront();

                this._dragWindow.StartDragging(this);
            }
            catch (Exception ex)
            {
                this._logger.LogErr("FormEditPagePanel: Error making the drag window for Top Right Image!" + ex + ex.StackTrace);
            }

        }

        /// <summary>
        /// Same drag start, for the bottom-left cell.
        /// </summary>
        private void clipboardImageBottomLeft_MouseDown(object sender, MouseEventArgs e)
        {

            try
            {
                if (this.clipboardImageBottomLeft.Tag == null || addingPicture)
                {
                    return;
                }
                selectClipboardImage(sender as ImaViewer, ViewerBackground(sender as ImaViewer));
                addingPicture = true;
                this._dragWindow = new DragWindow();

                this._dragWindow.Opacity = 0.5;
                MouseEventArgs m = (MouseEventArgs)e;
                int x = this.clipboardImageBottomLeft.Location.X + m.X - (this.clipboardImageBottomLeft.Image.Width / 4);
                int y = this.clipboardImageBottomLeft.Location.Y + m.Y - (this.clipboardImageBottomLeft.Image.Height / 4);
                this._dragWindow.Location = this.PointToScreen(new Point(x, y));

                this._dropPosition = this._dragWindow.Location;
                this._dragWindow.Image = this.clipboardImageBottomLeft.Image;
                this._dragWindow.Tag = this.clipboardImageBottomLeft.Tag;

                this._dragWindow.TopMost = true;

                this._dragWindow.Show();

                this._dragWindow.Width = this._dragWindow.Image.Width;
                this._dragWindow.Height = this._dragWindow.Image.Height;

                this._dragWindow.BringToFront();

                this._dragWindow.StartDragging(this);
            }
            catch (Exception ex)
            {
                this._logger.LogErr("FormEditPagePanel: Error making the drag window for Top Right Image!" + ex + ex.StackTrace);
            }
        }

        private int numberImagesInCliboard
        {
            get { return _numberImagesInClipboard; }
            set { _numberImagesInClipboard = value; }
        }

        /// <summary>
        /// Accepts an id dropped onto the clipboard. It refuses when the counter shows three
        /// images; otherwise the point must be over a cell and the insert must succeed. If the
        /// target cell was occupied, the insert used the first free cell, so the loop finds where
        /// the id landed before selecting it. For example, a drop on a filled top-right cell while
        /// top-left is empty puts the id in top-left and selects that cell.
        /// </summary>
        public bool dropPicOnClipboard(string item, Point screenDropPoint)
        {
            // Placeholder only; isOverClipboardCell assigns the out value on every path.
            ImaViewer viewerToAddTo = new ImaViewer();

            if (isClipboardFull())
            {
                return false;
            }
            else if (isOverClipboardCell(screenDropPoint, out viewerToAddTo) && insertImageIntoClipboard(item, viewerToAddTo))
            {
                if (!item.Equals(viewerToAddTo.Tag))
                {
                    foreach (ImaViewer view in _clipboardViewers)
                    {
                        if (item.Equals(view.Tag))
                        {
                            viewerToAddTo = view;
                            break;
                        }
                    }
                }
                selectClipboardImage(viewerToAddTo, ViewerBackground(viewerToAddTo));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Matches by reference; any viewer that is neither bottom-left nor top-left, including the
        /// top-right one, gets the top-right background. A null viewer throws.
        /// </summary>
        public ImageBox ViewerBackground(ImaViewer viewer)
        {
            if (viewer.Equals(clipboardImageBottomLeft))
            {
                return clipboardImageBottomLeftBackground;
            }
            if(viewer.Equals(clipboardImageTopLeft))
            {
                return clipboardImageTopLeftBackground;
            }
            else
                return clipboardImageTopRightBackground;
        }

        /// <summary>
        /// Fills the given cell if it is empty, else the first empty cell in array order (top-left,
        /// top-right, bottom-left), and returns false when all are taken. Nothing here checks for
        /// an id already present, so one id can fill two cells.
        /// </summary>
        public bool insertImageIntoClipboard(string item, ImaViewer viewer)
        {
            try
            {
                if (viewer.Tag == null)
                {
                    viewer.Tag = item;
                    viewer.PreRenderedImageSource = _controller2.GetImageForId(item);
                    // Both insert branches raise the counter together with the Tag, which keeps
                    // isClipboardFull in step.
                    _numberImagesInClipboard++;
                    return true;
                }
                else
                {
                    foreach (ImaViewer view in _clipboardViewers)
                    {
                        if (view.Tag == null)
                        {
                            view.Tag = item;
                            view.PreRenderedImageSource = _controller2.GetImageForId(item);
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
        
        public Dictionary<string, string> CurrentClipboardImages
        {
            get { return _currentClipboardImages; }
            set { _currentClipboardImages = value; }
        }
        /// <summary>
        /// Rebuilds the shared dictionary on each call and returns that same instance, so a caller
        /// holding an earlier result sees it change. Keys are viewer Names, the form the restoring
        /// constructor expects.
        /// </summary>
        public Dictionary<string, string> getCurrentClipboardImages()
        {
            try
            {
                _currentClipboardImages.Clear();
                int index = 0;
                foreach (ImaViewer viewer in _clipboardViewers)
                {
                    if (viewer.Tag != null)
                    {
                        // `as string` gives null for a Tag that is not a string.
                        _currentClipboardImages.Add(viewer.Name, viewer.Tag as string);
                    }
                    index++;
                }
                return _currentClipboardImages;
            }
            catch(Exception e)
            {
                _logger.LogErr("FormEditPagePanel: Error getting current clipboard images!" + e + e.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Clears the first cell holding the id, drops the clipboard selection and has the
        /// controller select a page image. The counter never goes below zero, and an id not in the
        /// clipboard changes nothing.
        /// </summary>
        public void removePictureFromClipboard(string imageToRemove)
        {
            try
            {
                foreach (ImaViewer cell in _clipboardViewers)
                {
                    if (cell.Tag != null)
                    {
                        if (cell.Tag.Equals(imageToRemove))
                        {
                            cell.ClearImage();
                            cell.Tag = null;
                            _selectedClipboardImage = null;
                            this.SetDefaultClipboardImageBackgrounds();
                            this._controller.SelectImage();
                            if (_numberImagesInClipboard > 0)
                            {
                                _numberImagesInClipboard--;
                            }
                            return;
                        }
                    }
                }
            }
            catch(Exception e)
            {
                _logger.LogErr("FormEditPagePanel: Error removing a picture from clipboard!" + e + e.StackTrace);
            }
        }

        public string SelectedClipboardImage
        {
            get
            {
                return _selectedClipboardImage;
            }
            set
            {
                _selectedClipboardImage = value;
            }
        }

        /// <summary>
        /// Scans from bottom-left back to top-left and selects the last filled cell with the
        /// background at the same index. The emptiness test uses the counter, not the Tags.
        /// </summary>
        public void SelectClipboardImage()
        {
            if (!isClipboardEmpty())
            {
                for (int i = this._clipboardViewers.Length - 1; i >= 0; i--)
                {
                    if (this._clipboardViewers[i].Tag != null)
                    {
                        selectClipboardImage(this._clipboardViewers[i], this._clipboardBackgrounds[i]); 
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Clears every cell and forces the counter to zero, but leaves the selection and
        /// backgrounds as they were.
        /// </summary>
        public void removeAllPicturesFromClipboard()
        {
            try
            {
                foreach (ImaViewer cell in _clipboardViewers)
                {
                    if (cell.Tag != null)
                    {
                        cell.Tag = null;
                        cell.ClearImage();
                    }
                }
                _numberImagesInClipboard = 0;
            }
            catch(Exception e)
            {
                _logger.LogErr("FormEditPagePanel: Error removing all pictures from clipboard!" + e + e.StackTrace);
            }
        }

        /// <summary>
        /// Uses &gt;= so a counter pushed past three still reads as full.
        /// </summary>
        public bool isClipboardFull()
        {
            if (_numberImagesInClipboard >= _maxNumberImagesInClipboard)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Empty only when the counter is exactly zero.
        /// </summary>
        public bool isClipboardEmpty()
        {
            if (_numberImagesInClipboard == 0)
            {
                return true;
            }
            return false;
        }

        public void SetAddPageButtonEnabled(bool enabled)
        {
            this.addPage.Enabled = enabled;
        }

        public void SetDeletePictureButtonEnabled(bool enabled)
        {
            this.deletePicture.Enabled = enabled;
        }

        public void SetChangeBackgroundButtonEnabled(bool enabled)
        {
            this.changeBackground.Enabled = enabled;
        }

        public void SetGetMorePicturesButtonEnabled(bool enabled)
        {
            this.getMorePictures.Enabled = enabled;
        }

        /// <summary>
        /// Point is a struct passed by value, so the subtraction changes only this copy. For
        /// example, with the form at (1482,81), a drop at (1640,760) becomes (158,679), which lies
        /// inside the top-right cell (x 154 to 282, y 657 to 785).
        /// </summary>
        private bool isOverClipboardCell(Point screenDropPoint, out ImaViewer whatCell)
        {
            try
            {
                // Convert drop coords to window based coordintes.
                screenDropPoint.X -= this.Bounds.X;
                screenDropPoint.Y -= this.Bounds.Y;

                foreach (ImaViewer cell in _clipboardViewers)
                {
                    if (cell.Bounds.Contains(screenDropPoint))
                    {
                        whatCell = cell;
                        return true;
                    }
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
        #endregion EventHandlers

        #region Public methods...
        /// <summary>
        /// Write-only; WasLetGo tests whichever point was stored last.
        /// </summary>
        public Point Position
        {
            set
            {
                _dropPosition = value;
            }
        }

        /// <summary>
        /// Runs when the drag window is released. It tests the stored drop point against the large
        /// preview first, then the page scroller, and asks _controller2 to place the id there. A
        /// successful add removes the image from the clipboard, unless the page involved is page 0.
        /// A refused add (false) triggers the max-pictures warning. A drop outside both areas
        /// leaves picAddOk null and only cleans up.
        /// </summary>
        public void WasLetGo(DragWindow dw)
        {
            // Nullable so that "not dropped on a target" (null) stays distinct from "target
            // refused" (false).
            bool? picAddOk = null;
            int pageNum = 0;
            ImaViewer viewer = new ImaViewer();
            Rectangle rect = _controller.previewerBounds;
            if (rect.Contains(_dropPosition))
            {
                picAddOk = _controller2.AddPictureToPageLargePreview((string)dw.Tag, _dropPosition, out pageNum);
                // The preview branch checks the controller's current page, while the scroller
                // branch checks the page number returned by the add.
                if (picAddOk != null && (bool)picAddOk && _controller.CurrentPreviewPage != 0)
                {
                    removePictureFromClipboard((string)dw.Tag);
                }
            }
            else if (_controller.scrollerBounds.Contains(_dropPosition))
            {
                picAddOk = _controller2.AddPictureToPageOnSmoothScroller((string)dw.Tag, _dropPosition, out pageNum);
                if (picAddOk != null && (bool)picAddOk && pageNum != 0)
                {
                    removePictureFromClipboard((string)dw.Tag);
                }
            }

            // reset drop position
            _dropPosition = new Point(0, 0);

            // Disposes and nulls this panel's own drag window field, not the dw argument;
            // addingPicture is cleared last so a new drag can start.
            if (this._dragWindow != null)
            {
                this._dragWindow.Dispose();
                this._dragWindow = null;
            }
            // Skipped when the current preview page is 0, even after a refused add.
            if (picAddOk != null && !(bool)picAddOk && _controller.CurrentPreviewPage != 0)
            {
                _controller.ShowMaxPicturesPerPageWarning(this);
            }
            addingPicture = false;
        }
        #endregion Public methods...
    }
}
