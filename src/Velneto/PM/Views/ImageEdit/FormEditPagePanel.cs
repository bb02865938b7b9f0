/*
 * Runs the right-hand edit panel of a kiosk page editor: a set of action buttons plus a three-slot
 * picture clipboard. Each button click forwards the button's Tag string to the IEditPagePanel
 * controller, which decides what the command does. A clipboard slot is an ImaViewer whose Tag
 * holds the PictureInfo it shows, and a separate counter of filled slots caps the clipboard at
 * three. Pressing a filled slot selects it and opens a half-transparent DragWindow. When that
 * window is released, WasLetGo asks the controller to place the picture on the large preview or
 * the page scroller, and removes it from the clipboard only when the controller reports success.
 * getCurrentClipboardImages exports a picture-to-slot-index map, and the two-argument constructor
 * reads the same map to restore the slots.
 */
using System.Diagnostics;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Gui.WinForm;
using Microsoft.ApplicationBlocks.UIProcess;
using MIKE = Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.PM.Views.Preview;
using System.Collections.Generic;
using Velneto.RetailPlatform.Imaging.Common;

namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// Acts as the drop target for DragWindow through IDragWindowTarget: the drag window sets
    /// Position while moving and calls WasLetGo on release.
    /// </summary>
    public class FormEditPagePanel : KioskPanelBase, IDragWindowTarget
    {
        #region Data Members

        /// <summary>
        /// Count of filled clipboard slots, kept apart from the viewers' Tags. Every path that sets
        /// or clears a slot Tag also changes this count, and isClipboardFull and isClipboardEmpty
        /// read only the count.
        /// </summary>
        private int _numberImagesInClipboard;

        /// <summary>
        /// Matches the three clipboard viewers; isClipboardFull reports full once the count reaches
        /// this value.
        /// </summary>
        private const int _maxNumberImagesInClipboard = 3;

        private bool _isEditing;

        #region Controls

        private IContainer components;
        private DragWindow _dragWindow;
        private Point _dropPosition;
        private LoggingHelper _logger;
        private bool _showAddPageButton = true;
        private bool _showClipboard = true;
        private TransparentLabel addPageLbl;
        private TransparentLabel changeBackgroundLbl;
        private ImageButton addPage;
        private ImageButton changeBackground;
        private TransparentLabel deletePictureLbl;
        private ImageButton deletePicture;
        private TransparentLabel getMorePicturesLbl;
        private ImageButton getMorePictures;
        private TransparentLabel movePictureLbl;
        private ImageButton movePicture;

        private ImaViewer clipboardImageTopRight;
        private ImaViewer clipboardImageBottomLeft;
        private ImaViewer clipboardImageTopLeft;
        protected MIKE.IProductItem _dragImage;
        private TransparentLabel clipboardLabel;
        private ImageButton[] panelButtons;
        private TransparentLabel[] panelLabels;
        private ImageBox clipboardImageTopRightBackground;
        private ImageBox clipboardImageTopLeftBackground;
        private ImageBox clipboardImageBottomLeftBackground;

        #endregion

        #region Objects

        private ArrayList _buttonNames = new ArrayList();
        private ArrayList _buttonLabelNames = new ArrayList();
        private ArrayList _buttonDatabaseNames = new ArrayList();
        private ArrayList _buttonUserModes = new ArrayList();

        /// <summary>
        /// Maps each clipboard picture to the index of its slot in _clipboardViewers (0 to 2). It
        /// is rebuilt by getCurrentClipboardImages.
        /// </summary>
        private Dictionary<PictureInfo, int> _currentClipboardImages = new Dictionary<PictureInfo, int>();
        /// <summary>
        /// Slot order is top-left, top-right, bottom-left. This order sets the slot indices in the
        /// exported map and the order in which empty slots are filled.
        /// </summary>
        public ImaViewer[] _clipboardViewers;
        /// <summary>
        /// Parallel to _clipboardViewers, so the same index gives a slot and its highlight
        /// background.
        /// </summary>
        public ImageBox[] _clipboardBackgrounds;
        private IEditPagePanel _controller;

        #endregion

        #region Booleans

        /// <summary>
        /// Are any clipboard images selected?
        /// </summary>
        private bool _isClipboardImageSelected;
        /// <summary>
        /// Set when a drag starts from a clipboard slot and cleared at the end of WasLetGo. While
        /// it is set, the MouseDown handlers ignore presses, so only one drag window exists at a
        /// time.
        /// </summary>
        private bool addingPicture;

        #endregion

        #endregion

        /// <summary>
        /// Wraps the same field as _numberImagesInClipboard. insertImageIntoClipboard counts
        /// through this property, while the other methods touch the field directly.
        /// </summary>
        private int numberImagesInCliboard
        {
            get
            {
                return _numberImagesInClipboard;
            }
            set
            {
                _numberImagesInClipboard = value;
            }
        }

        /// <summary>
        /// The picture in the highlighted clipboard slot, or null when a page picture or nothing is
        /// selected.
        /// </summary>
        private PictureInfo _selectedClipboardImage;

        /// <summary>
        /// Default constructor for editPage Panel. Contstructed from controller
        /// </summary>
        /// <param name="controller"></param>
        public FormEditPagePanel(IEditPagePanel controller)
        {
            // Each constructor repeats the same setup. The controller is stored before
            // InitializeComponent, and the slot arrays can only be built after it, because the
            // designer creates the viewers.
            _controller = controller;

            _logger = new LoggingHelper("FormEditPagePanel");

            this.InitializeComponent();

            addPage.Visible = _showAddPageButton;
            addPageLbl.Visible = _showAddPageButton;

            System.Drawing.Rectangle ScreenBounds = System.Windows.Forms.Screen.PrimaryScreen.Bounds; // Create Rectangle whose coordinates match the primary screen size
            // Pins the panel to the right edge of the primary screen at y=81. For example, a
            // 1024-pixel-wide screen and a 320-pixel-wide panel give x=704.
            this.Location = new System.Drawing.Point( ScreenBounds.Width - this.Width, 81 );

            base.setTitle = "EditPanel.EditPage";
            _clipboardViewers = new ImaViewer[3] { clipboardImageTopLeft, clipboardImageTopRight, clipboardImageBottomLeft };
            _clipboardBackgrounds = new ImageBox[3] { clipboardImageTopLeftBackground, clipboardImageTopRightBackground, clipboardImageBottomLeftBackground };
        }
        /// <summary>
        /// Restores a saved clipboard. Each dictionary value must be a slot index from 0 to 2, as
        /// produced by getCurrentClipboardImages. The count is rebuilt from the number of entries.
        /// </summary>
        public FormEditPagePanel( IEditPagePanel controller, Dictionary<PictureInfo, int> clipboardImages )
        {
            _controller = controller;

            _logger = new LoggingHelper( "FormEditPagePanel" );

            this.InitializeComponent();

            addPage.Visible = _showAddPageButton;
            addPageLbl.Visible = _showAddPageButton;

            System.Drawing.Rectangle ScreenBounds = System.Windows.Forms.Screen.PrimaryScreen.Bounds; // Create Rectangle whose coordinates match the primary screen size
            this.Location = new System.Drawing.Point( ScreenBounds.Width - this.Width, 81 );

            base.setTitle = "EditPanel.EditPage";
            _clipboardViewers = new ImaViewer[3] { clipboardImageTopLeft, clipboardImageTopRight, clipboardImageBottomLeft };
            _clipboardBackgrounds = new ImageBox[3] { clipboardImageTopLeftBackground, clipboardImageTopRightBackground, clipboardImageBottomLeftBackground };


            try
            {
                if (clipboardImages != null)
                {
                    foreach (PictureInfo key in clipboardImages.Keys)
                    {
                        // The value picks the viewer. An index outside 0..2 throws, and the catch
                        // below then skips the remaining entries and the visibility block.
                        _clipboardViewers[clipboardImages[key]].Tag = key;
                        _clipboardViewers[clipboardImages[key]].PreRenderedImageSource = key._picture;
                        _numberImagesInClipboard++;

                    }

                    // set visibility
                    foreach (ImaViewer viewer in _clipboardViewers)
                    {
                        // Applied only when a dictionary was passed. A null dictionary leaves the
                        // designer's default visibility.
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
                    movePictureLbl.Visible = _showClipboard;

                }
            }
            catch (Exception e)
            {
                _logger.LogErr( "FormEditPagePanel: Error Setting up saved Images!" + e + e.StackTrace );
            }
        }
        /// <summary>
        /// Used when we are constructing a custom arrangement of buttons and labels
        /// </summary>
        /// <param name="controller"></param>
        /// <param name="ButtonNames"></param>
        public FormEditPagePanel( IEditPagePanel controller, ArrayList ButtonNames )
        {
            _controller = controller;
            // The names are configuration section names under EditPanelButtons. createButtonLists
            // turns them into text and database keys.
            _buttonNames = ButtonNames;

            _logger = new LoggingHelper( "FormEditPagePanel" );

            this.InitializeComponent();

            addPage.Visible = _showAddPageButton;
            addPageLbl.Visible = _showAddPageButton;

            System.Drawing.Rectangle ScreenBounds = System.Windows.Forms.Screen.PrimaryScreen.Bounds; // Create Rectangle whose coordinates match the primary screen size
            this.Location = new System.Drawing.Point( ScreenBounds.Width - this.Width, 81 );

            createButtonLists();

            base.setTitle = "EditPanel.EditPage";
            _clipboardViewers = new ImaViewer[3] { clipboardImageTopLeft, clipboardImageTopRight, clipboardImageBottomLeft };
            _clipboardBackgrounds = new ImageBox[3] { clipboardImageTopLeftBackground, clipboardImageTopRightBackground, clipboardImageBottomLeftBackground };

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }

            base.Dispose( disposing );
        }

        /// <summary>
        /// Fills three parallel lists from configuration, one entry per button name. The first two
        /// entries are then applied in order to changeBackground and addPage with their labels.
        /// With fewer than two names, the list index throws and the error is only logged.
        /// </summary>
        private void createButtonLists()
        {
            panelLabels = new TransparentLabel[2] { changeBackgroundLbl, addPageLbl };
            panelButtons = new ImageButton[2] { changeBackground, addPage };
            
            try
            {
                for( int i = 0; i < _buttonNames.Count; i++ )
                {
                    // Each setting falls back to an empty string when the key is absent.
                    _buttonLabelNames.Add( Cfg.GetString( "EditPanelButtons\\" + _buttonNames[i].ToString(), "LabelTextKey", "" ) );
                    _buttonDatabaseNames.Add( Cfg.GetString( "EditPanelButtons\\" + _buttonNames[i].ToString(), "DatabaseKey", "" ) );
                    _buttonUserModes.Add( Cfg.GetString( "EditPanelButtons\\" + _buttonNames[i].ToString(), "UserMode", "" ) );
                }
                // Loops over the two fixed buttons, not over the configured names. Names past the
                // second are read but not applied.
                for( int i = 0; i < panelButtons.Length; i++ )
                {
                    panelButtons[i].DatabaseKey = _buttonDatabaseNames[i].ToString();
                    panelLabels[i].TextDatabaseKey = _buttonLabelNames[i].ToString();
                }
            }
            catch (Exception e)
            {
                _logger.LogErr( "FormEditPagePanel: Error Creating Button List!" + e + e.StackTrace );
            }
        }

        /// <summary>
        /// Drag Image
        /// </summary>
        public MIKE.IProductItem dragImage
        {
            get { return _dragImage; }
            set { _dragImage = value; }
        }

        public bool IsEditing
        {
            get { return _isEditing; }
            set { _isEditing = value; }
        }

        /// <summary>
        /// Show the AddPage buttons?
        /// </summary>
        public bool showAddPageButton
        {
            // Write-only. The button and its label are always shown or hidden together.
            set
            {
                _showAddPageButton = value;

                addPage.Visible = _showAddPageButton;
                addPageLbl.Visible = _showAddPageButton;
            }
        }

        /// <summary>
        /// Show the Clipbiard buttons?
        /// </summary>
        public bool showClipboard
        {
            // Toggles the whole clipboard area, including the move button and its label, which act
            // on clipboard or page pictures.
            set
            {
                _showClipboard = value;

                // set visibility
                foreach( ImaViewer viewer in _clipboardViewers )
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
                movePictureLbl.Visible = _showClipboard;
            }
        }


        #region Designer Code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.getMorePictures = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.deletePicture = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.addPage = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.changeBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.getMorePicturesLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.deletePictureLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.addPageLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.changeBackgroundLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.movePictureLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.movePicture = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.clipboardImageTopRight = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.clipboardImageBottomLeft = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.clipboardImageTopLeft = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.clipboardLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.clipboardImageTopRightBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.clipboardImageTopLeftBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.clipboardImageBottomLeftBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.SuspendLayout();
            // 
            // getMorePictures
            // 
            this.getMorePictures.DatabaseKey = "FormOmOrderDetails.ChangeQty";
            this.getMorePictures.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Max;
            this.getMorePictures.Hilighted = false;
            this.getMorePictures.IdentifierForControl = null;
            this.getMorePictures.Location = new System.Drawing.Point(192, 283);
            this.getMorePictures.Name = "getMorePictures";
            this.getMorePictures.Size = new System.Drawing.Size(79, 79);
            this.getMorePictures.StaticContentControl = true;
            this.getMorePictures.TabIndex = 73;
            this.getMorePictures.Tag = "getMorePictures";
            this.getMorePictures.Text = "GetMorePictures";
            this.getMorePictures.TextAlignLocked = false;
            this.getMorePictures.TextColorKey = null;
            this.getMorePictures.TextDatabaseKey = null;
            this.getMorePictures.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Max;
            this.getMorePictures.TextMargin = 0;
            this.getMorePictures.TextOpacity = 255;
            this.getMorePictures.TextTrimming = System.Drawing.StringTrimming.Word;
            this.getMorePictures.TextUseParentText = false;
            this.getMorePictures.Trimming = System.Drawing.StringTrimming.Word;
            this.getMorePictures.Click += new System.EventHandler(this.any_button_Click);
            // 
            // deletePicture
            // 
            this.deletePicture.DatabaseKey = "PhotoBook.DeletePicture";
            this.deletePicture.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Max;
            this.deletePicture.Hilighted = false;
            this.deletePicture.IdentifierForControl = null;
            this.deletePicture.Location = new System.Drawing.Point(43, 283);
            this.deletePicture.Name = "deletePicture";
            this.deletePicture.Size = new System.Drawing.Size(79, 79);
            this.deletePicture.StaticContentControl = true;
            this.deletePicture.TabIndex = 71;
            this.deletePicture.Tag = "deletePicture";
            this.deletePicture.Text = "DeletePicture";
            this.deletePicture.TextAlignLocked = false;
            this.deletePicture.TextColorKey = null;
            this.deletePicture.TextDatabaseKey = null;
            this.deletePicture.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Max;
            this.deletePicture.TextMargin = 0;
            this.deletePicture.TextOpacity = 255;
            this.deletePicture.TextTrimming = System.Drawing.StringTrimming.Word;
            this.deletePicture.TextUseParentText = false;
            this.deletePicture.Trimming = System.Drawing.StringTrimming.Word;
            this.deletePicture.Click += new System.EventHandler(this.any_button_Click);
            // 
            // addPage
            // 
            this.addPage.AutoClickDelay = 250;
            this.addPage.AutoClicksPerSecond = 4F;
            this.addPage.DatabaseKey = "PhotoBook.AddPage";
            this.addPage.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Max;
            this.addPage.Hilighted = false;
            this.addPage.IdentifierForControl = null;
            this.addPage.Location = new System.Drawing.Point(192, 155);
            this.addPage.Name = "addPage";
            this.addPage.Size = new System.Drawing.Size(79, 79);
            this.addPage.StaticContentControl = true;
            this.addPage.TabIndex = 66;
            this.addPage.Tag = "addPage";
            this.addPage.Text = "AddPage";
            this.addPage.TextAlignLocked = false;
            this.addPage.TextColorKey = null;
            this.addPage.TextDatabaseKey = null;
            this.addPage.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Max;
            this.addPage.TextMargin = 0;
            this.addPage.TextOpacity = 255;
            this.addPage.TextTrimming = System.Drawing.StringTrimming.Word;
            this.addPage.TextUseParentText = false;
            this.addPage.Trimming = System.Drawing.StringTrimming.Word;
            this.addPage.Click += new System.EventHandler(this.any_button_Click);
            // 
            // changeBackground
            // 
            this.changeBackground.AutoClickDelay = 250;
            this.changeBackground.AutoClicksPerSecond = 4F;
            this.changeBackground.DatabaseKey = "Edit.ChangeBackground";
            this.changeBackground.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Max;
            this.changeBackground.Hilighted = false;
            this.changeBackground.IdentifierForControl = null;
            this.changeBackground.Location = new System.Drawing.Point(47, 155);
            this.changeBackground.Name = "changeBackground";
            this.changeBackground.Size = new System.Drawing.Size(79, 79);
            this.changeBackground.StaticContentControl = true;
            this.changeBackground.TabIndex = 65;
            this.changeBackground.Tag = "changeBackground";
            this.changeBackground.Text = "ChangeBackground";
            this.changeBackground.TextAlignLocked = false;
            this.changeBackground.TextColorKey = null;
            this.changeBackground.TextDatabaseKey = null;
            this.changeBackground.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Max;
            this.changeBackground.TextMargin = 0;
            this.changeBackground.TextOpacity = 255;
            this.changeBackground.TextTrimming = System.Drawing.StringTrimming.Word;
            this.changeBackground.TextUseParentText = false;
            this.changeBackground.Trimming = System.Drawing.StringTrimming.Word;
            this.changeBackground.Click += new System.EventHandler(this.any_button_Click);
            // 
            // getMorePicturesLbl
            // 
            this.getMorePicturesLbl.DatabaseKey = "EditPanel.GetMorePictures";
            this.getMorePicturesLbl.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.getMorePicturesLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonPanel;
            this.getMorePicturesLbl.ForeColor = System.Drawing.Color.White;
            this.getMorePicturesLbl.IdentifierForControl = null;
            this.getMorePicturesLbl.Location = new System.Drawing.Point(160, 368);
            this.getMorePicturesLbl.Name = "getMorePicturesLbl";
            this.getMorePicturesLbl.Size = new System.Drawing.Size(136, 40);
            this.getMorePicturesLbl.StaticContentControl = true;
            this.getMorePicturesLbl.TabIndex = 74;
            this.getMorePicturesLbl.Text = "GetMorePicturesLbl";
            this.getMorePicturesLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.getMorePicturesLbl.TextAlignLocked = false;
            this.getMorePicturesLbl.TextColorKey = null;
            this.getMorePicturesLbl.TextDatabaseKey = "EditPanel.GetMorePictures";
            this.getMorePicturesLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonPanel;
            this.getMorePicturesLbl.TextMargin = 0;
            this.getMorePicturesLbl.TextOpacity = 255;
            this.getMorePicturesLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.getMorePicturesLbl.TextUseParentText = true;
            this.getMorePicturesLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // deletePictureLbl
            // 
            this.deletePictureLbl.DatabaseKey = "PhotoBook.DeltePicture";
            this.deletePictureLbl.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.deletePictureLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonPanel;
            this.deletePictureLbl.ForeColor = System.Drawing.Color.White;
            this.deletePictureLbl.IdentifierForControl = null;
            this.deletePictureLbl.Location = new System.Drawing.Point(20, 368);
            this.deletePictureLbl.Name = "deletePictureLbl";
            this.deletePictureLbl.Size = new System.Drawing.Size(136, 40);
            this.deletePictureLbl.StaticContentControl = true;
            this.deletePictureLbl.TabIndex = 72;
            this.deletePictureLbl.Text = "DeletePictureLbl";
            this.deletePictureLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.deletePictureLbl.TextAlignLocked = false;
            this.deletePictureLbl.TextColorKey = null;
            this.deletePictureLbl.TextDatabaseKey = "PhotoBook.DeltePicture";
            this.deletePictureLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonPanel;
            this.deletePictureLbl.TextMargin = 0;
            this.deletePictureLbl.TextOpacity = 255;
            this.deletePictureLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.deletePictureLbl.TextUseParentText = true;
            this.deletePictureLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // addPageLbl
            // 
            this.addPageLbl.DatabaseKey = "PhotoBook.AddPage";
            this.addPageLbl.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.addPageLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonPanel;
            this.addPageLbl.ForeColor = System.Drawing.Color.White;
            this.addPageLbl.IdentifierForControl = null;
            this.addPageLbl.Location = new System.Drawing.Point(160, 240);
            this.addPageLbl.Name = "addPageLbl";
            this.addPageLbl.Size = new System.Drawing.Size(137, 46);
            this.addPageLbl.StaticContentControl = true;
            this.addPageLbl.TabIndex = 68;
            this.addPageLbl.Text = "AddPageLbl";
            this.addPageLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.addPageLbl.TextAlignLocked = false;
            this.addPageLbl.TextColorKey = null;
            this.addPageLbl.TextDatabaseKey = "PhotoBook.AddPage";
            this.addPageLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonPanel;
            this.addPageLbl.TextMargin = 0;
            this.addPageLbl.TextOpacity = 255;
            this.addPageLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.addPageLbl.TextUseParentText = true;
            this.addPageLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // changeBackgroundLbl
            // 
            this.changeBackgroundLbl.DatabaseKey = "Collage.ChangeBackground";
            this.changeBackgroundLbl.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.changeBackgroundLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonPanel;
            this.changeBackgroundLbl.ForeColor = System.Drawing.Color.White;
            this.changeBackgroundLbl.IdentifierForControl = null;
            this.changeBackgroundLbl.Location = new System.Drawing.Point(16, 240);
            this.changeBackgroundLbl.Name = "changeBackgroundLbl";
            this.changeBackgroundLbl.Size = new System.Drawing.Size(137, 46);
            this.changeBackgroundLbl.StaticContentControl = true;
            this.changeBackgroundLbl.TabIndex = 67;
            this.changeBackgroundLbl.Text = "ChangeBackgroundLbl";
            this.changeBackgroundLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.changeBackgroundLbl.TextAlignLocked = false;
            this.changeBackgroundLbl.TextColorKey = null;
            this.changeBackgroundLbl.TextDatabaseKey = "Collage.ChangeBackground";
            this.changeBackgroundLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonPanel;
            this.changeBackgroundLbl.TextMargin = 0;
            this.changeBackgroundLbl.TextOpacity = 255;
            this.changeBackgroundLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.changeBackgroundLbl.TextUseParentText = true;
            this.changeBackgroundLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // movePictureLbl
            // 
            this.movePictureLbl.AutoEllipsis = true;
            this.movePictureLbl.DatabaseKey = "PhotoBook.Remove";
            this.movePictureLbl.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular);
            this.movePictureLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonPanel;
            this.movePictureLbl.ForeColor = System.Drawing.Color.White;
            this.movePictureLbl.IdentifierForControl = null;
            this.movePictureLbl.Location = new System.Drawing.Point(160, 638);
            this.movePictureLbl.Name = "movePictureLbl";
            this.movePictureLbl.Size = new System.Drawing.Size(136, 40);
            this.movePictureLbl.StaticContentControl = false;
            this.movePictureLbl.TabIndex = 83;
            this.movePictureLbl.Text = "MovePictureLbl";
            this.movePictureLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.movePictureLbl.TextAlignLocked = false;
            this.movePictureLbl.TextColorKey = null;
            this.movePictureLbl.TextDatabaseKey = "PhotoBook.Remove";
            this.movePictureLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonPanel;
            this.movePictureLbl.TextMargin = 0;
            this.movePictureLbl.TextOpacity = 255;
            this.movePictureLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.movePictureLbl.TextUseParentText = true;
            this.movePictureLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // movePicture
            // 
            this.movePicture.DatabaseKey = "PhotoBook.PicToClip";
            this.movePicture.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Max;
            this.movePicture.Hilighted = false;
            this.movePicture.IdentifierForControl = null;
            this.movePicture.Location = new System.Drawing.Point(192, 557);
            this.movePicture.Name = "movePicture";
            this.movePicture.Size = new System.Drawing.Size(79, 79);
            this.movePicture.StaticContentControl = true;
            this.movePicture.TabIndex = 82;
            this.movePicture.Tag = "movePictureToClipboard";
            this.movePicture.Text = "movePictureToClipboard";
            this.movePicture.TextAlignLocked = false;
            this.movePicture.TextColorKey = null;
            this.movePicture.TextDatabaseKey = null;
            this.movePicture.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Max;
            this.movePicture.TextMargin = 0;
            this.movePicture.TextOpacity = 255;
            this.movePicture.TextTrimming = System.Drawing.StringTrimming.Word;
            this.movePicture.TextUseParentText = false;
            this.movePicture.Trimming = System.Drawing.StringTrimming.Word;
            this.movePicture.UseVisualStyleBackColor = true;
            this.movePicture.Click += new System.EventHandler(this.any_button_Click);
            // 
            // clipboardImageTopRight
            // 
            this.clipboardImageTopRight.BackColor = System.Drawing.Color.White;
            this.clipboardImageTopRight.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.clipboardImageTopRight.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.clipboardImageTopRight.Location = new System.Drawing.Point(183, 460);
            this.clipboardImageTopRight.Name = "clipboardImageTopRight";
            this.clipboardImageTopRight.Size = new System.Drawing.Size(93, 93);
            this.clipboardImageTopRight.TabIndex = 81;
            this.clipboardImageTopRight.MouseDown += new System.Windows.Forms.MouseEventHandler(this.clipboardImageTopRight_MouseDown);
            // 
            // clipboardImageBottomLeft
            // 
            this.clipboardImageBottomLeft.BackColor = System.Drawing.Color.White;
            this.clipboardImageBottomLeft.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.clipboardImageBottomLeft.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.clipboardImageBottomLeft.Location = new System.Drawing.Point(55, 567);
            this.clipboardImageBottomLeft.Name = "clipboardImageBottomLeft";
            this.clipboardImageBottomLeft.Size = new System.Drawing.Size(93, 93);
            this.clipboardImageBottomLeft.TabIndex = 80;
            this.clipboardImageBottomLeft.MouseDown += new System.Windows.Forms.MouseEventHandler(this.clipboardImageBottomLeft_MouseDown);
            // 
            // clipboardImageTopLeft
            // 
            this.clipboardImageTopLeft.BackColor = System.Drawing.Color.White;
            this.clipboardImageTopLeft.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.clipboardImageTopLeft.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.clipboardImageTopLeft.Location = new System.Drawing.Point(55, 460);
            this.clipboardImageTopLeft.Name = "clipboardImageTopLeft";
            this.clipboardImageTopLeft.Size = new System.Drawing.Size(93, 93);
            this.clipboardImageTopLeft.TabIndex = 79;
            this.clipboardImageTopLeft.MouseDown += new System.Windows.Forms.MouseEventHandler(this.clipboardImageTopLeft_MouseDown);
            // 
            // clipboardLabel
            // 
            this.clipboardLabel.AutoEllipsis = true;
            this.clipboardLabel.DatabaseKey = "Photobook.Clipboard";
            this.clipboardLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular);
            this.clipboardLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Canvas;
            this.clipboardLabel.ForeColor = System.Drawing.Color.White;
            this.clipboardLabel.IdentifierForControl = null;
            this.clipboardLabel.Location = new System.Drawing.Point(21, 424);
            this.clipboardLabel.Name = "clipboardLabel";
            this.clipboardLabel.Size = new System.Drawing.Size(272, 28);
            this.clipboardLabel.StaticContentControl = false;
            this.clipboardLabel.TabIndex = 84;
            this.clipboardLabel.Text = "ClipboardLbl";
            this.clipboardLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.clipboardLabel.TextAlignLocked = false;
            this.clipboardLabel.TextColorKey = null;
            this.clipboardLabel.TextDatabaseKey = "Photobook.Clipboard";
            this.clipboardLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Canvas;
            this.clipboardLabel.TextMargin = 0;
            this.clipboardLabel.TextOpacity = 255;
            this.clipboardLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.clipboardLabel.TextUseParentText = true;
            this.clipboardLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // clipboardImageTopRightBackground
            // 
            this.clipboardImageTopRightBackground.DatabaseKey = "EditPanel.ClipboardImageBackground";
            this.clipboardImageTopRightBackground.Location = new System.Drawing.Point(182, 459);
            this.clipboardImageTopRightBackground.Name = "clipboardImageTopRightBackground";
            this.clipboardImageTopRightBackground.Size = new System.Drawing.Size(95, 95);
            this.clipboardImageTopRightBackground.TabIndex = 86;
            // 
            // clipboardImageTopLeftBackground
            // 
            this.clipboardImageTopLeftBackground.DatabaseKey = "EditPanel.ClipboardImageBackground";
            this.clipboardImageTopLeftBackground.Location = new System.Drawing.Point(54, 459);
            this.clipboardImageTopLeftBackground.Name = "clipboardImageTopLeftBackground";
            this.clipboardImageTopLeftBackground.Size = new System.Drawing.Size(95, 95);
            this.clipboardImageTopLeftBackground.TabIndex = 87;
            // 
            // clipboardImageBottomLeftBackground
            // 
            this.clipboardImageBottomLeftBackground.DatabaseKey = "EditPanel.ClipboardImageBackground";
            this.clipboardImageBottomLeftBackground.Location = new System.Drawing.Point(54, 566);
            this.clipboardImageBottomLeftBackground.Name = "clipboardImageBottomLeftBackground";
            this.clipboardImageBottomLeftBackground.Size = new System.Drawing.Size(95, 95);
            this.clipboardImageBottomLeftBackground.TabIndex = 88;
            // 
            // FormEditPagePanel
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.ClientSize = new System.Drawing.Size(320, 689);
            this.ControlBox = false;
            this.Controls.Add(this.clipboardImageTopRight);
            this.Controls.Add(this.clipboardLabel);
            this.Controls.Add(this.movePicture);
            this.Controls.Add(this.movePictureLbl);
            this.Controls.Add(this.clipboardImageBottomLeft);
            this.Controls.Add(this.clipboardImageTopLeft);
            this.Controls.Add(this.clipboardImageBottomLeftBackground);
            this.Controls.Add(this.clipboardImageTopLeftBackground);
            this.Controls.Add(this.clipboardImageTopRightBackground);
            this.Controls.Add(this.getMorePictures);
            this.Controls.Add(this.deletePicture);
            this.Controls.Add(this.addPage);
            this.Controls.Add(this.changeBackground);
            this.Controls.Add(this.getMorePicturesLbl);
            this.Controls.Add(this.deletePictureLbl);
            this.Controls.Add(this.addPageLbl);
            this.Controls.Add(this.changeBackgroundLbl);
            this.Location = new System.Drawing.Point(704, 79);
            this.Name = "FormEditPagePanel";
            this.Text = "FormEditPagePanel";
            this.TopMost = true;
            this.Activated += new System.EventHandler(this.FormEditPagePanel_Activated);
            this.Controls.SetChildIndex(this.changeBackgroundLbl, 0);
            this.Controls.SetChildIndex(this.addPageLbl, 0);
            this.Controls.SetChildIndex(this.deletePictureLbl, 0);
            this.Controls.SetChildIndex(this.getMorePicturesLbl, 0);
            this.Controls.SetChildIndex(this.changeBackground, 0);
            this.Controls.SetChildIndex(this.addPage, 0);
            this.Controls.SetChildIndex(this.deletePicture, 0);
            this.Controls.SetChildIndex(this.getMorePictures, 0);
            this.Controls.SetChildIndex(this.clipboardImageTopRightBackground, 0);
            this.Controls.SetChildIndex(this.clipboardImageTopLeftBackground, 0);
            this.Controls.SetChildIndex(this.clipboardImageBottomLeftBackground, 0);
            this.Controls.SetChildIndex(this.clipboardImageTopLeft, 0);
            this.Controls.SetChildIndex(this.clipboardImageBottomLeft, 0);
            this.Controls.SetChildIndex(this.movePictureLbl, 0);
            this.Controls.SetChildIndex(this.movePicture, 0);
            this.Controls.SetChildIndex(this.clipboardLabel, 0);
            this.Controls.SetChildIndex(this.clipboardImageTopRight, 0);
            this.ResumeLayout(false);
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Hides the panel instead of closing it, so the clipboard slots keep their pictures. The
        /// controller learns of the close through EditPagePanelClosed.
        /// </summary>
        public override void okButton_Click( object sender, EventArgs e )
        {
            _controller.EditPagePanelClosed = true;
            this.Visible = false;
        }

        private void FormEditPagePanel_Activated( object sender, EventArgs e )
        {
        }

        /// <summary>
        /// Shared Click handler of every ImageButton on the panel. The button's Tag is the command
        /// string, so movePicture sends "movePictureToClipboard" or "movePictureToPage" depending
        /// on the last selection.
        /// </summary>
        protected virtual void any_button_Click( object sender, EventArgs e )
        {

            // The cast throws for anything other than an ImageButton, so this handler may only be
            // wired to ImageButtons.
            ImageButton passedButton = (ImageButton)sender;

            _controller.editPageButtonClick( (string)passedButton.Tag );

        }


        /// <summary>
        /// The three MouseDown handlers differ only in the viewer they read. Each selects the slot
        /// and then starts a drag of its picture.
        /// </summary>
        private void clipboardImageTopLeft_MouseDown( object sender, MouseEventArgs e )
        {
            try
            {
                // An empty slot or a drag already under way makes the press do nothing.
                if (clipboardImageTopLeft.Tag == null || addingPicture)
                    return;


                selectClipboardImage( (ImaViewer) sender, ViewerBackground( (ImaViewer)sender ) );

                // pick the selected image for dragging
                addingPicture = true;
                _dragWindow = new DragWindow();
                _dragWindow.Opacity = 0.5;
                MouseEventArgs m = (MouseEventArgs)e;
                // The drag window is half the picture's size, so offsetting by a quarter centres
                // it under the pointer. For example, a 400x300 picture in a viewer at (55,460)
                // pressed at (10,20) gives (-35,405). A 200x150 window there is centred on
                // (65,480).
                int left = clipboardImageTopLeft.Location.X + m.X - ((PictureInfo)clipboardImageTopLeft.Tag)._picture.Width/4;
                int top = clipboardImageTopLeft.Location.Y + m.Y - ((PictureInfo)clipboardImageTopLeft.Tag)._picture.Height / 4;
                // The offsets are in panel coordinates, so they are converted to screen
                // coordinates for the top-level drag window.
                _dragWindow.Location = this.PointToScreen( new Point( left, top ) );
                _dragWindow.Image = ( (PictureInfo)clipboardImageTopLeft.Tag )._picture;

                _dragWindow.Tag = clipboardImageTopLeft.Tag;

                _dragWindow.TopMost = true;
                _dragWindow.Show();
                _dragWindow.Width = ((PictureInfo)clipboardImageTopLeft.Tag)._picture.Width/2;
                _dragWindow.Height = ((PictureInfo)clipboardImageTopLeft.Tag)._picture.Height/2;
                _dragWindow.BringToFront();
                // From here the drag window tracks the pointer and reports back through Position
                // and WasLetGo.
                _dragWindow.StartDragging( this );
            }
            catch (Exception ex)
            {
                _logger.LogErr( "FormEditPagePanel: Error making the drag window for Top Left Image!" + ex + ex.StackTrace );
            }

        }


        /// <summary>
        /// Highlights one slot and switches movePicture into "to page" mode. It first resets all
        /// three backgrounds, so only one slot is ever highlighted.
        /// </summary>
        private void selectClipboardImage( ImaViewer cellTouched, ImageBox backgroundTouched )
        {
            // set clipboard background colors to default
            SetDefaultClipboardImageBackgrounds();
            // Name, DatabaseKey and Tag change together. The Tag is what any_button_Click sends,
            // and the key changes the button's artwork and its label's text.
            movePicture.Name = "movePictureToPage";
            movePicture.DatabaseKey = "PhotoBook.PicToPage";
            movePicture.Tag = "movePictureToPage";
            movePictureLbl.DatabaseKey = "PhotoBook.Add";

            _selectedClipboardImage = (PictureInfo)cellTouched.Tag;

            backgroundTouched.DatabaseKey = "EditPanel.ClipboardImageBackgroundSelected";
            // Clears the controller's page-picture selection, so a page picture and a clipboard
            // picture are not selected at the same time.
            _controller.UnSelectImage();

            _isClipboardImageSelected = true;
        }

        /// <summary>
        /// The reverse of selectClipboardImage: clears the slot highlight and the selected
        /// clipboard picture, and returns movePicture to "to clipboard" mode.
        /// </summary>
        public void selectPagePicture()
        {
            SetDefaultClipboardImageBackgrounds();
            movePicture.Name = "movePictureToClipboard";
            movePicture.DatabaseKey = "PhotoBook.PicToClip";
            movePicture.Tag = "movePictureToClipboard";
            movePictureLbl.DatabaseKey = "PhotoBook.Remove";
            SelectedClipboardImage = null;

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
            set
            {
                movePicture.Enabled = value;
            }
        }

        /// <summary>
        /// Set true by selectClipboardImage and false by selectPagePicture.
        /// removePictureFromClipboard does not reset it.
        /// </summary>
        public bool isClipboardImageSelected
        {
            get { return _isClipboardImageSelected; }
            set { _isClipboardImageSelected = value; }
        }

        /// <summary>
        /// Same steps as the top-left handler for the top-right slot, except that the size is set
        /// before Show.
        /// </summary>
        private void clipboardImageTopRight_MouseDown( object sender, MouseEventArgs e )
        {
            try
            {
                if (clipboardImageTopRight.Tag == null || addingPicture)
                    return;

                selectClipboardImage( (ImaViewer)sender, ViewerBackground( (ImaViewer)sender ) );

                // pick the selected image for dragging
                addingPicture = true;
                _dragWindow = new DragWindow();
                _dragWindow.Opacity = 0.5;
                MouseEventArgs m = (MouseEventArgs)e;
                int left = clipboardImageTopRight.Location.X + m.X - ((PictureInfo)clipboardImageTopRight.Tag)._picture.Width / 4;
                int top = clipboardImageTopRight.Location.Y + m.Y - ((PictureInfo)clipboardImageTopRight.Tag)._picture.Height / 4;
                _dragWindow.Location = this.PointToScreen( new Point( left, top ) );
                _dragWindow.Tag = clipboardImageTopRight.Tag;
                _dragWindow.Image = ( (PictureInfo)clipboardImageTopRight.Tag )._picture;
                _dragWindow.Width = ( (PictureInfo)clipboardImageTopRight.Tag )._picture.Width / 2;
                _dragWindow.Height = ( (PictureInfo)clipboardImageTopRight.Tag )._picture.Height / 2;
                _dragWindow.TopMost = true;
                _dragWindow.Show();
                _dragWindow.BringToFront();
                _dragWindow.StartDragging( this );

            }
            catch (Exception ex)
            {
                _logger.LogErr( "FormEditPagePanel: Error making the drag window for Top Right Image!" + ex + ex.StackTrace );
            }

        }

        /// <summary>
        /// Same steps as the top-left handler for the bottom-left slot.
        /// </summary>
        private void clipboardImageBottomLeft_MouseDown( object sender, MouseEventArgs e )
        {
            try
            {
                if (clipboardImageBottomLeft.Tag == null || addingPicture)
                    return;

                selectClipboardImage( (ImaViewer)sender, ViewerBackground( (ImaViewer)sender ) );

                // pick the selected image for dragging
                addingPicture = true;
                _dragWindow = new DragWindow();
                _dragWindow.Opacity = 0.5;
                MouseEventArgs m = (MouseEventArgs)e;
                int left = clipboardImageBottomLeft.Location.X + m.X - ((PictureInfo)clipboardImageBottomLeft.Tag)._picture.Width / 4;
                int top = clipboardImageBottomLeft.Location.Y + m.Y - ((PictureInfo)clipboardImageBottomLeft.Tag)._picture.Height / 4;
                _dragWindow.Location = this.PointToScreen( new Point( left, top ) );
                _dragWindow.Image = ( (PictureInfo)clipboardImageBottomLeft.Tag )._picture;
                _dragWindow.Tag = clipboardImageBottomLeft.Tag;
                _dragWindow.Width = ( (PictureInfo)clipboardImageBottomLeft.Tag )._picture.Width / 2;
                _dragWindow.Height = ( (PictureInfo)clipboardImageBottomLeft.Tag )._picture.Height / 2;
                _dragWindow.TopMost = true;
                _dragWindow.Show();
                _dragWindow.BringToFront();
                _dragWindow.StartDragging( this );
            }
            catch (Exception ex)
            {
                _logger.LogErr( "FormEditPagePanel: Error making the drag window for Top Right Image!" + ex + ex.StackTrace );
            }
        }
        #endregion

        #region Clipboard methods
        /// <summary>
        /// Drop an image on the clipboard: This method updates viewers, count of images and saves clipboard images.
        /// </summary>
        /// <param name="item">Ppicture data odject being dropped</param>
        /// <param name="screenDropPoint">The drop location</param>
        /// <returns></returns>
        public bool dropPicOnClipboard( PictureInfo item, Point screenDropPoint )
        {
            // The placeholder viewer is replaced by the out argument of isOverClipboardCell.
            ImaViewer viewerDroppedOn = new ImaViewer();

            // A full clipboard rejects the drop before any hit test.
            if (isClipboardFull())
                return false;

            // Both conditions must hold: the drop lands on one of the three cells, and a free slot
            // is found for the picture.
            if (isOverClipboardCell( screenDropPoint, out viewerDroppedOn ) && insertImageIntoClipboard( item, viewerDroppedOn ))
            {
                // insertImageIntoClipboard may have placed the picture in the first empty slot
                // rather than the one under the drop. In that case, the slot whose Tag references
                // this picture is found so that the right cell is highlighted.
                if (viewerDroppedOn.Tag != (object)item)
                    viewerDroppedOn = Array.Find( _clipboardViewers, v => v.Tag == (object)item );
                selectClipboardImage( viewerDroppedOn, ViewerBackground( viewerDroppedOn ) );

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Pairs a viewer with its highlight box by identity. Any viewer that is not bottom-left or
        /// top-left, including one outside the clipboard, maps to the top-right background.
        /// </summary>
        public ImageBox ViewerBackground( ImaViewer viewer )
        {
            if (viewer.Equals( clipboardImageBottomLeft ))
                return clipboardImageBottomLeftBackground;
            else if (viewer.Equals( clipboardImageTopLeft ))
                return clipboardImageTopLeftBackground;
            else
                return clipboardImageTopRightBackground;

        }

        /// <summary>
        /// This method controls where on the clipboard to insert the dragged image based on the drop location
        /// </summary>
        /// <param name="item"></param>
        /// <param name="viewer"></param>
        /// <returns></returns>
        public bool insertImageIntoClipboard( PictureInfo item, ImaViewer viewer )
        {
            try
            {
                // Uses the dropped-on slot when it is empty. Otherwise it falls back to the first
                // empty slot in top-left, top-right, bottom-left order. For example, a drop on an
                // occupied top-left slot with top-right free fills top-right.
                if (viewer.Tag == null)
                {
                    viewer.Tag = item;
                    viewer.PreRenderedImageSource = item._picture;
                    numberImagesInCliboard++;

                    return true;
                }
                else
                {
                    // The same picture can sit in two slots, since nothing here checks for an
                    // existing entry.
                    foreach (ImaViewer PanelButtons in _clipboardViewers)
                    {
                        if (PanelButtons.Tag == null)
                        {
                            PanelButtons.Tag = item;
                            PanelButtons.PreRenderedImageSource = item._picture;
                            numberImagesInCliboard++;
                            return true;
                        }
                    }
                    // All three slots are occupied, so the count is left unchanged.
                    return false;
                }
            }
            catch (Exception e)
            {
                _logger.LogErr( "FormEditPagePanel: Error Inserting image into clipboard!" + e + e.StackTrace );
                return false;
            }
        }

        public Dictionary<PictureInfo, int> CurrentClipboardImages
        {
            get { return _currentClipboardImages; }
            set { _currentClipboardImages = value; }
        }

        /// <summary>
        /// Rebuilds the shared dictionary in place and returns that same instance, not a copy. Slot
        /// indices follow _clipboardViewers positions.
        /// </summary>
        public Dictionary<PictureInfo, int> getCurrentClipboardImages()
        {
            try
            {
                _currentClipboardImages.Clear();
                int i = 0;
                foreach (ImaViewer currentViewer in _clipboardViewers)
                {
                    if (currentViewer.Tag != null)
                    {
                        _currentClipboardImages.Add( (PictureInfo)currentViewer.Tag, i );
                    }
                    // The index advances for empty slots too, so each value stays equal to the
                    // slot position. With top-left empty, A at top-right and B at bottom-left, the
                    // result is {A:1, B:2}.
                    i++;
                }

                return _currentClipboardImages;
            }
            catch (Exception e)
            {
                _logger.LogErr( "FormEditPagePanel: Error getting current clipboard images!" + e + e.StackTrace );
                // Reached, for example, when the same PictureInfo is in two slots, because
                // Dictionary.Add throws on a duplicate key. Callers then get null instead of a
                // map.
                return null;
            }
            
        }


        /// <summary>
        /// Clears the first slot whose picture equals the argument, drops any clipboard selection,
        /// and tells the controller to select a page image. A picture that is not on the clipboard
        /// changes nothing.
        /// </summary>
        public void removePictureFromClipboard( PictureInfo imageToRemove )
        {
            try
            {
                foreach (ImaViewer currentViewer in _clipboardViewers)
                {
                    if (currentViewer.Tag != null && currentViewer.Tag.Equals( imageToRemove ))
                    {
                        currentViewer.ClearImage();
                        currentViewer.Tag = null;
                        _selectedClipboardImage = null;
                        SetDefaultClipboardImageBackgrounds();

                        // Hands selection back to the page after the clipboard selection is
                        // cleared above.
                        _controller.SelectImage ();

                        // The count never goes below zero.
                        if (_numberImagesInClipboard > 0)
                            _numberImagesInClipboard--;

                        // Stops after the first match, so a picture held in two slots needs two
                        // calls.
                        return;
                    }
                }
            }
            catch( Exception e )
            {
                _logger.LogErr( "FormEditPagePanel: Error removing a picture from clipboard!" + e + e.StackTrace );
            }
        }

        public PictureInfo SelectedClipboardImage
        {
            get { return _selectedClipboardImage; }
            set { _selectedClipboardImage = value; }
        }
        
        /// <summary>
        /// Selects the last filled slot, scanning bottom-left, then top-right, then top-left. It
        /// relies on the counter, not the Tags, to decide whether to scan at all.
        /// </summary>
        public void SelectClipboardImage()
        {
            if (!isClipboardEmpty())
            {
                for (int i = _clipboardViewers.Length -1; i >= 0; i--)
                {
                    if (_clipboardViewers[i].Tag != null)
                    {
                        this.selectClipboardImage( _clipboardViewers[i], _clipboardBackgrounds[i] );
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Empties every slot and zeroes the counter. The current selection, the highlight
        /// backgrounds and the move button mode are left as they are.
        /// </summary>
        public void removeAllPicturesFromClipboard()
        {
            try
            {
                foreach (ImaViewer currentViewer in _clipboardViewers)
                {
                    if (currentViewer.Tag != null)
                    {
                        currentViewer.Tag = null;
                        currentViewer.ClearImage();
                    }
                }
                _numberImagesInClipboard = 0;
            }
            catch (Exception e)
            {
                _logger.LogErr( "FormEditPagePanel: Error removing all pictures from clipboard!" + e + e.StackTrace );
            }
        }
        #endregion

        #region Button control methods
        /// <summary>
        /// Returns true or false depending on wheter the clipboard is full or not
        /// </summary>
        /// <returns></returns>
        public bool isClipboardFull()
        {
            // Compares the counter, not the slot Tags, with the three-slot limit.
            if (_numberImagesInClipboard >= _maxNumberImagesInClipboard)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Returns true of false depending on whether the clipboatd is empty or not
        /// </summary>
        /// <returns></returns>
        public bool isClipboardEmpty()
        {
            // True only when the counter is exactly zero.
            if (_numberImagesInClipboard == 0)
                return true;
            else
                return false;
        }

        public void SetAddPageButtonEnabled( bool enabled )
        {
            addPage.Enabled = enabled;
        }

        public void SetDeletePictureButtonEnabled( bool enabled )
        {
            deletePicture.Enabled = enabled;
        }

        public void SetChangeBackgroundButtonEnabled( bool enabled )
        {
            changeBackground.Enabled = enabled;
        }

        public void SetGetMorePicturesButtonEnabled( bool enabled )
        {
            getMorePictures.Enabled = enabled;
        }
        #endregion

        #region Dragging and dropping methods
        /// <summary>
        /// Hit-tests a screen point against the three viewers in slot order. The first viewer that
        /// contains the point is returned through whatCell, or null if none does.
        /// </summary>
        private bool isOverClipboardCell( Point screenDropPoint, out ImaViewer whatCell )
        {
            try
            {
                // Converts to panel coordinates by subtracting the panel's Bounds origin. For
                // example, a panel at (704,81) and a drop at (800,560) give (96,479), which lies
                // inside the top-left viewer at (55,460) sized 93x93.
                screenDropPoint.X = screenDropPoint.X - this.Bounds.X;
                screenDropPoint.Y = screenDropPoint.Y - this.Bounds.Y;

                foreach (ImaViewer currentViewer in _clipboardViewers)
                {
                    if (currentViewer.Bounds.Contains( screenDropPoint ))
                    {
                        whatCell = currentViewer;
                        return true;
                    }
                }

                whatCell = null;
                return false;
            }
            catch (Exception e)
            {
                _logger.LogErr( "FormEditPagePanel: Error figuring out if we dragged an image over a clipboard cell!" + e + e.StackTrace );
                whatCell = null;
                return false;
            }
            
        }
        #endregion

        #region IDragWindowTarget Members

        /// <summary>
        /// Set by the drag window while it moves. WasLetGo reads it, and the value is compared with
        /// controller bounds, so it must use the same coordinates as previewerBounds and
        /// scrollerBounds.
        /// </summary>
        public Point Position
        {
            set { _dropPosition = value; }
        }
        #endregion


        // If the drag image was dropped on this page: Relay that information to the controller and remove
        // the image from the clipboard.
        #region IDragWindowTarget Members

        public void WasLetGo( DragWindow dw )
        {
            // Stays null when the drop lands outside both targets. Null means no add was tried, so
            // no removal and no warning follow.
            bool? pictureWasAdded = null;
            int page = 0;
            ImaViewer viewerDroppedOn = new ImaViewer();
            Rectangle previewerBounds = _controller.previewerBounds;

            // The large preview is checked before the scroller, so a point inside both is sent to
            // the preview.
            if (previewerBounds.Contains(_dropPosition))
            {
                pictureWasAdded = _controller.AddPictureToPageLargePreview((PictureInfo)dw.Tag, _dropPosition, out page);

                // Removal needs a true result and a non-zero current preview page. Otherwise the
                // picture stays on the clipboard.
                if (pictureWasAdded!= null && (bool)pictureWasAdded && _controller.CurrentPreviewPage != 0) //cannot remove it if no photo has been added
                    removePictureFromClipboard( ( (PictureInfo)dw.Tag ) );
            }
            else if (_controller.scrollerBounds.Contains(_dropPosition))
            {
                // For the scroller, the page number returned through the out argument must be
                // non-zero for the removal to happen.
                pictureWasAdded = _controller.AddPictureToPageOnSmoothScroller((PictureInfo)dw.Tag, _dropPosition, out page);
                if (pictureWasAdded != null && (bool)pictureWasAdded && page !=0) //cannot remove it if no photo has been added
                    removePictureFromClipboard( ( (PictureInfo)dw.Tag ) );
            }

            // Clears the drop point so a stale position cannot match the next drop.
            _dropPosition = new Point( 0, 0 ); // Reset drop position in case we need it again later

            if (this._dragWindow != null)
            {
                // The drag window was created in a MouseDown handler and is disposed here on every
                // release, whatever the outcome.
                this._dragWindow.Dispose();
                this._dragWindow = null;
            }
           
            // Shows the warning only when the controller refused the picture, not when the drop
            // missed both targets.
            if (pictureWasAdded != null && !(bool)pictureWasAdded && _controller.CurrentPreviewPage != 0)
                _controller.ShowMaxPicturesPerPageWarning( this );
            
            // Cleared last, after cleanup, so the MouseDown handlers can start the next drag.
            addingPicture = false;

        }

        #endregion

        private delegate void AutoEnhanceDelegate();
        private delegate void MoreEditsDelegate();
        public delegate void ZoomPanPropertiesReadyHandler();
    }
}
