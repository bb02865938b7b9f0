/*
 * Shows a picture's original and auto-enhanced previews side by side, lets the user raise or lower
 * the enhancement level, pick either version and save it. KioskViewActivated starts editing,
 * subscribes to the controller's PreviewReady event and calls RenderAfterImage. That applies the
 * enhancement and starts a short timer whose tick opens a progress dialog and asks for a preview.
 * Each PreviewReady puts the image into _currentViewer; after activation, the first one then
 * removes the enhancement and repeats the cycle for the before viewer, and the next one shows the
 * controls. While _rendering is set, the level, save and navigation handlers ignore clicks.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.EditHelpers;

namespace Velneto.PM.Views.ImageEdit
{
	/// <summary>
	/// Summary description for FormEditAutoEnhance.
	/// </summary>
	public class FormEditAutoEnhance : KioskEditFormBase, IKioskActionSettings, IKioskViewTransition
	{
        #region Declarations
        private IMediaSupport _mm = Velneto.RetailPlatform.Media.MediaSupport.Instance;
		private System.ComponentModel.IContainer components = null;
		private ImageToggleButton enhancedButton;
		private ImageToggleButton originalButton;
		private TransparentLabel enhancedLabel;
		private TransparentLabel originalLabel;
		private ImaViewer afterViewer;
		private ImageBox editedBackground;
		private ImaViewer beforeViewer;
		private ImageBox originalBackground;
		private ImageButton saveButton;
		private ImageButton startOverButton;
		private TransparentLabel startOverLabel;
		private ImageButton previousButton;
		private TransparentLabel previousLabel;
		private TransparentLabel saveLabel;
		private ImageBox yellowReflect;
		private ImageBox navigationBackground;
		private ImageBox blueReflection1;
		private ImageBox blueReflection2;
		private ImageBox originalPlatform;
		private ImageBox editedPlatform;
		private ImageButton moreEnhance;
		private ImageButton lessEnhance;
		private TextField enhancementLevel;
		private ImageBox kptTextBackground;
		private TransparentLabel kptTextLabel;
		private System.Windows.Forms.Timer _renderTimer;

        /// <summary>
        /// Makes sure the view's audio plays only once, on the first finished render after each
        /// activation.
        /// </summary>
        private bool _firstTime = true;
		/// <summary>
		/// The viewer that the next PreviewReady image is written into; each render step sets it
		/// before it requests a preview.
		/// </summary>
		private ImaViewer _currentViewer = null;
		/// <summary>
		/// Copy of the controller's level; SetupText reads it back from the controller after every
		/// change.
		/// </summary>
		private int _currentLevel = 0;
		/// <summary>
		/// Set from the start of a render until its preview has been shown, or cleared when a
		/// render fails.
		/// </summary>
		private bool _rendering = false;
		/// <summary>
		/// False only until the before viewer's render is requested, so the before image renders
		/// once per activation and later renders go only to the after viewer.
		/// </summary>
		private bool _renderedBeforeImage = false;
		private bool _kptAlreadyApplied = false;
        /// <summary>
        /// Makes the save handler act once per activation, so a repeated click cannot run
        /// HandleAction twice.
        /// </summary>
        private bool _saveBtnClicked = false;
		private DummyController _dummy = null;
		/// <summary>
		/// Stored so that the same delegate instance is added to and removed from PreviewReady.
		/// </summary>
		private PreviewReadyHandler _previewReady = null;
        /// <summary>
        /// Created in the timer tick and hidden and disposed in MyController_PreviewReady, so it
        /// lives for one preview request.
        /// </summary>
        private AutoEnhanceProgressDialog _renderProgressDialog = null;
        #endregion

        /// <summary>
        /// Lazily creates a 200 ms timer wired to _renderTimer_Tick. Assigning null stops, unhooks
        /// and disposes it; other values are ignored. The tick assigns null, so each Start gives
        /// one tick, and the next access builds a fresh timer.
        /// </summary>
        private System.Windows.Forms.Timer RenderTimer
        {
            get
            {
                lock (this)
                {
                    if (_renderTimer == null)
                    {
                        _renderTimer = new System.Windows.Forms.Timer();
                        _renderTimer.Interval = 200;
                        _renderTimer.Tick += new EventHandler(_renderTimer_Tick);
                    }
                    return _renderTimer;
                }
            }
            set
            {
                lock (this)
                {
                    // Only null is acted on; a non-null assignment leaves the current timer in
                    // place.
                    if (value == null)
                    {
                        if (_renderTimer != null)
                        {
                            _renderTimer.Stop();
                            _renderTimer.Tick -= new EventHandler(_renderTimer_Tick);
                            _renderTimer.Dispose();
                            _renderTimer = null;
                        }
                    }
                }
            }
        }


        #region Instance constructor
		// Used by the Navigator to create instances via reflection.
		public FormEditAutoEnhance(ViewSettings viewSettings): base (viewSettings)
		{
			InitializeComponent();
			// Built once per form so RemoveCallbackHandlers can detach exactly what
			// KioskViewActivated attached.
			_previewReady = new PreviewReadyHandler(MyController_PreviewReady);
		}
        #endregion


        #region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion


        #region FormEditAutoEnhance Custom Initialization

		#region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.enhancedButton = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.originalButton = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.enhancedLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.originalLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.afterViewer = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.editedBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.beforeViewer = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.originalBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.saveButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.startOverButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.startOverLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.previousButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.previousLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.saveLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.yellowReflect = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.navigationBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.blueReflection1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.blueReflection2 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.originalPlatform = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.editedPlatform = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.moreEnhance = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.lessEnhance = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.enhancementLevel = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.kptTextBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.kptTextLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // enhancedButton
            // 
            this.enhancedButton.Checked = true;
            this.enhancedButton.DatabaseKey = "Common.Radio";
            this.enhancedButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk;
            this.enhancedButton.Hilighted = true;
            this.enhancedButton.IdentifierForControl = null;
            this.enhancedButton.Location = new System.Drawing.Point(470, 515);
            this.enhancedButton.Name = "enhancedButton";
            this.enhancedButton.SecureLogging = false;
            this.enhancedButton.Size = new System.Drawing.Size(62, 62);
            this.enhancedButton.StaticContentControl = true;
            this.enhancedButton.TabIndex = 7;
            this.enhancedButton.Text = null;
            this.enhancedButton.TextAlignLocked = false;
            this.enhancedButton.TextColorKey = null;
            this.enhancedButton.TextDatabaseKey = null;
            this.enhancedButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk;
            this.enhancedButton.TextMargin = 0;
            this.enhancedButton.TextOpacity = ((System.Byte)(255));
            this.enhancedButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.enhancedButton.TextUseParentText = false;
            this.enhancedButton.Trimming = System.Drawing.StringTrimming.Word;
            this.enhancedButton.Click += new System.EventHandler(this.enhancedButton_Click);
            // 
            // originalButton
            // 
            this.originalButton.Checked = false;
            this.originalButton.DatabaseKey = "Common.Radio";
            this.originalButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk;
            this.originalButton.Hilighted = false;
            this.originalButton.IdentifierForControl = null;
            this.originalButton.Location = new System.Drawing.Point(34, 515);
            this.originalButton.Name = "originalButton";
            this.originalButton.SecureLogging = false;
            this.originalButton.Size = new System.Drawing.Size(62, 62);
            this.originalButton.StaticContentControl = true;
            this.originalButton.TabIndex = 8;
            this.originalButton.Text = null;
            this.originalButton.TextAlignLocked = false;
            this.originalButton.TextColorKey = null;
            this.originalButton.TextDatabaseKey = null;
            this.originalButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk;
            this.originalButton.TextMargin = 0;
            this.originalButton.TextOpacity = ((System.Byte)(255));
            this.originalButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.originalButton.TextUseParentText = false;
            this.originalButton.Trimming = System.Drawing.StringTrimming.Word;
            this.originalButton.Click += new System.EventHandler(this.originalButton_Click);
            // 
            // enhancedLabel
            // 
            this.enhancedLabel.DatabaseKey = "Edit.EnhancedPicture";
            this.enhancedLabel.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.enhancedLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.enhancedLabel.ForeColor = System.Drawing.Color.White;
            this.enhancedLabel.IdentifierForControl = null;
            this.enhancedLabel.Location = new System.Drawing.Point(544, 523);
            this.enhancedLabel.Name = "enhancedLabel";
            this.enhancedLabel.Size = new System.Drawing.Size(304, 42);
            this.enhancedLabel.StaticContentControl = true;
            this.enhancedLabel.TabIndex = 10;
            this.enhancedLabel.Text = "Enhanced Picture";
            this.enhancedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.enhancedLabel.TextAlignLocked = false;
            this.enhancedLabel.TextColorKey = null;
            this.enhancedLabel.TextDatabaseKey = "Edit.EnhancedPicture";
            this.enhancedLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.enhancedLabel.TextMargin = 0;
            this.enhancedLabel.TextOpacity = ((System.Byte)(255));
            this.enhancedLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.enhancedLabel.TextUseParentText = true;
            this.enhancedLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // originalLabel
            // 
            this.originalLabel.DatabaseKey = "Edit.EnhancedPictureOriginal";
            this.originalLabel.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.originalLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.originalLabel.ForeColor = System.Drawing.Color.White;
            this.originalLabel.IdentifierForControl = null;
            this.originalLabel.Location = new System.Drawing.Point(104, 523);
            this.originalLabel.Name = "originalLabel";
            this.originalLabel.Size = new System.Drawing.Size(312, 42);
            this.originalLabel.StaticContentControl = true;
            this.originalLabel.TabIndex = 11;
            this.originalLabel.Text = "Original Picture";
            this.originalLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.originalLabel.TextAlignLocked = false;
            this.originalLabel.TextColorKey = null;
            this.originalLabel.TextDatabaseKey = "Edit.EnhancedPictureOriginal";
            this.originalLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.originalLabel.TextMargin = 0;
            this.originalLabel.TextOpacity = ((System.Byte)(255));
            this.originalLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.originalLabel.TextUseParentText = true;
            this.originalLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // afterViewer
            // 
            this.afterViewer.BackColor = System.Drawing.Color.SteelBlue;
            this.afterViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.afterViewer.ForeColor = System.Drawing.Color.White;
            this.afterViewer.Location = new System.Drawing.Point(459, 92);
            this.afterViewer.Name = "afterViewer";
            this.afterViewer.Size = new System.Drawing.Size(412, 412);
            this.afterViewer.TabIndex = 33;
            this.afterViewer.Click += new System.EventHandler(this.enhancedButton_Click);
            // 
            // editedBackground
            // 
            this.editedBackground.DatabaseKey = "Edit.EditedBackground";
            this.editedBackground.IdentifierForControl = "Edit.EditedBackground";
            this.editedBackground.Location = new System.Drawing.Point(447, 79);
            this.editedBackground.Name = "editedBackground";
            this.editedBackground.Size = new System.Drawing.Size(438, 440);
            this.editedBackground.StaticContentControl = false;
            this.editedBackground.TabIndex = 35;
            // 
            // beforeViewer
            // 
            this.beforeViewer.BackColor = System.Drawing.Color.SteelBlue;
            this.beforeViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.beforeViewer.ForeColor = System.Drawing.Color.White;
            this.beforeViewer.Location = new System.Drawing.Point(23, 92);
            this.beforeViewer.Name = "beforeViewer";
            this.beforeViewer.Size = new System.Drawing.Size(412, 412);
            this.beforeViewer.TabIndex = 32;
            this.beforeViewer.Click += new System.EventHandler(this.originalButton_Click);
            // 
            // originalBackground
            // 
            this.originalBackground.DatabaseKey = "Edit.OriginalBackground";
            this.originalBackground.IdentifierForControl = "Edit.OriginalBackground";
            this.originalBackground.Location = new System.Drawing.Point(9, 79);
            this.originalBackground.Name = "originalBackground";
            this.originalBackground.Size = new System.Drawing.Size(438, 440);
            this.originalBackground.StaticContentControl = false;
            this.originalBackground.TabIndex = 34;
            // 
            // saveButton
            // 
            this.saveButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Navigation;
            this.saveButton.DatabaseKey = "Navigate.Action.Done";
            this.saveButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk;
            this.saveButton.Hilighted = false;
            this.saveButton.IdentifierForControl = null;
            this.saveButton.Location = new System.Drawing.Point(905, 83);
            this.saveButton.Name = "saveButton";
            this.saveButton.SecureLogging = false;
            this.saveButton.Size = new System.Drawing.Size(104, 104);
            this.saveButton.StaticContentControl = true;
            this.saveButton.TabIndex = 39;
            this.saveButton.Text = null;
            this.saveButton.TextAlignLocked = false;
            this.saveButton.TextColorKey = null;
            this.saveButton.TextDatabaseKey = null;
            this.saveButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk;
            this.saveButton.TextMargin = 0;
            this.saveButton.TextOpacity = ((System.Byte)(255));
            this.saveButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.saveButton.TextUseParentText = false;
            this.saveButton.Trimming = System.Drawing.StringTrimming.Word;
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // startOverButton
            // 
            this.startOverButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Navigation;
            this.startOverButton.DatabaseKey = "Navigate.StartOver";
            this.startOverButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk;
            this.startOverButton.Hilighted = false;
            this.startOverButton.IdentifierForControl = null;
            this.startOverButton.Location = new System.Drawing.Point(919, 372);
            this.startOverButton.Name = "startOverButton";
            this.startOverButton.SecureLogging = false;
            this.startOverButton.Size = new System.Drawing.Size(77, 77);
            this.startOverButton.StaticContentControl = true;
            this.startOverButton.TabIndex = 45;
            this.startOverButton.Text = null;
            this.startOverButton.TextAlignLocked = false;
            this.startOverButton.TextColorKey = null;
            this.startOverButton.TextDatabaseKey = null;
            this.startOverButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk;
            this.startOverButton.TextMargin = 0;
            this.startOverButton.TextOpacity = ((System.Byte)(255));
            this.startOverButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.startOverButton.TextUseParentText = false;
            this.startOverButton.Trimming = System.Drawing.StringTrimming.Word;
            this.startOverButton.Click += new System.EventHandler(this.startOverButton_Click);
            // 
            // startOverLabel
            // 
            this.startOverLabel.DatabaseKey = "ICE_BTN_STARTOVER";
            this.startOverLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.startOverLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Instructions;
            this.startOverLabel.ForeColor = System.Drawing.Color.White;
            this.startOverLabel.IdentifierForControl = null;
            this.startOverLabel.Location = new System.Drawing.Point(906, 452);
            this.startOverLabel.Name = "startOverLabel";
            this.startOverLabel.Size = new System.Drawing.Size(104, 48);
            this.startOverLabel.StaticContentControl = true;
            this.startOverLabel.TabIndex = 46;
            this.startOverLabel.Text = "Reset";
            this.startOverLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.startOverLabel.TextAlignLocked = false;
            this.startOverLabel.TextColorKey = null;
            this.startOverLabel.TextDatabaseKey = "ICE_BTN_STARTOVER";
            this.startOverLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Instructions;
            this.startOverLabel.TextMargin = 0;
            this.startOverLabel.TextOpacity = ((System.Byte)(255));
            this.startOverLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.startOverLabel.TextUseParentText = true;
            this.startOverLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // previousButton
            // 
            this.previousButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Navigation;
            this.previousButton.DatabaseKey = "Navigate.Previous";
            this.previousButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk;
            this.previousButton.Hilighted = false;
            this.previousButton.IdentifierForControl = null;
            this.previousButton.Location = new System.Drawing.Point(919, 237);
            this.previousButton.Name = "previousButton";
            this.previousButton.SecureLogging = false;
            this.previousButton.Size = new System.Drawing.Size(77, 77);
            this.previousButton.StaticContentControl = true;
            this.previousButton.TabIndex = 43;
            this.previousButton.Text = null;
            this.previousButton.TextAlignLocked = false;
            this.previousButton.TextColorKey = null;
            this.previousButton.TextDatabaseKey = null;
            this.previousButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk;
            this.previousButton.TextMargin = 0;
            this.previousButton.TextOpacity = ((System.Byte)(255));
            this.previousButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.previousButton.TextUseParentText = false;
            this.previousButton.Trimming = System.Drawing.StringTrimming.Word;
            this.previousButton.Click += new System.EventHandler(this.previousButton_Click);
            // 
            // previousLabel
            // 
            this.previousLabel.DatabaseKey = "ICE_BTN_PREVIOUS";
            this.previousLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.previousLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Instructions;
            this.previousLabel.ForeColor = System.Drawing.Color.White;
            this.previousLabel.IdentifierForControl = null;
            this.previousLabel.Location = new System.Drawing.Point(902, 320);
            this.previousLabel.Name = "previousLabel";
            this.previousLabel.Size = new System.Drawing.Size(112, 40);
            this.previousLabel.StaticContentControl = true;
            this.previousLabel.TabIndex = 44;
            this.previousLabel.Text = "Reset";
            this.previousLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.previousLabel.TextAlignLocked = false;
            this.previousLabel.TextColorKey = null;
            this.previousLabel.TextDatabaseKey = "ICE_BTN_PREVIOUS";
            this.previousLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Instructions;
            this.previousLabel.TextMargin = 0;
            this.previousLabel.TextOpacity = ((System.Byte)(255));
            this.previousLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.previousLabel.TextUseParentText = true;
            this.previousLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // saveLabel
            // 
            this.saveLabel.DatabaseKey = "Common.Done";
            this.saveLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.saveLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigation;
            this.saveLabel.ForeColor = System.Drawing.Color.White;
            this.saveLabel.IdentifierForControl = null;
            this.saveLabel.Location = new System.Drawing.Point(904, 190);
            this.saveLabel.Name = "saveLabel";
            this.saveLabel.Size = new System.Drawing.Size(106, 40);
            this.saveLabel.StaticContentControl = true;
            this.saveLabel.TabIndex = 40;
            this.saveLabel.Text = "Save";
            this.saveLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.saveLabel.TextAlignLocked = false;
            this.saveLabel.TextColorKey = null;
            this.saveLabel.TextDatabaseKey = "Common.Done";
            this.saveLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigation;
            this.saveLabel.TextMargin = 0;
            this.saveLabel.TextOpacity = ((System.Byte)(255));
            this.saveLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.saveLabel.TextUseParentText = true;
            this.saveLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // yellowReflect
            // 
            this.yellowReflect.DatabaseKey = "Common.LargeYellowReflection";
            this.yellowReflect.IdentifierForControl = "Common.LargeYellowReflection";
            this.yellowReflect.Location = new System.Drawing.Point(910, 182);
            this.yellowReflect.Name = "yellowReflect";
            this.yellowReflect.Size = new System.Drawing.Size(94, 29);
            this.yellowReflect.StaticContentControl = false;
            this.yellowReflect.TabIndex = 42;
            // 
            // navigationBackground
            // 
            this.navigationBackground.DatabaseKey = "Edit.NavigationPanel";
            this.navigationBackground.IdentifierForControl = "Edit.NavigationPanel";
            this.navigationBackground.Location = new System.Drawing.Point(887, 79);
            this.navigationBackground.Name = "navigationBackground";
            this.navigationBackground.Size = new System.Drawing.Size(137, 441);
            this.navigationBackground.StaticContentControl = false;
            this.navigationBackground.TabIndex = 41;
            // 
            // blueReflection1
            // 
            this.blueReflection1.DatabaseKey = "Common.SmallBlueReflection";
            this.blueReflection1.IdentifierForControl = "Common.SmallBlueReflection";
            this.blueReflection1.Location = new System.Drawing.Point(924, 307);
            this.blueReflection1.Name = "blueReflection1";
            this.blueReflection1.Size = new System.Drawing.Size(67, 29);
            this.blueReflection1.StaticContentControl = false;
            this.blueReflection1.TabIndex = 47;
            // 
            // blueReflection2
            // 
            this.blueReflection2.DatabaseKey = "Common.SmallBlueReflection";
            this.blueReflection2.IdentifierForControl = "Common.SmallBlueReflection";
            this.blueReflection2.Location = new System.Drawing.Point(924, 442);
            this.blueReflection2.Name = "blueReflection2";
            this.blueReflection2.Size = new System.Drawing.Size(67, 29);
            this.blueReflection2.StaticContentControl = false;
            this.blueReflection2.TabIndex = 48;
            // 
            // originalPlatform
            // 
            this.originalPlatform.DatabaseKey = "Edit.OriginalPlatform";
            this.originalPlatform.IdentifierForControl = "Edit.OriginalPlatform";
            this.originalPlatform.Location = new System.Drawing.Point(9, 512);
            this.originalPlatform.Name = "originalPlatform";
            this.originalPlatform.Size = new System.Drawing.Size(438, 79);
            this.originalPlatform.StaticContentControl = false;
            this.originalPlatform.TabIndex = 49;
            // 
            // editedPlatform
            // 
            this.editedPlatform.DatabaseKey = "Edit.EditedPlatform";
            this.editedPlatform.IdentifierForControl = "Edit.EditedPlatform";
            this.editedPlatform.Location = new System.Drawing.Point(447, 512);
            this.editedPlatform.Name = "editedPlatform";
            this.editedPlatform.Size = new System.Drawing.Size(438, 249);
            this.editedPlatform.StaticContentControl = false;
            this.editedPlatform.TabIndex = 50;
            // 
            // moreEnhance
            // 
            this.moreEnhance.DatabaseKey = "Common.SmallArrowUp";
            this.moreEnhance.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk;
            this.moreEnhance.Hilighted = false;
            this.moreEnhance.IdentifierForControl = null;
            this.moreEnhance.Location = new System.Drawing.Point(531, 592);
            this.moreEnhance.Name = "moreEnhance";
            this.moreEnhance.SecureLogging = false;
            this.moreEnhance.Size = new System.Drawing.Size(75, 43);
            this.moreEnhance.StaticContentControl = true;
            this.moreEnhance.TabIndex = 51;
            this.moreEnhance.Text = "moreEnhance";
            this.moreEnhance.TextAlignLocked = false;
            this.moreEnhance.TextColorKey = null;
            this.moreEnhance.TextDatabaseKey = null;
            this.moreEnhance.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk;
            this.moreEnhance.TextMargin = 0;
            this.moreEnhance.TextOpacity = ((System.Byte)(255));
            this.moreEnhance.TextTrimming = System.Drawing.StringTrimming.Word;
            this.moreEnhance.TextUseParentText = false;
            this.moreEnhance.Trimming = System.Drawing.StringTrimming.Word;
            this.moreEnhance.Click += new System.EventHandler(this.moreEnhance_Click);
            // 
            // lessEnhance
            // 
            this.lessEnhance.DatabaseKey = "Common.SmallArrowDown";
            this.lessEnhance.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk;
            this.lessEnhance.Hilighted = false;
            this.lessEnhance.IdentifierForControl = null;
            this.lessEnhance.Location = new System.Drawing.Point(531, 682);
            this.lessEnhance.Name = "lessEnhance";
            this.lessEnhance.SecureLogging = false;
            this.lessEnhance.Size = new System.Drawing.Size(75, 43);
            this.lessEnhance.StaticContentControl = true;
            this.lessEnhance.TabIndex = 52;
            this.lessEnhance.Text = "lessEnhance";
            this.lessEnhance.TextAlignLocked = false;
            this.lessEnhance.TextColorKey = null;
            this.lessEnhance.TextDatabaseKey = null;
            this.lessEnhance.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk;
            this.lessEnhance.TextMargin = 0;
            this.lessEnhance.TextOpacity = ((System.Byte)(255));
            this.lessEnhance.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lessEnhance.TextUseParentText = false;
            this.lessEnhance.Trimming = System.Drawing.StringTrimming.Word;
            this.lessEnhance.Click += new System.EventHandler(this.lessEnhance_Click);
            // 
            // enhancementLevel
            // 
            this.enhancementLevel.DatabaseKey = "Edit.TextBackground";
            this.enhancementLevel.ForeColor = System.Drawing.Color.White;
            this.enhancementLevel.Location = new System.Drawing.Point(486, 638);
            this.enhancementLevel.Name = "enhancementLevel";
            this.enhancementLevel.Size = new System.Drawing.Size(165, 41);
            this.enhancementLevel.TabIndex = 54;
            this.enhancementLevel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.enhancementLevel.TextAlignLocked = false;
            this.enhancementLevel.TextColorKey = null;
            this.enhancementLevel.TextDatabaseKey = "";
            this.enhancementLevel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.enhancementLevel.TextMargin = 5;
            this.enhancementLevel.TextOpacity = ((System.Byte)(255));
            this.enhancementLevel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.enhancementLevel.TextUseParentText = true;
            // 
            // kptTextBackground
            // 
            this.kptTextBackground.DatabaseKey = "Edit.UpsellTextBackground";
            this.kptTextBackground.IdentifierForControl = "Edit.UpsellTextBackground";
            this.kptTextBackground.Location = new System.Drawing.Point(667, 568);
            this.kptTextBackground.Name = "kptTextBackground";
            this.kptTextBackground.Size = new System.Drawing.Size(193, 180);
            this.kptTextBackground.StaticContentControl = false;
            this.kptTextBackground.TabIndex = 55;
            // 
            // kptTextLabel
            // 
            this.kptTextLabel.DatabaseKey = "FormEditAutoEnhance.Help.High";
            this.kptTextLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.kptTextLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.kptTextLabel.ForeColor = System.Drawing.Color.White;
            this.kptTextLabel.IdentifierForControl = null;
            this.kptTextLabel.Location = new System.Drawing.Point(680, 588);
            this.kptTextLabel.Name = "kptTextLabel";
            this.kptTextLabel.Size = new System.Drawing.Size(170, 142);
            this.kptTextLabel.StaticContentControl = true;
            this.kptTextLabel.TabIndex = 56;
            this.kptTextLabel.Text = "kptTextLabel";
            this.kptTextLabel.TextAlignLocked = false;
            this.kptTextLabel.TextColorKey = "ImageCell.Filename";
            this.kptTextLabel.TextDatabaseKey = "FormEditAutoEnhance.Help.High";
            this.kptTextLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.kptTextLabel.TextMargin = 0;
            this.kptTextLabel.TextOpacity = ((System.Byte)(255));
            this.kptTextLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.kptTextLabel.TextUseParentText = true;
            this.kptTextLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormEditAutoEnhance
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.kptTextLabel);
            this.Controls.Add(this.kptTextBackground);
            this.Controls.Add(this.enhancementLevel);
            this.Controls.Add(this.moreEnhance);
            this.Controls.Add(this.lessEnhance);
            this.Controls.Add(this.enhancedLabel);
            this.Controls.Add(this.enhancedButton);
            this.Controls.Add(this.editedPlatform);
            this.Controls.Add(this.originalLabel);
            this.Controls.Add(this.originalButton);
            this.Controls.Add(this.originalPlatform);
            this.Controls.Add(this.startOverButton);
            this.Controls.Add(this.previousButton);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.startOverLabel);
            this.Controls.Add(this.blueReflection2);
            this.Controls.Add(this.previousLabel);
            this.Controls.Add(this.blueReflection1);
            this.Controls.Add(this.saveLabel);
            this.Controls.Add(this.yellowReflect);
            this.Controls.Add(this.navigationBackground);
            this.Controls.Add(this.afterViewer);
            this.Controls.Add(this.editedBackground);
            this.Controls.Add(this.beforeViewer);
            this.Controls.Add(this.originalBackground);
            this.MessageTextKey = "FormEditAutoEnhance.Message";
            this.Name = "FormEditAutoEnhance";
            this.Controls.SetChildIndex(this.originalBackground, 0);
            this.Controls.SetChildIndex(this.beforeViewer, 0);
            this.Controls.SetChildIndex(this.editedBackground, 0);
            this.Controls.SetChildIndex(this.afterViewer, 0);
            this.Controls.SetChildIndex(this.navigationBackground, 0);
            this.Controls.SetChildIndex(this.yellowReflect, 0);
            this.Controls.SetChildIndex(this.saveLabel, 0);
            this.Controls.SetChildIndex(this.blueReflection1, 0);
            this.Controls.SetChildIndex(this.previousLabel, 0);
            this.Controls.SetChildIndex(this.blueReflection2, 0);
            this.Controls.SetChildIndex(this.startOverLabel, 0);
            this.Controls.SetChildIndex(this.saveButton, 0);
            this.Controls.SetChildIndex(this.previousButton, 0);
            this.Controls.SetChildIndex(this.startOverButton, 0);
            this.Controls.SetChildIndex(this.originalPlatform, 0);
            this.Controls.SetChildIndex(this.originalButton, 0);
            this.Controls.SetChildIndex(this.originalLabel, 0);
            this.Controls.SetChildIndex(this.editedPlatform, 0);
            this.Controls.SetChildIndex(this.enhancedButton, 0);
            this.Controls.SetChildIndex(this.enhancedLabel, 0);
            this.Controls.SetChildIndex(this.lessEnhance, 0);
            this.Controls.SetChildIndex(this.moreEnhance, 0);
            this.Controls.SetChildIndex(this.enhancementLevel, 0);
            this.Controls.SetChildIndex(this.kptTextBackground, 0);
            this.Controls.SetChildIndex(this.kptTextLabel, 0);
            this.ResumeLayout(false);
        }
        #endregion
        #endregion


        #region interfaces
		/// <summary>
		/// Returns the navigator's Controller cast to IController, or null if it is some other
		/// type. In debug mode with no controller, it returns one DummyController, created on first
		/// use and reused afterwards.
		/// </summary>
		private IController MyController
		{
			get
			{
				// In the case of a dummy Navigator, we want to pass back a dummy Controller
				if((Controller == null) && this.DebugMode)
				{
					if(_dummy == null)
					{
						_dummy = new DummyController(null);
					}
					return _dummy;
				}
				return (Controller as IController);
			}
		}


        #region IKioskActionSettings Members
        public  bool ActionVisible
        {
            get { return false; }
        }


		public string ActionGraphicKey
		{
			get { return "ICE_SAVE"; }
		}


		public string ActionTextKey
		{
			get { return "ICE_SAVE"; }
		}


        /// <summary>
        /// Commits the edit and hides both viewers before the base class handles the action.
        /// </summary>
        public override void HandleAction()
        {
            MyController.EndEditing(true);
            this.beforeViewer.Visible = false;
            this.afterViewer.Visible = false;
            base.HandleAction();
        }
        #endregion


        #region IKioskViewTransition Members
        /// <summary>
        /// Resets per-visit state and hides the controls until both previews arrive. The
        /// PreviewReady subscription comes before RenderAfterImage so the first callback is caught.
        /// If any step throws, an alert is shown and the view goes back via HandlePrevious.
        /// </summary>
        public void KioskViewActivated()
		{
		 	_firstTime = true;
		  	_rendering = false;
            _changesMade = false;
            _saveBtnClicked = false;
			ShowControls(false);
			beforeViewer.Visible = false;
			_renderedBeforeImage = false;
			
			// keep the toggle buttons in sync
			if (MyController.EnhancementEditRejected)
			{
				this.enhancedButton.Checked = false;
				this.originalButton.Checked = true;
			}
			else
			{
				this.enhancedButton.Checked = true;
				this.originalButton.Checked = false;
			}

			// Captures the controller's KPTApplied value for this activation.
			_kptAlreadyApplied = MyController.KPTApplied;

			try
			{
				MyController.BeginEditing();
				MyController.EnteringForm();
				// Added on every activation and removed again on save or on an accepted previous,
				// so handlers do not pile up across visits.
				MyController.PreviewReady += _previewReady;

				SetupText();
				SetupButtons(MyController.CurrentEnhancementLevel);
				// Set before rendering so clicks are ignored until the preview callbacks finish.
				_rendering = true;
				RenderAfterImage();
			}
			catch(Exception exc)
			{
				_rendering = false;
				LoggingHelper _log = new LoggingHelper("FormEditAutoEnhance");
				_log.LogErr("Exception occurred in KioskViewActivated() : {0}.", exc.ToString());
				KioskMessageBox messageBox = new KioskMessageBox();
				messageBox.TextColor = Color.White;
				messageBox.LabelDatabaseKeys = "Common.OK";
				messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
				messageBox.MessageDatabaseKey = "CANNOT_DISPLAY_IMAGE";
				messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
				messageBox.ShowDialog();
				messageBox.Dispose();
				messageBox = null;
				HandlePrevious();
				return;
			}
		}


        /// <summary>
        /// Unsubscribes only when the base class lets the view go back, so a refused move keeps
        /// previews flowing.
        /// </summary>
        protected override bool VerifyPrevious()
        {
            bool succeeded = base.VerifyPrevious();
            if (succeeded)
            {
                RemoveCallbackHandlers();
            }
            return succeeded;
        }
        #endregion
        #endregion


        #region Helpers
        /// <summary>
        /// Uses equality with the controller's bounds. With a range of 0 to 2, level 2 disables the
        /// up arrow and level 0 disables the down arrow. Because clicks step by one, the level
        /// cannot pass a bound while its button is disabled.
        /// </summary>
        private void SetupButtons(int curLevel)
        {
            if (curLevel == MyController.MaxEnhancementLevel)
            {
                moreEnhance.Enabled = false;
            }
            else
            {
                moreEnhance.Enabled = true;
            }

            if (curLevel == MyController.MinEnhancementLevel)
            {
                lessEnhance.Enabled = false;
            }
            else
            {
                lessEnhance.Enabled = true;
            }
        }


        /// <summary>
        /// Reads the level from the controller rather than trusting _currentLevel, then maps it to
        /// the level name and the help text key.
        /// </summary>
        private void SetupText()
        {
            _currentLevel = MyController.CurrentEnhancementLevel;

            this.enhancementLevel.Text = MyController.ConvertLevelToNameString(_currentLevel);
            this.kptTextLabel.TextDatabaseKey = MyController.ConvertLevelToHelpTag(_currentLevel);
        }


        /// <summary>
        /// Points the after viewer at the next preview and hides it, applies the enhancement, and
        /// starts the one-shot timer. The preview itself is requested in the tick. On failure it
        /// clears _rendering so the buttons work again, and shows an alert.
        /// </summary>
        private void RenderAfterImage()
        {
			try
			{
				this.afterViewer.Visible = false;
				_currentViewer = afterViewer;
				MyController.ApplyAutoEnhance();
				RenderTimer.Start();
			}
			catch (Exception exc)
			{
				_rendering = false;
				LoggingHelper _log = new LoggingHelper("FormEditAutoEnhance");
				_log.LogErr("Exception occurred in RenderAfterImage() : {0}.", exc.ToString());
				KioskMessageBox messageBox = new KioskMessageBox();
				messageBox.TextColor = Color.White;
				messageBox.LabelDatabaseKeys = "Common.OK";
				messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
				messageBox.MessageDatabaseKey = "CANNOT_DISPLAY_IMAGE";
				messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
				messageBox.ShowDialog();
				messageBox.Dispose();
				messageBox = null;
			}
        }


        /// <summary>
        /// Toggles the version toggles, their labels, the level arrows, the level text and the help
        /// panel together.
        /// </summary>
        private void ShowControls(bool showThem)
        {
            originalButton.Visible = showThem;
            originalLabel.Visible = showThem;
            enhancedButton.Visible = showThem;
            enhancedLabel.Visible = showThem;
            moreEnhance.Visible = showThem;
            lessEnhance.Visible = showThem;
            enhancementLevel.Visible = showThem;
            kptTextBackground.Visible = showThem;
            kptTextLabel.Visible = showThem;
        }


        /// <summary>
        /// Receives each rendered preview. Calls from another thread are re-posted with BeginInvoke
        /// and handled later on the form's thread.
        /// </summary>
        private void MyController_PreviewReady(Image img)
        {
            // This method must be marshalled onto the Controller's owner thread, because it accesses Form controls.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new PreviewReadyHandler(MyController_PreviewReady), new object[] { img });
                return;
            }

            // The dialog was created by the tick that requested this preview; it is closed here
            // whether or not an image arrived.
            _renderProgressDialog.HideThisDialog();
            _renderProgressDialog.Dispose();
            _renderProgressDialog = null;

            Cursor.Current = Cursors.Default;
            _currentViewer.PreRenderedImageSource = img;
            _currentViewer.Visible = true;
            // A null image, as RaisePreviewReady sends, is assigned to the viewer and not
            // disposed.
            if (img != null)
            {
                img.Dispose();
                img = null;
            }

            // First callback after activation: the after image is shown, so the enhancement is
            // removed and the before viewer is rendered through the same timer path. Later
            // callbacks end the render and show the controls.
            if (!_renderedBeforeImage)
            {
                this.beforeViewer.Visible = false;
                _currentViewer = this.beforeViewer;
                MyController.RemoveAutoEnhance();
                _renderedBeforeImage = true;
                RenderTimer.Start();
            }
            else
            {
                ShowControls(true);

                if(_firstTime)
                {
            	    this.PlayAudio();
				    _firstTime = false;
                }

				_rendering = false;
            }
        }

        private void RemoveCallbackHandlers()
        {   
            MyController.PreviewReady -= _previewReady;
        }
        #endregion


        #region Events
        /// <summary>
        /// Sets the controller's enhancement state to match the selected toggle, then unsubscribes
        /// from previews and commits through HandleAction.
        /// </summary>
        private void saveButton_Click(object sender, EventArgs e)
        {
   			if(_rendering) return;
			if(_saveBtnClicked) return;
            _saveBtnClicked = true;
            if (enhancedButton.Checked)
            {
                MyController.ApplyAutoEnhance();
            }
            else
            {
                MyController.RemoveAutoEnhance();
            }
            RemoveCallbackHandlers();
            HandleAction();
        }


        /// <summary>
        /// Only the selection and the changes flag move; nothing is re-rendered, and the choice is
        /// applied at save time.
        /// </summary>
        private void originalButton_Click(object sender, EventArgs e)
        {
            _changesMade = true;
            enhancedButton.Checked = false;
            originalButton.Checked = true;
        }


        private void enhancedButton_Click(object sender, EventArgs e)
        {
            _changesMade = true;
            originalButton.Checked = false;
            enhancedButton.Checked = true;
        }


        /// <summary>
        /// When this is the first enhancement edit, the changes flag is forced on even with no
        /// clicks, so the session is saved on going back.
        /// </summary>
        private void previousButton_Click(object sender, System.EventArgs e)
        {
            if(_rendering) return;
            if (MyController.FirstEnhancementEdit)
            {
				// so if the user just clicked previous without doing anything that it 
				// won't resave their session so we set this to true so 
				// it will resave their session - which is what we want.
                _changesMade = true;
            }
			base.HandlePrevious();
        }


        private void startOverButton_Click(object sender, System.EventArgs e)
        {
            if(_rendering) return;
            base.HandleStartOver();
        }


        /// <summary>
        /// _rendering is set first so a second click during the render is ignored. Example: at
        /// level 1 with maximum 2, the level becomes 2, the up arrow is disabled, the controller
        /// gets 2 and the after image is re-rendered.
        /// </summary>
        private void moreEnhance_Click(object sender, System.EventArgs e)
        {
            if(_rendering) return;
            _rendering = true;
            _currentLevel++;
            SetupButtons(_currentLevel);
            _changesMade = true;
            MyController.CurrentEnhancementLevel = _currentLevel;
            SetupText();
            RenderAfterImage();
        }


        /// <summary>
        /// Mirror of moreEnhance_Click: steps down by one, and at the minimum the down arrow
        /// becomes disabled.
        /// </summary>
        private void lessEnhance_Click(object sender, System.EventArgs e)
        {
            if(_rendering) return;
            _rendering = true;
            _currentLevel--;
            SetupButtons(_currentLevel);
            _changesMade = true;
            MyController.CurrentEnhancementLevel = _currentLevel;
            SetupText();
            RenderAfterImage();
        }


        /// <summary>
        /// Clearing RenderTimer stops and disposes the timer, so each Start yields one tick. The
        /// dialog is created before the request because MyController_PreviewReady closes and
        /// disposes it.
        /// </summary>
        private void _renderTimer_Tick(object sender, EventArgs e)
        {
            RenderTimer = null;
            Cursor.Current = Cursors.WaitCursor;

            _renderProgressDialog = new AutoEnhanceProgressDialog();

            // Asks for a preview sized to the viewer's larger side; both viewers are 412 by 412,
            // so 412 is passed.
            MyController.NeedPreviewImage(_currentViewer.Height > _currentViewer.Width ? _currentViewer.Height : _currentViewer.Width);

            _renderProgressDialog.ShowThisDialog();
        }
        #endregion


        #region PreviousVisible/StartOverVisible
        /// <summary>
        /// Hides the base class's previous and start-over controls; this form uses its own buttons
        /// for both.
        /// </summary>
        public override bool PreviousVisible
        {
            get { return false; }
        }

        public override bool StartOverVisible
        {
            get { return false; }
        }
        #endregion


        #region Supporting types/declarations
        public delegate void PreviewReadyHandler(Image img);
        /// <summary>
        /// Operations the form needs from its controller. Each NeedPreviewImage call is answered by
        /// one PreviewReady event carrying the rendered image.
        /// </summary>
        public interface IController
        {
            void EnteringForm();
            void BeginEditing();
            void EndEditing(bool commit);
            void RemoveAutoEnhance();
            void ApplyAutoEnhance();
            string ConvertLevelToNameString(int level);
            string ConvertLevelToHelpTag(int level);
            void NeedPreviewImage(int maxDimension);

            event PreviewReadyHandler PreviewReady;

            int CurrentEnhancementLevel { get; set; }
            int MaxEnhancementLevel { get; }
            int MinEnhancementLevel { get; }
            bool KPTApplied { get; }
			bool KPTDialogDisplayed { get; set; }
            bool EnhancementEditRejected { get; }
            bool FirstEnhancementEdit { get; }
        }

        /// <summary>
        /// Controller used by MyController in debug mode with no navigator. Its editing calls do
        /// nothing, it reports level 1 in a range of 0 to 2, and its name and help lookups return
        /// fixed strings.
        /// </summary>
        public class DummyController : KioskFormController, IController
        {
            private PreviewReadyHandler _PreviewReady = null;

            public DummyController(Navigator navigator) : base(navigator)
            {
            }
            /// <summary>
            /// Lock-free add and remove: each reads the current list, combines or removes the
            /// handler, and swaps it in with CompareExchange, retrying if another thread changed
            /// the list in between.
            /// </summary>
            public event PreviewReadyHandler PreviewReady
            {
                add
                {
                    PreviewReadyHandler _TempHandler = _PreviewReady;
                    PreviewReadyHandler _NewHandler;
                    do
                    {
                        _NewHandler = _TempHandler;
                        PreviewReadyHandler _CombinedHandler = (PreviewReadyHandler)Delegate.Combine(_NewHandler, value);
                        _TempHandler = System.Threading.Interlocked.CompareExchange(ref _PreviewReady, _CombinedHandler, _NewHandler);
                    }
                    while (_TempHandler != _NewHandler);
                }
                remove
                {
                    PreviewReadyHandler _TempHandler = _PreviewReady;
                    PreviewReadyHandler _NewHandler;
                    do
                    {
                        _NewHandler = _TempHandler;
                        PreviewReadyHandler _CombinedHandler = (PreviewReadyHandler)Delegate.Remove(_NewHandler, value);
                        _TempHandler = System.Threading.Interlocked.CompareExchange(ref _PreviewReady, _CombinedHandler, _NewHandler);
                    }
                    while (_TempHandler != _NewHandler);
                }
            }

            public void EnteringForm()
            {
            }

            public void BeginEditing()
            {
            }

            public void EndEditing(bool commit)
            {
            }

            public void RemoveAutoEnhance()
            {
            }

            public void ApplyAutoEnhance()
            {
            }

            public string ConvertLevelToNameString(int level)
            {
                return "Normal";
            }
        
            public string ConvertLevelToHelpTag(int level)
            {
                return "Normal.Help";
            }

            public void NeedPreviewImage(int maxDimension)
            {
            }

            /// <summary>
            /// The setter ignores its value, so SetupText always reads back 1 and the arrows
            /// re-enable after every click.
            /// </summary>
            public int CurrentEnhancementLevel
            {
                get
                {
                    return 1;
                }
                set
                {
                }
            }

            public int MaxEnhancementLevel
            {
                get
                {
                    return 2;
                }
            }

            public int MinEnhancementLevel
            {
                get
                {
                    return 0;
                }
            }

            public bool KPTApplied
            {
                get
                {
                    return true;
                }
            }

			public bool KPTDialogDisplayed
			{
				get { return true;}
				set {}
			}
            public bool EnhancementEditRejected
            {
                get
                {
                    return false;
                }
            }

            public bool FirstEnhancementEdit
            {
                get
                {
                    return false;
                }
            }

            /// <summary>
            /// The only member here that raises PreviewReady; it sends a null image.
            /// </summary>
            public void RaisePreviewReady()
            {
                if (_PreviewReady != null)
                {
                    _PreviewReady(null);
                }
            }
        }
        #endregion
	}
}
