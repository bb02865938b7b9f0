/*
 * Shows a grid of photo thumbnails (six cells in a 3-by-2 layout by default) where the customer
 * sets print quantities, pages through the batch, adds favourite enlargements and then proceeds
 * with the order. The form keeps no order state of its own. Every quantity, total and limit is
 * read from or written to a controller reached through IController, plus optional interfaces that
 * the form probes with `as` casts. KioskViewActivated must run first: it marks the form active,
 * gives the controller the page and thumbnail sizes, subscribes to ThumbnailReady and
 * SelectionResult and shows the first page, while LeavingForm undoes the subscriptions. Thumbnails
 * arrive asynchronously, are moved onto the UI thread and fill the cells one by one. HandleAction
 * runs a chain of checks before handing control back to the controller.
 */
using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;
using Velneto.PM.EnablerManagement;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Velneto.PM.CommonForms;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.Views.Preview
{
	/// <summary>
	/// The grid is shaped by the virtual members ImageCellCount, BottomRowStartsAt,
	/// ImageCellLocation, InstantiateImageCell and InitializeImageCell. They are called from the
	/// constructor while the cells are built, so an override runs before the subclass constructor
	/// body and cannot rely on values assigned there.
	/// </summary>
	[CLSCompliant(false)]
	public class FormBatchSelectTN6 : KpkFormBase, IKioskViewTransition, IKioskViewTransition3, IKioskActionSettings, IKioskVersionLabelSettings
    {
		/// <summary>
		/// Designer container that Dispose releases. InitializeComponent never assigns it, so it
		/// stays null.
		/// </summary>
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// Created only by the ViewSettings constructor; the parameterless constructor leaves it
        /// null.
        /// </summary>
        private LoggingHelper _logger = null;
        #region GUI variables

        protected ImageBox subButtonPlatform;
        protected ImageButton buttonSelectAll;
        protected ImageButton buttonDeselectAll;
        protected ImageButton changeLayoutButton;
        protected ImageButton buttonDoublePrints;
        protected TransparentLabel fav1Label;
        protected ImageButton buttonChangeView1;
        protected ImageButton favEnlarge2Button;
        protected ImageButton favEnlarge1Button;
        private ImageButton buttonPageLeft;
        private ImageButton buttonPageRight;
        private KioskTrackBar trackBar;
        protected OrderInformationFields orderFields;
        protected TransparentLabel labelSelectAll;
        protected TransparentLabel labelDeselectAll;
        protected TransparentLabel labelChangeLayout;
        protected TransparentLabel labelDoublePrints;

		#endregion

        /// <summary>
        /// Backing field for ToggleMode. When true, touching a cell that already has a quantity
        /// sets it back to zero instead of expanding it, and the prints-ordered field is hidden.
        /// </summary>
        private bool _toggleMode = false;
        /// <summary>
        /// Zero-based index of the page on screen; -1 means no page has been shown yet. ShowPage
        /// returns early when asked for the page it already shows, so ForceShowPage and
        /// MediaRemovedRetry first reset this to -1 to make it redraw.
        /// </summary>
        private int _page = -1;
        /// <summary>
        /// Set from the NotifyMinimumPrintLimit attribute. When true, HandleAction also asks
        /// MyController9 whether the system-config minimum is met before going on.
        /// </summary>
        protected bool _notifyMinimumPrintLimit = false;
        /// <summary>
        /// Defaults to true, and only an attribute value of "false" clears it. When true,
        /// HandleAction keeps the customer on the form while prints are over the maximum. When
        /// false it may warn, then proceeds.
        /// </summary>
        private bool _enforceMaxPrints = true;
        /// <summary>
        /// When false, MaximumPrintCountCheck returns at once, and the non-enforcing path of
        /// HandleAction also skips the over-maximum dialog.
        /// </summary>
        private bool _notifyMaxPrints = true;
        /// <summary>
        /// Text key read from the MinimumWarningMessage attribute. When set,
        /// ShowMinimumQuantityNotMetWarning uses it with the controller's RequiredMinimumQuantity
        /// instead of the default message and configured quantity.
        /// </summary>
        private string _minimumWarningMessage = null;
        /// <summary>
        /// Format string for the trackbar position text, loaded from MediaSupport on first use and
        /// then reused.
        /// </summary>
        private string _positionText = null;
        /// <summary>
        /// Absolute thumbnail index that enlargement checks and ContextIndex use. ShowPage sets it
        /// to the page's first index, and a cell touch sets it to that cell's index.
        /// </summary>
        protected int _initialImage = 0;
        protected string _noEnlargementsAudioKey;
        protected string _whatToRender = "product";
        /// <summary>
        /// Set by the page arrow buttons to drop presses that arrive while a page change is
        /// pending. The buttons auto-click at 10 per second. PageChanged clears it once the new
        /// page is handed to the controller.
        /// </summary>
        protected bool _pageChangeInProgress = false;
        /// <summary>
        /// Favourite-enlargement buttons appear only when this is true, read from the
        /// ShowEnlargementsButtons attribute, and the controller also returns a product ID for that
        /// slot.
        /// </summary>
        protected bool _showEnlargementsButtons = false;
        /// <summary>
        /// Copied into each new cell by InitializeImageCell, so it must be read before
        /// CreateImageCells runs.
        /// </summary>
        protected bool _editsButtonVisible = true;
        protected bool _allowAction;
        /// <summary>
        /// True from KioskViewActivated until LeavingForm or KioskViewRemoved. ShowPage,
        /// PageChanged and the controller callbacks do nothing while it is false, so events that
        /// arrive after the form is left do not touch the cells.
        /// </summary>
        protected bool _formActive;
        protected TransparentLabel Fav2Label;
        protected TransparentLabel changeViewLabel;
        private ProgressBar progressBar;
		/// <summary>
		/// One cell per grid position, created once and reused on every page. ShowPage reassigns
		/// each cell's CellIndex to the absolute thumbnail index it now shows.
		/// </summary>
		private IBatchSelectionImageCell3[] _imageCells;

        /// <summary>
        /// Controller cast to the base contract. Most members use it without a null test, so the
        /// controller is expected to implement IController.
        /// </summary>
        private IController MyController
        {
            get
            {
                return Controller as IController;
            }
        }

        /// <summary>
        /// Null when the controller does not implement IController2. HandleAction and
        /// QuantityChanged check `Controller is IController2` before relying on it.
        /// </summary>
        private IController2 MyController2
        {
            get
            {
                return Controller as IController2;
            }
        }

        /// <summary>
        /// Null when the controller lacks IController3. UpdateOrderTotals, the touch handler and
        /// DoThumbnailReadyProcessing call through it directly, while SetVideoMode tests for it
        /// first.
        /// </summary>
        private IController3 MyController3
        {
            get
            {
                return Controller as IController3;
            }
        }

        /// <summary>
        /// Used by HandleAction to compare selectable against selected thumbnails when sizing the
        /// add-more-pictures dialog.
        /// </summary>
        private IController5 MyController5
        {
            get
            {
                return Controller as IController5;
            }
        }


        /// <summary>
        /// Used by HandleAction only when _notifyMinimumPrintLimit is set.
        /// </summary>
        protected IController9 MyController9
        {
            get
            {
                return Controller as IController9;
            }
        }

        protected IController10 MyController10
        {
            get
            {
                return Controller as IController10;
            }
        }

        /// <summary>
        /// Returns null both when the controller lacks IController11 and when it implements it but
        /// reports Interface11Supported false. This lets a controller turn the feature off at run
        /// time. Callers test for null before using it.
        /// </summary>
        protected IController11 MyController11
        {
            get
            {
                IController11 i11 = Controller as IController11;
                if (i11 != null && !i11.Interface11Supported)
                    i11 = null;
                return i11;
            }
        }


        /// <summary>
        /// Reads the per-view options from the navigator's attributes. Boolean options compare the
        /// lower-cased text with "true" or "false", so a missing, empty or other value keeps the
        /// field's initial value. Text options are taken only when non-empty. The order matters:
        /// _editsButtonVisible is read before the cells are created, and ToggleMode is set only
        /// after they exist because its setter walks the cells.
        /// </summary>
        public FormBatchSelectTN6(ViewSettings viewSettings) : base(viewSettings)
        {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            string aString;

            aString = viewSettings.Navigator.GetAttribute("EditsButtonHidden", "");
            if (aString != null && aString.ToLower().Equals("true"))
            {
                _editsButtonVisible = false;
            }
			// Built after InitializeComponent so each cell can be added and brought in front of
			// the designer's controls, and after EditsButtonHidden is read because
			// InitializeImageCell copies _editsButtonVisible into every cell.
			_imageCells = CreateImageCells();

            _logger = new LoggingHelper("FormBatchSelectTN6");

            // The ToggleMode setter loops over ImageCell, so this must stay after _imageCells is
            // created.
            aString = viewSettings.Navigator.GetAttribute("ToggleMode", "");
            if (aString != null && aString.ToLower().Equals("true"))
            {
                ToggleMode = true;
            }

            aString = viewSettings.Navigator.GetAttribute("EnforceMaxPrints", "");
            if (aString != null && aString.ToLower().Equals("false"))
            {
                _enforceMaxPrints = false;
            }
            aString = viewSettings.Navigator.GetAttribute("NotifyMinimumPrintLimit", "");
            if (aString != null && aString.ToLower().Equals("true"))
            {
                _notifyMinimumPrintLimit = true;
            }
            aString = viewSettings.Navigator.GetAttribute("MinimumWarningMessage", "");
            if (aString != null && aString.Length > 0)
            {
                _minimumWarningMessage = aString;
            }
            aString = viewSettings.Navigator.GetAttribute("NoEnlargementsAudioKey", "");
            if (aString != null && aString.Length > 0)
            {
                _noEnlargementsAudioKey = aString;
            }
            // Hides both the change-view button and its caption, so the layout dialog in
            // buttonChangeView1_Click cannot be reached.
            aString = viewSettings.Navigator.GetAttribute("HideChangeViewButtons", "");
            if (aString != null && aString.ToLower().Equals("true"))
            {
                buttonChangeView1.Visible = false;
                changeViewLabel.Visible = false;
            }

            aString = viewSettings.Navigator.GetAttribute("NotifyMaxPrints", "");
            if (aString != null && aString.ToLower().Equals("false"))
            {
                _notifyMaxPrints = false;
            }

            aString = viewSettings.Navigator.GetAttribute("WhatToRender", "");
            if (aString != null && aString.Length > 0)
            {
                _whatToRender = aString;
            }

            // Both page arrows subscribe to the trackbar's ImageChanged event, so they update
            // their own imagery whenever the trackbar's image changes.
            trackBar.ImageChanged += buttonPageLeft.UnderlyingImageChangedHandler;
            trackBar.ImageChanged += buttonPageRight.UnderlyingImageChangedHandler;

            aString = viewSettings.Navigator.GetAttribute("ShowEnlargementsButtons", "");
            if (aString != null && aString.ToLower().Equals("true"))
            {
                _showEnlargementsButtons = true;
            }


            // Hides the select-all and deselect-all buttons with their captions. UpdateOrderTotals
            // still writes the captions' text, which stays hidden.
            aString = viewSettings.Navigator.GetAttribute("HideSelectAllButtons", "");
            if (aString != null && aString.ToLower().Equals("true"))
            {
                buttonSelectAll.Visible = false;
                labelSelectAll.Visible = false;
                buttonDeselectAll.Visible = false;
                labelDeselectAll.Visible = false;
            }
        }

		/// <summary>
		/// Designer-only constructor. It builds the controls but no image cells, no logger and no
		/// options, so the kiosk flow needs the ViewSettings constructor.
		/// </summary>
		public FormBatchSelectTN6()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose, not from the finalizer
			// path, as the standard dispose pattern requires.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.subButtonPlatform = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.buttonSelectAll = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.buttonDeselectAll = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.changeLayoutButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.buttonDoublePrints = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.favEnlarge2Button = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.buttonChangeView1 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.favEnlarge1Button = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.buttonPageLeft = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.buttonPageRight = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.trackBar = new Velneto.RetailPlatform.Gui.WinForm.KioskTrackBar();
            this.orderFields = new Velneto.PM.GUIComponents.OrderInformationFields();
            this.labelSelectAll = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelDeselectAll = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelChangeLayout = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelDoublePrints = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.fav1Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.Fav2Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.changeViewLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // subButtonPlatform
            // 
            this.subButtonPlatform.DatabaseKey = "FormBatchSelectTN.4ButtonPlatform";
            this.subButtonPlatform.Location = new System.Drawing.Point(712, 241);
            this.subButtonPlatform.Name = "subButtonPlatform";
            this.subButtonPlatform.Size = new System.Drawing.Size(312, 277);
            this.subButtonPlatform.TabIndex = 7;
            // 
            // buttonSelectAll
            // 
            this.buttonSelectAll.AutoClickDelay = 10000;
            this.buttonSelectAll.AutoClickEnabled = true;
            this.buttonSelectAll.AutoClicksPerSecond = 0.001F;
            this.buttonSelectAll.DatabaseKey = "FormBatchSelectTN.SelectAll";
            this.buttonSelectAll.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonSelectAll.Hilighted = false;
            this.buttonSelectAll.IdentifierForControl = null;
            this.buttonSelectAll.Location = new System.Drawing.Point(756, 248);
            this.buttonSelectAll.Name = "buttonSelectAll";
            this.buttonSelectAll.Size = new System.Drawing.Size(79, 79);
            this.buttonSelectAll.StaticContentControl = true;
            this.buttonSelectAll.TabIndex = 8;
            this.buttonSelectAll.Text = "imageButton1";
            this.buttonSelectAll.TextAlignLocked = false;
            this.buttonSelectAll.TextColorKey = null;
            this.buttonSelectAll.TextDatabaseKey = null;
            this.buttonSelectAll.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonSelectAll.TextMargin = 0;
            this.buttonSelectAll.TextOpacity = 255;
            this.buttonSelectAll.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonSelectAll.TextUseParentText = false;
            this.buttonSelectAll.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonSelectAll.Click += new System.EventHandler(this.buttonSelectAll_Click);
            this.buttonSelectAll.AutoClick += new System.EventHandler(this.buttonSelectAll_AutoClick);
            // 
            // buttonDeselectAll
            // 
            this.buttonDeselectAll.AutoClickDelay = 10000;
            this.buttonDeselectAll.AutoClickEnabled = true;
            this.buttonDeselectAll.AutoClicksPerSecond = 0.001F;
            this.buttonDeselectAll.DatabaseKey = "FormBatchSelectTN.DeselectAll";
            this.buttonDeselectAll.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonDeselectAll.Hilighted = false;
            this.buttonDeselectAll.IdentifierForControl = null;
            this.buttonDeselectAll.Location = new System.Drawing.Point(901, 248);
            this.buttonDeselectAll.Name = "buttonDeselectAll";
            this.buttonDeselectAll.Size = new System.Drawing.Size(79, 79);
            this.buttonDeselectAll.StaticContentControl = true;
            this.buttonDeselectAll.TabIndex = 9;
            this.buttonDeselectAll.Text = "imageButton1";
            this.buttonDeselectAll.TextAlignLocked = false;
            this.buttonDeselectAll.TextColorKey = null;
            this.buttonDeselectAll.TextDatabaseKey = null;
            this.buttonDeselectAll.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonDeselectAll.TextMargin = 0;
            this.buttonDeselectAll.TextOpacity = 255;
            this.buttonDeselectAll.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonDeselectAll.TextUseParentText = false;
            this.buttonDeselectAll.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonDeselectAll.Click += new System.EventHandler(this.buttonDeselectAll_Click);
            this.buttonDeselectAll.AutoClick += new System.EventHandler(this.buttonDeselectAll_AutoClick);
            // 
            // changeLayoutButton
            // 
            this.changeLayoutButton.DatabaseKey = "FormBatchSelectTN.ChangeLayout";
            this.changeLayoutButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.changeLayoutButton.Hilighted = false;
            this.changeLayoutButton.IdentifierForControl = null;
            this.changeLayoutButton.Location = new System.Drawing.Point(756, 376);
            this.changeLayoutButton.Name = "changeLayoutButton";
            this.changeLayoutButton.Size = new System.Drawing.Size(79, 79);
            this.changeLayoutButton.StaticContentControl = true;
            this.changeLayoutButton.TabIndex = 10;
            this.changeLayoutButton.Text = "imageButton1";
            this.changeLayoutButton.TextAlignLocked = false;
            this.changeLayoutButton.TextColorKey = null;
            this.changeLayoutButton.TextDatabaseKey = null;
            this.changeLayoutButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.changeLayoutButton.TextMargin = 0;
            this.changeLayoutButton.TextOpacity = 255;
            this.changeLayoutButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.changeLayoutButton.TextUseParentText = false;
            this.changeLayoutButton.Trimming = System.Drawing.StringTrimming.Word;
            this.changeLayoutButton.Click += new System.EventHandler(this.changeLayoutButton_Click);
            // 
            // buttonDoublePrints
            // 
            this.buttonDoublePrints.DatabaseKey = "FormBatchSelectTN.DoublePrints";
            this.buttonDoublePrints.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonDoublePrints.Hilighted = false;
            this.buttonDoublePrints.IdentifierForControl = null;
            this.buttonDoublePrints.Location = new System.Drawing.Point(901, 376);
            this.buttonDoublePrints.Name = "buttonDoublePrints";
            this.buttonDoublePrints.Size = new System.Drawing.Size(79, 79);
            this.buttonDoublePrints.StaticContentControl = true;
            this.buttonDoublePrints.TabIndex = 11;
            this.buttonDoublePrints.Text = "imageButton1";
            this.buttonDoublePrints.TextAlignLocked = false;
            this.buttonDoublePrints.TextColorKey = null;
            this.buttonDoublePrints.TextDatabaseKey = null;
            this.buttonDoublePrints.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonDoublePrints.TextMargin = 0;
            this.buttonDoublePrints.TextOpacity = 255;
            this.buttonDoublePrints.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonDoublePrints.TextUseParentText = false;
            this.buttonDoublePrints.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonDoublePrints.Click += new System.EventHandler(this.buttonDoublePrints_Click);
            // 
            // favEnlarge2Button
            // 
            this.favEnlarge2Button.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Button;
            this.favEnlarge2Button.DatabaseKey = "FormBatchSelectTN.FavEnlargement2";
            this.favEnlarge2Button.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.favEnlarge2Button.Hilighted = false;
            this.favEnlarge2Button.IdentifierForControl = null;
            this.favEnlarge2Button.Location = new System.Drawing.Point(829, 531);
            this.favEnlarge2Button.Name = "favEnlarge2Button";
            this.favEnlarge2Button.Size = new System.Drawing.Size(77, 77);
            this.favEnlarge2Button.StaticContentControl = true;
            this.favEnlarge2Button.TabIndex = 12;
            this.favEnlarge2Button.Text = "imageButton1";
            this.favEnlarge2Button.TextAlignLocked = false;
            this.favEnlarge2Button.TextColorKey = null;
            this.favEnlarge2Button.TextDatabaseKey = null;
            this.favEnlarge2Button.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.favEnlarge2Button.TextMargin = 0;
            this.favEnlarge2Button.TextOpacity = 255;
            this.favEnlarge2Button.TextTrimming = System.Drawing.StringTrimming.Word;
            this.favEnlarge2Button.TextUseParentText = false;
            this.favEnlarge2Button.Trimming = System.Drawing.StringTrimming.Word;
            this.favEnlarge2Button.Click += new System.EventHandler(this.favEnlarge2Button_Click);
            // 
            // buttonChangeView1
            // 
            this.buttonChangeView1.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Button;
            this.buttonChangeView1.DatabaseKey = "FormBatchSelectTN.ChangeViews";
            this.buttonChangeView1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonChangeView1.Hilighted = false;
            this.buttonChangeView1.IdentifierForControl = null;
            this.buttonChangeView1.Location = new System.Drawing.Point(926, 531);
            this.buttonChangeView1.Name = "buttonChangeView1";
            this.buttonChangeView1.Size = new System.Drawing.Size(77, 77);
            this.buttonChangeView1.StaticContentControl = true;
            this.buttonChangeView1.TabIndex = 13;
            this.buttonChangeView1.Text = "imageButton1";
            this.buttonChangeView1.TextAlignLocked = false;
            this.buttonChangeView1.TextColorKey = null;
            this.buttonChangeView1.TextDatabaseKey = null;
            this.buttonChangeView1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonChangeView1.TextMargin = 0;
            this.buttonChangeView1.TextOpacity = 255;
            this.buttonChangeView1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonChangeView1.TextUseParentText = false;
            this.buttonChangeView1.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonChangeView1.Click += new System.EventHandler(this.buttonChangeView1_Click);
            // 
            // favEnlarge1Button
            // 
            this.favEnlarge1Button.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Button;
            this.favEnlarge1Button.DatabaseKey = "FormBatchSelectTN.FavEnlargement1";
            this.favEnlarge1Button.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.favEnlarge1Button.Hilighted = false;
            this.favEnlarge1Button.IdentifierForControl = null;
            this.favEnlarge1Button.Location = new System.Drawing.Point(732, 531);
            this.favEnlarge1Button.Name = "favEnlarge1Button";
            this.favEnlarge1Button.Size = new System.Drawing.Size(77, 77);
            this.favEnlarge1Button.StaticContentControl = true;
            this.favEnlarge1Button.TabIndex = 14;
            this.favEnlarge1Button.Text = "imageButton1";
            this.favEnlarge1Button.TextAlignLocked = false;
            this.favEnlarge1Button.TextColorKey = null;
            this.favEnlarge1Button.TextDatabaseKey = null;
            this.favEnlarge1Button.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.favEnlarge1Button.TextMargin = 0;
            this.favEnlarge1Button.TextOpacity = 255;
            this.favEnlarge1Button.TextTrimming = System.Drawing.StringTrimming.Word;
            this.favEnlarge1Button.TextUseParentText = false;
            this.favEnlarge1Button.Trimming = System.Drawing.StringTrimming.Word;
            this.favEnlarge1Button.Click += new System.EventHandler(this.favEnlarge1Button_Click);
            // 
            // buttonPageLeft
            // 
            this.buttonPageLeft.AutoClickEnabled = true;
            this.buttonPageLeft.AutoClicksPerSecond = 10F;
            this.buttonPageLeft.DatabaseKey = "FormBatchSelectTN.PageLeft";
            this.buttonPageLeft.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonPageLeft.Hilighted = false;
            this.buttonPageLeft.IdentifierForControl = null;
            this.buttonPageLeft.Location = new System.Drawing.Point(6, 687);
            this.buttonPageLeft.Name = "buttonPageLeft";
            this.buttonPageLeft.Size = new System.Drawing.Size(53, 76);
            this.buttonPageLeft.StaticContentControl = true;
            this.buttonPageLeft.TabIndex = 15;
            this.buttonPageLeft.Text = "imageButton1";
            this.buttonPageLeft.TextAlignLocked = false;
            this.buttonPageLeft.TextColorKey = null;
            this.buttonPageLeft.TextDatabaseKey = null;
            this.buttonPageLeft.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonPageLeft.TextMargin = 0;
            this.buttonPageLeft.TextOpacity = 255;
            this.buttonPageLeft.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonPageLeft.TextUseParentText = false;
            this.buttonPageLeft.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonPageLeft.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonPageLeft_Click);
            // 
            // buttonPageRight
            // 
            this.buttonPageRight.AutoClickEnabled = true;
            this.buttonPageRight.AutoClicksPerSecond = 10F;
            this.buttonPageRight.DatabaseKey = "FormBatchSelectTN.PageRight";
            this.buttonPageRight.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonPageRight.Hilighted = false;
            this.buttonPageRight.IdentifierForControl = null;
            this.buttonPageRight.Location = new System.Drawing.Point(699, 687);
            this.buttonPageRight.Name = "buttonPageRight";
            this.buttonPageRight.Size = new System.Drawing.Size(53, 76);
            this.buttonPageRight.StaticContentControl = true;
            this.buttonPageRight.TabIndex = 16;
            this.buttonPageRight.Text = "imageButton2";
            this.buttonPageRight.TextAlignLocked = false;
            this.buttonPageRight.TextColorKey = null;
            this.buttonPageRight.TextDatabaseKey = null;
            this.buttonPageRight.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonPageRight.TextMargin = 0;
            this.buttonPageRight.TextOpacity = 255;
            this.buttonPageRight.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonPageRight.TextUseParentText = false;
            this.buttonPageRight.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonPageRight.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonPageRight_Click);
            // 
            // trackBar
            // 
            this.trackBar.BackColor = System.Drawing.Color.White;
            this.trackBar.BarKey = "FormBatchSelectTN.TrackbarBackground";
            this.trackBar.DrawBarToWidth = true;
            this.trackBar.KnobKey = "FormBatchSelectTN.TrackbarKnob";
            this.trackBar.LocalizedCoordsLanguage = "";
            this.trackBar.Location = new System.Drawing.Point(59, 688);
            this.trackBar.Maximum = 100;
            this.trackBar.Minimum = 0;
            this.trackBar.Name = "trackBar";
            this.trackBar.PositionTextBackgroundVisible = true;
            this.trackBar.PositionTextBorderVisible = true;
            this.trackBar.Size = new System.Drawing.Size(640, 64);
            this.trackBar.TabIndex = 17;
            this.trackBar.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.trackBar.Value = 100;
            this.trackBar.ValueModified += new System.EventHandler(this.trackBar_ValueModified);
            this.trackBar.Click += new System.EventHandler(this.trackBar_Click);
            this.trackBar.PositionTextNeeded += new Velneto.RetailPlatform.Gui.WinForm.KioskTrackBar.StringRequest(this.trackBar_PositionTextNeeded);
            // 
            // orderFields
            // 
            this.orderFields.LocalizedCoordsLanguage = "";
            this.orderFields.Location = new System.Drawing.Point(748, 640);
            this.orderFields.MaxSelectable = "";
            this.orderFields.MaxSelectableLabelKey = "OrderInformation.MaxSelectable";
            this.orderFields.MaxSelectableVisible = false;
            this.orderFields.Name = "orderFields";
            this.orderFields.OrderTotal = "";
            this.orderFields.OrderTotalVisible = true;
            this.orderFields.PrintsOrdered = "";
            this.orderFields.PrintsOrderedVisible = true;
            this.orderFields.PrintsRemaining = "";
            this.orderFields.PrintsRemainingVisible = false;
            this.orderFields.setPrintsOrderedLabel = "OrderInformation.PrintsOrdered";
            this.orderFields.setTotalPicturesLabel = "OrderInformation.TotalPictures";
            this.orderFields.Size = new System.Drawing.Size(276, 128);
            this.orderFields.TabIndex = 24;
            this.orderFields.TotalPictures = "";
            this.orderFields.TotalPicturesVisible = true;
            // 
            // labelSelectAll
            // 
            this.labelSelectAll.DatabaseKey = "";
            this.labelSelectAll.Font = new System.Drawing.Font("Arial", 10F);
            this.labelSelectAll.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.labelSelectAll.ForeColor = System.Drawing.Color.White;
            this.labelSelectAll.IdentifierForControl = null;
            this.labelSelectAll.Location = new System.Drawing.Point(727, 325);
            this.labelSelectAll.Name = "labelSelectAll";
            this.labelSelectAll.Size = new System.Drawing.Size(137, 51);
            this.labelSelectAll.StaticContentControl = true;
            this.labelSelectAll.TabIndex = 25;
            this.labelSelectAll.Text = "Select All";
            this.labelSelectAll.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.labelSelectAll.TextAlignLocked = false;
            this.labelSelectAll.TextColorKey = null;
            this.labelSelectAll.TextDatabaseKey = "";
            this.labelSelectAll.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.labelSelectAll.TextMargin = 0;
            this.labelSelectAll.TextOpacity = 255;
            this.labelSelectAll.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelSelectAll.TextUseParentText = true;
            this.labelSelectAll.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelDeselectAll
            // 
            this.labelDeselectAll.DatabaseKey = "";
            this.labelDeselectAll.Font = new System.Drawing.Font("Arial", 10F);
            this.labelDeselectAll.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.labelDeselectAll.ForeColor = System.Drawing.Color.White;
            this.labelDeselectAll.IdentifierForControl = null;
            this.labelDeselectAll.Location = new System.Drawing.Point(872, 325);
            this.labelDeselectAll.Name = "labelDeselectAll";
            this.labelDeselectAll.Size = new System.Drawing.Size(137, 51);
            this.labelDeselectAll.StaticContentControl = true;
            this.labelDeselectAll.TabIndex = 26;
            this.labelDeselectAll.Text = "Deselect All";
            this.labelDeselectAll.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.labelDeselectAll.TextAlignLocked = false;
            this.labelDeselectAll.TextColorKey = null;
            this.labelDeselectAll.TextDatabaseKey = "";
            this.labelDeselectAll.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.labelDeselectAll.TextMargin = 0;
            this.labelDeselectAll.TextOpacity = 255;
            this.labelDeselectAll.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelDeselectAll.TextUseParentText = true;
            this.labelDeselectAll.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelChangeLayout
            // 
            this.labelChangeLayout.DatabaseKey = "FormBatchSelectTN.ChangeLayout";
            this.labelChangeLayout.Font = new System.Drawing.Font("Arial", 10F);
            this.labelChangeLayout.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.labelChangeLayout.ForeColor = System.Drawing.Color.White;
            this.labelChangeLayout.IdentifierForControl = null;
            this.labelChangeLayout.Location = new System.Drawing.Point(727, 453);
            this.labelChangeLayout.Name = "labelChangeLayout";
            this.labelChangeLayout.Size = new System.Drawing.Size(137, 51);
            this.labelChangeLayout.StaticContentControl = true;
            this.labelChangeLayout.TabIndex = 27;
            this.labelChangeLayout.Text = "label";
            this.labelChangeLayout.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.labelChangeLayout.TextAlignLocked = false;
            this.labelChangeLayout.TextColorKey = null;
            this.labelChangeLayout.TextDatabaseKey = "FormBatchSelectTN.ChangeLayout";
            this.labelChangeLayout.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.labelChangeLayout.TextMargin = 0;
            this.labelChangeLayout.TextOpacity = 255;
            this.labelChangeLayout.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelChangeLayout.TextUseParentText = true;
            this.labelChangeLayout.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelDoublePrints
            // 
            this.labelDoublePrints.DatabaseKey = "FormBatchSelectTN.DoublePrints";
            this.labelDoublePrints.Font = new System.Drawing.Font("Arial", 10F);
            this.labelDoublePrints.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.labelDoublePrints.ForeColor = System.Drawing.Color.White;
            this.labelDoublePrints.IdentifierForControl = null;
            this.labelDoublePrints.Location = new System.Drawing.Point(872, 453);
            this.labelDoublePrints.Name = "labelDoublePrints";
            this.labelDoublePrints.Size = new System.Drawing.Size(137, 51);
            this.labelDoublePrints.StaticContentControl = true;
            this.labelDoublePrints.TabIndex = 28;
            this.labelDoublePrints.Text = "label";
            this.labelDoublePrints.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.labelDoublePrints.TextAlignLocked = false;
            this.labelDoublePrints.TextColorKey = null;
            this.labelDoublePrints.TextDatabaseKey = "FormBatchSelectTN.DoublePrints";
            this.labelDoublePrints.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.labelDoublePrints.TextMargin = 0;
            this.labelDoublePrints.TextOpacity = 255;
            this.labelDoublePrints.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelDoublePrints.TextUseParentText = true;
            this.labelDoublePrints.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // fav1Label
            // 
            this.fav1Label.DatabaseKey = "FormBatchSelectTN.PictureView";
            this.fav1Label.Font = new System.Drawing.Font("Arial", 10F);
            this.fav1Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.fav1Label.ForeColor = System.Drawing.Color.White;
            this.fav1Label.IdentifierForControl = null;
            this.fav1Label.Location = new System.Drawing.Point(729, 605);
            this.fav1Label.Name = "fav1Label";
            this.fav1Label.Size = new System.Drawing.Size(86, 39);
            this.fav1Label.StaticContentControl = true;
            this.fav1Label.TabIndex = 29;
            this.fav1Label.Text = "label";
            this.fav1Label.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.fav1Label.TextAlignLocked = false;
            this.fav1Label.TextColorKey = null;
            this.fav1Label.TextDatabaseKey = "FormBatchSelectTN.PictureView";
            this.fav1Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.fav1Label.TextMargin = 0;
            this.fav1Label.TextOpacity = 255;
            this.fav1Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.fav1Label.TextUseParentText = true;
            this.fav1Label.Trimming = System.Drawing.StringTrimming.Word;
            this.fav1Label.Click += new System.EventHandler(this.transparentLabelPictureView_Click);
            // 
            // Fav2Label
            // 
            this.Fav2Label.DatabaseKey = "favLabel2";
            this.Fav2Label.Font = new System.Drawing.Font("Arial", 10F);
            this.Fav2Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.Fav2Label.ForeColor = System.Drawing.Color.White;
            this.Fav2Label.IdentifierForControl = null;
            this.Fav2Label.Location = new System.Drawing.Point(826, 605);
            this.Fav2Label.Name = "Fav2Label";
            this.Fav2Label.Size = new System.Drawing.Size(86, 39);
            this.Fav2Label.StaticContentControl = true;
            this.Fav2Label.TabIndex = 30;
            this.Fav2Label.Text = "label";
            this.Fav2Label.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.Fav2Label.TextAlignLocked = false;
            this.Fav2Label.TextColorKey = null;
            this.Fav2Label.TextDatabaseKey = "favLabel2";
            this.Fav2Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.Fav2Label.TextMargin = 0;
            this.Fav2Label.TextOpacity = 255;
            this.Fav2Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.Fav2Label.TextUseParentText = true;
            this.Fav2Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // changeViewLabel
            // 
            this.changeViewLabel.DatabaseKey = "FormBatchSelectTN.ChangeView";
            this.changeViewLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.changeViewLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.changeViewLabel.ForeColor = System.Drawing.Color.White;
            this.changeViewLabel.IdentifierForControl = null;
            this.changeViewLabel.Location = new System.Drawing.Point(923, 605);
            this.changeViewLabel.Name = "changeViewLabel";
            this.changeViewLabel.Size = new System.Drawing.Size(86, 39);
            this.changeViewLabel.StaticContentControl = true;
            this.changeViewLabel.TabIndex = 31;
            this.changeViewLabel.Text = "changeView";
            this.changeViewLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.changeViewLabel.TextAlignLocked = false;
            this.changeViewLabel.TextColorKey = null;
            this.changeViewLabel.TextDatabaseKey = "FormBatchSelectTN.ChangeView";
            this.changeViewLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.changeViewLabel.TextMargin = 0;
            this.changeViewLabel.TextOpacity = 255;
            this.changeViewLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.changeViewLabel.TextUseParentText = true;
            this.changeViewLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(62, 356);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(630, 33);
            this.progressBar.TabIndex = 8;
            this.progressBar.Visible = false;
            // 
            // FormBatchSelectTN6
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.changeViewLabel);
            this.Controls.Add(this.Fav2Label);
            this.Controls.Add(this.fav1Label);
            this.Controls.Add(this.changeLayoutButton);
            this.Controls.Add(this.buttonDoublePrints);
            this.Controls.Add(this.labelDoublePrints);
            this.Controls.Add(this.labelChangeLayout);
            this.Controls.Add(this.labelDeselectAll);
            this.Controls.Add(this.buttonSelectAll);
            this.Controls.Add(this.labelSelectAll);
            this.Controls.Add(this.buttonPageRight);
            this.Controls.Add(this.orderFields);
            this.Controls.Add(this.buttonPageLeft);
            this.Controls.Add(this.trackBar);
            this.Controls.Add(this.favEnlarge1Button);
            this.Controls.Add(this.buttonChangeView1);
            this.Controls.Add(this.favEnlarge2Button);
            this.Controls.Add(this.buttonDeselectAll);
            this.Controls.Add(this.subButtonPlatform);
            this.Name = "FormBatchSelectTN6";
            this.ShowInTaskbar = false;
            this.Text = "FormBatchSelectTN6";
            this.Controls.SetChildIndex(this.subButtonPlatform, 0);
            this.Controls.SetChildIndex(this.buttonDeselectAll, 0);
            this.Controls.SetChildIndex(this.favEnlarge2Button, 0);
            this.Controls.SetChildIndex(this.buttonChangeView1, 0);
            this.Controls.SetChildIndex(this.favEnlarge1Button, 0);
            this.Controls.SetChildIndex(this.trackBar, 0);
            this.Controls.SetChildIndex(this.buttonPageLeft, 0);
            this.Controls.SetChildIndex(this.orderFields, 0);
            this.Controls.SetChildIndex(this.buttonPageRight, 0);
            this.Controls.SetChildIndex(this.labelSelectAll, 0);
            this.Controls.SetChildIndex(this.buttonSelectAll, 0);
            this.Controls.SetChildIndex(this.labelDeselectAll, 0);
            this.Controls.SetChildIndex(this.labelChangeLayout, 0);
            this.Controls.SetChildIndex(this.labelDoublePrints, 0);
            this.Controls.SetChildIndex(this.buttonDoublePrints, 0);
            this.Controls.SetChildIndex(this.changeLayoutButton, 0);
            this.Controls.SetChildIndex(this.fav1Label, 0);
            this.Controls.SetChildIndex(this.Fav2Label, 0);
            this.Controls.SetChildIndex(this.changeViewLabel, 0);
            this.Controls.SetChildIndex(this.progressBar, 0);
            this.ResumeLayout(false);

        }
		#endregion

        #region IKioskViewTransition Members

        /// <summary>
        /// Runs each time the view is shown. It sets the instruction text, marks the form active,
        /// configures the controller, cells and order fields, then shows the page holding the
        /// initial image. With no thumbnails it explains the problem and backs out.
        /// </summary>
        public virtual void KioskViewActivated()
        {
            StartCheckingForMediaGoneIfNeeded();

            // A controller implementing IController4 can supply its own instruction text key. A
            // null value keeps the current key.
            IController4 ic4 = MyController as IController4;
            if (ic4 != null)
            {
                string instr = ic4.Instructions;
                if (instr != null)
                    MessageTextKey = instr;
            }
            // For the retailer-CD application, "_RetailerCD" is inserted before ".Instructions".
            // For example "X.Instructions" becomes "X_RetailerCD.Instructions". The IndexOf test
            // stops a second activation from inserting it twice.
            if (this.MyController.RetailerCDAppUsed && this.MessageTextKey.IndexOf("_RetailerCD") < 0)
            {
                this.MessageTextKey = this.MessageTextKey.Replace(".Instructions", "_RetailerCD.Instructions");
            }
            // Must be set before ForceShowPage, because ShowPage returns immediately while the
            // form is inactive.
            _formActive = true;

            // Render mode, thumbnail dimension and page size are given to the controller before
            // EnteringForm is called. The page size equals the number of cells, so the
            // controller's pages line up with the grid.
            MyController.WhatToRender = _whatToRender;
            MyController.ThumbnailSize = MaximumImageDimension;
            MyController.PageSize = ImageCellCount;
            MyController.EnteringForm();
            // Each handler is removed before it is added, so repeated activations leave exactly
            // one subscription. Removing a handler that is not attached does nothing.
            this.MyController.ThumbnailReady -= new ThumbNailReadyHandler(this.MyController_ThumbnailReady);
            this.MyController.ThumbnailReady += new ThumbNailReadyHandler(this.MyController_ThumbnailReady);
            this.MyController.SelectionResult -= new FormBatchSelectTN6.SelectionResultHandler(this.MyController_SelectionResult);
            this.MyController.SelectionResult += new FormBatchSelectTN6.SelectionResultHandler(this.MyController_SelectionResult);
            // A default maximum for every cell. ShowPage and the touch handler overwrite it per
            // cell from the product type.
            for (int index = 0; index < ImageCellCount; index++)
            {
                this.ImageCell[index].MaximumQuantity = MyController.MaximumPrintCount;
            }
            orderFields.OrderTotalVisible = MyController.ShowOrderTotal;
            orderFields.PrintsRemainingVisible = MyController.ShowPrintsRemaining;
            orderFields.MaxSelectableVisible = MyController.ShowMaxSelectable;
            orderFields.MaxSelectableLabelKey = MyController.MaxSelectableLabelKey;
            orderFields.setTotalPicturesLabel = MyController.TotalPicturesLabel;
            // IController6 is optional. Without it the designer's prints-ordered label key stays.
            IController6 imController = this.MyController as IController6;
            if (imController != null)
                orderFields.setPrintsOrderedLabel = imController.PrintsOrderedLabel;
            this.DoublePrintsButtonVisible();
            this.ChangeLayoutButtonVisible();
            UpdateOrderTotals();
            // The first page shown is the one containing InitialDisplayImageIndex. For example,
            // index 14 with 6 cells gives page 2, which shows thumbnails 12 to 17.
            if (MyController.NumberOfThumbnails > 0)
            {
                int index = MyController.InitialDisplayImageIndex;
                ForceShowPage(index / ImageCellCount);
                _initialImage = index;
                this.PlayAudio();
            }
            else
            {
                // The second button, whose index is 1, is offered only when the controller
                // supports a directory listing. After the dialogs, NoImagesFound is queued with
                // BeginInvoke, so leaving and going back happen after activation returns rather
                // than inside it.
                string buttons = "Dialog.Button.OK,FormOrderSummary.ReviewItems";
                if (!MyController.SupportsDirListing) // retailerCD
                    buttons = "Dialog.Button.OK";
                _logger.LogWarn("No valid images - backing up");
                KioskMessageBox messageBox = new KioskMessageBox();
                messageBox.TextColor = Color.White;
                messageBox.LabelDatabaseKeys = "Common.OK,Common.CheckMedia";
                messageBox.ButtonDatabaseKeys = buttons;
                messageBox.MessageDatabaseKey = "FormCheckForImages.Failure.NoImagesFound";
                messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                messageBox.ShowDialog();
                if (messageBox.ButtonPressed == 1) // show the directory listing for customer
                {
                    FormViewFileList viewList = new FormViewFileList();
                    viewList.LabelDatabaseKeys = "Common.OK";
                    viewList.ButtonDatabaseKeys = "Dialog.Button.OK";
                    viewList.messageLabel.Items.Clear();
                    // DirListing is one string with entries separated by ';'. Each entry becomes
                    // one line of the list dialog.
                    string[] explodedList = MyController.DirListing().ToString().Split(';');
                    foreach (string item in explodedList)
                    {
                        viewList.messageLabel.Items.Add(item);
                    }

                    viewList.BackgroundDatabaseKey = "Dialog.Background.Alert";
                    viewList.ShowDialog();
                }
                // Queue other event processing after form's load
                this.BeginInvoke(new NoImagesFoundDelegate(this.NoImagesFound));
            }

            // Without enlargements, each cell's edits button gets the no-enlargements image and
            // IController6's label if present, and the favourite buttons are hidden. With
            // enlargements, the favourite buttons are shown unless the initial image has already
            // reached its enlargement limit.
            if (!MyController.EnlargementsEnabled)
            {
                string buttonKey = "FormBatchSelectTN.Edits";
                if (imController != null)
                    buttonKey = imController.EditsButtonLabel;
                for (int index = 0; index < ImageCellCount; index++)
                {
                    ImageCell[index].EditsButtonDatabaseKey = CellEditsNoEnlargementsButtonKey;
                    ImageCell[index].EditsButtonLabelDatabaseKey = buttonKey;
                }
                EnlargementButtonsVisible(false);
            }
            else
            {
                // calculate _initialImage before this point
                if (MyController.MaxEnlargementsReachedForImage(_initialImage))
                {
                    EnlargementButtonsVisible(false);
                }
                else
                {
                    EnlargementButtonsVisible(true);
                }
            }

        }

        /// <summary>
        /// Stops media polling and marks the form inactive, so late thumbnail and selection
        /// callbacks are ignored.
        /// </summary>
        public override void KioskViewRemoved()
        {
            StopCheckingForMediaGoneIfNeeded();
            _formActive = false;
        }

        /// <summary>
        /// Runs when removed media is back. Failed thumbnails are discarded and the same page is
        /// redrawn: _page is reset so ShowPage does not skip the unchanged page. Totals are
        /// refreshed, and true is returned whether or not the controller implements IController7.
        /// </summary>
        protected override bool MediaRemovedRetry()
        {
            IController7 rem = MyController as IController7;
            if (rem != null)
            {
                rem.FlushFailedThumbnails();
                int savedPage=_page;
                _page = -1;
                ShowPage(savedPage);
                UpdateOrderTotals();
            }
            return true;
        }

        /// <summary>
        /// Lets a controller implementing IController8 stop a select-all that is still running when
        /// the media disappears.
        /// </summary>
        protected override void MediaRemoved()
        {
            IController8 abort = MyController as IController8;
            if (abort != null)
            {
                abort.AbortSelectAll();
            }
        }

        /// <summary>
        /// Sets the base class's Interval to 3000 before media polling starts. Subclasses can
        /// override to skip polling.
        /// </summary>
        protected virtual void StartCheckingForMediaGoneIfNeeded()
        {
            base.Interval = 3000;
            StartCheckingForMediaGone();
        }

        protected virtual void StopCheckingForMediaGoneIfNeeded()
        {
            StopCheckingForMediaGone();
        }

        #endregion

        #region IKioskActionSettings Members

        public bool ActionVisible
        {
            get
            {
                return true;
            }
        }

        public string ActionGraphicKey
        {
            get
            {
                return "Navigate.Action.Done";
            }
        }

        /// <summary>
        /// Virtual so subclasses can label the action button differently. ActionVisible and
        /// ActionGraphicKey above are fixed.
        /// </summary>
        public virtual string ActionTextKey
        {
            get
            {
                return "FormBatchSelectTN.ActionLabel";
            }
        }

        /// <summary>
        /// Validates the order and moves on. Any failed check shows a dialog and returns, leaving
        /// the customer on the form. The order is: something ordered, system-config minimum,
        /// per-destination minimums, unfilled bundle, more pictures or pages, print maximums,
        /// add-pages confirmation. Only then does it call LeavingForm and the controller's
        /// HandleAction.
        /// </summary>
        public override void HandleAction()
        {
            int printsOrdered = MyController.PrintsOrdered;
            int maximum = MyController.MaximumPrintCount;
            // Proceeding needs at least one standard print or one wide print. With both at zero
            // the no-pictures warning is shown.
            if (printsOrdered == 0 && MyController.WidePrintsOrdered <= 0)
            {
                ShowNoPrintsWarning();
                return;
            }
            string failedError;
            // The system-config minimum is checked only when the view asked for it. The
            // controller's failure text is shown as is.
            if (_notifyMinimumPrintLimit && !MyController9.HiddenMinimumPrintQtyBySystemConfigFulfilled(out failedError))
            {
                ShowMinimumQuantityBySystemConfigNotMetWarning(failedError);                
                return;
            }
            string failedDestination;
            // On failure the controller names the destination whose minimum was not met, which the
            // warning uses to look up the configured quantity.
            if (!MyController.MinimumProductQuantitiesOrdered(out failedDestination))
            {
                ShowMinimumQuantityNotMetWarning(failedDestination);
                return;
            }
            // Asked only when remaining prints are shown and some remain. "goback" stays on the
            // form, "revert" discards the changes and leaves through HandlePrevious, and
            // "continue" falls through to the next checks.
            if (MyController.ShowPrintsRemaining && MyController.NumberOfPrintsRemaining > 0)
            {
                string bundleResult = ShowBundleNotFilledWarning();
                if (bundleResult == "goback")
                    return;
                if (bundleResult == "revert")
                {
                    // undo the changes made here, as the previous button's discard does
                    LeavingForm();
                    MyController.HandlePrevious();
                    return;
                }
            }
            if (Controller is IController2)
            {
                // The add-more-pictures question is asked when extra pages are allowed, or when
                // the total image count is still below the maximum print count. Otherwise
                // AddFromDifferentMedia is cleared.
                if (MyController2.AllowAdditionalPages ||
                    (!MyController2.AllowAdditionalPages && (MyController.TotalImages < MyController.MaximumPrintCount)))
                {
                    // Three choices (same device, change device, continue) shrink to two when
                    // every selectable thumbnail is already selected. For example, 40 selectable
                    // and 40 selected leave nothing to add from the current media.
                    int actionChoices = 3;
                    // if zero standard pages are remaining, remove the second option.
                    if (MyController5.NumberOfSelectableThumbnails == MyController5.NumberOfSelectedThumbnails)
                    {
                        actionChoices = 2;
                    }

                    string choicesKey;
                    // The message family depends on whether the controller wants the
                    // below-standard-pages wording, and the variant on the number of choices.
                    if (MyController2.ShowBelowStandardNumPages)
                    {
                        if (actionChoices == 2)
                        {
                            choicesKey = "FormPhotoBookBatchSelect.BelowStandardPagesMessage2Choices";
                        }
                        else
                        {
                            choicesKey = "FormPhotoBookBatchSelect.BelowStandardPagesMessage3Choices";
                        }
                    }
                    else
                    {
                        if (actionChoices == 2)
                        {
                            choicesKey = "Common.AddMorePictures2Choices";
                        }
                        else
                        {
                            choicesKey = "Common.AddMorePictures3Choices";
                        }
                    }

                    // Button indexes map per layout. With 2 choices, 0 is change device
                    // (AddFromDifferentMedia true) and 1 is continue (false). With 3 choices, 0 is
                    // same device (false, and the customer stays to pick more), 1 is change device
                    // (true) and 2 is continue (false).
                    int addMorePicturesResponse = ShowAddMorePicturesDialog(actionChoices, choicesKey);
                    if (actionChoices == 0)
                    {
                        MyController2.AddFromDifferentMedia = false;
                    }
                    else if (actionChoices == 2)
                    {
                        if (addMorePicturesResponse == 0)
                        {
                            MyController2.AddFromDifferentMedia = true;
                        }
                        else
                        {
                            MyController2.AddFromDifferentMedia = false;
                        }
                    }
                    else if (actionChoices == 3)
                    {
                        if (addMorePicturesResponse == 0)
                        {
                            MyController2.AddFromDifferentMedia = false;
                            return;
                        }
                        else if (addMorePicturesResponse == 1)
                        {
                            MyController2.AddFromDifferentMedia = true;
                        }
                        else
                        {
                            MyController2.AddFromDifferentMedia = false;
                        }
                    }
                }
                else
                {
                    MyController2.AddFromDifferentMedia = false;
                }
            }

            // The maximum is exceeded when standard prints pass a non-negative maximum, or wide
            // prints pass the wide maximum. A maximum of -1 means no limit on standard prints. For
            // example, 52 prints against a maximum of 50 enters this branch.
            if ((printsOrdered > maximum && maximum >= 0) || (MyController.WidePrintsOrdered > MyController.MaximumWidePrintCount))
            {
                if (_enforceMaxPrints)
                {
                    // The standard-print warning is shown only for a positive maximum that was
                    // passed. Otherwise the wide-print warning is shown with the wide maximum.
                    if (printsOrdered > maximum && maximum > 0)
                    {
                        ShowPrintsExceededWarning(maximum);
                    }
                    else
                    {
                        ShowPostersExceededWarning(MyController.MaximumWidePrintCount);
                    }
                    return;
                }
                else // notify or not
                {
                    // When the limit is not enforced, the warning is shown at most once, then the
                    // form leaves and hands off directly. This path skips the add-pages
                    // confirmation and the progress bar below.
                    if (!MyController.PrintsExceededWarningDisplayed && _notifyMaxPrints)
                    {
                        ShowPrintsExceededWarning(maximum);
                    }
                    LeavingForm();
                    MyController.HandleAction(this.ContextIndex);
                    return;
                }
            }
            // The add-pages confirmation applies only to controllers supporting IController11, and
            // not when the customer chose to add pictures from another device. Cancelling keeps
            // the form open.
            if (MyController11 != null && !MyController2.AddFromDifferentMedia)
            {
                if (!AddPagesDialogConfirmed())
                {
                    return;
                }
            }
            // After all validation passed
            LeavingForm();
            // Every check has passed and LeavingForm has run, so late thumbnail callbacks are now
            // ignored. When needed, the progress bar is brought to the front and subscribed for
            // the length of the synchronous HandleAction call, then hidden and unsubscribed.
            if (MyController.NeedsSelectAllProgress)
            {
                this.progressBar.Visible = true;
                Controls.SetChildIndex(this.progressBar, 0);  //bring to front
                MyController.SelectAllProgress += new FormBatchSelectTN6.SelectAllProgressHandler(MyController_SelectAllProgress);
                GuiUtils.SetProgressBarColors(this.progressBar,
                    MediaSupport.Instance.GetColor("ProgressBar.Background", Color.White),
                    MediaSupport.Instance.GetColor("ProgressBar.Foreground", Color.Blue));
                this.progressBar.Value = 0;
            }
            MyController.HandleAction(this.ContextIndex);
            if (MyController.NeedsSelectAllProgress)
            {
                this.progressBar.Visible = false;
                MyController.SelectAllProgress -= new FormBatchSelectTN6.SelectAllProgressHandler(MyController_SelectAllProgress);
            }

        }

        /// <summary>
        /// The form is left only when the base class confirms the start-over, so a refused
        /// start-over keeps subscriptions and cells as they are.
        /// </summary>
        protected override bool VerifyStartOver()
        {
            bool result = base.VerifyStartOver();
            if (result)
            {
                LeavingForm();
            }
            return result;
        }

        /// <summary>
        /// LeavingForm runs before the base handling so no callback reaches the cells while the
        /// session restarts.
        /// </summary>
        public override void TimeoutDialogStartOver()
        {
            LeavingForm();
            base.TimeoutDialogStartOver();
        }

        public override void TimeoutDialogTimedOut()
        {
            LeavingForm();
            base.TimeoutDialogTimedOut();
        }

        /// <summary>
        /// Backing out asks about discarding changes. Only button 0 (continue) confirms, and only
        /// then is the form left.
        /// </summary>
        protected override bool VerifyPrevious()
        {
            bool result = ShowDiscardChangesWarning();
            if (result)
            {
                LeavingForm();
            }
            return result;
        }

        /// <summary>
        /// Queued from KioskViewActivated when no thumbnails were found. It leaves the form and
        /// returns to the previous view.
        /// </summary>
        protected void NoImagesFound()
        {
            LeavingForm();
            MyController.HandlePrevious();
        }

        #endregion

        /// <summary>
        /// Scans every thumbnail in the batch, not just the current page, and stops at the first
        /// positive quantity. An empty batch counts as all zero.
        /// </summary>
        public bool AllQuantitiesZero
        {
            get
            {
                int count = MyController.NumberOfThumbnails;
                for (int i = 0; i < count; i++)
                {
                    if (MyController.GetThumbnailQuantity(i) > 0)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Call before any navigation away. It marks the form inactive, detaches both controller
        /// events and clears every please-wait marker so no cell keeps showing one.
        /// </summary>
        protected void LeavingForm()
        {
            _formActive = false;
            this.MyController.ThumbnailReady -= new ThumbNailReadyHandler(this.MyController_ThumbnailReady);
            this.MyController.SelectionResult -= new FormBatchSelectTN6.SelectionResultHandler(this.MyController_SelectionResult);
            for (int index = 0; index < ImageCellCount; index++)
            {
                this.ImageCell[index].PleaseWaitVisible = false;
            }
        }

        /// <summary>
        /// Each cell is added to Controls and moved to the front with SetChildIndex 0, so the cells
        /// draw above the designer's controls. Grid position i becomes array slot i.
        /// </summary>
        private IBatchSelectionImageCell3[] CreateImageCells()
		{
			IBatchSelectionImageCell3[] cells = new IBatchSelectionImageCell3[ImageCellCount];

            for (int i = 0; i < ImageCellCount; i++)
            {
                cells[i] = this.CreateImageCell(i);
                Controls.Add((Control)cells[i]);
                Controls.SetChildIndex((Control)cells[i], 0);
            }
            return cells;
		}

		/// <summary>
		/// Gives a new cell neutral contents and wires its events once for the form's lifetime. The
		/// index only positions the cell. Its CellIndex stays 0 until ShowPage assigns the
		/// thumbnail index. Cells implementing IBatchSelectionImageCell4 take the name as Title,
		/// others as Filename.
		/// </summary>
		private IBatchSelectionImageCell3 CreateImageCell(int index)
		{
            IBatchSelectionImageCell3 cell = InstantiateImageCell();

			cell.CellIndex = 0;
			cell.EditsButtonVisible = true;
			cell.Expanded = false;
			if (cell is IBatchSelectionImageCell4)
				((IBatchSelectionImageCell4)cell).Title = "";
			else
				cell.Filename = "";
			cell.ImageID = "";
			cell.MaximumQuantity = -1;
			cell.PictureVisible = false;
			cell.ProductInfo = "0 - 0 - ";
			cell.Quantity = 0;
			cell.Selectable = true;
			cell.ToggleMode = false;
			cell.WarningVisible = false;
			cell.EditsButtonClicked += new System.EventHandler(this.imageCell_EditsButtonClicked);
			cell.RotateButtonClicked += new EventHandler(this.imageCell_RotateButtonClicked);
			cell.QuantityChanged += new EventHandler(this.imageCell_QuantityChanged);
			cell.ImageCellTouched += new EventHandler(this.imageCell_ImageCellTouched);
            cell.ExtractVideoButtonClicked += new EventHandler(this.imageCell_ExtractVideoButtonClicked);
            Control x = (Control)cell;
			// The position is computed from the cell's own size, so InstantiateImageCell must
			// return a control that already has its final size.
			x.Location = this.ImageCellLocation(index, (Control)cell);
            // Runs last so a subclass's InitializeImageCell can override any of the defaults set
            // above.
            InitializeImageCell(cell, index);
            return cell;
		}

        /// <summary>
        /// Setting the mode pushes it to every cell and hides the prints-ordered field while toggle
        /// mode is on. SetVideoMode later forces toggle mode on video cells and restores this value
        /// on other cells.
        /// </summary>
        private bool ToggleMode
        {
            set
            {
                _toggleMode = value;
                for (int index = 0; index < ImageCellCount; index++)
                    this.ImageCell[index].ToggleMode = _toggleMode;
                orderFields.PrintsOrderedVisible = !_toggleMode;
            }
            get
            {
                return _toggleMode;
            }
        }

        /// <summary>
        /// Locks the trackbar knob while any cell from BottomRowStartsAt onward is expanded, and
        /// unlocks it otherwise. With the defaults, cells 3, 4 and 5 are the bottom row, so an
        /// expanded top-row cell leaves the knob free.
        /// </summary>
        private void LockTrackbarKnobIfNecessary()
        {
            for (int index = BottomRowStartsAt; index < ImageCellCount; index++)
            {
                if (this.ImageCell[index].Expanded)
                {
                    trackBar.KnobLocked = true;
					return;
                }
            }
			trackBar.KnobLocked = false;
        }

        private void ChangeLayoutButtonVisible()
        {
            if (MyController.ChangePrintSizeEnabledinSetup)
            {
                changeLayoutButton.Visible = true;
                labelChangeLayout.Visible = true;
            }
            else
            {
                changeLayoutButton.Visible = false;
                labelChangeLayout.Visible = false;
            }
        }

        /// <summary>
        /// The double-prints button needs both the setup flag and ShowDoublePrintsButton, which by
        /// default is false in toggle mode.
        /// </summary>
        private void DoublePrintsButtonVisible()
        {
            if (MyController.DoublePrintsEnabledinSetup && ShowDoublePrintsButton())
            {
                buttonDoublePrints.Visible = true;
                labelDoublePrints.Visible = true;
            }
            else
            {
                buttonDoublePrints.Visible = false;
                labelDoublePrints.Visible = false;
            }
        }

        /// <summary>
        /// Favourite slots 0 and 1 are handled the same way. A slot's button and caption appear
        /// only if the controller returns a product ID for it and the view enables these buttons.
        /// The caption key is the text found under the product's metric-or-English key. Update
        /// repaints at once so the change shows before any following dialog.
        /// </summary>
        private void EnlargementButtonsVisible(bool visible)
        {
            if (visible)
            {
                string id = MyController.GetFavoriteEnlargementProductID(0);
                if (id != null && _showEnlargementsButtons)
                {
                    favEnlarge1Button.DatabaseKey = "FormBatchCustomSelect2.Favorite1";
                    id = MediaSupport.Instance.GetMetricOrEnglishKey(id);
                    string name = MediaSupport.Instance.GetTextString(id);
                    fav1Label.DatabaseKey = name;
                    fav1Label.Visible = true;
                    favEnlarge1Button.Enabled = true;
                    favEnlarge1Button.Visible = true;
                }
                else
                {
                    fav1Label.Visible = false;
                    favEnlarge1Button.Visible = false;
                }
                id = MyController.GetFavoriteEnlargementProductID(1);
                if (id != null && _showEnlargementsButtons)
                {
                    favEnlarge2Button.DatabaseKey = "FormBatchCustomSelect2.Favorite2";
                    id = MediaSupport.Instance.GetMetricOrEnglishKey(id);
                    string name = MediaSupport.Instance.GetTextString(id);
                    Fav2Label.DatabaseKey = name; 
                    Fav2Label.Visible = true;
                    favEnlarge2Button.Enabled = true;
                    favEnlarge2Button.Visible = true;
                }
                else
                {
                    Fav2Label.Visible = false;
                    favEnlarge2Button.Visible = false;
                }
            }
            else
            {
                fav1Label.Visible = false;
                favEnlarge1Button.Visible = false;
                Fav2Label.Visible = false;
                favEnlarge2Button.Visible = false;
            }
            this.Update();
        }

        /// <summary>
        /// Resets _page so ShowPage redraws even when the page number is unchanged, for example
        /// after a favourite enlargement is inserted into the current page.
        /// </summary>
        private void ForceShowPage(int page)
        {
            _page = -1;
            ShowPage(page);
        }

        /// <summary>
        /// Loads page `page` into the reused cells and resyncs the pagination controls, then
        /// notifies the controller through PageChanged.
        /// </summary>
        private void ShowPage(int page)
        {
            // Nothing happens while the form is inactive, or when the requested page is already
            // shown.
            if (!_formActive)
                return;
            if (_page == page)
                return;

            _page = page;
            // The context image becomes the page's first absolute index. For example, page 2 with
            // 6 cells gives 12.
            _initialImage = _page * ImageCellCount;
            // LastPage is 0 when everything fits on one page, and then both arrows and the
            // trackbar are disabled. Otherwise the trackbar range becomes 0 to LastPage and its
            // knob moves to this page.
            bool visible = LastPage != 0;
            this.buttonPageRight.Enabled = visible;
            this.buttonPageLeft.Enabled = visible;

            if (visible)
            {
                this.trackBar.Enabled = true;
                this.trackBar.Minimum = 0;
                this.trackBar.Maximum = LastPage;
                this.trackBar.Value = page;
            }
            else
            {
                this.trackBar.Enabled = false;
            }

            int thumbnailCount = MyController.NumberOfThumbnails;
            for (int i = 0; i < ImageCellCount; i++)
            {
				IBatchSelectionImageCell3 cell = this.ImageCell[i];
				cell.PleaseWaitVisible = false;
				cell.Selectable = true;
                // Each cell gets its absolute thumbnail index, and cells past the end are hidden.
                // For example, 14 thumbnails on page 2: cells 0 and 1 show 12 and 13, and cells 2
                // to 5 are hidden.
                cell.CellIndex = _page * ImageCellCount + i;
                cell.Visible = cell.CellIndex < thumbnailCount;
                cell.Expanded = false;
                if (cell.Visible)
                {
                    cell.Quantity = MyController.GetThumbnailQuantity(cell.CellIndex);
                    string productDesc = MyController.GetThumbnailInfo(cell.CellIndex);
                    ProductNameHelper nameHelper = new ProductNameHelper();
                    string productNameMetricKey = nameHelper.ProductMetricNameKey(productDesc);
                    cell.ProductInfo = MediaSupport.Instance.GetTextString(productNameMetricKey);
					if (cell is IBatchSelectionImageCell4)
						((IBatchSelectionImageCell4)cell).Title = this.MyController.GetThumbnailFilename(cell.CellIndex);
					else
						cell.Filename = this.MyController.GetThumbnailFilename(cell.CellIndex);
					cell.ImageID = MyController.GetThumbnailID(cell.CellIndex);
					cell.MinimizedSelection = !MyController.EditableSource(cell.CellIndex);
                    // The picture stays hidden until DoThumbnailReadyProcessing delivers the image
                    // for this index.
                    cell.PictureVisible = false;
                    IController6 imController = MyController as IController6;
                    // A product description containing "poster" (case-insensitive) takes the
                    // wide-print maximum. Otherwise IController6 gives a per-product maximum, and
                    // failing that the global maximum applies.
                    if (productDesc != null && productDesc.ToLower().IndexOf("poster") >= 0)
                    {
                        cell.MaximumQuantity = MyController.MaximumWidePrintCount;
                    }
                    else if (imController != null)
                    {
                        cell.MaximumQuantity = imController.PrintMaxForProduct(cell.CellIndex);
                    }
                    else
                    {
                        cell.MaximumQuantity = MyController.MaximumPrintCount;
                    }
                    // Initial and step quantities are used only when the cell and the controller
                    // both support them. The touch handler then uses InitialQuantity as the first
                    // quantity.
                    if (cell is IBatchSelectionImageCell5 && MyController is IProvideInitialAndIncrementQuantities)
                    {
                        var imageCell5 = cell as IBatchSelectionImageCell5;
                        var quantityProvider = MyController as IProvideInitialAndIncrementQuantities;
                        imageCell5.InitialQuantity = quantityProvider.GetInitialQuantityForThumbnail(cell.CellIndex);
                        imageCell5.IncrementQuantity = quantityProvider.GetIncrementQuantityForThumbnail(cell.CellIndex);
                    }
                }
                // Video settings are applied to every cell, hidden ones included, using the
                // CellIndex just assigned.
                SetVideoMode(cell);
				cell.Update();
            }

			// Every cell's picture was just hidden, so this marks cell 0 as waiting.
			// DoThumbnailReadyProcessing moves the marker along as images arrive.
			PleaseWaitNextCell();
			// On the UI thread PageChanged runs at once, and any exception it throws is logged
			// rather than passed up. Off the UI thread it is queued with BeginInvoke.
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandler(this.PageChanged), new Object[] { this, null });
			}
			else
			{
				try
				{
					PageChanged(this, null);
				}
				catch (Exception e)
				{
					_logger.LogErr("Error trying to call PageChanged {0}", e.ToString());
				}
			}
		}

        /// <summary>
        /// Tells the controller which page is shown and clears _pageChangeInProgress so the arrows
        /// respond again. The favourite buttons are then set from the page's first image and its
        /// enlargement limit.
        /// </summary>
        void PageChanged(object newPage, EventArgs args)
        {
            if (!_formActive)
                return;

            this.Update();

            MyController.PageChanged(_page);
            _pageChangeInProgress = false;
            if (MyController.EnlargementsEnabled && !MyController.MaxEnlargementsReachedForImage(_initialImage))
            {
                EnlargementButtonsVisible(true);
            }
            else
            {
                EnlargementButtonsVisible(false);
            }
        }

		protected IBatchSelectionImageCell3[] ImageCell
		{
			get
			{
				return _imageCells;
			}
		}

		/// <summary>
		/// Ceiling division minus one. For example, 14 thumbnails with 6 cells: 14/6 = 2 full
		/// pages, the 2 left over add a third, so the result is 2. Exactly 12 gives 1, and 0
		/// thumbnails gives -1.
		/// </summary>
		private int LastPage
		{
			get
			{
				int imageCount = MyController.NumberOfThumbnails;
				int pageCount = imageCount / ImageCellCount;
				if (imageCount > pageCount * ImageCellCount)
				{
					pageCount++;
				}
				return pageCount - 1;
			}
		}

		/// <summary>
		/// Used after bulk changes such as select all or double prints. It rereads each visible
		/// cell, warns if the page allowance is now exceeded, and refreshes the totals.
		/// </summary>
		protected void QuantityChanged()
		{
			for (int i = 0; i < ImageCellCount; i++)
			{
				if (this.ImageCell[i].Visible)
				{
					QuantityChanged(this.ImageCell[i]);
				}
			}
            if (Controller is IController2 && MyController2.AllowAdditionalPages && MyController2.ExceededNumPages)
            {
                ShowStandardPagesExceededMessage();
            }
			UpdateOrderTotals();
		}

		/// <summary>
		/// The controller is the source of truth, so the cell's quantity and product caption are
		/// read back from it rather than kept from the cell's own input.
		/// </summary>
		protected void QuantityChanged(IBatchSelectionImageCell3 cell)
		{
			cell.Quantity = MyController.GetThumbnailQuantity(cell.CellIndex);
			string productDesc = MyController.GetThumbnailInfo(cell.CellIndex);
            ProductNameHelper nameHelper = new ProductNameHelper();
            string productNameMetricKey = nameHelper.ProductMetricNameKey(productDesc);

			cell.ProductInfo = MediaSupport.Instance.GetTextString(productNameMetricKey);
		}

        /// <summary>
        /// Cart totals are recalculated only when the order total or prints ordered is on show.
        /// Each field is filled only if visible. The select and deselect captions get the count of
        /// selectable thumbnails substituted in. The final MaximumPrintCountCheck means every
        /// totals refresh can raise the over-maximum warning.
        /// </summary>
        protected void UpdateOrderTotals()
        {
            if (this.orderFields.OrderTotalVisible || this.orderFields.PrintsOrderedVisible)
                MyController.RefreshCartTotals();

            if (orderFields.OrderTotalVisible)
                orderFields.OrderTotal = MyController.OrderTotal;

            if (orderFields.TotalPicturesVisible)
                orderFields.TotalPictures = MyController.TotalImages.ToString();

            if (orderFields.PrintsOrderedVisible)
            {
                orderFields.PrintsOrdered = MyController.PrintsOrdered.ToString();
            }

            if (orderFields.PrintsRemainingVisible)
            {
                orderFields.PrintsRemaining = MyController.NumberOfPrintsRemaining.ToString();
            }

            if (orderFields.MaxSelectableVisible)
                orderFields.MaxSelectable = MyController.MaximumPrintCount.ToString();

            // The only substitution value, used by both caption texts.
            string numberOfSelectable = MyController3.NumberOfSelectableThumbnails.ToString();
            string[] subValues = { numberOfSelectable };
            this.labelSelectAll.Text = MediaSupport.Instance.GetTextStringSubst("FormBatchSelectTN.SelectAll", subValues);
            this.labelDeselectAll.Text = MediaSupport.Instance.GetTextStringSubst("FormBatchSelectTN.DeselectAll", subValues);
             
            
            MaximumPrintCountCheck();
        }

        /// <summary>
        /// Shows the over-maximum warning once. It does nothing when notification is off, the
        /// maximum is -1, prints are within the limit, or the controller's
        /// PrintsExceededWarningDisplayed flag is already set. For example, maximum 50 with 51
        /// ordered and the flag clear shows the dialog, which sets the flag.
        /// </summary>
        private void MaximumPrintCountCheck()
        {
            if (!_notifyMaxPrints)
                return;
            int maximumCount = MyController.MaximumPrintCount;
            if (maximumCount == -1)
            {
                return; /* no maximum to exceed! */
            }
            if (MyController.PrintsOrdered <= maximumCount)
            {
                return; /* hasn't been exceeded yet */
            }
            // maximum has been exceeded...
            if (MyController.PrintsExceededWarningDisplayed)
            {
                return; /* already displayed */
            }
            ShowPrintsExceededWarning(maximumCount);
        }

		/// <summary>
		/// Collapses every cell except the given one. Passing null collapses them all.
		/// </summary>
		protected void CollapseAllCells(IBatchSelectionImageCell3 cell)
		{
			for (int i = 0; i < ImageCellCount; i++)
			{
				if (this.ImageCell[i] != cell)
				{
					this.ImageCell[i].Expanded = false;
				}
			}
		}

		/// <summary>
		/// In a one-cell layout that cell always counts as expanded. Otherwise the first expanded
		/// cell is returned, or null when none is.
		/// </summary>
		private IBatchSelectionImageCell3 FindExpandedCell()
		{
            if (ImageCellCount == 1)
            {
                return this.ImageCell[0];
            }
            for (int i = 0; i < ImageCellCount; i++)
			{
				if (this.ImageCell[i].Expanded) 
				{
					return this.ImageCell[i];
				}
			}
			return null;
		}

		/// <summary>
		/// Expands the cell showing absolute thumbnail `index` by running the full touch handling
		/// on it. It does nothing if that index is not on the current page.
		/// </summary>
		private void ExpandCellByIndex(int index)
		{
			for (int i = 0; i < ImageCellCount; i++)
			{
				if (this.ImageCell[i].CellIndex == index)
				{
					this.imageCell_ImageCellTouched(this.ImageCell[i], null);
					return;
				}
			}
		}

        /// <summary>
        /// The controller inserts the favourite product for the image and returns the new
        /// thumbnail's index. The page holding it is redrawn and that cell expanded. For example, a
        /// new index of 19 with 6 cells shows page 3 and expands its second cell.
        /// </summary>
        private void AddFavoriteEnlargement(int index, int enlargementIndex)
        {
            string productID = MyController.GetFavoriteEnlargementProductID(enlargementIndex);
            int newIndex = MyController.AddFavoriteEnlargement(index, productID);
            ForceShowPage(newIndex / ImageCellCount);
            ExpandCellByIndex(newIndex);
            UpdateOrderTotals();
        }

        /// <summary>
        /// The image that page-level actions refer to: the expanded cell's thumbnail if any, else
        /// _initialImage.
        /// </summary>
        protected int ContextIndex
        {
            get
            {
                int index = _initialImage;
                IBatchSelectionImageCell3 expandedCell = FindExpandedCell();
                if (expandedCell != null)
                {
                    index = expandedCell.CellIndex;
                }
                return index;
            }
        }

        public void UpdateButtonStates(bool enabled)
        {
            _allowAction = enabled;
        }

		/// <summary>
		/// Handles a touch on a cell. It first checks create-at-home availability and service
		/// level, then either sets an initial quantity and expands the cell, or clears its
		/// quantity, depending on state and toggle mode. The trackbar lock is updated at the end.
		/// </summary>
		protected virtual void imageCell_ImageCellTouched(object sender, EventArgs e)
		{
			IBatchSelectionImageCell3 cell = sender as IBatchSelectionImageCell3;
			if (cell == null)
			{
				return;
			}

			// Set before the checks below because the enlargement-limit test and ContextIndex use
			// it.
			_initialImage = cell.CellIndex;

            // With IController6, an unavailable create-at-home product shows a message and stops,
            // leaving the cell collapsed. Without an error key the message names the product. With
            // one, the error key is filled with the file's text.
            IController6 imController = MyController as IController6;
            if (imController != null)
            {
                string error;
                string productID = imController.CreateAtHomeProductUnavailable(_initialImage, out error);
                if (productID != null)
                {
                    string productMsg;
                    if (error == null)
                    {
                        string[] subValues = new string[1];
                        ProductNameHelper nameHelper = new ProductNameHelper();
                        string productNameMetricKey = nameHelper.ProductMetricNameKey(productID);
                        subValues[0] = MediaSupport.Instance.GetTextString(productNameMetricKey);
                        productMsg = MediaSupport.Instance.GetTextStringSubst("CreateAtHomeProductUnavailable.Message", subValues);
                    }
                    else
                    {
                        string filename = MyController.GetThumbnailFilename(cell.CellIndex);
                        string[] subValues = { MediaSupport.Instance.GetTextString(filename) };
                        productMsg = MediaSupport.Instance.GetTextStringSubst(error, subValues);
                    }
                    this.DoSelectionResultDialog(productMsg);
                    return;
                }
                string[] serviceLevels;
                // When the image offers several service levels, the customer picks one and the
                // chosen button index is passed back to the controller.
                if (imController.CreateAtHomeMultipleServiceLevels(this._initialImage, out serviceLevels))
                {
                    int choice = ShowServiceLevelDialog(serviceLevels, "MenuItem.ServicePrint.SelectPriorityService");
                    imController.CreateAtHomeSetServiceLevel(this._initialImage, choice);
                }
            }

            // A collapsed cell first gets its maximum quantity from its product type, the same
            // rule ShowPage uses, except that posters are limited by how many wide prints remain.
            if (!cell.Expanded)
			{
                bool isPoster = false;
                string productDesc = MyController.GetThumbnailInfo(cell.CellIndex);
                if (productDesc != null && productDesc.ToLower().IndexOf("poster") >= 0)
                {
                    isPoster = true;
                    if (MyController.MaximumWidePrintCount < 0)
                    {
                        cell.MaximumQuantity = -1;
                    }
                    else
                    {
                        // The wide prints still available plus this cell's own. For example, a
                        // maximum of 5 with 4 ordered, 1 of them here, gives 5 - (4 - 1) = 2. The
                        // result is clamped at 0 and never set below the cell's current quantity.
                        int max = MyController.MaximumWidePrintCount - (MyController.WidePrintsOrdered - cell.Quantity);
                        if (max < 0)
                        {
                            max = 0;
                        }
                        if (max < cell.Quantity)
                        {
                            cell.MaximumQuantity = cell.Quantity;
                        } else {
                            cell.MaximumQuantity = max;
                        }
                    }
                }
                else if (imController != null)
                {
                    cell.MaximumQuantity = imController.PrintMaxForProduct(cell.CellIndex);
                }
                else
                {
                    cell.MaximumQuantity = MyController.MaximumPrintCount;
                }
                this.CollapseAllCells(cell);
                // In toggle mode, touching a cell that has a quantity sets it back to zero and
                // leaves the cell collapsed.
                if (cell.Quantity > 0 && _toggleMode)
                {
                    MyController.SetThumbnailQuantity(cell.CellIndex, 0);
                    this.QuantityChanged(cell);
                    this.UpdateOrderTotals();
                }
                else
                {
                    // When the wide-print limit is already reached, a zero-quantity poster still
                    // expands but gets no quantity.
                    bool allowExpansionForMaximum = false;
                    if (isPoster && MyController.WidePrintsOrdered >= MyController.MaximumWidePrintCount)
                    {
                        allowExpansionForMaximum = true;
                    }

                    // A zero-quantity cell gets its first quantity: 1, or the cell's
                    // InitialQuantity. A video gets 1 only if it is selectable as a video. A
                    // stills cell that is not IBatchSelectionImageCell5 also gets 1.
                    if (cell.Quantity == 0 && !allowExpansionForMaximum)
                    {
                        if (!MyController3.IsVideoSource(cell.CellIndex))
                        {
                            int quantity = 1;
                            if (cell is IBatchSelectionImageCell5)
                            {
                                var imageCell5 = cell as IBatchSelectionImageCell5;
                                quantity = imageCell5.InitialQuantity;
                            }
                            MyController.SetThumbnailQuantity(cell.CellIndex, quantity);
                            this.QuantityChanged(cell);
                        }
                        else if (MyController3.IsVideoSource(cell.CellIndex) && cell.VideoSelectable)
                        {
                            MyController.SetThumbnailQuantity(cell.CellIndex, 1);
                            this.QuantityChanged(cell);
                        }
                        cell.EditsButtonVisible = true;
                        
                        if (this.Controller is IController2 && MyController2.AllowAdditionalPages && MyController2.ExceededNumPages)
                        {
                            ShowStandardPagesExceededMessage();
                        }
                        this.UpdateOrderTotals();
                    }
                    // Favourite buttons are hidden for videos, in toggle mode and when the image's
                    // enlargement limit is reached. Any exception while deciding is logged and
                    // leaves them hidden.
                    if (!MyController3.IsVideoSource(cell.CellIndex))
                    {
                        try
                        {
                            if (_toggleMode)
                            {
                                EnlargementButtonsVisible(false);
                            }
                            else if (MyController.MaxEnlargementsReachedForImage(_initialImage))
                            {
                                EnlargementButtonsVisible(false);
                            }
                            else if (MyController.EnlargementsEnabled)
                            {
                                EnlargementButtonsVisible(true);
                            }
                        }
                        catch (Exception f)
                        {
                            _logger.LogErr("Error trying to enable/disable enlargement buttons, {0}", f.ToString());
                            EnlargementButtonsVisible(false);
                        }
                    }
                    else
                    {
                        EnlargementButtonsVisible(false);
                    }
                    // Reached for every collapsed cell that was not cleared by toggle mode, even
                    // when no quantity was added.
                    cell.Expanded = true;
                }
			}
			else if (_toggleMode || this.ExpandedTouchZeroesQuantity)
			{
				// Touching an already expanded cell in toggle mode, or when
				// ExpandedTouchZeroesQuantity is true, collapses every cell and sets this one back
				// to zero.
				this.CollapseAllCells(null);
				cell.Quantity = 0;
				MyController.SetThumbnailQuantity(cell.CellIndex, 0);
				this.QuantityChanged(cell);
                this.UpdateOrderTotals();
			}
			// Runs after every touch, since expanding or collapsing a bottom-row cell changes
			// whether the knob may move.
			this.LockTrackbarKnobIfNecessary();
		}

        protected virtual bool ShowDoublePrintsButton()
        {
            return !_toggleMode;
        }

        /// <summary>
        /// Subclasses return true to make a second touch on an expanded cell clear its quantity
        /// outside toggle mode.
        /// </summary>
        protected virtual bool ExpandedTouchZeroesQuantity
        {
            get
            {
                return false;
            }
        }


        /// <summary>
        /// Passed to the controller as ThumbnailSize on activation.
        /// </summary>
        protected virtual int MaximumImageDimension
        {
            get
            {
                return 190;
            }
        }

        /// <summary>
        /// True unless viewNumber equals this form's own cell count.
        /// </summary>
        protected virtual bool EnableChangeViewButton(int viewNumber)
        {
            return viewNumber != ImageCellCount;
        }

        /// <summary>
        /// Sets the number of cells, the page size given to the controller and the arithmetic of
        /// every page and index calculation.
        /// </summary>
        protected virtual int ImageCellCount
        {
            get
            {
                return 6;
            }
        }

        /// <summary>
        /// First cell index of the bottom row, used only by LockTrackbarKnobIfNecessary.
        /// </summary>
        protected virtual int BottomRowStartsAt
        {
            get
            {
                return 3;
            }
        }

        /// <summary>
        /// Casts to TN6ImageCell, so a subclass whose InstantiateImageCell returns another cell
        /// type must override this too, or the cast throws.
        /// </summary>
        protected virtual void InitializeImageCell(IBatchSelectionImageCell3 cell, int index)
        {
            TN6ImageCell _ic = (TN6ImageCell)cell;
            _ic.EditsButtonVisible = _editsButtonVisible;
            _ic.ExpandedBackgroundDatabaseKey = "TN6ImageCell.ExpandedBackground1";
            _ic.EditsButtonDatabaseKey = CellEditsAndEnlargementsButtonKey;
            _ic.EditsButtonLabelDatabaseKey = "FormBatchSelectTN.EditsAndEnlargements";
            _ic.ProductTextFieldDatabaseKey = "TN6ImageCell.ProductFieldbackground";
            _ic.QuantityTextFieldDatabaseKey = "TN6ImageCell.QuantityFieldBackground";
            _ic.RegularBackgroundDatabaseKey = "TN6ImageCell.RegularBackground1";
            _ic.SelectionIconNotSelectedDatabaseKey = "TN6ImageCell.UnselectedIcon";
            _ic.SelectionIconSelectedDatabaseKey = "TN6ImageCell.SelectedIcon";
            _ic.WarningGlyphDatabaseKey = "TN6ImageCell.WarningGlyph";
            _ic.Name = "imageCell" + index;
        }

        /// <summary>
        /// Lays cells out left to right, three per row. For a cell of width w and height h, index 4
        /// is row 1, column 1, at x = 53 + (3 + w) and y = 82 + (100 + h).
        /// </summary>
        protected virtual Point ImageCellLocation(int index, Control cell)
        {
            int cellsPerRow = 3;
            int spaceHorizontal = 3;
            int spaceVertical = 100;
            int width = spaceHorizontal + cell.Width;
            int height = spaceVertical + cell.Height;
            int row = index / cellsPerRow;
            int column = index % cellsPerRow;
            int leftStart = 53;
            int topStart = 82;
            // index from TL corner, [0,1,2][3,4,5], etc. Int arith OK
            return new Point(leftStart + column * width, topStart + row * height);
        }

        protected virtual IBatchSelectionImageCell3 InstantiateImageCell()
        {
            return new TN6ImageCell();
        }

        /// <summary>
        /// Edits-button image used by KioskViewActivated when enlargements are disabled.
        /// </summary>
        protected virtual string CellEditsNoEnlargementsButtonKey
        {
            get
            {
                return "TN6ImageCell.EditsNoEnlargements";
            }
        }

        /// <summary>
        /// Edits-button image that InitializeImageCell gives each cell by default.
        /// </summary>
        protected virtual string CellEditsAndEnlargementsButtonKey
        {
            get
            {
                return "TN6ImageCell.EditsEnlargements";
            }
        }

        #region Image Cell Buttons

        /// <summary>
        /// Selects all through the controller with a wait cursor, and a progress bar when the
        /// controller needs one. The cells are refreshed only if the form is still the active form
        /// when SelectAll returns. The bar is hidden and its handler detached afterwards.
        /// </summary>
        private void buttonSelectAll_Click(object sender, System.EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            if (MyController.NeedsSelectAllProgress)
            {
                this.progressBar.Visible = true;
                Controls.SetChildIndex(this.progressBar, 0);  //bring to front
                MyController.SelectAllProgress += new FormBatchSelectTN6.SelectAllProgressHandler(MyController_SelectAllProgress);
                GuiUtils.SetProgressBarColors(this.progressBar,
                    MediaSupport.Instance.GetColor("ProgressBar.Background", Color.White),
                    MediaSupport.Instance.GetColor("ProgressBar.Foreground", Color.Blue));
                this.progressBar.Value = 0;
            }
            MyController.SelectAll();
            if (this.IsActiveForm)
            {
                QuantityChanged();
            }

            if (MyController.NeedsSelectAllProgress)
            {
                this.progressBar.Visible = false;
                MyController.SelectAllProgress -= new FormBatchSelectTN6.SelectAllProgressHandler(MyController_SelectAllProgress);
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Progress may be reported from another thread, so the update is queued onto the UI thread
        /// when needed.
        /// </summary>
        private void MyController_SelectAllProgress(int percentComplete)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new SelectAllProgressHandler(this.DoLayoutProgress), new Object[] { percentComplete });;
            }
            else
            {
                this.DoLayoutProgress(percentComplete);
            }
        }

        private void DoLayoutProgress(int percentComplete)
        {
            this.progressBar.Value = percentComplete;
        }

        /// <summary>
        /// Messages arriving while the form is inactive are dropped. Others are shown on the UI
        /// thread as a modal dialog.
        /// </summary>
        private void MyController_SelectionResult(string msg)
        {
            if (!_formActive)
                return;

            if (this.InvokeRequired)
            {
                this.BeginInvoke(new SelectionResultHandler(this.DoSelectionResultDialog), new Object[] { msg });
            }
            else
            {
                this.DoSelectionResultDialog(msg);
            }
        }

        /// <summary>
        /// Runs when the customer changes a quantity on the cell itself. The value goes to the
        /// controller, and with IController6 the edits button is hidden at zero. The cell and
        /// totals are then read back, so the controller may adjust what the cell entered.
        /// </summary>
        protected virtual void imageCell_QuantityChanged(object sender, EventArgs e)
		{
			IBatchSelectionImageCell3 cell = sender as IBatchSelectionImageCell3;
			if (cell != null)
			{
				MyController.SetThumbnailQuantity(cell.CellIndex, cell.Quantity);
                
                // if quantity = 0, we hide the text string!
                IController6 imController = MyController as IController6;
                if (imController != null)
                {
                    if (cell.Quantity == 0)
                    {
                        cell.EditsButtonVisible = false;
                    }
                    else
                    {
                        cell.EditsButtonVisible = true;
                    }
                }
                this.QuantityChanged(cell);
                this.UpdateOrderTotals();
			}
		}

		/// <summary>
		/// The controller handles the edit, and the cell is reread afterwards because the edit may
		/// change its quantity or product.
		/// </summary>
		protected virtual void imageCell_EditsButtonClicked(Object sender, EventArgs e)
		{
			IBatchSelectionImageCell3 cell = sender as IBatchSelectionImageCell3;
			if (cell != null)
			{
				MyController.EditThumbnailClicked(cell.CellIndex);
				this.QuantityChanged(cell);
			}
		}

        /// <summary>
        /// Frame extraction is entirely the controller's. The cell is not refreshed here.
        /// </summary>
        protected virtual void imageCell_ExtractVideoButtonClicked(object sender, EventArgs e)
        {
            IBatchSelectionImageCell3 cell = sender as IBatchSelectionImageCell3;
            if (cell != null)
            {
                MyController3.ExtractVideoThumbnailClicked(cell.CellIndex);
            }
        }

		/// <summary>
		/// After rotation the cell is reread and repainted along with the form.
		/// </summary>
		protected virtual void imageCell_RotateButtonClicked(Object sender, EventArgs e)
		{
			IBatchSelectionImageCell3 cell = sender as IBatchSelectionImageCell3;
			if (cell != null)
			{
				MyController.RotateThumbnailClicked(cell.CellIndex);
				this.QuantityChanged(cell);
				cell.Update();
				this.Update();
			}
		}

		/// <summary>
		/// With nothing ordered anywhere in the batch a warning is shown and nothing doubles.
		/// Otherwise the controller doubles the quantities and the visible cells and totals are
		/// refreshed.
		/// </summary>
		private void buttonDoublePrints_Click(object sender, System.EventArgs e)
		{
            // Show warning if there are no pictures to double
            if (AllQuantitiesZero == true)
            {
                ShowDoublePrintsWarning();
                return;
            }

			this.Cursor = Cursors.WaitCursor;
			MyController.DoublePrints();
			this.QuantityChanged();
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Same progress handling as select all, except the cells are refreshed without checking
		/// IsActiveForm.
		/// </summary>
		private void buttonDeselectAll_Click(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
            if (MyController.NeedsSelectAllProgress)
            {
                this.progressBar.Visible = true;
                Controls.SetChildIndex(this.progressBar, 0);  //bring to front
                MyController.SelectAllProgress += new FormBatchSelectTN6.SelectAllProgressHandler(MyController_SelectAllProgress);
                GuiUtils.SetProgressBarColors(this.progressBar,
                    MediaSupport.Instance.GetColor("ProgressBar.Background", Color.White),
                    MediaSupport.Instance.GetColor("ProgressBar.Foreground", Color.Blue));
                this.progressBar.Value = 0;
            }
            MyController.DeselectAll();
            this.QuantityChanged();
            if (MyController.NeedsSelectAllProgress)
            {
                this.progressBar.Visible = false;
                MyController.SelectAllProgress -= new FormBatchSelectTN6.SelectAllProgressHandler(MyController_SelectAllProgress);
            }
            this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Inactive forms ignore the event. The image is reserved with the controller before any
		/// thread switch, and DoThumbnailReadyProcessing releases it after placing it in a cell or
		/// finding it off-page.
		/// </summary>
		private void MyController_ThumbnailReady(int index, Image img)
		{
            if (!_formActive)
                return;

            MyController.ReserveThumbnailImage(img);
            if (this.InvokeRequired)
			{
				this.BeginInvoke(new ThumbNailReadyHandler(this.DoThumbnailReadyProcessing), new Object[] { index, img });;
			}
            else
            {
                this.DoThumbnailReadyProcessing(index, img);
            }
		}

        private void DoThumbnailReadyProcessing(int index, Image img)
        {
            if (!_formActive)
                return;

            // Converts the absolute index to a cell position on the current page. For example, 15
            // on page 2 with 6 cells is cell 3, while 5 gives -7. An out-of-range result means the
            // page changed since the request, so the image is released and dropped.
            int cellIndex = index - (_page * ImageCellCount);
            if ((cellIndex < 0) || (cellIndex >= ImageCellCount))
            {
                MyController.UnreserveThumbnailImage(img);
                return;
            }
			IBatchSelectionImageCell3 cell = this.ImageCell[cellIndex];
            cell.PleaseWaitVisible = false;
            try
            {
                cell.Picture = img;
                cell.PictureVisible = true;
                // A null image makes the cell unselectable. With IController6 the controller's
                // CellSelectable replaces that result.
                cell.Selectable = (img != null);
                IController6 imController = MyController as IController6;
                if (imController != null)
                {
                    cell.Selectable = imController.CellSelectable;
                }
                if (MyController3.IsVideoSource(cell.CellIndex))
                {
                    cell.VideoTime = MyController3.VideoTime(cell.CellIndex);
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("DoThumbnailReadyProcessing: exception, trying to continue: {0}\n{1}", e.Message, e.StackTrace);
                cell.Selectable = false;
                MyController.SetThumbnailQuantity(cell.CellIndex, 0);
            }
            // A cell whose image failed cannot keep a quantity, so it is set back to zero and the
            // totals are refreshed.
            if (img == null && cell.Quantity > 0)
			{
				// something failed - zero out the quantity
				MyController.SetThumbnailQuantity(cell.CellIndex, 0);
                QuantityChanged(cell);
                UpdateOrderTotals();
			}
            MyController.UnreserveThumbnailImage(img);
            // The warning glyph is decided only for selectable cells. Unselectable cells keep
            // their previous glyph state.
            if (cell.Selectable)
            {
                cell.WarningVisible = MyController.ShowWarningForThumbnail(cell.CellIndex);
            }
            // The please-wait marker moves on only when the next cell is visible, and lands on the
            // first cell still without a picture.
            int nextIndex = cellIndex + 1;
            if (nextIndex < ImageCellCount)
            {
                if (this.ImageCell[nextIndex].Visible)
                {
                    this.PleaseWaitNextCell();
                }
            }
        }

        #endregion

        /// <summary>
        /// Wired to MouseDown with auto-click, so holding the arrow repeats. Going left from page 0
        /// wraps to the last page.
        /// </summary>
        private void buttonPageLeft_Click(object sender, EventArgs e)
        {
            if (this._pageChangeInProgress)
                return;
            this._pageChangeInProgress = true;

            int newPage;
            if (_page == 0)
            {
                newPage = LastPage;
            }
            else
            {
                newPage = _page - 1;
            }
            this.ShowPage(newPage);
        }

        /// <summary>
        /// Going right from the last page wraps to page 0.
        /// </summary>
        private void buttonPageRight_Click(object sender, EventArgs e)
        {
            if (this._pageChangeInProgress)
                return;
            this._pageChangeInProgress = true;

            int newPage;
            if (_page == LastPage)
            {
                newPage = 0;
            }
            else
            {
                newPage = _page + 1;
            }
            this.ShowPage(newPage);
        }

        /// <summary>
        /// Touching the trackbar collapses every cell and unlocks the knob, undoing the lock that
        /// an expanded bottom-row cell set.
        /// </summary>
        private void trackBar_Click(object sender, EventArgs e)
        {
            this.CollapseAllCells(null);
			this.trackBar.KnobLocked = false;
        }

        /// <summary>
        /// Dragging the trackbar shows the page it now points to. ShowPage ignores a value equal to
        /// the current page.
        /// </summary>
        private void trackBar_ValueModified(object sender, EventArgs e)
        {
            this.ShowPage(this.trackBar.Value);
        }

        /// <summary>
        /// Builds the position text from the IDs of the page's first and last thumbnails, ending at
        /// the final thumbnail on the last page. For example, with 14 thumbnails and 6 cells, page
        /// 1 uses indexes 6 and 11, and page 2 uses 12 and 13. When both IDs match, the single ID
        /// is returned.
        /// </summary>
        private string trackBar_PositionTextNeeded(object sender, int position)
        {
            int page = this.trackBar.Value;
            string lowest = MyController.GetThumbnailID(page * ImageCellCount);
            string highest;
            if (page < this.LastPage)
            {
                highest = MyController.GetThumbnailID(page * ImageCellCount + ImageCellCount - 1);
            }
            else
            {
                highest = MyController.GetThumbnailID(MyController.NumberOfThumbnails - 1);
            }
            if (highest.Equals(lowest))
            {
                return highest;
            }
            if (_positionText == null)
            {
                _positionText = MediaSupport.Instance.GetTextString("FormBatchSelectTN.ScrollPosition");
            }
            return String.Format(_positionText, lowest, highest);
        }

		/// <summary>
		/// The controller changes the layout only after confirmation. Confirmation is asked only
		/// when prints are ordered.
		/// </summary>
		private void changeLayoutButton_Click(object sender, System.EventArgs e)
		{
            if (ConfirmChangeLayout())
                MyController.ChangePrintLayout();
		}

        /// <summary>
        /// An expanded cell is required. Both favourite buttons are disabled against repeat
        /// presses, and AddFavoriteEnlargement's redraw re-enables them through
        /// EnlargementButtonsVisible.
        /// </summary>
        private void favEnlarge2Button_Click(object sender, EventArgs e)
        {
            IBatchSelectionImageCell3 expandedCell = FindExpandedCell();
            if (expandedCell == null)
            {
                this.ShowNoPictureSelectedWarning();
                return;
            }
            this.favEnlarge1Button.Enabled = false;
            this.favEnlarge2Button.Enabled = false;
            AddFavoriteEnlargement(expandedCell.CellIndex, 1);
        }

        private void favEnlarge1Button_Click(object sender, EventArgs e)
        {
            IBatchSelectionImageCell3 expandedCell = FindExpandedCell();
            if (expandedCell == null)
            {
                this.ShowNoPictureSelectedWarning();
                return;
            }
            this.favEnlarge1Button.Enabled = false;
            this.favEnlarge2Button.Enabled = false;
            AddFavoriteEnlargement(expandedCell.CellIndex, 0);
        }

        /// <summary>
        /// Buttons 0, 1 and 2 pick the 1-, 6- and 20-cell layouts. Choosing the layout already
        /// shown does nothing. Otherwise the form is left and the controller switches views,
        /// keeping the context image. Any other dialog result does nothing.
        /// </summary>
        private void buttonChangeView1_Click(object sender, EventArgs e)
        {
            KioskMessageBox dialog = new KioskMessageBox();
            dialog.TextColor = Color.White;
            dialog.LabelDatabaseKeys = "FormBatchSelectTN.ChangeView1,FormBatchSelectTN.ChangeView6,FormBatchSelectTN.ChangeView20";
            dialog.ButtonDatabaseKeys = "FormBatchSelectTN.ChangeView1,FormBatchSelectTN.ChangeView6,FormBatchSelectTN.ChangeView20";
            dialog.BackgroundDatabaseKey = "Dialog.Background.Alert";
            dialog.MessageDatabaseKey = "FormBatchSelectTN.ChangeViewOption";
            dialog.ShowDialog();
            int index = ContextIndex;
            switch(dialog.ButtonPressed)
            {
                case 0:
                    if (ImageCellCount != 1)
                    {
                        LeavingForm();
                        MyController.ChangeView1(index);
                    }
                    break;
                case 1:
                    if (ImageCellCount != 6)
                    {
                        LeavingForm();
                        MyController.ChangeView6(index);
                    }
                    break;
                case 2:
                    if (ImageCellCount != 20)
                    {
                        LeavingForm();
                        MyController.ChangeView20(index);
                    }
                    break;
            }
        }

		/// <summary>
		/// Marks only the first cell still lacking a picture, so at most one cell shows please-wait
		/// at a time.
		/// </summary>
		private void PleaseWaitNextCell()
		{
			for (int i = 0; i < ImageCellCount; i++)
			{
				IBatchSelectionImageCell3 cell = this.ImageCell[i];
				if (!cell.PictureVisible)
				{
					cell.PleaseWaitVisible = true;
					break;
				}
			}
		}

        /// <summary>
        /// Applies only when the controller implements IController3. Video cells are forced into
        /// toggle mode, and shown with minimized selection when the video-extraction user setting
        /// is hidden or disabled. Failures from the controller's video queries make the video
        /// unselectable without a glyph, and are logged. Other cells get back the form's toggle
        /// mode and their edit state.
        /// </summary>
        private void SetVideoMode(IBatchSelectionImageCell3 cell)
        {
            IController3 vi = Controller as IController3;
            if (vi != null)
            {
                if (MyController3.IsVideoSource(cell.CellIndex))
                {
                    UserModeSettings.UserModeSetting videoExtraction = new UserModeSettings.UserModeSetting("UM_VIDEO_EXTRACTION_ENABLED");
                    if (videoExtraction.Hidden || !videoExtraction.IsEnabled("UM_VIDEO_EXTRACTION_ENABLED"))
                    {
                        cell.MinimizedSelection = true;
                    }
                    cell.VideoMode = true;
                    cell.ToggleMode = true;
                    try
                    {
                        cell.VideoSelectable = MyController3.IsVideoSelectable;
                        cell.ShowVideoGlyph = MyController3.IsVideoFrameExtractionSupported(cell.CellIndex);
                    }
                    catch (Exception e)
                    {
                        cell.VideoSelectable = false;
                        cell.ShowVideoGlyph = false;
                        _logger.LogErr("Error in IsVideoSelectable or IsVideoFrameExtractionSupported: Can't use this video for snapshots" + e + e.StackTrace);
                    }
                }
                else
                {
                    cell.VideoMode = false;
                    cell.ToggleMode = _toggleMode;
                    cell.VideoSelectable = true;
                    cell.VideoTime = "";
                    cell.ShowVideoGlyph = false;
                    cell.MinimizedSelection = !MyController.EditableSource(cell.CellIndex);
                }
			}
		}

        /// <summary>
        /// Returns "continue", "revert" or "goback" for buttons 0, 1 and 2. Any other result leaves
        /// the default "continue".
        /// </summary>
        private string ShowBundleNotFilledWarning()
        {
             string action = "continue";
            KioskMessageBox messageBox = new KioskMessageBox();
            messageBox.ButtonDatabaseKeys = "BundleWarning.Continue,BundleWarning.Revert,BundleWarning.GoBack";
            messageBox.LabelDatabaseKeys = "BundleWarning.Continue,BundleWarning.Revert,BundleWarning.GoBack";
            messageBox.AutoDismissButtonIndex = 0;
            messageBox.AutoDismissSeconds = 0;
            messageBox.MessageDatabaseKey = "FormBatchSelectTN.BundleWarning";
            messageBox.BackgroundDatabaseKey = "Dialog.Background.Info";
            messageBox.Owner = this;
            messageBox.ShowDialog();
            switch (messageBox.ButtonPressed)
            {
                case 0:
                    action = "continue";
                    break;
                case 1:
                    action = "revert";
                    break;
                case 2:
                    action = "goback";
                    break;
            }
            return action;
        }

        /// <summary>
        /// True only for button 0, the continue choice, so a cancel or any other result keeps the
        /// form.
        /// </summary>
        protected bool ShowDiscardChangesWarning()
        {
            KioskMessageBox messageBox = new KioskMessageBox();
            messageBox.ButtonDatabaseKeys = "Dialog.Button.Continue,Dialog.Button.Cancel";
            messageBox.LabelDatabaseKeys = "FormBatchSelectTN.BackupYes,FormBatchSelectTN.BackupNo";
            messageBox.AutoDismissButtonIndex = 0;
            messageBox.AutoDismissSeconds = 0;
            messageBox.MessageDatabaseKey = "FormBatchSelectTN.BackupMessage";
            messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
            messageBox.Owner = this;
            messageBox.ShowDialog();

            return (messageBox.ButtonPressed == 0);
        }

        /// <summary>
        /// The message key comes from the controller for this maximum. Setting
        /// PrintsExceededWarningDisplayed afterwards stops MaximumPrintCountCheck from repeating
        /// the dialog.
        /// </summary>
        private void ShowPrintsExceededWarning(int maximum)
        {
            KioskMessageBox messageBox = new KioskMessageBox();
            messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
            messageBox.LabelDatabaseKeys = "Common.OK";
            messageBox.AutoDismissButtonIndex = 0;
            messageBox.AutoDismissSeconds = 0;
            string messageDatabaseKey = MyController.GetPrintsExceededMessage(maximum);
            messageBox.MessageDatabaseKey = messageDatabaseKey;
            messageBox.Owner = this;
            messageBox.BackgroundDatabaseKey = "Dialog.Background.Info";
            messageBox.ShowDialog();
            MyController.PrintsExceededWarningDisplayed = true;
        }

        /// <summary>
        /// The message is filled with the wide-print maximum, then the wide prints currently
        /// ordered.
        /// </summary>
        private void ShowPostersExceededWarning(int maximum)
        {
            KioskMessageBox messageBox = new KioskMessageBox();
            messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
            messageBox.LabelDatabaseKeys = "Common.OK";
            messageBox.AutoDismissButtonIndex = 0;
            messageBox.AutoDismissSeconds = 0;
            string[] subValues = { maximum.ToString(), MyController.WidePrintsOrdered.ToString() };
            string messageDatabaseKey = MediaSupport.Instance.GetTextStringSubst("FormBatchSelectTN.TooManyPosters", subValues);
            messageBox.MessageDatabaseKey = messageDatabaseKey;
            messageBox.Owner = this;
            messageBox.BackgroundDatabaseKey = "Dialog.Background.Info";
            messageBox.ShowDialog();
        }

        /// <summary>
        /// The warnings below share one pattern: a single OK button, auto-dismiss on button 0 with
        /// zero seconds, and a fixed message key.
        /// </summary>
        private void ShowNoPrintsWarning()
        {
            KioskMessageBox messageBox = new KioskMessageBox();
            messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
            messageBox.LabelDatabaseKeys = "Common.OK";
            messageBox.AutoDismissButtonIndex = 0;
            messageBox.AutoDismissSeconds = 0;
            messageBox.MessageDatabaseKey = "FormBatchSelectTN.NoPicturesWarning";
            messageBox.BackgroundDatabaseKey = "Dialog.Background.Info";
            messageBox.Owner = this;
            messageBox.ShowDialog();
        }

        private void ShowNoPictureSelectedWarning()
        {
            KioskMessageBox messageBox = new KioskMessageBox();
            messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
            messageBox.LabelDatabaseKeys = "Common.OK";
            messageBox.AutoDismissButtonIndex = 0;
            messageBox.AutoDismissSeconds = 0;
            messageBox.MessageDatabaseKey = "FormBatchSelectTN.MustSelectPicture";
            messageBox.BackgroundDatabaseKey = "Dialog.Background.Info";
            messageBox.Owner = this;
            messageBox.ShowDialog();
        }

        private void ShowDoublePrintsWarning()
        {
            KioskMessageBox messageBox = new KioskMessageBox();
            messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
            messageBox.LabelDatabaseKeys = "Common.OK";
            messageBox.AutoDismissButtonIndex = 0;
            messageBox.AutoDismissSeconds = 0;
            messageBox.MessageDatabaseKey = "FormBatchSelectTN.DoublePrintsWarning";
            messageBox.BackgroundDatabaseKey = "Dialog.Background.Info";
            messageBox.Owner = this;
            messageBox.ShowDialog();
        }

        /// <summary>
        /// The quantity shown comes from the configuration key
        /// AppObjectsSettings\FormBatchSelectTN\MinimumQuantities\&lt;destination&gt;, value "4x6".
        /// It is "?" when the destination is null or the key is absent. With a custom warning
        /// message, the controller's RequiredMinimumQuantity replaces that value.
        /// </summary>
        protected virtual void ShowMinimumQuantityNotMetWarning(string destination)
        {
            KioskMessageBox messageBox = new KioskMessageBox();
            messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
            messageBox.LabelDatabaseKeys = "Common.OK";
            messageBox.AutoDismissButtonIndex = 0;
            messageBox.AutoDismissSeconds = 0;
            messageBox.BackgroundDatabaseKey = "Dialog.Background.Info";
            messageBox.Owner = this;
            string quantity = "?";
            if (destination != null)
            {
                string path = @"AppObjectsSettings\FormBatchSelectTN\MinimumQuantities\" + destination;
                if (Cfg.KeyExists(path))
                {
                    int q = Cfg.GetInt(path, "4x6");
                    quantity = q.ToString();
                }
            }
            string txt;
            if (_minimumWarningMessage != null)
            {
                IController10 minimumConrtoller = Controller as IController10;
                quantity = minimumConrtoller.RequiredMinimumQuantity.ToString();
                txt = MediaSupport.Instance.GetTextStringSubst(_minimumWarningMessage, new string[] { quantity });
            }
            else
            {
                txt = MediaSupport.Instance.GetTextStringSubst("FormBatchSelectTN.MinQuantityNotMet", new string[] { quantity });
            }
            messageBox.MessageText = txt;
            messageBox.ShowDialog();
        }

        /// <summary>
        /// The text comes from the controller already formatted, so it is set as MessageText rather
        /// than as a key.
        /// </summary>
        protected virtual void ShowMinimumQuantityBySystemConfigNotMetWarning(string notFulfilledMsg)
        {
            KioskMessageBox messageBox = new KioskMessageBox();
            messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
            messageBox.LabelDatabaseKeys = "Common.OK";
            messageBox.AutoDismissButtonIndex = 0;
            messageBox.AutoDismissSeconds = 0;
            messageBox.BackgroundDatabaseKey = "Dialog.Background.Info";
            messageBox.Owner = this;
            messageBox.MessageText = notFulfilledMsg;
            messageBox.ShowDialog();
        }

        /// <summary>
        /// One OK button per favourite enlargement plus a cancel button. Labels are the products'
        /// names. The cancel button's index equals FavoriteEnlargementCount and returns -1. For
        /// example, with 2 favourites the buttons are OK, OK, Cancel, and pressing the third
        /// returns -1.
        /// </summary>
        private int ShowFavoriteEnlargementDialog()
		{
			KioskMessageBox messageBox = new KioskMessageBox();
			string keys = "";
			for (int i = 0; i < MyController.FavoriteEnlargementCount; i++)
			{
				if (keys.Length > 0)
				{
					keys += ",";
				}
				keys += "Dialog.Button.OK";
			}
			keys += ",Common.SmallRedCancel";
			messageBox.ButtonDatabaseKeys = keys;
            keys = "";
			for (int i=0; i < MyController.FavoriteEnlargementCount; i++)
			{
				if (keys.Length > 0)
				{
					keys += ",";
				}
				string productId = MyController.GetFavoriteEnlargementProductID(i);
                productId = MediaSupport.Instance.GetMetricOrEnglishKey(productId);
                string name = MediaSupport.Instance.GetTextString(productId);
				keys += name;
			}
			keys += ",Common.Cancel";
			messageBox.LabelDatabaseKeys = keys;
			messageBox.BackgroundDatabaseKey = "Dialog.Background.Question";
			messageBox.AutoDismissButtonIndex = 0;
			messageBox.AutoDismissSeconds = 0;
			messageBox.MessageDatabaseKey = "FormBatchSelectTN.QuickEnlargementMessage";
			messageBox.ShowDialog();
			if (messageBox.ButtonPressed == MyController.FavoriteEnlargementCount)
			{
				return -1;
			}
			return messageBox.ButtonPressed;
		}

        /// <summary>
        /// Only asks when prints are ordered. Button 0 (cancel) refuses and button 1 confirms. Any
        /// other result keeps the default true.
        /// </summary>
        private bool ConfirmChangeLayout()
        {
            bool result = true;
            if (MyController.PrintsOrdered > 0)
            {
                KioskMessageBox messageBox = new KioskMessageBox();
                messageBox.LabelDatabaseKeys = "Common.Cancel,Common.OK";
                messageBox.ButtonDatabaseKeys = "Dialog.Button.Cancel,Dialog.Button.OK";
                messageBox.AutoDismissButtonIndex = 0;
                messageBox.AutoDismissSeconds = 0;
                messageBox.MessageDatabaseKey = "FormBatchSelectTN.ConfirmChangeLayout";
                messageBox.BackgroundDatabaseKey = "Dialog.Background.Question";
                messageBox.Owner = this;
                messageBox.ShowDialog();

                switch (messageBox.ButtonPressed)
                {
                    case 0:
                        result = false;
                        break;
                    case 1:
                        result = true;
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// ButtonPressed is preset to 1 so that, when IController11 delays the add-pages dialog, no
        /// dialog appears and the code acts as if "add more pages" was chosen. Continue (0) stops
        /// additional pages and marks the warning shown. Add more (1) allows them and clears the
        /// flag so the limit is confirmed again at the end. The maximum-selectable field is then
        /// refreshed.
        /// </summary>
        protected void ShowStandardPagesExceededMessage()
        {
            bool showDialog = true;
            KioskMessageBox dialog = new KioskMessageBox();
            dialog.ButtonPressed = 1;
            if (MyController11 != null)
            {
                showDialog = !MyController11.DelayAddPagesDialog;
            }
            if (showDialog)
            {
                dialog.ButtonDatabaseKeys = "Dialog.Button.OK,Dialog.Button.MorePictures";
                dialog.LabelDatabaseKeys = "Common.Continue,Common.AddMorePages";
                dialog.AutoDismissButtonIndex = 0;
                dialog.AutoDismissSeconds = 0;
                string msgKey = MyController2.PagesExceededMessage; 
                dialog.MessageDatabaseKey = msgKey;
                dialog.Owner = this;
                dialog.BackgroundDatabaseKey = "Dialog.Background.Question";
                dialog.ShowDialog();

            }
            int addPagesResponse = dialog.ButtonPressed;
            switch (addPagesResponse)
            {
                case 0:
                    // user continues printing.
                    if (Controller is IController2)
                    {
                        MyController2.AllowAdditionalPages = false;
                    }
                    MyController.PrintsExceededWarningDisplayed = true;
                    break;
                case 1: // user wants to add more pages
                    if (Controller is IController2)
                    {
                        MyController2.AllowAdditionalPages = true;
                    }
                    MyController.PrintsExceededWarningDisplayed = false; // so we can confirm when they are done
                    break;
            }
            orderFields.MaxSelectable = MyController.MaximumPrintCount.ToString();
            orderFields.Update();
        }

        /// <summary>
        /// Shows two buttons (change device, continue) or three (same device, change device,
        /// continue) and returns the pressed index. HandleAction maps that index back to
        /// AddFromDifferentMedia.
        /// </summary>
        private int ShowAddMorePicturesDialog(int numOptionsToShow, string message)
        {
            KioskMessageBox messageBox = new KioskMessageBox();

            if (numOptionsToShow == 2)
            {
                messageBox.ButtonDatabaseKeys = "Dialog.Button.MorePictures,Common.SmallContinueArrow";
                messageBox.LabelDatabaseKeys = "FormUseSameMedia.ChangeDevice,Common.Continue";
            }
            else
            {
                messageBox.ButtonDatabaseKeys = "Dialog.Button.MoreCurrentPictures,Dialog.Button.MorePictures,Common.SmallContinueArrow";
                messageBox.LabelDatabaseKeys = "FormUseSameMedia.SameDevice,FormUseSameMedia.ChangeDevice,Common.Continue";
            }
            
            messageBox.AutoDismissButtonIndex = 0; // Click OK to dismiss
            messageBox.AutoDismissSeconds = 0;
            messageBox.MessageDatabaseKey = message;
            messageBox.Owner = this;
            messageBox.BackgroundDatabaseKey = "Dialog.Background.Question";
            messageBox.ShowDialog();

            return messageBox.ButtonPressed;
        }

        /// <summary>
        /// Only called with IController11 available. With a delayed dialog and pages to add: if the
        /// optimal count is larger, the best-look (0), fewer-pages (1) and cancel (2) rows are
        /// offered; otherwise add pages (0) and cancel (1). Cancel returns false. Without a delay,
        /// an optimal count alone offers best book or continue and always returns true.
        /// OptimalAdditionalPagesNeeded is set only when best look is chosen.
        /// </summary>
        private bool AddPagesDialogConfirmed()
        {
            bool result = true;
            bool useBestLook = false;
            int numOptimalAdd = MyController11.NumPagesPastStandardOptimal;
            int numAdd = MyController11.NumPagesPastStandard;
            int numDefault = MyController11.DefaultNumPages;
            if (MyController11.DelayAddPagesDialog && numAdd > 0)
            {
                if (MyController11.OptimalImagesPerPageEnabled && numOptimalAdd > 0  && numOptimalAdd > numAdd)
                {
                    VertDialog adialog = new VertDialog();
                    adialog.MessageText = "FormBatchSelectTN.OIP.Msg.NumImagesSelOptions";
                    adialog.Assetline0 = string.Format("Dialog.Button.BestBook,FormBatchSelectTN.OIP.But.BestLookLargerPics,{0}",MediaSupport.Instance.GetTextStringSubst("FormBatchSelectTN.OIP.ButSm.AddPages", new string[] { numOptimalAdd.ToString() }));
                    adialog.Assetline1 = string.Format("Dialog.Button.MorePictures,FormBatchSelectTN.OIP.But.FewPages,{0}", MediaSupport.Instance.GetTextStringSubst("FormBatchSelectTN.OIP.ButSm.AddPages", new string[] { numAdd.ToString() }));
                    adialog.Assetline2 = string.Format("Dialog.Button.Cancel,{0},{1}", MediaSupport.Instance.GetTextStringSubst("FormBatchSelectTN.OIP.But.StdBook", new string[] { numDefault.ToString() }), MediaSupport.Instance.GetTextStringSubst("FormBatchSelectTN.OIP.ButSm.RmPics", new string[] { MyController11.NumImagesPastStandard.ToString() }));
                    adialog.Owner = this;
                    adialog.ShowDialog();
                    if (adialog.ButtonPressed == 0)
                    {
                        useBestLook = true;
                    }
                    result = (adialog.ButtonPressed != 2);
                }
                else
                {
                    VertDialog adialog = new VertDialog();
                    adialog.MessageText = "FormBatchSelectTN.OIP.Msg.NumImagesSelOptions";
                    adialog.Assetline0 = string.Format("Dialog.Button.MorePictures,FormBatchSelectTN.OIP.But.BestLookRec,{0}", MediaSupport.Instance.GetTextStringSubst("FormBatchSelectTN.OIP.ButSm.AddPages", new string[] { numOptimalAdd.ToString() }));
                    adialog.Assetline1 = string.Format("Dialog.Button.Cancel,{0},{1}", MediaSupport.Instance.GetTextStringSubst("FormBatchSelectTN.OIP.But.StdBook", new string[] { numDefault.ToString() }), MediaSupport.Instance.GetTextStringSubst("FormBatchSelectTN.OIP.ButSm.RmPics", new string[] { MyController11.NumImagesPastStandard.ToString() }));
                    adialog.Owner = this;
                    adialog.ShowDialog();
                    result = (adialog.ButtonPressed != 1);
                }
            }
            else if (MyController11.OptimalImagesPerPageEnabled && numOptimalAdd > 0)
            {
                VertDialog adialog = new VertDialog();
                adialog.MessageText = "FormBatchSelectTN.OIP.Msg.NumImagesSelOptions";
                adialog.Assetline0 = string.Format("Dialog.Button.BestBook,FormBatchSelectTN.OIP.But.BestLookLargerPics,{0}", MediaSupport.Instance.GetTextStringSubst("FormBatchSelectTN.OIP.ButSm.AddPages", new string[] { numOptimalAdd.ToString() }));
                adialog.Assetline1 = string.Format("Common.SmallContinueArrow,{0},{1}", MediaSupport.Instance.GetTextStringSubst("FormBatchSelectTN.OIP.But.StdBook", new string[] { numDefault.ToString() }), " ");
                adialog.Owner = this;
                adialog.ShowDialog();
                if (adialog.ButtonPressed == 0)
                {
                    useBestLook = true;
                }
                result = true;
            }
            if (useBestLook && numOptimalAdd > 0)
            {
                MyController11.OptimalAdditionalPagesNeeded = numOptimalAdd;
            }
            return result;
        }

        /// <summary>
        /// Modal alert with OK. The form is refreshed afterwards to repaint what the dialog
        /// covered.
        /// </summary>
        private void DoSelectionResultDialog(string msg)
        {
            KioskMessageBox messageBox = new KioskMessageBox();
            messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
            messageBox.LabelDatabaseKeys = "Common.OK";
            messageBox.AutoDismissButtonIndex = 0;
            messageBox.AutoDismissSeconds = 0;
            messageBox.TextColor = Color.White;
            messageBox.MessageText = msg;
            messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
            messageBox.ShowDialog();
            this.Refresh();
        }

        /// <summary>
        /// Each entry is "buttonKey,labelKey". Two entries give two buttons. Any other count uses
        /// the first three entries. Returns the pressed button's index.
        /// </summary>
        private int ShowServiceLevelDialog(string[] guiValuesToShow, string message)
        {
            KioskMessageBox messageBox = new KioskMessageBox();
            if (guiValuesToShow.Length == 2)
            {
                string[] choice0 = guiValuesToShow[0].Split(',');
                string[] choice1 = guiValuesToShow[1].Split(',');
                messageBox.ButtonDatabaseKeys = choice0[0] + "," + choice1[0];
                messageBox.LabelDatabaseKeys = choice0[1] + "," + choice1[1];
            }
            else
            {
                string[] choice0 = guiValuesToShow[0].Split(',');
                string[] choice1 = guiValuesToShow[1].Split(',');
                string[] choice2 = guiValuesToShow[2].Split(',');
                messageBox.ButtonDatabaseKeys = choice0[0] + "," + choice1[0] + "," + choice2[0];
                messageBox.LabelDatabaseKeys = choice0[1] + "," + choice1[1] + "," + choice2[1];
            }
            
            messageBox.AutoDismissButtonIndex = 0; // Click OK to dismiss
            messageBox.AutoDismissSeconds = 0;
            messageBox.MessageDatabaseKey = message;
            messageBox.Owner = this;
            messageBox.BackgroundDatabaseKey = "Dialog.Background.Question";
            messageBox.ShowDialog();

            return messageBox.ButtonPressed;
        }

        #region IKioskAudioSettings Members

        /// <summary>
        /// Without enlargements the view's NoEnlargementsAudioKey is used instead of the base audio
        /// key. Setting always goes to the base.
        /// </summary>
        protected override string AudioKey
        {
            get
            {
                if (!MyController.EnlargementsEnabled)
                {
                    return this.NoEnlargementsAudioKey;
                }
                return base.AudioKey;
            }
            set
            {
                base.AudioKey = value;
            }
        }

        protected virtual string NoEnlargementsAudioKey
        {
            get
            {
                return _noEnlargementsAudioKey;
            }
        }

        #endregion

        /// <summary>
        /// Auto-click on the select-all button, wired in InitializeComponent with a 10000
        /// AutoClickDelay. It shows the "Kiosk.Team" bitmap in a borderless 1024 by 768 modal form
        /// that closes on click. It does nothing without a bitmap path. The image is disposed once
        /// the form closes.
        /// </summary>
        private void buttonSelectAll_AutoClick(object sender, EventArgs e)
        {
            string path = MediaSupport.Instance.GetBitmapPath("Kiosk.Team");
            if (path == null)
            {
                return;
            }
            using (Image img = Image.FromFile(path))
            {
                if (img == null)
                {
                    return;
                }
                Form form = new Form();
                form.BackColor = Color.Black;
                form.FormBorderStyle = FormBorderStyle.None;
                form.BackgroundImage = img;
                form.Size = new Size(1024, 768);
                form.Click += new EventHandler(this.form_Click);
                form.Owner = this;
                form.ShowInTaskbar = false;
                form.StartPosition = FormStartPosition.CenterScreen;
                form.ShowDialog();
            }
        }

        /// <summary>
        /// Auto-click on the deselect-all button, which opens FormReorderImage as a modal dialog
        /// centred on screen.
        /// </summary>
        private void buttonDeselectAll_AutoClick(object sender, System.EventArgs e)
		{
			Form imageForm = new FormReorderImage();			
			imageForm.Owner = this;
            imageForm.StartPosition = FormStartPosition.CenterScreen;
            imageForm.ShowDialog();
        }

		/// <summary>
		/// Detaches itself before closing the borderless form opened by buttonSelectAll_AutoClick.
		/// </summary>
		private void form_Click(object sender, System.EventArgs e)
		{
			((Form)sender).Click -= new EventHandler(form_Click);
			((Form)sender).Close();
		}

        #region IKioskVersionLabelSettings Members

        /// <summary>
        /// The version label is always hidden on this view.
        /// </summary>
        public bool VersionLabelVisible
        {
            get
            {
                return false;
            }
        }
        #endregion        

        private void transparentLabelPictureView_Click(object sender, EventArgs e)
        {

        }

		/// <summary>
		/// What the form requires of its controller. Every index is an absolute thumbnail index in
		/// the batch, not a cell position. A MaximumPrintCount of -1 means no limit, as
		/// MaximumPrintCountCheck treats it.
		/// </summary>
		public interface IController
		{
			void EnteringForm();
			int NumberOfThumbnails
			{
				get;
			}
			int PageSize
			{
				set;
			}
			void PageChanged(int newPageNumber);
			int ThumbnailSize
			{
				get;
				set;
			}
            int InitialDisplayImageIndex
			{
				get;
			}
			string GetThumbnailID(int index);
			string GetThumbnailFilename(int index);
			int GetThumbnailQuantity(int index);
			void SetThumbnailQuantity(int index, int quantity);
			bool ShowWarningForThumbnail(int index);
			string GetThumbnailInfo(int index);
			event ThumbNailReadyHandler ThumbnailReady;
			void RefreshCartTotals();
			int PrintsOrdered
			{
				get;
			}
			int WidePrintsOrdered
			{
				get;
			}
			int TotalImages
			{
				get;
			}
			bool ShowOrderTotal
			{
				get;
			}
			string OrderTotal
			{
				get;
			}
			int MaximumPrintCount
			{
				get;
			}
			int MaximumWidePrintCount
			{
				get;
			}
			bool PrintsExceededWarningDisplayed
			{
				get;
				set;
			}
			string GetPrintsExceededMessage(int maximum);
			bool ShowEditsButton
			{
				get;
			}
			bool EnlargementsEnabled
			{
				get;
			}
			void EditThumbnailClicked(int index);
			void RotateThumbnailClicked(int index);
			void ChangeView1(int index);
			void ChangeView20(int index);
			void ChangeView6(int index);
			void ReserveThumbnailImage(Image img);
			void UnreserveThumbnailImage(Image img);
			bool ShowQuickEnlargementButton();
			int FavoriteEnlargementCount{ get; }
			string GetFavoriteEnlargementProductID(int index);
			int AddFavoriteEnlargement(int index, string productID);
            bool EditableSource(int index);
            bool DoublePrintsEnabledinSetup { get; }
            bool MaxEnlargementsReachedForImage(int index);
            bool ChangePrintSizeEnabledinSetup { get; }
            void ChangePrintLayout();
            void SelectAll();
            void DeselectAll();
            void DoublePrints();
            void DeleteThumbnailCache(int size);
            void HandleAction(int index);
			void HandlePrevious();
			string WhatToRender
			{
				set;
			}
			bool ShowPrintsRemaining
			{
				get;
			}
			int NumberOfPrintsRemaining
			{
				get;
			}
            bool RetailerCDAppUsed { get; }
            bool ShowMaxSelectable { get; }
            string MaxSelectableLabelKey { get; }
            string TotalPicturesLabel { get; }
            bool MinimumProductQuantitiesOrdered(out string failedDestination);
            StringBuilder DirListing();
            bool NeedsSelectAllProgress { get; }
            event SelectAllProgressHandler SelectAllProgress;
            event SelectionResultHandler SelectionResult;
            bool SupportsDirListing { get; }

        }
        /// <summary>
        /// Supplies the quantity shown when the view sets a custom minimum warning message.
        /// </summary>
        public interface IController10
        {
            int RequiredMinimumQuantity { get;  }
        }

        /// <summary>
        /// Page-count figures that AddPagesDialogConfirmed and ShowStandardPagesExceededMessage
        /// use. Interface11Supported false makes MyController11 act as if the interface were
        /// absent.
        /// </summary>
        public interface IController11
        {
            bool Interface11Supported { get;  }

            bool DelayAddPagesDialog { get; }

            bool OptimalImagesPerPageEnabled { get;  }

            int DefaultNumPages { get;  }
    
            int NumPagesPastStandard { get;  }

            int NumPagesPastStandardOptimal { get;  }

            int NumImagesPastStandard { get;  }

            string DialogTextOptimalOnly { get;  }

            string DialogTextAddPagesOnly { get;  }

            string DialogTextBothChoices { get;  }

            int OptimalAdditionalPagesNeeded { set; }

            bool HasTitlePage { get;  }
        }

        /// <summary>Cells that are not all selectable (an imported order's products, then its other pictures).</summary>
        public interface IControllerSelectableCells
        {
            bool IsCellSelectable(int cellIndex);
        }

        public interface IController12
        {
            bool ShowBelowRequiredPages { get; }
            string BelowRequiredPagesMessage { get; }
        }

        /// <summary>A select all that runs apart from the screen (a USB's pictures): its progress dialog and its messages.</summary>
        public interface IController13
        {
            event SelectAllDialogHandler CreateSelectAllDlg;
            event SelectAllDialogHandler RemoveSelectAllDlg;
            /// <summary>Pictures done, size still free, size written (GB), pictures in all.</summary>
            event SelectAllSizeProgressHandler SelectAllSizeProgress;
            /// <summary>The pictures chosen no longer fit on one USB drive (the text key of the question).</summary>
            event SelectionResultHandler ExceededOne;
        }

        /// <summary>
        /// Page-allowance state for page-based products, read by HandleAction and QuantityChanged
        /// and set by the add-pages and add-more-pictures dialogs.
        /// </summary>
        public interface IController2
        {
            bool ExceededNumPages { get;  }
            string PagesExceededMessage { get;  }

            bool AllowAdditionalPages { get; set; }

            bool ShowBelowStandardNumPages { get; }

            string BelowStandardPagesMessageKey { get; }

            bool AddFromDifferentMedia { get; set; }
        }

        /// <summary>
        /// Video handling and the selectable-thumbnail count shown in the select-all captions.
        /// </summary>
        public interface IController3
        {
            bool IsVideoSource(int index);
            bool IsVideoSelectable { get; }
            void ExtractVideoThumbnailClicked(int index);
            int NumberOfSelectableThumbnails { get; }
            string VideoTime(int index);
            bool IsVideoFrameExtractionSupported(int index);
        }

        public interface IController4 : IController3
        {
            string Instructions { get; }
        }

        /// <summary>
        /// NumberOfSelectedThumbnails is compared with NumberOfSelectableThumbnails to drop the
        /// same-device choice in HandleAction.
        /// </summary>
        public interface IController5 : IController4, IController3
        {
            int NumberOfSelectedThumbnails { get; }
        }

        /// <summary>
        /// Create-at-home checks, optional labels, and per-product maximums used when a cell is not
        /// a poster.
        /// </summary>
        public interface IController6
        {
            string CreateAtHomeProductUnavailable(int index, out string error);
            string PrintsOrderedLabel { get; }
            string EditsButtonLabel { get; }
            bool CellSelectable { get; }
            bool CreateAtHomeMultipleServiceLevels(int index, out string[] levels);
            void CreateAtHomeSetServiceLevel(int index, int choice);
            int PrintMaxForProduct(int index);
        }

        /// <summary>
        /// Lets MediaRemovedRetry drop failed thumbnails so they are requested again.
        /// </summary>
        public interface IController7
        {
            void FlushFailedThumbnails();
        }

        public interface IController8
        {
            void AbortSelectAll();
        }

        /// <summary>
        /// Reports whether the system-config minimum is met, with the message to show when it is
        /// not.
        /// </summary>
        public interface IController9
        {
            bool HiddenMinimumPrintQtyBySystemConfigFulfilled(out string msg);  
        }

        /// <summary>
        /// Used only to queue NoImagesFound from KioskViewActivated.
        /// </summary>
        private delegate void NoImagesFoundDelegate();
        /// <summary>
        /// Progress values go straight into the progress bar's Value, so they must stay within its
        /// range.
        /// </summary>
        public delegate void SelectAllProgressHandler(int percentComplete);
        public delegate void SelectionResultHandler(string msg);
        public delegate void SelectAllDialogHandler();
        public delegate void SelectAllSizeProgressHandler(int index, double sizeRemaining, double sizeWritten, double total);
    }
}
