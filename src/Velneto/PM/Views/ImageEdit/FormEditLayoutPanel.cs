/*
 * Shows a column of kiosk image buttons at the right edge of the primary screen for editing a
 * page's layout. Every button click sends that button's Tag to the IEditLayoutPanel controller
 * through any_button_Click, and the controller drives the panel back through the enable setters.
 * The two-argument constructor also reads per-button keys from configuration and applies them to
 * the first button/label pairs. Pressing OK reports the close to the controller and only hides the
 * panel.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;

using Velneto.PM.MIKEObjects; 

namespace Velneto.PM.Views.ImageEdit
{
	/// <summary>
	/// This is a panel that allows users to perform layout edits on a page of a composition.
	/// </summary>
    public class FormEditLayoutPanel : KioskPanelBase
    {
		#region Delegates

        private delegate void MoreEditsDelegate();
        private delegate void AutoEnhanceDelegate();
		public delegate void ZoomPanPropertiesReadyHandler();

        #endregion // Delegates

        /// <summary>
        /// Logging helper that will log any events. 
        /// </summary>
        private LoggingHelper _logger;

        #region Private Members
        private System.ComponentModel.IContainer components;
        private TransparentLabel addPageLbl;
        private TransparentLabel changeBackgroundLbl;
		private ImageButton UnShufflePictures;
		private ImageButton ShufflePictures;
		private TransparentLabel deletePictureLbl;
		private ImageButton MakePictureBigger;
		private TransparentLabel getMorePicturesLbl;
		private ImageButton makePictureSmaller;
		protected IProductItem _dragImage;

		/// <summary>
		/// Filled only by CreateButtonLists, so both arrays stay null when the one-argument
		/// constructor is used. Index i of each array is one button and its caption label.
		/// </summary>
		private ImageButton [] panelButtons;
		private TransparentLabel [] panelLabels;

		private IEditLayoutPanel _controller;
        private ImageButton DeletePicture;
        private ImageButton AddText;
        private ImageButton EditPicture;
        private ImageButton Rotate;
		private TransparentLabel transparentLabel2;
        private TransparentLabel transparentLabel3;
        private TransparentLabel transparentLabel4;
        private TransparentLabel transparentLabel5;

        private const int _maxNumberImagesInClipboard = 3;

        public bool IsEditing
        {
            get { return _isEditing; }
            set { _isEditing = value; }
        }

        private bool _isEditing = false;

        /// <summary>
        /// _buttonNames holds configuration section names; the other three lists receive values in
        /// the same order, so index i in each belongs to _buttonNames[i].
        /// </summary>
        ArrayList _buttonNames = new ArrayList();
        ArrayList _buttonLabelNames = new ArrayList();
        ArrayList _buttonDatabaseNames = new ArrayList();
        ArrayList _buttonUserModes = new ArrayList();

        private bool _showAddPageButton = true;
        /// <summary>
        /// Write-only: hides or shows the UnShufflePictures button and its label together, changing
        /// visibility but not Enabled. The controls must already exist, which is true after either
        /// constructor returns.
        /// </summary>
        public bool showAddPageButton
        {
            set
            {
                _showAddPageButton = value;
                UnShufflePictures.Visible = _showAddPageButton;
                addPageLbl.Visible = _showAddPageButton;
            }
        }
        
        #endregion
        


        public FormEditLayoutPanel(IEditLayoutPanel controller)
        {            
			_controller =  controller;
            _logger = new LoggingHelper("FormEditPagePanel");
            InitializeComponent();
            // Re-applied here because the controls do not exist until InitializeComponent has run.
            UnShufflePictures.Visible = _showAddPageButton;
            addPageLbl.Visible = _showAddPageButton;

            // Overrides the designer location so the panel sits flush with the right edge of the
            // primary screen at y = 81. For example, a 1024-pixel-wide screen and a 320-pixel-wide
            // panel give x = 704.
            Location = new System.Drawing.Point(Screen.PrimaryScreen.Bounds.Width - this.Width, 81);
            setTitle = "EditPanel.EditPage";
        }


        /// <summary>
        /// This constructor uses the button names passed in to load the button keys from configuration.
        /// </summary>
        /// <param name="controller"></param>
        /// <param name="ButtonNames"></param>
        public FormEditLayoutPanel(IEditLayoutPanel controller, ArrayList ButtonNames)
        {
            _controller = controller;
            // Keeps the caller's list reference, replacing the empty list created at field
            // initialization.
            _buttonNames = ButtonNames;            
            _logger = new LoggingHelper("FormEditPagePanel");
            InitializeComponent();
            UnShufflePictures.Visible = _showAddPageButton;
            addPageLbl.Visible = _showAddPageButton;

            Location = new System.Drawing.Point(Screen.PrimaryScreen.Bounds.Width - this.Width, 81);
            // Must follow InitializeComponent, since it copies control references into the arrays
            // and would otherwise store nulls.
            CreateButtonLists();
            setTitle = "EditPanel.EditPage";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region private methods

        /// <summary>
        /// Creates the button array list for this panel.
        /// </summary>
        private void CreateButtonLists()
        {
            // The pairing is by position: _buttonNames[0] configures ShufflePictures and
            // changeBackgroundLbl, and _buttonNames[1] configures UnShufflePictures and
            // addPageLbl.
            panelLabels = new TransparentLabel[]
            {
                changeBackgroundLbl, addPageLbl
            };

            panelButtons = new ImageButton[]
            {
                ShufflePictures, UnShufflePictures
            };

            // With fewer than two names, the indexed reads below throw. The catch logs the error,
            // so construction still completes, with keys applied so far kept and the designer keys
            // left on the rest. Names beyond the second are read but never applied.
            try
            {
                //Load the Array List with the Database Key
                for (int i = 0; i < _buttonNames.Count; i++)
                {
                    // Name of Label: Database Key for label. ex: FormEditPanel.ChangeBackground
                    _buttonLabelNames.Add(Velneto.RetailPlatform.Config.Cfg.GetString(@"EditPanelButtons\" + _buttonNames[i].ToString(), "LabelTextKey", ""));

                    //Name of the Container
                    _buttonDatabaseNames.Add(Velneto.RetailPlatform.Config.Cfg.GetString(@"EditPanelButtons\" + _buttonNames[i].ToString(), "DatabaseKey", ""));

                    //User Mode available for button
                    _buttonUserModes.Add(Velneto.RetailPlatform.Config.Cfg.GetString(@"EditPanelButtons\" + _buttonNames[i].ToString(), "UserMode", ""));
                }

                //Apply the keys to the panel buttons and labels
                for (int i = 0; i < panelButtons.Length; i++)
                {
                    // Replaces the DatabaseKey set by the designer.
                    panelButtons[i].DatabaseKey = _buttonDatabaseNames[i].ToString();
                    panelLabels[i].TextDatabaseKey = _buttonLabelNames[i].ToString();
                }
            }
            catch (Exception objException)
            {
                _logger.LogErr("FormEditPagePanel: Error Creating Button List!" + objException + objException.StackTrace);
            }
        }
        #endregion

        #region component designer generic code
        
        /// <summary>
        /// Lays out eight 79x79 buttons in two columns, each with a label beneath. Each button's
        /// Tag is set to its Name, and that Name becomes the command string sent to the controller.
        /// </summary>
        private void InitializeComponent()
        {
			this.makePictureSmaller = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.MakePictureBigger = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.UnShufflePictures = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.ShufflePictures = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.getMorePicturesLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.deletePictureLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.addPageLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.changeBackgroundLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.DeletePicture = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.AddText = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.EditPicture = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.Rotate = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.transparentLabel2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabel3 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabel4 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabel5 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // makePictureSmaller
            // 
            this.makePictureSmaller.DatabaseKey = "FormBorderCompositionEditPanel2.PictureSmaller";
            this.makePictureSmaller.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk0;
            this.makePictureSmaller.Hilighted = false;
            this.makePictureSmaller.IdentifierForControl = null;
            this.makePictureSmaller.Location = new System.Drawing.Point(192, 283);
            this.makePictureSmaller.Name = "MakePictureSmaller";
            this.makePictureSmaller.Size = new System.Drawing.Size(79, 79);
			this.makePictureSmaller.StaticContentControl = true;
            this.makePictureSmaller.TabIndex = 73;
            this.makePictureSmaller.Tag = this.makePictureSmaller.Name;
            this.makePictureSmaller.Text = "MakePictureSmaller";
            this.makePictureSmaller.TextAlignLocked = false;
            this.makePictureSmaller.TextColorKey = null;
            this.makePictureSmaller.TextDatabaseKey = null;
            this.makePictureSmaller.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk0;
            this.makePictureSmaller.TextMargin = 0;
            this.makePictureSmaller.TextOpacity = ((System.Byte)(255));
            this.makePictureSmaller.TextTrimming = System.Drawing.StringTrimming.Word;
            this.makePictureSmaller.TextUseParentText = false;
            this.makePictureSmaller.Trimming = System.Drawing.StringTrimming.Word;
            this.makePictureSmaller.Click += new System.EventHandler(this.any_button_Click);
            // 
            // MakePictureBigger
            // 
            this.MakePictureBigger.DatabaseKey = "FormBorderCompositionEditPanel2.PictureBigger";
            this.MakePictureBigger.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk0;
            this.MakePictureBigger.Hilighted = false;
            this.MakePictureBigger.IdentifierForControl = null;
            this.MakePictureBigger.Location = new System.Drawing.Point(43, 283);
            this.MakePictureBigger.Name = "MakePictureBigger";
            this.MakePictureBigger.Size = new System.Drawing.Size(79, 79);
			this.MakePictureBigger.StaticContentControl = true;
            this.MakePictureBigger.TabIndex = 71;
            this.MakePictureBigger.Tag = this.MakePictureBigger.Name;
            this.MakePictureBigger.Text = "MakePictureBigger";
            this.MakePictureBigger.TextAlignLocked = false;
            this.MakePictureBigger.TextColorKey = null;
            this.MakePictureBigger.TextDatabaseKey = null;
            this.MakePictureBigger.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk0;
            this.MakePictureBigger.TextMargin = 0;
            this.MakePictureBigger.TextOpacity = ((System.Byte)(255));
            this.MakePictureBigger.TextTrimming = System.Drawing.StringTrimming.Word;
            this.MakePictureBigger.TextUseParentText = false;
            this.MakePictureBigger.Trimming = System.Drawing.StringTrimming.Word;
            this.MakePictureBigger.Click += new System.EventHandler(this.any_button_Click);
            // 
            // UnShufflePictures
            // 
            this.UnShufflePictures.AutoClickDelay = 250;
            this.UnShufflePictures.AutoClicksPerSecond = 4F;
            this.UnShufflePictures.DatabaseKey = "FormBorderCompositionEditPanel2.Shuffle";
            this.UnShufflePictures.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk0;
            this.UnShufflePictures.Hilighted = false;
            this.UnShufflePictures.IdentifierForControl = null;
            this.UnShufflePictures.Location = new System.Drawing.Point(192, 155);
            this.UnShufflePictures.Name = "UnShufflePictures";
            this.UnShufflePictures.Size = new System.Drawing.Size(79, 79);
			this.UnShufflePictures.StaticContentControl = true;
            this.UnShufflePictures.TabIndex = 66;
            this.UnShufflePictures.Tag = this.UnShufflePictures.Name;
            this.UnShufflePictures.Text = "UnShufflePictures";
            this.UnShufflePictures.TextAlignLocked = false;
            this.UnShufflePictures.TextColorKey = null;
            this.UnShufflePictures.TextDatabaseKey = null;
            this.UnShufflePictures.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk0;
            this.UnShufflePictures.TextMargin = 0;
            this.UnShufflePictures.TextOpacity = ((System.Byte)(255));
            this.UnShufflePictures.TextTrimming = System.Drawing.StringTrimming.Word;
            this.UnShufflePictures.TextUseParentText = false;
            this.UnShufflePictures.Trimming = System.Drawing.StringTrimming.Word;
            this.UnShufflePictures.Click += new System.EventHandler(this.any_button_Click);
            // 
            // ShufflePictures
            // 
            this.ShufflePictures.AutoClickDelay = 250;
            this.ShufflePictures.AutoClicksPerSecond = 4F;
            this.ShufflePictures.DatabaseKey = "FormBorderCompositionEditPanel2.Shuffle";
            this.ShufflePictures.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk0;
            this.ShufflePictures.Hilighted = false;
            this.ShufflePictures.IdentifierForControl = null;
            this.ShufflePictures.Location = new System.Drawing.Point(47, 155);
            this.ShufflePictures.Name = "ShufflePictures";
            this.ShufflePictures.Size = new System.Drawing.Size(79, 79);
			this.ShufflePictures.StaticContentControl = true;
            this.ShufflePictures.TabIndex = 65;
            this.ShufflePictures.Tag = this.ShufflePictures.Name;
            this.ShufflePictures.Text = "ShufflePictures";
            this.ShufflePictures.TextAlignLocked = false;
            this.ShufflePictures.TextColorKey = null;
            this.ShufflePictures.TextDatabaseKey = null;
            this.ShufflePictures.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk0;
            this.ShufflePictures.TextMargin = 0;
            this.ShufflePictures.TextOpacity = ((System.Byte)(255));
            this.ShufflePictures.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ShufflePictures.TextUseParentText = false;
            this.ShufflePictures.Trimming = System.Drawing.StringTrimming.Word;
            this.ShufflePictures.Click += new System.EventHandler(this.any_button_Click);
            // 
            // getMorePicturesLbl
            // 
            this.getMorePicturesLbl.DatabaseKey = "FormBorderCompositionEditPanel2.SmallerPicture";
            this.getMorePicturesLbl.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.getMorePicturesLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk4;
            this.getMorePicturesLbl.ForeColor = System.Drawing.Color.White;
            this.getMorePicturesLbl.IdentifierForControl = null;
            this.getMorePicturesLbl.Location = new System.Drawing.Point(160, 368);
            this.getMorePicturesLbl.Name = "makePictureSmallerLbl";
            this.getMorePicturesLbl.Size = new System.Drawing.Size(136, 40);
			this.getMorePicturesLbl.StaticContentControl = true;
            this.getMorePicturesLbl.TabIndex = 74;
            this.getMorePicturesLbl.Text = "makePictureSmallerLbl";
            this.getMorePicturesLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.getMorePicturesLbl.TextAlignLocked = false;
            this.getMorePicturesLbl.TextColorKey = null;
            this.getMorePicturesLbl.TextDatabaseKey = "FormBorderCompositionEditPanel2.SmallerPicture";
            this.getMorePicturesLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk4;
            this.getMorePicturesLbl.TextMargin = 0;
            this.getMorePicturesLbl.TextOpacity = ((System.Byte)(255));
            this.getMorePicturesLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.getMorePicturesLbl.TextUseParentText = true;
            this.getMorePicturesLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // deletePictureLbl
            // 
            this.deletePictureLbl.DatabaseKey = "FormBorderCompositionEditPanel2.BiggerPicture";
            this.deletePictureLbl.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.deletePictureLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk4;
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
            this.deletePictureLbl.TextDatabaseKey = "FormBorderCompositionEditPanel2.BiggerPicture";
            this.deletePictureLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk4;
            this.deletePictureLbl.TextMargin = 0;
            this.deletePictureLbl.TextOpacity = ((System.Byte)(255));
            this.deletePictureLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.deletePictureLbl.TextUseParentText = true;
            this.deletePictureLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // addPageLbl
            // 
            this.addPageLbl.DatabaseKey = "FormBorderCompositionEditPanel2.UnShuffle";
            this.addPageLbl.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.addPageLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk4;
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
            this.addPageLbl.TextDatabaseKey = "FormBorderCompositionEditPanel2.UnShuffle";
            this.addPageLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk4;
            this.addPageLbl.TextMargin = 0;
            this.addPageLbl.TextOpacity = ((System.Byte)(255));
            this.addPageLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.addPageLbl.TextUseParentText = true;
            this.addPageLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // changeBackgroundLbl
            // 
            this.changeBackgroundLbl.DatabaseKey = "FormBorderCompositionEditPanel2.Shuffle";
            this.changeBackgroundLbl.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.changeBackgroundLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk4;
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
            this.changeBackgroundLbl.TextDatabaseKey = "FormBorderCompositionEditPanel2.Shuffle";
            this.changeBackgroundLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk4;
            this.changeBackgroundLbl.TextMargin = 0;
            this.changeBackgroundLbl.TextOpacity = ((System.Byte)(255));
            this.changeBackgroundLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.changeBackgroundLbl.TextUseParentText = true;
            this.changeBackgroundLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // DeletePicture
            // 
            this.DeletePicture.DatabaseKey = "FormBorderCompositionEditPanel2.RemovePicture";
            this.DeletePicture.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk0;
            this.DeletePicture.Hilighted = false;
            this.DeletePicture.IdentifierForControl = null;
            this.DeletePicture.Location = new System.Drawing.Point(192, 539);
            this.DeletePicture.Name = "DeletePicture";
            this.DeletePicture.Size = new System.Drawing.Size(79, 79);
			this.DeletePicture.StaticContentControl = true;
            this.DeletePicture.TabIndex = 90;
            this.DeletePicture.Tag = this.DeletePicture.Name;
            this.DeletePicture.Text = "DeletePicture";
            this.DeletePicture.TextAlignLocked = false;
            this.DeletePicture.TextColorKey = null;
            this.DeletePicture.TextDatabaseKey = null;
            this.DeletePicture.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk0;
            this.DeletePicture.TextMargin = 0;
            this.DeletePicture.TextOpacity = ((System.Byte)(255));
            this.DeletePicture.TextTrimming = System.Drawing.StringTrimming.Word;
            this.DeletePicture.TextUseParentText = false;
            this.DeletePicture.Trimming = System.Drawing.StringTrimming.Word;
            this.DeletePicture.Click += new System.EventHandler(this.any_button_Click);
            // 
            // AddText
            // 
            this.AddText.DatabaseKey = "FormBorderCompositionEditPanel2.AddText";
            this.AddText.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk0;
            this.AddText.Hilighted = false;
            this.AddText.IdentifierForControl = null;
            this.AddText.Location = new System.Drawing.Point(43, 539);
            this.AddText.Name = "AddText";
            this.AddText.Size = new System.Drawing.Size(79, 79);
			this.AddText.StaticContentControl = true;
            this.AddText.TabIndex = 88;
            this.AddText.Tag = this.AddText.Name;
            this.AddText.Text = "AddText";
            this.AddText.TextAlignLocked = false;
            this.AddText.TextColorKey = null;
            this.AddText.TextDatabaseKey = null;
            this.AddText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk0;
            this.AddText.TextMargin = 0;
            this.AddText.TextOpacity = ((System.Byte)(255));
            this.AddText.TextTrimming = System.Drawing.StringTrimming.Word;
            this.AddText.TextUseParentText = false;
            this.AddText.Trimming = System.Drawing.StringTrimming.Word;
            this.AddText.Click += new System.EventHandler(this.any_button_Click);
            // 
            // EditPicture
            // 
            this.EditPicture.AutoClickDelay = 250;
            this.EditPicture.AutoClicksPerSecond = 4F;
            this.EditPicture.DatabaseKey = "FormBorderCompositionEditPanel2.EditPicture";
            this.EditPicture.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk0;
            this.EditPicture.Hilighted = false;
            this.EditPicture.IdentifierForControl = null;
            this.EditPicture.Location = new System.Drawing.Point(192, 411);
            this.EditPicture.Name = "EditPicture";
            this.EditPicture.Size = new System.Drawing.Size(79, 79);
			this.EditPicture.StaticContentControl = true;
            this.EditPicture.TabIndex = 85;
            this.EditPicture.Tag = this.EditPicture.Name;
            this.EditPicture.Text = "EditPicture";
            this.EditPicture.TextAlignLocked = false;
            this.EditPicture.TextColorKey = null;
            this.EditPicture.TextDatabaseKey = null;
            this.EditPicture.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk0;
            this.EditPicture.TextMargin = 0;
            this.EditPicture.TextOpacity = ((System.Byte)(255));
            this.EditPicture.TextTrimming = System.Drawing.StringTrimming.Word;
            this.EditPicture.TextUseParentText = false;
            this.EditPicture.Trimming = System.Drawing.StringTrimming.Word;
            this.EditPicture.Click += new System.EventHandler(this.any_button_Click);
            // 
            // Rotate
            // 
            this.Rotate.AutoClickDelay = 250;
            this.Rotate.AutoClicksPerSecond = 4F;
            this.Rotate.DatabaseKey = "FormBorderCompositionEditPanel2.Rotate";
            this.Rotate.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk0;
            this.Rotate.Hilighted = false;
            this.Rotate.IdentifierForControl = null;
            this.Rotate.Location = new System.Drawing.Point(47, 411);
            this.Rotate.Name = "Rotate";
            this.Rotate.Size = new System.Drawing.Size(79, 79);
			this.Rotate.StaticContentControl = true;
            this.Rotate.TabIndex = 84;
            this.Rotate.Tag = this.Rotate.Name;
            this.Rotate.Text = "Rotate";
            this.Rotate.TextAlignLocked = false;
            this.Rotate.TextColorKey = null;
            this.Rotate.TextDatabaseKey = null;
            this.Rotate.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk0;
            this.Rotate.TextMargin = 0;
            this.Rotate.TextOpacity = ((System.Byte)(255));
            this.Rotate.TextTrimming = System.Drawing.StringTrimming.Word;
            this.Rotate.TextUseParentText = false;
            this.Rotate.Trimming = System.Drawing.StringTrimming.Word;
            this.Rotate.Click += new System.EventHandler(this.any_button_Click);
            // 
            // transparentLabel2
            // 
            this.transparentLabel2.DatabaseKey = "PhotoBook.DeltePicture";
            this.transparentLabel2.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.transparentLabel2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk4;
            this.transparentLabel2.ForeColor = System.Drawing.Color.White;
            this.transparentLabel2.IdentifierForControl = null;
            this.transparentLabel2.Location = new System.Drawing.Point(160, 624);
            this.transparentLabel2.Name = "transparentLabel2";
            this.transparentLabel2.Size = new System.Drawing.Size(136, 40);
			this.transparentLabel2.StaticContentControl = true;
            this.transparentLabel2.TabIndex = 91;
            this.transparentLabel2.Text = "GetMorePicturesLbl";
            this.transparentLabel2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.transparentLabel2.TextAlignLocked = false;
            this.transparentLabel2.TextColorKey = null;
            this.transparentLabel2.TextDatabaseKey = "PhotoBook.DeltePicture";
            this.transparentLabel2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk4;
            this.transparentLabel2.TextMargin = 0;
            this.transparentLabel2.TextOpacity = ((System.Byte)(255));
            this.transparentLabel2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel2.TextUseParentText = true;
            this.transparentLabel2.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // transparentLabel3
            // 
            this.transparentLabel3.DatabaseKey = "FormBorderCompositionEditPanel2.AddText";
            this.transparentLabel3.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.transparentLabel3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk4;
            this.transparentLabel3.ForeColor = System.Drawing.Color.White;
            this.transparentLabel3.IdentifierForControl = null;
            this.transparentLabel3.Location = new System.Drawing.Point(20, 624);
            this.transparentLabel3.Name = "transparentLabel3";
            this.transparentLabel3.Size = new System.Drawing.Size(133, 40);
			this.transparentLabel3.StaticContentControl = true;
            this.transparentLabel3.TabIndex = 89;
            this.transparentLabel3.Text = "DeletePictureLbl";
            this.transparentLabel3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.transparentLabel3.TextAlignLocked = false;
            this.transparentLabel3.TextColorKey = null;
            this.transparentLabel3.TextDatabaseKey = "FormBorderCompositionEditPanel2.AddText";
            this.transparentLabel3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk4;
            this.transparentLabel3.TextMargin = 0;
            this.transparentLabel3.TextOpacity = ((System.Byte)(255));
            this.transparentLabel3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel3.TextUseParentText = true;
            this.transparentLabel3.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // transparentLabel4
            // 
            this.transparentLabel4.DatabaseKey = "FormBorderCompositionEditPanel2.EditPicture";
            this.transparentLabel4.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.transparentLabel4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk4;
            this.transparentLabel4.ForeColor = System.Drawing.Color.White;
            this.transparentLabel4.IdentifierForControl = null;
            this.transparentLabel4.Location = new System.Drawing.Point(160, 496);
            this.transparentLabel4.Name = "transparentLabel4";
            this.transparentLabel4.Size = new System.Drawing.Size(137, 46);
			this.transparentLabel4.StaticContentControl = true;
            this.transparentLabel4.TabIndex = 87;
            this.transparentLabel4.Text = "AddPageLbl";
            this.transparentLabel4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.transparentLabel4.TextAlignLocked = false;
            this.transparentLabel4.TextColorKey = null;
            this.transparentLabel4.TextDatabaseKey = "FormBorderCompositionEditPanel2.EditPicture";
            this.transparentLabel4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk4;
            this.transparentLabel4.TextMargin = 0;
            this.transparentLabel4.TextOpacity = ((System.Byte)(255));
            this.transparentLabel4.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel4.TextUseParentText = true;
            this.transparentLabel4.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // transparentLabel5
            // 
            this.transparentLabel5.DatabaseKey = "FormBorderCompositionEditPanel2.Rotate";
            this.transparentLabel5.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.transparentLabel5.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk4;
            this.transparentLabel5.ForeColor = System.Drawing.Color.White;
            this.transparentLabel5.IdentifierForControl = null;
            this.transparentLabel5.Location = new System.Drawing.Point(16, 496);
            this.transparentLabel5.Name = "transparentLabel5";
            this.transparentLabel5.Size = new System.Drawing.Size(137, 46);
			this.transparentLabel5.StaticContentControl = true;
            this.transparentLabel5.TabIndex = 86;
            this.transparentLabel5.Text = "ChangeBackgroundLbl";
            this.transparentLabel5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.transparentLabel5.TextAlignLocked = false;
            this.transparentLabel5.TextColorKey = null;
            this.transparentLabel5.TextDatabaseKey = "FormBorderCompositionEditPanel2.Rotate";
            this.transparentLabel5.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk4;
            this.transparentLabel5.TextMargin = 0;
            this.transparentLabel5.TextOpacity = ((System.Byte)(255));
            this.transparentLabel5.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel5.TextUseParentText = true;
            this.transparentLabel5.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormEditLayoutPanel
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
            this.ClientSize = new System.Drawing.Size(320, 689);
            this.ControlBox = false;
            this.Controls.Add(this.DeletePicture);
            this.Controls.Add(this.AddText);
            this.Controls.Add(this.EditPicture);
            this.Controls.Add(this.Rotate);
            this.Controls.Add(this.transparentLabel2);
            this.Controls.Add(this.transparentLabel3);
            this.Controls.Add(this.transparentLabel4);
            this.Controls.Add(this.transparentLabel5);
            this.Controls.Add(this.makePictureSmaller);
            this.Controls.Add(this.MakePictureBigger);
            this.Controls.Add(this.UnShufflePictures);
            this.Controls.Add(this.ShufflePictures);
            this.Controls.Add(this.getMorePicturesLbl);
            this.Controls.Add(this.deletePictureLbl);
            this.Controls.Add(this.addPageLbl);
            this.Controls.Add(this.changeBackgroundLbl);
            this.Location = new System.Drawing.Point(704, 79);
            this.Name = "FormEditLayoutPanel";
            this.Text = "FormEditPagePanel";
            this.TopMost = true;
            this.Activated += new System.EventHandler(this.FormEditPagePanel_Activated);
            this.Controls.SetChildIndex(this.changeBackgroundLbl, 0);
            this.Controls.SetChildIndex(this.addPageLbl, 0);
            this.Controls.SetChildIndex(this.deletePictureLbl, 0);
            this.Controls.SetChildIndex(this.getMorePicturesLbl, 0);
            this.Controls.SetChildIndex(this.ShufflePictures, 0);
            this.Controls.SetChildIndex(this.UnShufflePictures, 0);
            this.Controls.SetChildIndex(this.MakePictureBigger, 0);
            this.Controls.SetChildIndex(this.makePictureSmaller, 0);
            this.Controls.SetChildIndex(this.transparentLabel5, 0);
            this.Controls.SetChildIndex(this.transparentLabel4, 0);
            this.Controls.SetChildIndex(this.transparentLabel3, 0);
            this.Controls.SetChildIndex(this.transparentLabel2, 0);
            this.Controls.SetChildIndex(this.Rotate, 0);
            this.Controls.SetChildIndex(this.EditPicture, 0);
            this.Controls.SetChildIndex(this.AddText, 0);
            this.Controls.SetChildIndex(this.DeletePicture, 0);
            this.ResumeLayout(false);

        }

        #endregion
        

        #region public methods
        /// <summary>
        /// Overrides base okButton method.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void okButton_Click(object sender, System.EventArgs e)
        {
			// The controller is told before hiding. The form is hidden rather than closed, so the
			// same instance can be shown again.
			_controller.EditLayoutPanelClosed = true;
            Visible = false;
        }

        #endregion


        #region Event handlers
        private void FormEditPagePanel_Activated(object sender, System.EventArgs e)
        {
        }

        #endregion
        

        #region protected methods
        /// <summary>
        /// Sends the clicked button's tag to the controller as a layout edit command.
        /// </summary>
        protected virtual void any_button_Click(object sender, EventArgs e)
        {
			// The cast holds because only ImageButtons subscribe to this handler. The string is
			// the control's Name, not its field name: the makePictureSmaller field sends
			// "MakePictureSmaller".
			ImageButton controlButton = (ImageButton)sender;
			_controller.editLayoutButtonClick(controlButton.Tag.ToString());
        }
        #endregion

        #region Enables and Disables
        /// <summary>
        /// Per-button setters. They can be mixed with SetEditPictureButtonsEnabled, and whichever
        /// call runs last decides the state.
        /// </summary>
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
        /// Toggles five of the eight buttons together. AddText, MakePictureBigger and
        /// makePictureSmaller keep their current state.
        /// </summary>
        public void SetEditPictureButtonsEnabled(bool enabled)
        {
            DeletePicture.Enabled = enabled;
            Rotate.Enabled = enabled;
            EditPicture.Enabled = enabled;
            ShufflePictures.Enabled=enabled;
            UnShufflePictures.Enabled = enabled;
        }



        #endregion
    }
}
