/*
 * Runs a kiosk side panel of page-editing buttons plus a three-slot picture clipboard whose images
 * can be dragged onto a page preview or a page scroller. Button clicks are passed on as tag
 * strings to the IEditPagePanel controller, and image lookups and page insertions go through the
 * IEditPagePanel2 controller. Pressing a filled clipboard slot selects it and opens a DragWindow
 * with this panel as the drop target; the window reports the drop point through Position, then
 * calls WasLetGo, which places the picture and clears the drag state. Slot contents live in each
 * viewer's Tag, and a separate counter tracks how many slots are filled. Callers save the
 * clipboard with getCurrentClipboardImages and restore it through the dictionary constructor.
 */
namespace Velneto.PM.Views.ImageEdit
{
    using Velneto.PM.GUIComponents;
    using Velneto.PM.MIKEObjects;
    using Velneto.RetailPlatform.Config;
    using Velneto.RetailPlatform.Gui.WinForm;
    using Velneto.RetailPlatform.Imaging.EditHelpers;
    using Velneto.RetailPlatform.Logging;
    using Velneto.RetailPlatform.Media;
    using Microsoft.ApplicationBlocks.UIProcess;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class FormEditPagePanel2 : KioskPanelBase, IDragWindowTarget
    {
        /// <summary>
        /// Parallel lists built by CreateButtonLists: entry i of the label, database and user-mode
        /// lists all come from the config section named by _buttonNames[i].
        /// </summary>
        private ArrayList _buttonDatabaseNames = new ArrayList();
        private ArrayList _buttonLabelNames = new ArrayList();
        private ArrayList _buttonNames = new ArrayList();
        private ArrayList _buttonUserModes = new ArrayList();
        /// <summary>
        /// Filled and returned by getCurrentClipboardImages, keyed by viewer Name with the image id
        /// as value; the same instance is reused on each call.
        /// </summary>
        private Dictionary<string, string> _currentClipboardImages = new Dictionary<string, string>();
        /// <summary>
        /// Parallel to _clipboardViewers: index 0 is top-left, 1 top-right, 2 bottom-left, so the
        /// same index gives a slot and its background.
        /// </summary>
        public ImageBox[] _clipboardBackgrounds;
        /// <summary>
        /// A slot is empty when its viewer's Tag is null and filled when Tag holds the image id
        /// string.
        /// </summary>
        public ImaViewer[] _clipboardViewers;
        private IEditPagePanel _controller;
        private IEditPagePanel2 _controller2;
        protected IProductItem _dragImage;
        private bool _isEditing;
        private bool _isClipboardImageSelected;
        private const int _maxNumberImagesInClipboard = 3;
        /// <summary>
        /// Counted apart from the Tags: raised on each insert and lowered on each removal, and
        /// isClipboardFull and isClipboardEmpty read only this count.
        /// </summary>
        private int _numberImagesInClipboard;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel[] panelLabels;
        private ImageButton[] panelButtons;
        private string _selectedClipboardImage;
        private bool _showAddPageButton = true;
        private bool _showClipboard = true;
        private LoggingHelper _logger;
        /// <summary>
        /// Set by the DragWindow through Position while dragging, read once by WasLetGo, then reset
        /// to (0,0).
        /// </summary>
        private Point _dropPosition;
        private DragWindow _dragWindow;
        /// <summary>
        /// True from the moment a clipboard drag starts until WasLetGo ends it; while set, pressing
        /// another slot does not open a second drag window.
        /// </summary>
        private bool addingPicture;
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
        private IContainer components;
        private TransparentLabel clipboardLabel;
        private ImageBox clipboardImageTopRightBackground;
        private ImageBox clipboardImageTopLeftBackground;
        private ImageBox clipboardImageBottomLeftBackground;

        /// <summary>
        /// Shared click handler: the controller receives the button's Tag string, which is the
        /// button Name for most buttons; movePicture's Tag switches between
        /// "movePictureToClipboard" and "movePictureToPage" as selections change. A button with a
        /// null Tag throws here without being caught.
        /// </summary>
        protected virtual void any_button_Click(object sender, EventArgs e)
        {
            ImageButton button = (ImageButton)sender;
            this._controller.editPageButtonClick(button.Tag.ToString());
        }

        private delegate void AutoEnhanceDelegate();

        /// <summary>
        /// Starts a drag from the bottom-left slot only when it holds an image. Unlike the other
        /// two slots, the drag window is offset by a quarter of the image's own size rather than
        /// the viewer's size. The window is shown before its size is set to the image size, and
        /// StartDragging(this) makes this panel the target that later receives Position and
        /// WasLetGo.
        /// </summary>
        private void clipboardImageBottomLeft_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if ((this.clipboardImageBottomLeft.Tag != null) && !this.addingPicture)
                {
                    this.selectClipboardImage((ImaViewer)sender, this.ViewerBackground((ImaViewer)sender));
                    this.addingPicture = true;
                    this._dragWindow = new DragWindow();
                    this._dragWindow.Opacity = 0.5;
                    MouseEventArgs args = e;
                    int x = (this.clipboardImageBottomLeft.Location.X + args.X) - (this.clipboardImageBottomLeft.Image.Width / 4);
                    int y = (this.clipboardImageBottomLeft.Location.Y + args.Y) - (this.clipboardImageBottomLeft.Image.Height / 4);
                    this._dragWindow.Location = base.PointToScreen(new Point(x, y));
                    this._dragWindow.Image = this.clipboardImageBottomLeft.Image;
                    this._dragWindow.Tag = this.clipboardImageBottomLeft.Tag;
                    this._dragWindow.TopMost = true;
                    this._dragWindow.Show();
                    this._dragWindow.Width = this._dragWindow.Image.Width;
                    this._dragWindow.Height = this._dragWindow.Image.Height;
                    this._dragWindow.BringToFront();
                    this._dragWindow.StartDragging(this);
                }
            }
            catch (Exception exception)
            {
                this._logger.LogErr("FormEditPagePanel: Error making the drag window for Top Right Image!" + exception + exception.StackTrace);
            }
        }

        /// <summary>
        /// Same drag start for the top-left slot. Example: viewer at (55,460), 93 pixels wide,
        /// pressed at (40,30) gives (55+40-23, 460+30-23) = (72,467) in client coordinates, which
        /// PointToScreen turns into the window position.
        /// </summary>
        private void clipboardImageTopLeft_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if ((this.clipboardImageTopLeft.Tag != null) && !this.addingPicture)
                {
                    this.selectClipboardImage((ImaViewer)sender, this.ViewerBackground((ImaViewer)sender));
                    this.addingPicture = true;
                    this._dragWindow = new DragWindow();
                    this._dragWindow.Opacity = 0.5;
                    MouseEventArgs args = e;
                    int x = (this.clipboardImageTopLeft.Location.X + args.X) - (this.clipboardImageTopLeft.Width / 4);
                    int y = (this.clipboardImageTopLeft.Location.Y + args.Y) - (this.clipboardImageTopLeft.Height / 4);
                    this._dragWindow.Location = base.PointToScreen(new Point(x, y));
                    this._dragWindow.Image = this.clipboardImageTopLeft.Image;
                    this._dragWindow.Tag = this.clipboardImageTopLeft.Tag;
                    this._dragWindow.TopMost = true;
                    this._dragWindow.Show();
                    this._dragWindow.Width = this._dragWindow.Image.Width;
                    this._dragWindow.Height = this._dragWindow.Image.Height;
                    this._dragWindow.BringToFront();
                    this._dragWindow.StartDragging(this);
                }
            }
            catch (Exception exception)
            {
                this._logger.LogErr("FormEditPagePanel: Error making the drag window for Top Left Image!" + exception + exception.StackTrace);
            }
        }

        /// <summary>
        /// Same drag start for the top-right slot, using the viewer's size for the quarter offset
        /// and setting Tag before Image.
        /// </summary>
        private void clipboardImageTopRight_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if ((this.clipboardImageTopRight.Tag != null) && !this.addingPicture)
                {
                    this.selectClipboardImage((ImaViewer)sender, this.ViewerBackground((ImaViewer)sender));
                    this.addingPicture = true;
                    this._dragWindow = new DragWindow();
                    this._dragWindow.Opacity = 0.5;
                    MouseEventArgs args = e;
                    int x = (this.clipboardImageTopRight.Location.X + args.X) - (this.clipboardImageTopRight.Width / 4);
                    int y = (this.clipboardImageTopRight.Location.Y + args.Y) - (this.clipboardImageTopRight.Height / 4);
                    this._dragWindow.Location = base.PointToScreen(new Point(x, y));
                    this._dragWindow.Tag = this.clipboardImageTopRight.Tag;
                    this._dragWindow.Image = this.clipboardImageTopRight.Image;
                    this._dragWindow.TopMost = true;
                    this._dragWindow.Show();
                    this._dragWindow.Width = this._dragWindow.Image.Width;
                    this._dragWindow.Height = this._dragWindow.Image.Height;
                    this._dragWindow.BringToFront();
                    this._dragWindow.StartDragging(this);
                }
            }
            catch (Exception exception)
            {
                this._logger.LogErr("FormEditPagePanel: Error making the drag window for Top Right Image!" + exception + exception.StackTrace);
            }
        }

        /// <summary>
        /// Needs the controls from InitializeComponent and _buttonNames. Each name adds three
        /// config reads under "EditPanelButtons\" + name, then button j takes the database key read
        /// for name j: changeBackground uses the first name and addPage the second. With fewer than
        /// two names the ArrayList indexer throws, and the catch logs it, leaving the designer keys
        /// in place.
        /// </summary>
        private void CreateButtonLists()
        {
            this.panelLabels = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel[] { this.changeBackgroundLbl, this.addPageLbl };
            this.panelButtons = new ImageButton[] { this.changeBackground, this.addPage };
            try
            {
                for (int i = 0; i < this._buttonNames.Count; i++)
                {
                    this._buttonLabelNames.Add(Cfg.GetString("EditPanelButtons\\" + this._buttonNames[i].ToString(), "LabelTextKey", ""));
                    this._buttonDatabaseNames.Add(Cfg.GetString("EditPanelButtons\\" + this._buttonNames[i].ToString(), "DatabaseKey", ""));
                    this._buttonUserModes.Add(Cfg.GetString("EditPanelButtons\\" + this._buttonNames[i].ToString(), "UserMode", ""));
                }
                for (int j = 0; j < this.panelButtons.Length; j++)
                {
                    this.panelButtons[j].DatabaseKey = this._buttonDatabaseNames[j].ToString();
                    this.panelLabels[j].TextDatabaseKey = this._buttonLabelNames[j].ToString();
                }
            }
            catch (Exception exception)
            {
                this._logger.LogErr("FormEditPagePanel: Error Creating Button List!" + exception + exception.StackTrace);
            }
        }

        public IProductItem dragImage
        {
            get
            {
                return this._dragImage;
            }
            set
            {
                this._dragImage = value;
            }
        }

        public bool IsEditing
        {
            get
            {
                return this._isEditing;
            }
            set
            {
                this._isEditing = value;
            }
        }

        /// <summary>
        /// Stores the flag and shows or hides the add-page button together with its label; there is
        /// no getter.
        /// </summary>
        public bool showAddPageButton
        {
            set
            {
                this._showAddPageButton = value;
                this.addPage.Visible = this._showAddPageButton;
                this.addPageLbl.Visible = this._showAddPageButton;
            }
        }

        /// <summary>
        /// Shows or hides every clipboard control together, including the move-picture button and
        /// its label. It depends on _clipboardViewers, which each constructor sets.
        /// </summary>
        public bool showClipboard
        {
            set
            {
                this._showClipboard = value;
                foreach (ImaViewer viewer in this._clipboardViewers)
                {
                    viewer.Visible = this._showClipboard;
                }
                this.clipboardLabel.Visible = this._showClipboard;
                this.clipboardImageBottomLeft.Visible = this._showClipboard;
                this.clipboardImageTopLeft.Visible = this._showClipboard;
                this.clipboardImageTopRight.Visible = this._showClipboard;
                this.clipboardImageBottomLeftBackground.Visible = this._showClipboard;
                this.clipboardImageTopLeftBackground.Visible = this._showClipboard;
                this.clipboardImageTopRightBackground.Visible = this._showClipboard;
                this.movePicture.Visible = this._showClipboard;
                this.movePictureLbl.Visible = this._showClipboard;
            }
        }

        /// <summary>
        /// Builds the panel without a second controller, so methods that fetch images through
        /// _controller2, such as insertImageIntoClipboard, cannot load anything on a panel made
        /// this way. The form is placed against the right edge of the primary screen, 0x51 (81)
        /// pixels from the top; with a 1024-wide screen and a 320-wide form, x is 704.
        /// </summary>
        public FormEditPagePanel2(IEditPagePanel controller)
        {
            this._controller = controller;
            this._logger = new LoggingHelper("FormEditPagePanel");
            this.InitializeComponent();
            this.addPage.Visible = this._showAddPageButton;
            this.addPageLbl.Visible = this._showAddPageButton;
            Rectangle bounds = Screen.PrimaryScreen.Bounds;
            base.Location = new Point(bounds.Width - base.Width, 0x51);
            base.setTitle = "EditPanel.EditPage";
            this._clipboardViewers = new ImaViewer[] { this.clipboardImageTopLeft, this.clipboardImageTopRight, this.clipboardImageBottomLeft };
            this._clipboardBackgrounds = new ImageBox[] { this.clipboardImageTopLeftBackground, this.clipboardImageTopRightBackground, this.clipboardImageBottomLeftBackground };
        }

        /// <summary>
        /// Restores a saved clipboard. Each key is matched to a viewer Name: bottom-left goes to
        /// slot 2, top-right to slot 1, and any other key to slot 0. Keys written by
        /// getCurrentClipboardImages are viewer Names, so that dictionary goes back into the same
        /// slots. The count rises once per entry. The visibility block runs only when a dictionary
        /// is given, and any failure while loading an image is logged and leaves the remaining
        /// entries unloaded.
        /// </summary>
        public FormEditPagePanel2(IEditPagePanel controller, IEditPagePanel2 controller2, Dictionary<string, string> clipboardImages)
        {
            this._controller = controller;
            this._controller2 = controller2;
            this._logger = new LoggingHelper("FormEditPagePanel");
            this.InitializeComponent();
            this.addPage.Visible = this._showAddPageButton;
            this.addPageLbl.Visible = this._showAddPageButton;
            Rectangle bounds = Screen.PrimaryScreen.Bounds;
            base.Location = new Point(bounds.Width - base.Width, 0x51);
            base.setTitle = "EditPanel.EditPage";
            this._clipboardViewers = new ImaViewer[] { this.clipboardImageTopLeft, this.clipboardImageTopRight, this.clipboardImageBottomLeft };
            this._clipboardBackgrounds = new ImageBox[] { this.clipboardImageTopLeftBackground, this.clipboardImageTopRightBackground, this.clipboardImageBottomLeftBackground };
            try
            {
                if (clipboardImages != null)
                {
                    int index = 0;
                    foreach (KeyValuePair<string, string> pair in clipboardImages)
                    {
                        if (pair.Key.Equals(this.clipboardImageBottomLeft.Name))
                        {
                            index = 2;
                        }
                        else if (pair.Key.Equals(this.clipboardImageTopRight.Name))
                        {
                            index = 1;
                        }
                        else
                        {
                            index = 0;
                        }
                        this._clipboardViewers[index].Tag = pair.Value;
                        this._clipboardViewers[index].PreRenderedImageSource = this._controller2.GetImageForId(pair.Value);
                        this._numberImagesInClipboard++;
                    }
                    foreach (ImaViewer viewer in this._clipboardViewers)
                    {
                        viewer.Visible = this._showClipboard;
                    }
                    this.clipboardLabel.Visible = this._showClipboard;
                    this.clipboardImageBottomLeft.Visible = this._showClipboard;
                    this.clipboardImageTopLeft.Visible = this._showClipboard;
                    this.clipboardImageTopRight.Visible = this._showClipboard;
                    this.clipboardImageBottomLeftBackground.Visible = this._showClipboard;
                    this.clipboardImageTopLeftBackground.Visible = this._showClipboard;
                    this.clipboardImageTopRightBackground.Visible = this._showClipboard;
                    this.movePicture.Visible = this._showClipboard;
                    this.movePictureLbl.Visible = this._showClipboard;
                }
            }
            catch (Exception exception)
            {
                this._logger.LogErr("FormEditPagePanel: Error Setting up saved Images!" + exception + exception.StackTrace);
            }
        }

        /// <summary>
        /// Takes config button names and applies them through CreateButtonLists, which must run
        /// after InitializeComponent because it writes keys onto the created controls.
        /// </summary>
        public FormEditPagePanel2(IEditPagePanel controller, IEditPagePanel2 controller2, ArrayList ButtonNames)
        {
            this._controller = controller;
            this._controller2 = controller2;
            this._buttonNames = ButtonNames;
            this._logger = new LoggingHelper("FormEditPagePanel");
            this.InitializeComponent();
            this.addPage.Visible = this._showAddPageButton;
            this.addPageLbl.Visible = this._showAddPageButton;
            Rectangle bounds = Screen.PrimaryScreen.Bounds;
            base.Location = new Point(bounds.Width - base.Width, 0x51);
            this.CreateButtonLists();
            base.setTitle = "EditPanel.EditPage";
            this._clipboardViewers = new ImaViewer[] { this.clipboardImageTopLeft, this.clipboardImageTopRight, this.clipboardImageBottomLeft };
            this._clipboardBackgrounds = new ImageBox[] { this.clipboardImageTopLeftBackground, this.clipboardImageTopRightBackground, this.clipboardImageBottomLeftBackground };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void FormEditPagePanel_Activated(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Puts the item into the given viewer if that viewer is empty. Otherwise it takes the
        /// first empty slot in the order top-left, top-right, bottom-left. It returns false when
        /// all three are filled, and it also returns false, after logging, if anything throws,
        /// including a null viewer. The method does not consult the count, so callers check
        /// isClipboardFull first.
        /// </summary>
        public bool insertImageIntoClipboard(string item, ImaViewer viewer)
        {
            try
            {
                if (viewer.Tag == null)
                {
                    viewer.Tag = item;
                    viewer.PreRenderedImageSource = this._controller2.GetImageForId(item);
                    this._numberImagesInClipboard++;
                    return true;
                }
                int length = this._clipboardViewers.Length;
                for (int i = 0; i < length; i++)
                {
                    ImaViewer viewer2 = this._clipboardViewers[i];
                    if (viewer2.Tag == null)
                    {
                        viewer2.Tag = item;
                        viewer2.PreRenderedImageSource = this._controller2.GetImageForId(item);
                        this._numberImagesInClipboard++;
                        return true;
                    }
                }
                return false;
            }
            catch (Exception exception)
            {
                this._logger.LogErr("FormEditPagePanel: Error Inserting image into clipboard!" + exception + exception.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Creates and places the controls; the location set here is replaced by the constructors.
        /// Each SetChildIndex(…, 0) call brings that control to the front, so the last call ends up
        /// topmost: top-right viewer first, then the other viewers above the 95-pixel backgrounds
        /// that frame them one pixel out.
        /// </summary>
        private void InitializeComponent()
        {
            this.getMorePictures = new ImageButton();
            this.deletePicture = new ImageButton();
            this.addPage = new ImageButton();
            this.changeBackground = new ImageButton();
            this.getMorePicturesLbl = new TransparentLabel();
            this.deletePictureLbl = new TransparentLabel();
            this.addPageLbl = new TransparentLabel();
            this.changeBackgroundLbl = new TransparentLabel();
            this.movePictureLbl = new TransparentLabel();
            this.movePicture = new ImageButton();
            this.clipboardImageTopRight = new ImaViewer();
            this.clipboardImageBottomLeft = new ImaViewer();
            this.clipboardImageTopLeft = new ImaViewer();
            this.clipboardLabel = new TransparentLabel();
            this.clipboardImageTopRightBackground = new ImageBox();
            this.clipboardImageTopLeftBackground = new ImageBox();
            this.clipboardImageBottomLeftBackground = new ImageBox();
            base.SuspendLayout();
            this.getMorePictures.DatabaseKey = "FormOmOrderDetails.ChangeQty";
            this.getMorePictures.FontCategory = TextCategory.Button;
            this.getMorePictures.Hilighted = false;
            this.getMorePictures.IdentifierForControl = null;
            this.getMorePictures.Location = new Point(0xc0, 0x11b);
            this.getMorePictures.Name = "getMorePictures";
            this.getMorePictures.Size = new Size(0x4f, 0x4f);
            this.getMorePictures.StaticContentControl = true;
            this.getMorePictures.TabIndex = 0x49;
            this.getMorePictures.Tag = this.getMorePictures.Name;
            this.getMorePictures.Text = "GetMorePictures";
            this.getMorePictures.TextAlignLocked = false;
            this.getMorePictures.TextColorKey = null;
            this.getMorePictures.TextDatabaseKey = null;
            this.getMorePictures.TextFontCategory = TextCategory.Button;
            this.getMorePictures.TextMargin = 0;
            this.getMorePictures.TextOpacity = 0xff;
            this.getMorePictures.TextTrimming = StringTrimming.Word;
            this.getMorePictures.TextUseParentText = false;
            this.getMorePictures.Trimming = StringTrimming.Word;
            this.getMorePictures.Click += new EventHandler(this.any_button_Click);
            this.deletePicture.DatabaseKey = "PhotoBook.DeletePicture";
            this.deletePicture.FontCategory = TextCategory.Button;
            this.deletePicture.Hilighted = false;
            this.deletePicture.IdentifierForControl = null;
            this.deletePicture.Location = new Point(0x2b, 0x11b);
            this.deletePicture.Name = "deletePicture";
            this.deletePicture.Size = new Size(0x4f, 0x4f);
            this.deletePicture.StaticContentControl = true;
            this.deletePicture.TabIndex = 0x47;
            this.deletePicture.Tag = this.deletePicture.Name;
            this.deletePicture.Text = "DeletePicture";
            this.deletePicture.TextAlignLocked = false;
            this.deletePicture.TextColorKey = null;
            this.deletePicture.TextDatabaseKey = null;
            this.deletePicture.TextFontCategory = TextCategory.Button;
            this.deletePicture.TextMargin = 0;
            this.deletePicture.TextOpacity = 0xff;
            this.deletePicture.TextTrimming = StringTrimming.Word;
            this.deletePicture.TextUseParentText = false;
            this.deletePicture.Trimming = StringTrimming.Word;
            this.deletePicture.Click += new EventHandler(this.any_button_Click);
            this.addPage.AutoClickDelay = 250;
            this.addPage.AutoClicksPerSecond = 4f;
            this.addPage.DatabaseKey = "PhotoBook.AddPage";
            this.addPage.FontCategory = TextCategory.Button;
            this.addPage.Hilighted = false;
            this.addPage.IdentifierForControl = null;
            this.addPage.Location = new Point(0xc0, 0x9b);
            this.addPage.Name = "addPage";
            this.addPage.Size = new Size(0x4f, 0x4f);
            this.addPage.StaticContentControl = true;
            this.addPage.TabIndex = 0x42;
            this.addPage.Tag = this.addPage.Name;
            this.addPage.Text = "AddPage";
            this.addPage.TextAlignLocked = false;
            this.addPage.TextColorKey = null;
            this.addPage.TextDatabaseKey = null;
            this.addPage.TextFontCategory = TextCategory.Button;
            this.addPage.TextMargin = 0;
            this.addPage.TextOpacity = 0xff;
            this.addPage.TextTrimming = StringTrimming.Word;
            this.addPage.TextUseParentText = false;
            this.addPage.Trimming = StringTrimming.Word;
            this.addPage.Click += new EventHandler(this.any_button_Click);
            this.changeBackground.AutoClickDelay = 250;
            this.changeBackground.AutoClicksPerSecond = 4f;
            this.changeBackground.DatabaseKey = "Edit.ChangeBackground";
            this.changeBackground.FontCategory = TextCategory.Button;
            this.changeBackground.Hilighted = false;
            this.changeBackground.IdentifierForControl = null;
            this.changeBackground.Location = new Point(0x2f, 0x9b);
            this.changeBackground.Name = "changeBackground";
            this.changeBackground.Size = new Size(0x4f, 0x4f);
            this.changeBackground.StaticContentControl = true;
            this.changeBackground.TabIndex = 0x41;
            this.changeBackground.Tag = this.changeBackground.Name;
            this.changeBackground.Text = "ChangeBackground";
            this.changeBackground.TextAlignLocked = false;
            this.changeBackground.TextColorKey = null;
            this.changeBackground.TextDatabaseKey = null;
            this.changeBackground.TextFontCategory = TextCategory.Button;
            this.changeBackground.TextMargin = 0;
            this.changeBackground.TextOpacity = 0xff;
            this.changeBackground.TextTrimming = StringTrimming.Word;
            this.changeBackground.TextUseParentText = false;
            this.changeBackground.Trimming = StringTrimming.Word;
            this.changeBackground.Click += new EventHandler(this.any_button_Click);
            this.getMorePicturesLbl.DatabaseKey = "EditPanel.GetMorePictures";
            this.getMorePicturesLbl.Font = new Font("Arial", 10f, FontStyle.Bold);
            this.getMorePicturesLbl.FontCategory = TextCategory.Caption;
            this.getMorePicturesLbl.ForeColor = Color.White;
            this.getMorePicturesLbl.IdentifierForControl = null;
            this.getMorePicturesLbl.Location = new Point(160, 0x170);
            this.getMorePicturesLbl.Name = "getMorePicturesLbl";
            this.getMorePicturesLbl.Size = new Size(0x88, 40);
            this.getMorePicturesLbl.StaticContentControl = true;
            this.getMorePicturesLbl.TabIndex = 0x4a;
            this.getMorePicturesLbl.Text = "GetMorePicturesLbl";
            this.getMorePicturesLbl.TextAlign = ContentAlignment.TopCenter;
            this.getMorePicturesLbl.TextAlignLocked = false;
            this.getMorePicturesLbl.TextColorKey = null;
            this.getMorePicturesLbl.TextDatabaseKey = "EditPanel.GetMorePictures";
            this.getMorePicturesLbl.TextFontCategory = TextCategory.Caption;
            this.getMorePicturesLbl.TextMargin = 0;
            this.getMorePicturesLbl.TextOpacity = 0xff;
            this.getMorePicturesLbl.TextTrimming = StringTrimming.Word;
            this.getMorePicturesLbl.TextUseParentText = true;
            this.getMorePicturesLbl.Trimming = StringTrimming.Word;
            this.deletePictureLbl.DatabaseKey = "PhotoBook.DeltePicture";
            this.deletePictureLbl.Font = new Font("Arial", 10f, FontStyle.Bold);
            this.deletePictureLbl.FontCategory = TextCategory.Caption;
            this.deletePictureLbl.ForeColor = Color.White;
            this.deletePictureLbl.IdentifierForControl = null;
            this.deletePictureLbl.Location = new Point(20, 0x170);
            this.deletePictureLbl.Name = "deletePictureLbl";
            this.deletePictureLbl.Size = new Size(0x88, 40);
            this.deletePictureLbl.StaticContentControl = true;
            this.deletePictureLbl.TabIndex = 0x48;
            this.deletePictureLbl.Text = "DeletePictureLbl";
            this.deletePictureLbl.TextAlign = ContentAlignment.TopCenter;
            this.deletePictureLbl.TextAlignLocked = false;
            this.deletePictureLbl.TextColorKey = null;
            this.deletePictureLbl.TextDatabaseKey = "PhotoBook.DeltePicture";
            this.deletePictureLbl.TextFontCategory = TextCategory.Caption;
            this.deletePictureLbl.TextMargin = 0;
            this.deletePictureLbl.TextOpacity = 0xff;
            this.deletePictureLbl.TextTrimming = StringTrimming.Word;
            this.deletePictureLbl.TextUseParentText = true;
            this.deletePictureLbl.Trimming = StringTrimming.Word;
            this.addPageLbl.DatabaseKey = "PhotoBook.AddPage";
            this.addPageLbl.Font = new Font("Arial", 10f, FontStyle.Bold);
            this.addPageLbl.FontCategory = TextCategory.Caption;
            this.addPageLbl.ForeColor = Color.White;
            this.addPageLbl.IdentifierForControl = null;
            this.addPageLbl.Location = new Point(160, 240);
            this.addPageLbl.Name = "addPageLbl";
            this.addPageLbl.Size = new Size(0x89, 0x2e);
            this.addPageLbl.StaticContentControl = true;
            this.addPageLbl.TabIndex = 0x44;
            this.addPageLbl.Text = "AddPageLbl";
            this.addPageLbl.TextAlign = ContentAlignment.TopCenter;
            this.addPageLbl.TextAlignLocked = false;
            this.addPageLbl.TextColorKey = null;
            this.addPageLbl.TextDatabaseKey = "PhotoBook.AddPage";
            this.addPageLbl.TextFontCategory = TextCategory.Caption;
            this.addPageLbl.TextMargin = 0;
            this.addPageLbl.TextOpacity = 0xff;
            this.addPageLbl.TextTrimming = StringTrimming.Word;
            this.addPageLbl.TextUseParentText = true;
            this.addPageLbl.Trimming = StringTrimming.Word;
            this.changeBackgroundLbl.DatabaseKey = "Collage.ChangeBackground";
            this.changeBackgroundLbl.Font = new Font("Arial", 10f, FontStyle.Bold);
            this.changeBackgroundLbl.FontCategory = TextCategory.Caption;
            this.changeBackgroundLbl.ForeColor = Color.White;
            this.changeBackgroundLbl.IdentifierForControl = null;
            this.changeBackgroundLbl.Location = new Point(0x10, 240);
            this.changeBackgroundLbl.Name = "changeBackgroundLbl";
            this.changeBackgroundLbl.Size = new Size(0x89, 0x2e);
            this.changeBackgroundLbl.StaticContentControl = true;
            this.changeBackgroundLbl.TabIndex = 0x43;
            this.changeBackgroundLbl.Text = "ChangeBackgroundLbl";
            this.changeBackgroundLbl.TextAlign = ContentAlignment.TopCenter;
            this.changeBackgroundLbl.TextAlignLocked = false;
            this.changeBackgroundLbl.TextColorKey = null;
            this.changeBackgroundLbl.TextDatabaseKey = "Collage.ChangeBackground";
            this.changeBackgroundLbl.TextFontCategory = TextCategory.Caption;
            this.changeBackgroundLbl.TextMargin = 0;
            this.changeBackgroundLbl.TextOpacity = 0xff;
            this.changeBackgroundLbl.TextTrimming = StringTrimming.Word;
            this.changeBackgroundLbl.TextUseParentText = true;
            this.changeBackgroundLbl.Trimming = StringTrimming.Word;
            this.movePictureLbl.AutoEllipsis = true;
            this.movePictureLbl.DatabaseKey = "PhotoBook.Remove";
            this.movePictureLbl.Font = new Font("Arial", 10f);
            this.movePictureLbl.FontCategory = TextCategory.Caption;
            this.movePictureLbl.ForeColor = Color.White;
            this.movePictureLbl.IdentifierForControl = null;
            this.movePictureLbl.Location = new Point(160, 0x27e);
            this.movePictureLbl.Name = "movePictureLbl";
            this.movePictureLbl.Size = new Size(0x88, 40);
            this.movePictureLbl.StaticContentControl = false;
            this.movePictureLbl.TabIndex = 0x53;
            this.movePictureLbl.Text = "MovePictureLbl";
            this.movePictureLbl.TextAlign = ContentAlignment.TopCenter;
            this.movePictureLbl.TextAlignLocked = false;
            this.movePictureLbl.TextColorKey = null;
            this.movePictureLbl.TextDatabaseKey = "PhotoBook.Remove";
            this.movePictureLbl.TextFontCategory = TextCategory.Caption;
            this.movePictureLbl.TextMargin = 0;
            this.movePictureLbl.TextOpacity = 0xff;
            this.movePictureLbl.TextTrimming = StringTrimming.Word;
            this.movePictureLbl.TextUseParentText = true;
            this.movePictureLbl.Trimming = StringTrimming.Word;
            this.movePicture.DatabaseKey = "PhotoBook.PicToClip";
            this.movePicture.FontCategory = TextCategory.Button;
            this.movePicture.Hilighted = false;
            this.movePicture.IdentifierForControl = null;
            this.movePicture.Location = new Point(0xc0, 0x22d);
            this.movePicture.Name = "movePicture";
            this.movePicture.Size = new Size(0x4f, 0x4f);
            this.movePicture.StaticContentControl = true;
            this.movePicture.TabIndex = 0x52;
            this.movePicture.Tag = "movePictureToClipboard";
            this.movePicture.Text = "movePictureToClipboard";
            this.movePicture.TextAlignLocked = false;
            this.movePicture.TextColorKey = null;
            this.movePicture.TextDatabaseKey = null;
            this.movePicture.TextFontCategory = TextCategory.Button;
            this.movePicture.TextMargin = 0;
            this.movePicture.TextOpacity = 0xff;
            this.movePicture.TextTrimming = StringTrimming.Word;
            this.movePicture.TextUseParentText = false;
            this.movePicture.Trimming = StringTrimming.Word;
            this.movePicture.UseVisualStyleBackColor = true;
            this.movePicture.Click += new EventHandler(this.any_button_Click);
            this.clipboardImageTopRight.BackColor = Color.White;
            this.clipboardImageTopRight.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.clipboardImageTopRight.ForeColor = Color.FromArgb(0xe0, 0xe0, 0xe0);
            this.clipboardImageTopRight.Location = new Point(0xb7, 460);
            this.clipboardImageTopRight.Name = "clipboardImageTopRight";
            this.clipboardImageTopRight.Size = new Size(0x5d, 0x5d);
            this.clipboardImageTopRight.TabIndex = 0x51;
            this.clipboardImageTopRight.MouseDown += new MouseEventHandler(this.clipboardImageTopRight_MouseDown);
            this.clipboardImageBottomLeft.BackColor = Color.White;
            this.clipboardImageBottomLeft.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.clipboardImageBottomLeft.ForeColor = Color.FromArgb(0xe0, 0xe0, 0xe0);
            this.clipboardImageBottomLeft.Location = new Point(0x37, 0x237);
            this.clipboardImageBottomLeft.Name = "clipboardImageBottomLeft";
            this.clipboardImageBottomLeft.Size = new Size(0x5d, 0x5d);
            this.clipboardImageBottomLeft.TabIndex = 80;
            this.clipboardImageBottomLeft.MouseDown += new MouseEventHandler(this.clipboardImageBottomLeft_MouseDown);
            this.clipboardImageTopLeft.BackColor = Color.White;
            this.clipboardImageTopLeft.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.clipboardImageTopLeft.ForeColor = Color.FromArgb(0xe0, 0xe0, 0xe0);
            this.clipboardImageTopLeft.Location = new Point(0x37, 460);
            this.clipboardImageTopLeft.Name = "clipboardImageTopLeft";
            this.clipboardImageTopLeft.Size = new Size(0x5d, 0x5d);
            this.clipboardImageTopLeft.TabIndex = 0x4f;
            this.clipboardImageTopLeft.MouseDown += new MouseEventHandler(this.clipboardImageTopLeft_MouseDown);
            this.clipboardLabel.AutoEllipsis = true;
            this.clipboardLabel.DatabaseKey = "Photobook.Clipboard";
            this.clipboardLabel.Font = new Font("Arial", 10f);
            this.clipboardLabel.FontCategory = TextCategory.Instruction;
            this.clipboardLabel.ForeColor = Color.White;
            this.clipboardLabel.IdentifierForControl = null;
            this.clipboardLabel.Location = new Point(0x15, 0x1a8);
            this.clipboardLabel.Name = "clipboardLabel";
            this.clipboardLabel.Size = new Size(0x110, 0x1c);
            this.clipboardLabel.StaticContentControl = false;
            this.clipboardLabel.TabIndex = 0x54;
            this.clipboardLabel.Text = "ClipboardLbl";
            this.clipboardLabel.TextAlign = ContentAlignment.MiddleCenter;
            this.clipboardLabel.TextAlignLocked = false;
            this.clipboardLabel.TextColorKey = null;
            this.clipboardLabel.TextDatabaseKey = "Photobook.Clipboard";
            this.clipboardLabel.TextFontCategory = TextCategory.Instruction;
            this.clipboardLabel.TextMargin = 0;
            this.clipboardLabel.TextOpacity = 0xff;
            this.clipboardLabel.TextTrimming = StringTrimming.Word;
            this.clipboardLabel.TextUseParentText = true;
            this.clipboardLabel.Trimming = StringTrimming.Word;
            this.clipboardImageTopRightBackground.DatabaseKey = "EditPanel.ClipboardImageBackground";
            this.clipboardImageTopRightBackground.Location = new Point(0xb6, 0x1cb);
            this.clipboardImageTopRightBackground.Name = "clipboardImageTopRightBackground";
            this.clipboardImageTopRightBackground.Size = new Size(0x5f, 0x5f);
            this.clipboardImageTopRightBackground.TabIndex = 0x56;
            this.clipboardImageTopLeftBackground.DatabaseKey = "EditPanel.ClipboardImageBackground";
            this.clipboardImageTopLeftBackground.Location = new Point(0x36, 0x1cb);
            this.clipboardImageTopLeftBackground.Name = "clipboardImageTopLeftBackground";
            this.clipboardImageTopLeftBackground.Size = new Size(0x5f, 0x5f);
            this.clipboardImageTopLeftBackground.TabIndex = 0x57;
            this.clipboardImageBottomLeftBackground.DatabaseKey = "EditPanel.ClipboardImageBackground";
            this.clipboardImageBottomLeftBackground.Location = new Point(0x36, 0x236);
            this.clipboardImageBottomLeftBackground.Name = "clipboardImageBottomLeftBackground";
            this.clipboardImageBottomLeftBackground.Size = new Size(0x5f, 0x5f);
            this.clipboardImageBottomLeftBackground.TabIndex = 0x58;
            this.AutoScaleBaseSize = new Size(5, 13);
            this.BackColor = Color.FromArgb(0xe0, 0xe0, 0xe0);
            base.ClientSize = new Size(320, 0x2b1);
            base.ControlBox = false;
            base.Controls.Add(this.clipboardImageTopRight);
            base.Controls.Add(this.clipboardLabel);
            base.Controls.Add(this.movePicture);
            base.Controls.Add(this.movePictureLbl);
            base.Controls.Add(this.clipboardImageBottomLeft);
            base.Controls.Add(this.clipboardImageTopLeft);
            base.Controls.Add(this.clipboardImageBottomLeftBackground);
            base.Controls.Add(this.clipboardImageTopLeftBackground);
            base.Controls.Add(this.clipboardImageTopRightBackground);
            base.Controls.Add(this.getMorePictures);
            base.Controls.Add(this.deletePicture);
            base.Controls.Add(this.addPage);
            base.Controls.Add(this.changeBackground);
            base.Controls.Add(this.getMorePicturesLbl);
            base.Controls.Add(this.deletePictureLbl);
            base.Controls.Add(this.addPageLbl);
            base.Controls.Add(this.changeBackgroundLbl);
            base.Location = new Point(0x2c0, 0x4f);
            base.Name = "FormEditPagePanel";
            this.Text = "FormEditPagePanel";
            base.TopMost = true;
            this.Activated += new EventHandler(this.FormEditPagePanel_Activated);
            base.Controls.SetChildIndex(this.changeBackgroundLbl, 0);
            base.Controls.SetChildIndex(this.addPageLbl, 0);
            base.Controls.SetChildIndex(this.deletePictureLbl, 0);
            base.Controls.SetChildIndex(this.getMorePicturesLbl, 0);
            base.Controls.SetChildIndex(this.changeBackground, 0);
            base.Controls.SetChildIndex(this.addPage, 0);
            base.Controls.SetChildIndex(this.deletePicture, 0);
            base.Controls.SetChildIndex(this.getMorePictures, 0);
            base.Controls.SetChildIndex(this.clipboardImageTopRightBackground, 0);
            base.Controls.SetChildIndex(this.clipboardImageTopLeftBackground, 0);
            base.Controls.SetChildIndex(this.clipboardImageBottomLeftBackground, 0);
            base.Controls.SetChildIndex(this.clipboardImageTopLeft, 0);
            base.Controls.SetChildIndex(this.clipboardImageBottomLeft, 0);
            base.Controls.SetChildIndex(this.movePictureLbl, 0);
            base.Controls.SetChildIndex(this.movePicture, 0);
            base.Controls.SetChildIndex(this.clipboardLabel, 0);
            base.Controls.SetChildIndex(this.clipboardImageTopRight, 0);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Reports the close to the controller and only hides the form, so its clipboard contents
        /// and state remain for later use.
        /// </summary>
        public override void okButton_Click(object sender, EventArgs e)
        {
            this._controller.EditPagePanelClosed = true;
            base.Visible = false;
        }

        private delegate void MoreEditsDelegate();

        /// <summary>
        /// Marks one slot as selected. Every background is reset, then the touched one gets the
        /// selected key, so at most one slot is highlighted. movePicture switches to
        /// "movePictureToPage", which changes the tag any_button_Click sends. The controller is
        /// told to unselect its page image, so a page selection and a clipboard selection do not
        /// coexist.
        /// </summary>
        private void selectClipboardImage(ImaViewer cellTouched, ImageBox backgroundTouched)
        {
            this.SetDefaultClipboardImageBackgrounds();
            this.movePicture.Name = "movePictureToPage";
            this.movePicture.DatabaseKey = "PhotoBook.PicToPage";
            this.movePicture.Tag = "movePictureToPage";
            this.movePictureLbl.DatabaseKey = "PhotoBook.Add";
            this._selectedClipboardImage = (string)cellTouched.Tag;
            backgroundTouched.DatabaseKey = "EditPanel.ClipboardImageBackgroundSelected";
            this._controller.UnSelectImage();
            this._isClipboardImageSelected = true;
        }

        /// <summary>
        /// Reverses selectClipboardImage when a page picture is chosen: no slot is highlighted, no
        /// clipboard image is selected, and movePicture goes back to sending
        /// "movePictureToClipboard".
        /// </summary>
        public void selectPagePicture()
        {
            this.SetDefaultClipboardImageBackgrounds();
            this.movePicture.Name = "movePictureToClipboard";
            this.movePicture.DatabaseKey = "PhotoBook.PicToClip";
            this.movePicture.Tag = "movePictureToClipboard";
            this.movePictureLbl.DatabaseKey = "PhotoBook.Remove";
            this.SelectedClipboardImage = null;
            this._isClipboardImageSelected = false;
        }

        private void SetDefaultClipboardImageBackgrounds()
        {
            this.clipboardImageTopLeftBackground.DatabaseKey = "EditPanel.ClipboardImageBackground";
            this.clipboardImageBottomLeftBackground.DatabaseKey = "EditPanel.ClipboardImageBackground";
            this.clipboardImageTopRightBackground.DatabaseKey = "EditPanel.ClipboardImageBackground";
        }

        /// <summary>
        /// Maps a viewer to its frame by reference. Any viewer that is neither bottom-left nor
        /// top-left, including one not on this panel, gets the top-right background.
        /// </summary>
        public ImageBox ViewerBackground(ImaViewer viewer)
        {
            if (viewer.Equals(this.clipboardImageBottomLeft))
            {
                return this.clipboardImageBottomLeftBackground;
            }
            if (viewer.Equals(this.clipboardImageTopLeft))
            {
                return this.clipboardImageTopLeftBackground;
            }
            return this.clipboardImageTopRightBackground;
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
                return this._isClipboardImageSelected;
            }
            set
            {
                this._isClipboardImageSelected = value;
            }
        }

        private int numberImagesInCliboard
        {
            get
            {
                return this._numberImagesInClipboard;
            }
            set
            {
                this._numberImagesInClipboard = value;
            }
        }

        /// <summary>
        /// The new viewer is only a placeholder for the out parameter. The checks run in order and
        /// stop at the first failure: a full clipboard returns false without a hit test. Because
        /// insertImageIntoClipboard may put the item into another empty slot when the slot under
        /// the pointer is taken, the viewer whose Tag equals the item is looked up again so that
        /// the right slot is selected.
        /// </summary>
        public bool dropPicOnClipboard(string item, Point screenDropPoint)
        {
            ImaViewer viewer = new ImaViewer();
            if (!this.isClipboardFull() && (this.isOverClipboardCell(screenDropPoint, out viewer) && this.insertImageIntoClipboard(item, viewer)))
            {
                if (!item.Equals(viewer.Tag))
                    viewer = Array.Find(this._clipboardViewers, v => item.Equals(v.Tag));
                this.selectClipboardImage(viewer, this.ViewerBackground(viewer));
                return true;
            }
            return false;
        }

        public Dictionary<string, string> CurrentClipboardImages
        {
            get
            {
                return this._currentClipboardImages;
            }
            set
            {
                this._currentClipboardImages = value;
            }
        }

        /// <summary>
        /// Rebuilds the shared dictionary from the slots, skipping empty ones; an earlier return
        /// value therefore changes too, because it is the same object. Returns null if filling it
        /// throws.
        /// </summary>
        public Dictionary<string, string> getCurrentClipboardImages()
        {
            Dictionary<string, string> dictionary;
            try
            {
                this._currentClipboardImages.Clear();
                int num = 0;
                foreach (ImaViewer viewer in this._clipboardViewers)
                {
                    if (viewer.Tag != null)
                    {
                        this._currentClipboardImages.Add(viewer.Name, (string)viewer.Tag);
                    }
                    num++;
                }
                dictionary = this._currentClipboardImages;
            }
            catch (Exception exception)
            {
                this._logger.LogErr("FormEditPagePanel: Error getting current clipboard images!" + exception + exception.StackTrace);
                dictionary = null;
            }
            return dictionary;
        }

        /// <summary>
        /// Clears only the first slot whose Tag equals the id. It then drops any clipboard
        /// selection, resets all highlights and asks the controller to select a page image again.
        /// The count never goes below zero, and an id that is not found changes nothing.
        /// </summary>
        public void removePictureFromClipboard(string imageToRemove)
        {
            try
            {
                foreach (ImaViewer viewer in this._clipboardViewers)
                {
                    if ((viewer.Tag != null) && viewer.Tag.Equals(imageToRemove))
                    {
                        viewer.ClearImage();
                        viewer.Tag = null;
                        this._selectedClipboardImage = null;
                        this.SetDefaultClipboardImageBackgrounds();
                        this._controller.SelectImage();
                        if (this._numberImagesInClipboard > 0)
                        {
                            this._numberImagesInClipboard--;
                        }
                        break;
                    }
                }
            }
            catch (Exception exception)
            {
                this._logger.LogErr("FormEditPagePanel: Error removing a picture from clipboard!" + exception + exception.StackTrace);
            }
        }

        public string SelectedClipboardImage
        {
            get
            {
                return this._selectedClipboardImage;
            }
            set
            {
                this._selectedClipboardImage = value;
            }
        }

        /// <summary>
        /// Empties every slot and sets the count to zero, but leaves the selected id, the highlight
        /// and the movePicture mode as they were.
        /// </summary>
        public void removeAllPicturesFromClipboard()
        {
            try
            {
                foreach (ImaViewer viewer in this._clipboardViewers)
                {
                    if (viewer.Tag != null)
                    {
                        viewer.Tag = null;
                        viewer.ClearImage();
                    }
                }
                this._numberImagesInClipboard = 0;
            }
            catch (Exception exception)
            {
                this._logger.LogErr("FormEditPagePanel: Error removing all pictures from clipboard!" + exception + exception.StackTrace);
            }
        }

        /// <summary>
        /// Full at three, the same number as the slots, using the counter rather than the Tags.
        /// </summary>
        public bool isClipboardFull()
        {
            return (this._numberImagesInClipboard >= _maxNumberImagesInClipboard);
        }

        public bool isClipboardEmpty()
        {
            return (this._numberImagesInClipboard == 0);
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
        /// Turns the screen point into a form-relative one by subtracting the form's outer bounds,
        /// then tests it against each viewer's bounds. Example: form at (704,81) and a drop at
        /// (800,560) gives (96,479), inside the top-left viewer's (55,460,93,93). Returns the first
        /// slot that matches, or null and false.
        /// </summary>
        private bool isOverClipboardCell(Point screenDropPoint, out ImaViewer whatCell)
        {
            try
            {
                screenDropPoint.X -= base.Bounds.X;
                screenDropPoint.Y -= base.Bounds.Y;
                foreach (ImaViewer viewer in this._clipboardViewers)
                {
                    if (viewer.Bounds.Contains(screenDropPoint))
                    {
                        whatCell = viewer;
                        return true;
                    }
                }
                whatCell = null;
                return false;
            }
            catch (Exception exception)
            {
                this._logger.LogErr("FormEditPagePanel: Error figuring out if we dragged an image over a clipboard cell!" + exception + exception.StackTrace);
                whatCell = null;
                return false;
            }
        }

        /// <summary>
        /// Scans from the last slot backwards, so bottom-left is picked before top-right and
        /// top-right before top-left; nothing happens when the count says the clipboard is empty.
        /// </summary>
        public void SelectClipboardImage()
        {
            if (!this.isClipboardEmpty())
            {
                for (int i = this._clipboardViewers.Length - 1; i >= 0; i--)
                {
                    if (this._clipboardViewers[i].Tag != null)
                    {
                        this.selectClipboardImage(this._clipboardViewers[i], this._clipboardBackgrounds[i]);
                        return;
                    }
                }
            }
        }

        public Point Position
        {
            set
            {
                this._dropPosition = value;
            }
        }

        /// <summary>
        /// The previewer area is checked before the scroller, so a point inside both is treated as
        /// a preview drop. The image leaves the clipboard only when the controller accepts it and
        /// the page index is not 0: for the previewer that is CurrentPreviewPage, for the scroller
        /// the selectedPageIndex it returns. A drop outside both areas leaves the result null, so
        /// nothing is removed and no warning is shown.
        /// </summary>
        public void WasLetGo(DragWindow dw)
        {
            bool? nullable = null;
            int selectedPageIndex = 0;
            ImaViewer viewer = new ImaViewer();
            Rectangle previewerBounds = this._controller.previewerBounds;
            if (previewerBounds.Contains(this._dropPosition))
            {
                nullable = new bool?(this._controller2.AddPictureToPageLargePreview((string)dw.Tag, this._dropPosition, out selectedPageIndex));
                if (nullable.HasValue && nullable.Value && (this._controller.CurrentPreviewPage != 0))
                {
                    this.removePictureFromClipboard((string)dw.Tag);
                }
            }
            else if (this._controller.scrollerBounds.Contains(this._dropPosition))
            {
                nullable = new bool?(this._controller2.AddPictureToPageOnSmoothScroller((string)dw.Tag, this._dropPosition, out selectedPageIndex));
                if (nullable.HasValue && nullable.Value && (selectedPageIndex != 0))
                {
                    this.removePictureFromClipboard((string)dw.Tag);
                }
            }
            // Resets the drop point and disposes the drag window so that the next press on a slot
            // builds a fresh one.
            this._dropPosition = new Point(0, 0);
            if (this._dragWindow != null)
            {
                this._dragWindow.Dispose();
                this._dragWindow = null;
            }
            // A refused drop shows the max-pictures warning only when CurrentPreviewPage is not 0;
            // this test uses the previewer's page even for scroller drops.
            if ((nullable.HasValue == true) && !nullable.Value && (this._controller.CurrentPreviewPage != 0))
            {
                this._controller.ShowMaxPicturesPerPageWarning(this);
            }
            // Cleared last so that a new drag can only start after this drop is fully handled.
            this.addingPicture = false;
        }

        public delegate void ZoomPanPropertiesReadyHandler();
    }
}
