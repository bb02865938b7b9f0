/*
 * Runs a kiosk screen where the user picks a song by category tab and page, previews it with a
 * volume slider, and may only move on once a song is chosen. The controller owns the categories,
 * paging, current song, analysis and preview, and the form mirrors its state in nine tabs and
 * eight toggle-and-label slots. Picking a song during a preview first stops that preview, and
 * PreviewComplete then runs SwitchSongs; otherwise SwitchSongs runs at once. SwitchSongs starts
 * analysis, and the analysis events are marshalled to the UI thread before StartPreview runs. Four
 * flags drive ViewBusy and block navigation while analysis runs.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Media;
using Velneto.PM.GUIComponents;
using Velneto.PM.CommonForms;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.RBMSupport;
using System.Threading;

namespace Velneto.PM.Views.Output
{
	/// <summary>
	/// Summary description for FormSelectMusic.
	/// </summary>
	public class FormSelectMusicXL : KioskFormBaseXL, IKioskViewTransition, IKioskActionSettings
	{
		#region fields

		System.ComponentModel.Container components = null;

        ImageToggleButton song1Toggle;
        TransparentLabel song1Label;
		TransparentLabel song2Label;
		ImageToggleButton song2Toggle;
        TransparentLabel song3Label;
		ImageToggleButton song3Toggle;
        TransparentLabel song4Label;
		ImageToggleButton song4Toggle;
        TransparentLabel song5Label;
		ImageToggleButton song5Toggle;
        TransparentLabel song6Label;
		ImageToggleButton song6Toggle;
        TransparentLabel song7Label;
		ImageToggleButton song7Toggle;
		TransparentLabel song8Label;
		ImageToggleButton song8Toggle;

		TransparentLabel errorLabel;

		ImageBox backPlatform;

		ImageButton buttonUpPage;
		ImageButton buttonDownPage;

		PictureBox moviePreviewer;
		TransparentLabel initializingLabel;
		ProgressBar progressBar;
		TransparentLabel transparentLabel1;
		KioskTrackBar audiotracker;

		MusicTabXL tab1;
		MusicTabXL tab2;
		MusicTabXL tab3;
		MusicTabXL tab4;
		MusicTabXL tab5;
		MusicTabXL tab6;
		MusicTabXL tab7;
		MusicTabXL tab8;
		MusicTabXL tab9;

		/// <summary>
		/// Created lazily by MyController, and only when DebugMode is on with no controller; later
		/// calls reuse it.
		/// </summary>
		DummyController _dummy;
		private LoggingHelper _logger;
		/// <summary>
		/// True from SwitchSongs until AnalysisComplete. While it is set, song clicks are ignored
		/// and Action, Previous and Start Over show the wait dialog instead.
		/// </summary>
		private bool _analyzing;
		/// <summary>
		/// Set when a song is picked during a preview. PreviewComplete clears it and calls
		/// SwitchSongs, so the new song loads only after the old preview has stopped.
		/// </summary>
		private bool _switchingSongs;
		/// <summary>
		/// Reset only in KioskViewActivated. HandleAction refuses to proceed while it is false.
		/// </summary>
		private bool _songSelected;
		private bool _previewing;
		private string _noTabString;
		/// <summary>
		/// Built in the constructor in slot order, so index i here, in _songLabels and in the
		/// controller's page-relative song index all refer to the same on-screen slot.
		/// </summary>
		private ImageToggleButton[] _songToggles;
		private TransparentLabel[] _songLabels;
		private MusicTabXL[] _tabs;
		/// <summary>
		/// Page-relative slot (0–7) of the latest pick, kept while waiting for PreviewComplete.
		/// </summary>
		private int _newSongIndex;
		private IMediaSupport _mm = MediaSupport.Instance;

		/// <summary>
		/// Must equal the length of _songToggles and _songLabels, since loops index both arrays up
		/// to this bound.
		/// </summary>
		private const int MaxSongsDisplayed = 8;
		private ImageBox imageBox1;
		/// <summary>
		/// Must equal the length of _tabs; SetUpTabs, ActivateTab and HideCategoriesAndSongs index
		/// _tabs up to this bound.
		/// </summary>
		private const int MaxTabCount = 9;

		#endregion

		#region properties

		/// <summary>
		/// The "as" cast yields null when the controller lacks the interface. Outside debug mode, a
		/// null or wrong controller therefore makes every later MyController call throw. In debug
		/// mode with no controller, the DummyController is returned instead.
		/// </summary>
		private FormSelectMusic.IController MyController
		{
			get 
			{
				if (Controller == null && DebugMode)
				{
					if (_dummy == null)
						_dummy = new DummyController(null);
					return _dummy;
				}
				return Controller as FormSelectMusic.IController;
			}
		}

		#endregion

		#region constructors and destructors

		public FormSelectMusicXL(ViewSettings viewSettings)
            : base(viewSettings)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            _logger = new LoggingHelper("FormSelectMusic");
			// Must follow InitializeComponent, because the control fields are null until the
			// designer code creates them.
			_tabs = new MusicTabXL[] {tab1, tab2, tab3, tab4, tab5, tab6, tab7, tab8, tab9};
			_songToggles = new ImageToggleButton[] {song1Toggle, song2Toggle, song3Toggle, song4Toggle, song5Toggle, song6Toggle, song7Toggle, song8Toggle};
			_songLabels = new TransparentLabel[] {song1Label, song2Label, song3Label, song4Label, song5Label, song6Label, song7Label, song8Label};
		}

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

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
		{
            this.backPlatform = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.errorLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.song1Toggle = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.song1Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.song2Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.song2Toggle = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.song3Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.song3Toggle = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.song4Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.song4Toggle = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.song5Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.song5Toggle = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.song6Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.song6Toggle = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.song7Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.song7Toggle = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.song8Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.song8Toggle = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.buttonUpPage = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.buttonDownPage = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.audiotracker = new Velneto.RetailPlatform.Gui.WinForm.KioskTrackBar();
            this.moviePreviewer = new System.Windows.Forms.PictureBox();
            this.initializingLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.transparentLabel1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.tab4 = new Velneto.PM.Views.Output.MusicTabXL();
            this.tab9 = new Velneto.PM.Views.Output.MusicTabXL();
            this.tab8 = new Velneto.PM.Views.Output.MusicTabXL();
            this.tab7 = new Velneto.PM.Views.Output.MusicTabXL();
            this.tab6 = new Velneto.PM.Views.Output.MusicTabXL();
            this.tab5 = new Velneto.PM.Views.Output.MusicTabXL();
            this.tab3 = new Velneto.PM.Views.Output.MusicTabXL();
            this.tab2 = new Velneto.PM.Views.Output.MusicTabXL();
            this.tab1 = new Velneto.PM.Views.Output.MusicTabXL();
            this.imageBox1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            ((System.ComponentModel.ISupportInitialize)(this.moviePreviewer)).BeginInit();
            this.SuspendLayout();
            // 
            // backPlatform
            // 
            this.backPlatform.DatabaseKey = "FormCreatives.BackPlatformNoTab";
            this.backPlatform.IdentifierForControl = "FormCreatives.BackPlatformNoTab";
            this.backPlatform.Location = new System.Drawing.Point(20, 115);
            this.backPlatform.Name = "backPlatform";
            this.backPlatform.Size = new System.Drawing.Size(1184, 944);
            this.backPlatform.StaticContentControl = false;
            this.backPlatform.TabIndex = 7;
            // 
            // errorLabel
            // 
            this.errorLabel.DatabaseKey = "FormSelectMusic.NO_SONGS_AVAILABLE";
            this.errorLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.errorLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtitle;
            this.errorLabel.ForeColor = System.Drawing.Color.White;
            this.errorLabel.IdentifierForControl = null;
            this.errorLabel.Location = new System.Drawing.Point(471, 788);
            this.errorLabel.Name = "errorLabel";
            this.errorLabel.Size = new System.Drawing.Size(232, 120);
            this.errorLabel.StaticContentControl = true;
            this.errorLabel.TabIndex = 19;
            this.errorLabel.Text = "There are no songs available.";
            this.errorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.errorLabel.TextAlignLocked = false;
            this.errorLabel.TextColorKey = null;
            this.errorLabel.TextDatabaseKey = "FormSelectMusic.NO_SONGS_AVAILABLE";
            this.errorLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtitle;
            this.errorLabel.TextMargin = 0;
            this.errorLabel.TextOpacity = 255;
            this.errorLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.errorLabel.TextUseParentText = true;
            this.errorLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // song1Toggle
            // 
            this.song1Toggle.Checked = false;
            this.song1Toggle.DatabaseKey = "Common.Radio";
            this.song1Toggle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Caption;
            this.song1Toggle.Hilighted = false;
            this.song1Toggle.IdentifierForControl = null;
            this.song1Toggle.Location = new System.Drawing.Point(109, 732);
            this.song1Toggle.Name = "song1Toggle";
            this.song1Toggle.SecureLogging = false;
            this.song1Toggle.Size = new System.Drawing.Size(65, 65);
            this.song1Toggle.StaticContentControl = true;
            this.song1Toggle.TabIndex = 28;
            this.song1Toggle.Text = "toggle1";
            this.song1Toggle.TextAlignLocked = false;
            this.song1Toggle.TextColorKey = null;
            this.song1Toggle.TextDatabaseKey = null;
            this.song1Toggle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Caption;
            this.song1Toggle.TextMargin = 0;
            this.song1Toggle.TextOpacity = 255;
            this.song1Toggle.TextTrimming = System.Drawing.StringTrimming.Word;
            this.song1Toggle.TextUseParentText = false;
            this.song1Toggle.Trimming = System.Drawing.StringTrimming.Word;
            this.song1Toggle.Click += new System.EventHandler(this.songToggle1_Click);
            // 
            // song1Label
            // 
            this.song1Label.DatabaseKey = "";
            this.song1Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.song1Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.song1Label.ForeColor = System.Drawing.Color.White;
            this.song1Label.IdentifierForControl = null;
            this.song1Label.Location = new System.Drawing.Point(202, 734);
            this.song1Label.Name = "song1Label";
            this.song1Label.Size = new System.Drawing.Size(352, 60);
            this.song1Label.StaticContentControl = true;
            this.song1Label.TabIndex = 30;
            this.song1Label.Text = "label1";
            this.song1Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.song1Label.TextAlignLocked = false;
            this.song1Label.TextColorKey = null;
            this.song1Label.TextDatabaseKey = "";
            this.song1Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.song1Label.TextMargin = 0;
            this.song1Label.TextOpacity = 255;
            this.song1Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.song1Label.TextUseParentText = true;
            this.song1Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // song2Label
            // 
            this.song2Label.DatabaseKey = "";
            this.song2Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.song2Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.song2Label.ForeColor = System.Drawing.Color.White;
            this.song2Label.IdentifierForControl = null;
            this.song2Label.Location = new System.Drawing.Point(202, 807);
            this.song2Label.Name = "song2Label";
            this.song2Label.Size = new System.Drawing.Size(352, 60);
            this.song2Label.StaticContentControl = true;
            this.song2Label.TabIndex = 32;
            this.song2Label.Text = "label1";
            this.song2Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.song2Label.TextAlignLocked = false;
            this.song2Label.TextColorKey = null;
            this.song2Label.TextDatabaseKey = "";
            this.song2Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.song2Label.TextMargin = 0;
            this.song2Label.TextOpacity = 255;
            this.song2Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.song2Label.TextUseParentText = true;
            this.song2Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // song2Toggle
            // 
            this.song2Toggle.Checked = false;
            this.song2Toggle.DatabaseKey = "Common.Radio";
            this.song2Toggle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Caption;
            this.song2Toggle.Hilighted = false;
            this.song2Toggle.IdentifierForControl = null;
            this.song2Toggle.Location = new System.Drawing.Point(109, 805);
            this.song2Toggle.Name = "song2Toggle";
            this.song2Toggle.SecureLogging = false;
            this.song2Toggle.Size = new System.Drawing.Size(65, 65);
            this.song2Toggle.StaticContentControl = true;
            this.song2Toggle.TabIndex = 31;
            this.song2Toggle.Text = "toggle2";
            this.song2Toggle.TextAlignLocked = false;
            this.song2Toggle.TextColorKey = null;
            this.song2Toggle.TextDatabaseKey = null;
            this.song2Toggle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Caption;
            this.song2Toggle.TextMargin = 0;
            this.song2Toggle.TextOpacity = 255;
            this.song2Toggle.TextTrimming = System.Drawing.StringTrimming.Word;
            this.song2Toggle.TextUseParentText = false;
            this.song2Toggle.Trimming = System.Drawing.StringTrimming.Word;
            this.song2Toggle.Click += new System.EventHandler(this.songToggle2_Click);
            // 
            // song3Label
            // 
            this.song3Label.DatabaseKey = "";
            this.song3Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.song3Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.song3Label.ForeColor = System.Drawing.Color.White;
            this.song3Label.IdentifierForControl = null;
            this.song3Label.Location = new System.Drawing.Point(202, 881);
            this.song3Label.Name = "song3Label";
            this.song3Label.Size = new System.Drawing.Size(352, 60);
            this.song3Label.StaticContentControl = true;
            this.song3Label.TabIndex = 34;
            this.song3Label.Text = "label1";
            this.song3Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.song3Label.TextAlignLocked = false;
            this.song3Label.TextColorKey = null;
            this.song3Label.TextDatabaseKey = "";
            this.song3Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.song3Label.TextMargin = 0;
            this.song3Label.TextOpacity = 255;
            this.song3Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.song3Label.TextUseParentText = true;
            this.song3Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // song3Toggle
            // 
            this.song3Toggle.Checked = false;
            this.song3Toggle.DatabaseKey = "Common.Radio";
            this.song3Toggle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Caption;
            this.song3Toggle.Hilighted = false;
            this.song3Toggle.IdentifierForControl = null;
            this.song3Toggle.Location = new System.Drawing.Point(109, 879);
            this.song3Toggle.Name = "song3Toggle";
            this.song3Toggle.SecureLogging = false;
            this.song3Toggle.Size = new System.Drawing.Size(65, 65);
            this.song3Toggle.StaticContentControl = true;
            this.song3Toggle.TabIndex = 33;
            this.song3Toggle.Text = "toggle1";
            this.song3Toggle.TextAlignLocked = false;
            this.song3Toggle.TextColorKey = null;
            this.song3Toggle.TextDatabaseKey = null;
            this.song3Toggle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Caption;
            this.song3Toggle.TextMargin = 0;
            this.song3Toggle.TextOpacity = 255;
            this.song3Toggle.TextTrimming = System.Drawing.StringTrimming.Word;
            this.song3Toggle.TextUseParentText = false;
            this.song3Toggle.Trimming = System.Drawing.StringTrimming.Word;
            this.song3Toggle.Click += new System.EventHandler(this.songToggle3_Click);
            // 
            // song4Label
            // 
            this.song4Label.DatabaseKey = "";
            this.song4Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.song4Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.song4Label.ForeColor = System.Drawing.Color.White;
            this.song4Label.IdentifierForControl = null;
            this.song4Label.Location = new System.Drawing.Point(202, 956);
            this.song4Label.Name = "song4Label";
            this.song4Label.Size = new System.Drawing.Size(352, 60);
            this.song4Label.StaticContentControl = true;
            this.song4Label.TabIndex = 36;
            this.song4Label.Text = "label1";
            this.song4Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.song4Label.TextAlignLocked = false;
            this.song4Label.TextColorKey = null;
            this.song4Label.TextDatabaseKey = "";
            this.song4Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.song4Label.TextMargin = 0;
            this.song4Label.TextOpacity = 255;
            this.song4Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.song4Label.TextUseParentText = true;
            this.song4Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // song4Toggle
            // 
            this.song4Toggle.Checked = false;
            this.song4Toggle.DatabaseKey = "Common.Radio";
            this.song4Toggle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Caption;
            this.song4Toggle.Hilighted = false;
            this.song4Toggle.IdentifierForControl = null;
            this.song4Toggle.Location = new System.Drawing.Point(109, 954);
            this.song4Toggle.Name = "song4Toggle";
            this.song4Toggle.SecureLogging = false;
            this.song4Toggle.Size = new System.Drawing.Size(65, 65);
            this.song4Toggle.StaticContentControl = true;
            this.song4Toggle.TabIndex = 35;
            this.song4Toggle.Text = "toggle1";
            this.song4Toggle.TextAlignLocked = false;
            this.song4Toggle.TextColorKey = null;
            this.song4Toggle.TextDatabaseKey = null;
            this.song4Toggle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Caption;
            this.song4Toggle.TextMargin = 0;
            this.song4Toggle.TextOpacity = 255;
            this.song4Toggle.TextTrimming = System.Drawing.StringTrimming.Word;
            this.song4Toggle.TextUseParentText = false;
            this.song4Toggle.Trimming = System.Drawing.StringTrimming.Word;
            this.song4Toggle.Click += new System.EventHandler(this.songToggle4_Click);
            // 
            // song5Label
            // 
            this.song5Label.DatabaseKey = "";
            this.song5Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.song5Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.song5Label.ForeColor = System.Drawing.Color.White;
            this.song5Label.IdentifierForControl = null;
            this.song5Label.Location = new System.Drawing.Point(748, 734);
            this.song5Label.Name = "song5Label";
            this.song5Label.Size = new System.Drawing.Size(352, 60);
            this.song5Label.StaticContentControl = true;
            this.song5Label.TabIndex = 38;
            this.song5Label.Text = "label1";
            this.song5Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.song5Label.TextAlignLocked = false;
            this.song5Label.TextColorKey = null;
            this.song5Label.TextDatabaseKey = "";
            this.song5Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.song5Label.TextMargin = 0;
            this.song5Label.TextOpacity = 255;
            this.song5Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.song5Label.TextUseParentText = true;
            this.song5Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // song5Toggle
            // 
            this.song5Toggle.Checked = false;
            this.song5Toggle.DatabaseKey = "Common.Radio";
            this.song5Toggle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Caption;
            this.song5Toggle.Hilighted = false;
            this.song5Toggle.IdentifierForControl = null;
            this.song5Toggle.Location = new System.Drawing.Point(655, 732);
            this.song5Toggle.Name = "song5Toggle";
            this.song5Toggle.SecureLogging = false;
            this.song5Toggle.Size = new System.Drawing.Size(65, 65);
            this.song5Toggle.StaticContentControl = true;
            this.song5Toggle.TabIndex = 37;
            this.song5Toggle.Text = "toggle1";
            this.song5Toggle.TextAlignLocked = false;
            this.song5Toggle.TextColorKey = null;
            this.song5Toggle.TextDatabaseKey = null;
            this.song5Toggle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Caption;
            this.song5Toggle.TextMargin = 0;
            this.song5Toggle.TextOpacity = 255;
            this.song5Toggle.TextTrimming = System.Drawing.StringTrimming.Word;
            this.song5Toggle.TextUseParentText = false;
            this.song5Toggle.Trimming = System.Drawing.StringTrimming.Word;
            this.song5Toggle.Click += new System.EventHandler(this.songToggle5_Click);
            // 
            // song6Label
            // 
            this.song6Label.DatabaseKey = "";
            this.song6Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.song6Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.song6Label.ForeColor = System.Drawing.Color.White;
            this.song6Label.IdentifierForControl = null;
            this.song6Label.Location = new System.Drawing.Point(748, 807);
            this.song6Label.Name = "song6Label";
            this.song6Label.Size = new System.Drawing.Size(352, 60);
            this.song6Label.StaticContentControl = true;
            this.song6Label.TabIndex = 40;
            this.song6Label.Text = "label1";
            this.song6Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.song6Label.TextAlignLocked = false;
            this.song6Label.TextColorKey = null;
            this.song6Label.TextDatabaseKey = "";
            this.song6Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.song6Label.TextMargin = 0;
            this.song6Label.TextOpacity = 255;
            this.song6Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.song6Label.TextUseParentText = true;
            this.song6Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // song6Toggle
            // 
            this.song6Toggle.Checked = false;
            this.song6Toggle.DatabaseKey = "Common.Radio";
            this.song6Toggle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Caption;
            this.song6Toggle.Hilighted = false;
            this.song6Toggle.IdentifierForControl = null;
            this.song6Toggle.Location = new System.Drawing.Point(655, 805);
            this.song6Toggle.Name = "song6Toggle";
            this.song6Toggle.SecureLogging = false;
            this.song6Toggle.Size = new System.Drawing.Size(65, 65);
            this.song6Toggle.StaticContentControl = true;
            this.song6Toggle.TabIndex = 39;
            this.song6Toggle.Text = "toggle1";
            this.song6Toggle.TextAlignLocked = false;
            this.song6Toggle.TextColorKey = null;
            this.song6Toggle.TextDatabaseKey = null;
            this.song6Toggle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Caption;
            this.song6Toggle.TextMargin = 0;
            this.song6Toggle.TextOpacity = 255;
            this.song6Toggle.TextTrimming = System.Drawing.StringTrimming.Word;
            this.song6Toggle.TextUseParentText = false;
            this.song6Toggle.Trimming = System.Drawing.StringTrimming.Word;
            this.song6Toggle.Click += new System.EventHandler(this.songToggle6_Click);
            // 
            // song7Label
            // 
            this.song7Label.DatabaseKey = "";
            this.song7Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.song7Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.song7Label.ForeColor = System.Drawing.Color.White;
            this.song7Label.IdentifierForControl = null;
            this.song7Label.Location = new System.Drawing.Point(748, 881);
            this.song7Label.Name = "song7Label";
            this.song7Label.Size = new System.Drawing.Size(352, 60);
            this.song7Label.StaticContentControl = true;
            this.song7Label.TabIndex = 42;
            this.song7Label.Text = "label1";
            this.song7Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.song7Label.TextAlignLocked = false;
            this.song7Label.TextColorKey = null;
            this.song7Label.TextDatabaseKey = "";
            this.song7Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.song7Label.TextMargin = 0;
            this.song7Label.TextOpacity = 255;
            this.song7Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.song7Label.TextUseParentText = true;
            this.song7Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // song7Toggle
            // 
            this.song7Toggle.Checked = false;
            this.song7Toggle.DatabaseKey = "Common.Radio";
            this.song7Toggle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Caption;
            this.song7Toggle.Hilighted = false;
            this.song7Toggle.IdentifierForControl = null;
            this.song7Toggle.Location = new System.Drawing.Point(655, 879);
            this.song7Toggle.Name = "song7Toggle";
            this.song7Toggle.SecureLogging = false;
            this.song7Toggle.Size = new System.Drawing.Size(65, 65);
            this.song7Toggle.StaticContentControl = true;
            this.song7Toggle.TabIndex = 41;
            this.song7Toggle.Text = "toggle1";
            this.song7Toggle.TextAlignLocked = false;
            this.song7Toggle.TextColorKey = null;
            this.song7Toggle.TextDatabaseKey = null;
            this.song7Toggle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Caption;
            this.song7Toggle.TextMargin = 0;
            this.song7Toggle.TextOpacity = 255;
            this.song7Toggle.TextTrimming = System.Drawing.StringTrimming.Word;
            this.song7Toggle.TextUseParentText = false;
            this.song7Toggle.Trimming = System.Drawing.StringTrimming.Word;
            this.song7Toggle.Click += new System.EventHandler(this.songToggle7_Click);
            // 
            // song8Label
            // 
            this.song8Label.DatabaseKey = "";
            this.song8Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.song8Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.song8Label.ForeColor = System.Drawing.Color.White;
            this.song8Label.IdentifierForControl = null;
            this.song8Label.Location = new System.Drawing.Point(748, 956);
            this.song8Label.Name = "song8Label";
            this.song8Label.Size = new System.Drawing.Size(352, 60);
            this.song8Label.StaticContentControl = true;
            this.song8Label.TabIndex = 44;
            this.song8Label.Text = "label1";
            this.song8Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.song8Label.TextAlignLocked = false;
            this.song8Label.TextColorKey = null;
            this.song8Label.TextDatabaseKey = "";
            this.song8Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.song8Label.TextMargin = 0;
            this.song8Label.TextOpacity = 255;
            this.song8Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.song8Label.TextUseParentText = true;
            this.song8Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // song8Toggle
            // 
            this.song8Toggle.Checked = false;
            this.song8Toggle.DatabaseKey = "Common.Radio";
            this.song8Toggle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Caption;
            this.song8Toggle.Hilighted = false;
            this.song8Toggle.IdentifierForControl = null;
            this.song8Toggle.Location = new System.Drawing.Point(655, 954);
            this.song8Toggle.Name = "song8Toggle";
            this.song8Toggle.SecureLogging = false;
            this.song8Toggle.Size = new System.Drawing.Size(65, 65);
            this.song8Toggle.StaticContentControl = true;
            this.song8Toggle.TabIndex = 43;
            this.song8Toggle.Text = "toggle1";
            this.song8Toggle.TextAlignLocked = false;
            this.song8Toggle.TextColorKey = null;
            this.song8Toggle.TextDatabaseKey = null;
            this.song8Toggle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Caption;
            this.song8Toggle.TextMargin = 0;
            this.song8Toggle.TextOpacity = 255;
            this.song8Toggle.TextTrimming = System.Drawing.StringTrimming.Word;
            this.song8Toggle.TextUseParentText = false;
            this.song8Toggle.Trimming = System.Drawing.StringTrimming.Word;
            this.song8Toggle.Click += new System.EventHandler(this.songToggle8_Click);
            // 
            // buttonUpPage
            // 
            this.buttonUpPage.DatabaseKey = "Common.LongArrowPrev";
            this.buttonUpPage.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Caption;
            this.buttonUpPage.Hilighted = false;
            this.buttonUpPage.IdentifierForControl = null;
            this.buttonUpPage.Location = new System.Drawing.Point(30, 843);
            this.buttonUpPage.Name = "buttonUpPage";
            this.buttonUpPage.SecureLogging = false;
            this.buttonUpPage.Size = new System.Drawing.Size(44, 44);
            this.buttonUpPage.StaticContentControl = true;
            this.buttonUpPage.TabIndex = 45;
            this.buttonUpPage.Text = "buttonUpPage";
            this.buttonUpPage.TextAlignLocked = false;
            this.buttonUpPage.TextColorKey = null;
            this.buttonUpPage.TextDatabaseKey = null;
            this.buttonUpPage.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Caption;
            this.buttonUpPage.TextMargin = 0;
            this.buttonUpPage.TextOpacity = 255;
            this.buttonUpPage.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonUpPage.TextUseParentText = false;
            this.buttonUpPage.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonUpPage.Click += new System.EventHandler(this.buttonUpPage_Click);
            // 
            // buttonDownPage
            // 
            this.buttonDownPage.DatabaseKey = "Common.LongArrowNext";
            this.buttonDownPage.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Caption;
            this.buttonDownPage.Hilighted = false;
            this.buttonDownPage.IdentifierForControl = null;
            this.buttonDownPage.Location = new System.Drawing.Point(1131, 843);
            this.buttonDownPage.Name = "buttonDownPage";
            this.buttonDownPage.SecureLogging = false;
            this.buttonDownPage.Size = new System.Drawing.Size(44, 44);
            this.buttonDownPage.StaticContentControl = true;
            this.buttonDownPage.TabIndex = 46;
            this.buttonDownPage.Text = "buttonDownPage";
            this.buttonDownPage.TextAlignLocked = false;
            this.buttonDownPage.TextColorKey = null;
            this.buttonDownPage.TextDatabaseKey = null;
            this.buttonDownPage.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Caption;
            this.buttonDownPage.TextMargin = 0;
            this.buttonDownPage.TextOpacity = 255;
            this.buttonDownPage.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonDownPage.TextUseParentText = false;
            this.buttonDownPage.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonDownPage.Click += new System.EventHandler(this.buttonDownPage_Click);
            // 
            // audiotracker
            // 
            this.audiotracker.AudioKey = null;
            this.audiotracker.BarKey = "FormSetupVolume.TrackBar";
            this.audiotracker.IdentifierForControl = null;
            this.audiotracker.KnobKey = "FormSetupVolume.VolScrub";
            this.audiotracker.LocalizedCoordsLanguage = "";
            this.audiotracker.Location = new System.Drawing.Point(480, 591);
            this.audiotracker.Maximum = 100;
            this.audiotracker.Minimum = 1;
            this.audiotracker.Name = "audiotracker";
            this.audiotracker.PositionTextBackgroundVisible = true;
            this.audiotracker.PositionTextBorderVisible = true;
            this.audiotracker.Size = new System.Drawing.Size(337, 44);
            this.audiotracker.StaticContentControl = true;
            this.audiotracker.TabIndex = 48;
            this.audiotracker.Value = 50;
            this.audiotracker.ValueChanged += new System.EventHandler(this.audiotracker_ValueChanged);
            // 
            // moviePreviewer
            // 
            this.moviePreviewer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(240)))), ((int)(((byte)(237)))));
            this.moviePreviewer.Location = new System.Drawing.Point(359, 140);
            this.moviePreviewer.Name = "moviePreviewer";
            this.moviePreviewer.Size = new System.Drawing.Size(569, 427);
            this.moviePreviewer.TabIndex = 49;
            this.moviePreviewer.TabStop = false;
            this.moviePreviewer.Text = "moviePreviewer";
            // 
            // initializingLabel
            // 
            this.initializingLabel.BackColor = System.Drawing.Color.Transparent;
            this.initializingLabel.DatabaseKey = null;
            this.initializingLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.initializingLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SectionTitle;
            this.initializingLabel.ForeColor = System.Drawing.Color.Transparent;
            this.initializingLabel.IdentifierForControl = null;
            this.initializingLabel.Location = new System.Drawing.Point(497, 317);
            this.initializingLabel.Name = "initializingLabel";
            this.initializingLabel.Size = new System.Drawing.Size(320, 40);
            this.initializingLabel.StaticContentControl = true;
            this.initializingLabel.TabIndex = 50;
            this.initializingLabel.Text = "Preparing Preview ...";
            this.initializingLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.initializingLabel.TextAlignLocked = false;
            this.initializingLabel.TextColorKey = null;
            this.initializingLabel.TextDatabaseKey = null;
            this.initializingLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SectionTitle;
            this.initializingLabel.TextMargin = 0;
            this.initializingLabel.TextOpacity = 255;
            this.initializingLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.initializingLabel.TextUseParentText = true;
            this.initializingLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(408, 360);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(479, 28);
            this.progressBar.TabIndex = 57;
            // 
            // transparentLabel1
            // 
            this.transparentLabel1.DatabaseKey = "FormSelectMusic.Volume";
            this.transparentLabel1.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.transparentLabel1.ForeColor = System.Drawing.Color.White;
            this.transparentLabel1.IdentifierForControl = null;
            this.transparentLabel1.Location = new System.Drawing.Point(481, 628);
            this.transparentLabel1.Name = "transparentLabel1";
            this.transparentLabel1.Size = new System.Drawing.Size(320, 37);
            this.transparentLabel1.StaticContentControl = true;
            this.transparentLabel1.TabIndex = 58;
            this.transparentLabel1.Text = "transparentLabel1";
            this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.transparentLabel1.TextAlignLocked = false;
            this.transparentLabel1.TextColorKey = "Dialog.ButtonText";
            this.transparentLabel1.TextDatabaseKey = "FormSelectMusic.Volume";
            this.transparentLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.transparentLabel1.TextMargin = 0;
            this.transparentLabel1.TextOpacity = 255;
            this.transparentLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel1.TextUseParentText = true;
            this.transparentLabel1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // tab4
            // 
            this.tab4.CreativeTabDatabaseKey = null;
            this.tab4.IdentifierForControl = "";
            this.tab4.LocalizedCoordsLanguage = "";
            this.tab4.Location = new System.Drawing.Point(1204, 434);
            this.tab4.Name = "tab4";
            this.tab4.RegularBackgroundDatabaseKey = "FormCreatives.TabUnSelected";
            this.tab4.SelectedBackgroundDatabaseKey = "FormCreatives.TabSelected";
            this.tab4.Size = new System.Drawing.Size(255, 93);
            this.tab4.StaticContentControl = false;
            this.tab4.TabIndex = 12;
            this.tab4.TabClicked += new System.EventHandler(this.tab_tabTouched);
            // 
            // tab9
            // 
            this.tab9.CreativeTabDatabaseKey = null;
            this.tab9.IdentifierForControl = "";
            this.tab9.LocalizedCoordsLanguage = "";
            this.tab9.Location = new System.Drawing.Point(1204, 965);
            this.tab9.Name = "tab9";
            this.tab9.RegularBackgroundDatabaseKey = "FormCreatives.TabUnSelected";
            this.tab9.SelectedBackgroundDatabaseKey = "FormCreatives.TabSelected";
            this.tab9.Size = new System.Drawing.Size(255, 93);
            this.tab9.StaticContentControl = false;
            this.tab9.TabIndex = 7;
            this.tab9.TabClicked += new System.EventHandler(this.tab_tabTouched);
            // 
            // tab8
            // 
            this.tab8.CreativeTabDatabaseKey = null;
            this.tab8.IdentifierForControl = "";
            this.tab8.LocalizedCoordsLanguage = "";
            this.tab8.Location = new System.Drawing.Point(1204, 859);
            this.tab8.Name = "tab8";
            this.tab8.RegularBackgroundDatabaseKey = "FormCreatives.TabUnSelected";
            this.tab8.SelectedBackgroundDatabaseKey = "FormCreatives.TabSelected";
            this.tab8.Size = new System.Drawing.Size(255, 93);
            this.tab8.StaticContentControl = false;
            this.tab8.TabIndex = 8;
            this.tab8.TabClicked += new System.EventHandler(this.tab_tabTouched);
            // 
            // tab7
            // 
            this.tab7.CreativeTabDatabaseKey = null;
            this.tab7.IdentifierForControl = "";
            this.tab7.LocalizedCoordsLanguage = "";
            this.tab7.Location = new System.Drawing.Point(1204, 753);
            this.tab7.Name = "tab7";
            this.tab7.RegularBackgroundDatabaseKey = "FormCreatives.TabUnSelected";
            this.tab7.SelectedBackgroundDatabaseKey = "FormCreatives.TabSelected";
            this.tab7.Size = new System.Drawing.Size(255, 93);
            this.tab7.StaticContentControl = false;
            this.tab7.TabIndex = 9;
            this.tab7.TabClicked += new System.EventHandler(this.tab_tabTouched);
            // 
            // tab6
            // 
            this.tab6.CreativeTabDatabaseKey = null;
            this.tab6.IdentifierForControl = "";
            this.tab6.LocalizedCoordsLanguage = "";
            this.tab6.Location = new System.Drawing.Point(1204, 647);
            this.tab6.Name = "tab6";
            this.tab6.RegularBackgroundDatabaseKey = "FormCreatives.TabUnSelected";
            this.tab6.SelectedBackgroundDatabaseKey = "FormCreatives.TabSelected";
            this.tab6.Size = new System.Drawing.Size(255, 93);
            this.tab6.StaticContentControl = false;
            this.tab6.TabIndex = 10;
            this.tab6.TabClicked += new System.EventHandler(this.tab_tabTouched);
            // 
            // tab5
            // 
            this.tab5.CreativeTabDatabaseKey = null;
            this.tab5.IdentifierForControl = "";
            this.tab5.LocalizedCoordsLanguage = "";
            this.tab5.Location = new System.Drawing.Point(1204, 541);
            this.tab5.Name = "tab5";
            this.tab5.RegularBackgroundDatabaseKey = "FormCreatives.TabUnSelected";
            this.tab5.SelectedBackgroundDatabaseKey = "FormCreatives.TabSelected";
            this.tab5.Size = new System.Drawing.Size(255, 93);
            this.tab5.StaticContentControl = false;
            this.tab5.TabIndex = 11;
            this.tab5.TabClicked += new System.EventHandler(this.tab_tabTouched);
            // 
            // tab3
            // 
            this.tab3.CreativeTabDatabaseKey = null;
            this.tab3.IdentifierForControl = "";
            this.tab3.LocalizedCoordsLanguage = "";
            this.tab3.Location = new System.Drawing.Point(1204, 328);
            this.tab3.Name = "tab3";
            this.tab3.RegularBackgroundDatabaseKey = "FormCreatives.TabUnSelected";
            this.tab3.SelectedBackgroundDatabaseKey = "FormCreatives.TabSelected";
            this.tab3.Size = new System.Drawing.Size(255, 93);
            this.tab3.StaticContentControl = false;
            this.tab3.TabIndex = 13;
            this.tab3.TabClicked += new System.EventHandler(this.tab_tabTouched);
            // 
            // tab2
            // 
            this.tab2.CreativeTabDatabaseKey = null;
            this.tab2.IdentifierForControl = "";
            this.tab2.LocalizedCoordsLanguage = "";
            this.tab2.Location = new System.Drawing.Point(1204, 221);
            this.tab2.Name = "tab2";
            this.tab2.RegularBackgroundDatabaseKey = "FormCreatives.TabUnSelected";
            this.tab2.SelectedBackgroundDatabaseKey = "FormCreatives.TabSelected";
            this.tab2.Size = new System.Drawing.Size(255, 93);
            this.tab2.StaticContentControl = false;
            this.tab2.TabIndex = 14;
            this.tab2.TabClicked += new System.EventHandler(this.tab_tabTouched);
            // 
            // tab1
            // 
            this.tab1.CreativeTabDatabaseKey = null;
            this.tab1.IdentifierForControl = "";
            this.tab1.LocalizedCoordsLanguage = "";
            this.tab1.Location = new System.Drawing.Point(1204, 115);
            this.tab1.Name = "tab1";
            this.tab1.RegularBackgroundDatabaseKey = "FormCreatives.TabUnSelected";
            this.tab1.SelectedBackgroundDatabaseKey = "FormCreatives.TabSelected";
            this.tab1.Size = new System.Drawing.Size(255, 93);
            this.tab1.StaticContentControl = false;
            this.tab1.TabIndex = 15;
            this.tab1.TabClicked += new System.EventHandler(this.tab_tabTouched);
            // 
            // imageBox1
            // 
            this.imageBox1.BackColor = System.Drawing.Color.Black;
            this.imageBox1.DatabaseKey = "FormSelectMusic.PreviewBackground";
            this.imageBox1.IdentifierForControl = "FormSelectMusic.PreviewBackground";
            this.imageBox1.Location = new System.Drawing.Point(359, 140);
            this.imageBox1.Name = "imageBox1";
            this.imageBox1.Size = new System.Drawing.Size(569, 427);
            this.imageBox1.StaticContentControl = false;
            this.imageBox1.TabIndex = 59;
            // 
            // FormSelectMusicXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.initializingLabel);
            this.Controls.Add(this.moviePreviewer);
            this.Controls.Add(this.imageBox1);
            this.Controls.Add(this.song1Label);
            this.Controls.Add(this.song1Toggle);
            this.Controls.Add(this.tab4);
            this.Controls.Add(this.audiotracker);
            this.Controls.Add(this.transparentLabel1);
            this.Controls.Add(this.buttonDownPage);
            this.Controls.Add(this.buttonUpPage);
            this.Controls.Add(this.song8Label);
            this.Controls.Add(this.song8Toggle);
            this.Controls.Add(this.song7Label);
            this.Controls.Add(this.song7Toggle);
            this.Controls.Add(this.song6Label);
            this.Controls.Add(this.song6Toggle);
            this.Controls.Add(this.song5Label);
            this.Controls.Add(this.song5Toggle);
            this.Controls.Add(this.song4Label);
            this.Controls.Add(this.song4Toggle);
            this.Controls.Add(this.song3Label);
            this.Controls.Add(this.song3Toggle);
            this.Controls.Add(this.song2Label);
            this.Controls.Add(this.song2Toggle);
            this.Controls.Add(this.tab9);
            this.Controls.Add(this.tab8);
            this.Controls.Add(this.tab7);
            this.Controls.Add(this.tab6);
            this.Controls.Add(this.tab5);
            this.Controls.Add(this.tab3);
            this.Controls.Add(this.tab2);
            this.Controls.Add(this.tab1);
            this.Controls.Add(this.errorLabel);
            this.Controls.Add(this.backPlatform);
            this.MessageTextKey = "FormSelectMusic.Instructions";
            this.Name = "FormSelectMusicXL";
            this.ShowInTaskbar = false;
            this.Text = "FormSelectMusicXL";
            this.Controls.SetChildIndex(this.backPlatform, 0);
            this.Controls.SetChildIndex(this.errorLabel, 0);
            this.Controls.SetChildIndex(this.tab1, 0);
            this.Controls.SetChildIndex(this.tab2, 0);
            this.Controls.SetChildIndex(this.tab3, 0);
            this.Controls.SetChildIndex(this.tab5, 0);
            this.Controls.SetChildIndex(this.tab6, 0);
            this.Controls.SetChildIndex(this.tab7, 0);
            this.Controls.SetChildIndex(this.tab8, 0);
            this.Controls.SetChildIndex(this.tab9, 0);
            this.Controls.SetChildIndex(this.song2Toggle, 0);
            this.Controls.SetChildIndex(this.song2Label, 0);
            this.Controls.SetChildIndex(this.song3Toggle, 0);
            this.Controls.SetChildIndex(this.song3Label, 0);
            this.Controls.SetChildIndex(this.song4Toggle, 0);
            this.Controls.SetChildIndex(this.song4Label, 0);
            this.Controls.SetChildIndex(this.song5Toggle, 0);
            this.Controls.SetChildIndex(this.song5Label, 0);
            this.Controls.SetChildIndex(this.song6Toggle, 0);
            this.Controls.SetChildIndex(this.song6Label, 0);
            this.Controls.SetChildIndex(this.song7Toggle, 0);
            this.Controls.SetChildIndex(this.song7Label, 0);
            this.Controls.SetChildIndex(this.song8Toggle, 0);
            this.Controls.SetChildIndex(this.song8Label, 0);
            this.Controls.SetChildIndex(this.buttonUpPage, 0);
            this.Controls.SetChildIndex(this.buttonDownPage, 0);
            this.Controls.SetChildIndex(this.transparentLabel1, 0);
            this.Controls.SetChildIndex(this.audiotracker, 0);
            this.Controls.SetChildIndex(this.tab4, 0);
            this.Controls.SetChildIndex(this.song1Toggle, 0);
            this.Controls.SetChildIndex(this.song1Label, 0);
            this.Controls.SetChildIndex(this.imageBox1, 0);
            this.Controls.SetChildIndex(this.moviePreviewer, 0);
            this.Controls.SetChildIndex(this.initializingLabel, 0);
            this.Controls.SetChildIndex(this.progressBar, 0);
            ((System.ComponentModel.ISupportInitialize)(this.moviePreviewer)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

        #region IKioskViewTransition Members

        /// <summary>
        /// Runs on each activation, in this order: reset flags, rewire controller events, let the
        /// controller load, build tabs, sync the volume slider, then report render errors. The
        /// events are attached before EnteringForm, so events raised during loading reach this
        /// form.
        /// </summary>
        public void KioskViewActivated()
        {
			// Put up an inform dialog while we are loading, as this method takes forever.
			var cover = new PleaseWaitDialogXL()
			{
				Owner = Form.ActiveForm,
				Visible = true
			};
			cover.BringToFront();
			cover.SetLabelText("Dialog.PleaseWait");
			cover.Update();

			// Initialize.
			_switchingSongs = false;
			_songSelected = false;
			_analyzing = false;
			_previewing = false;
			SetViewBusyState();
			GuiUtils.SetProgressBarColors(
				progressBar,
				MediaSupport.Instance.GetColor("ProgressBar.Background", Color.White),
				MediaSupport.Instance.GetColor("ProgressBar.Foreground", Color.Blue));
			progressBar.Hide();
			initializingLabel.Hide();
			errorLabel.Hide();
			// We remove the event handlers to make sure we don't add them twice.
			MyController.AnalysisProgress -= new FormSelectMusic.AnalysisProgressHandler(MyController_AnalysisProgress);
			MyController.AnalysisComplete -= new FormSelectMusic.AnalysisCompleteHandler(MyController_AnalysisComplete);
			MyController.PreviewComplete -= new FormSelectMusic.PreviewCompleteHandler(MyController_PreviewComplete);
			// Add the event handlers.
			MyController.AnalysisProgress += new FormSelectMusic.AnalysisProgressHandler(MyController_AnalysisProgress);
			MyController.AnalysisComplete += new FormSelectMusic.AnalysisCompleteHandler(MyController_AnalysisComplete);
			MyController.PreviewComplete += new FormSelectMusic.PreviewCompleteHandler(MyController_PreviewComplete);

			// Reading Handle creates the window handle if needed, so the controller gets a valid
			// render target before EnteringForm.
			MyController.PreviewWindowHandle = moviePreviewer.Handle.ToInt64();
			// It's up to the controller to load the categories, etc. 
			MyController.EnteringForm();
			int tabCount = MyController.GetNumberOfCategories();
			cover.Hide();
			cover.Dispose();

			// With zero categories, all tabs, slots and paging arrows are hidden and a different
			// instruction message is shown.
			if (tabCount > 0)
			{
				// Set up the tabs.
				SetUpTabs(tabCount);
				ActivateTab();
			}
			else
			{
				AudioKey = _noTabString;
				MessageTextKey = "FormSelectMusic.MessageNoTabs";
				HideCategoriesAndSongs();
			}

			// Correct the tracker for the track's actual volume.
			if (MyController.SystemVolume > 0)
			{
				// Only when SystemVolume is above zero does the slider show the controller's
				// current volume. Otherwise the slider is hidden and a dialog, set to auto-dismiss
				// after 30 seconds, is shown.
				audiotracker.Value = MyController.Volume;
				audiotracker.Show();
				transparentLabel1.Show();
			}
			else
			{
				audiotracker.Hide();
				transparentLabel1.Hide();
				// put up an error dialog telling the user that the speakers are off.

				var volume_off = new KioskMessageWindowXL
				{
					MessageDatabaseKey = "DVDPreview.VolumeDisabled",
					ButtonDatabaseKeys = "Dialog.Button.OK",
					LabelDatabaseKeys = "Common.OK",
					AutoDismissSeconds = 30,
					AutoDismissButtonIndex = 0
				};
				volume_off.ShowDialog();
			}

			// Make sure our view appears before we check for render errors.
			moviePreviewer.Invalidate();
			// Repaints the preview area so it is on screen before any render-error dialog covers
			// it.
			moviePreviewer.Update();
			base.Update();

			// show render error dialog if necessary.
			if (MyController.RenderErrorsOccurred)
			{
				if (RBMHelper.Enabled)
				{
					// Writes an order-failed alert, blocks the UI thread for two seconds, then
					// writes a device-found alert.
					RBMHelper.WriteComponentAlertMsgFile(RBMHelper.GetRBMAlertSourceName("KPK_SYS"), "ORDER_FAIL", "Order Failed", "DVDPreview.RenderError");
					Thread.Sleep(2000);
					RBMHelper.WriteComponentAlertMsgFile(RBMHelper.GetRBMAlertSourceName("KPK_SYS"), "DV_ST1", "Device Found", "");
				}
				var render_errors = new KioskMessageWindowXL
				{
					BackgroundDatabaseKey = "Dialog.Background.Alert",
					MessageDatabaseKey = "DVDPreview.RenderError",
					ButtonDatabaseKeys = "Dialog.Button.OK",
					LabelDatabaseKeys = "Common.OK",
					AutoDismissSeconds = 30,
					AutoDismissButtonIndex = 0
				};
				render_errors.ShowDialog();

			}

			// Only unchecked toggles change state, so the checked slot keeps its current enabled
			// state.
			EnableSongToggles(true);
        }
        #endregion

        #region IKioskActor Action Related Methods
        public bool ActionVisible => true;

		public string ActionGraphicKey => "Navigate.Action.Done";

		public string ActionTextKey
        {
            get { return "FormBatchSelectTN.ActionLabel"; }
        }

        /// <summary>
        /// Checks run in order. With no song chosen the user gets the must-select dialog; with a
        /// song chosen but analysis running, the wait dialog appears; only otherwise does the base
        /// action run.
        /// </summary>
        public override void HandleAction()
        {
			// Make sure we don't let the user proceed unless they have selected a song.
			if (!_songSelected)
			{
				var noSelection = new KioskMessageWindowXL
				{
					BackgroundDatabaseKey = "Dialog.Background.Alert",
					MessageDatabaseKey = "FormSelectMusic.MustSelectSong",
					ButtonDatabaseKeys = "Dialog.Button.OK",
					LabelDatabaseKeys = "Common.OK",
					AutoDismissSeconds = 30,
					AutoDismissButtonIndex = 0
				};
				noSelection.ShowDialog();
			}
			else if (_analyzing)
			{
				ShowInProgressDialog();
			}
			else
			{
				// Selection made, let the main action handler do it's job.
				base.HandleAction();
			}
        }

        public override void HandlePrevious()
        {
			if (_analyzing)
			{
				ShowInProgressDialog();
			}
			else
			{
				base.HandlePrevious();
			}
        }

        /// <summary>
        /// Returning false keeps the view in place while analysis runs.
        /// </summary>
        public override bool HandleStartOver()
        {
			if (_analyzing)
			{
				ShowInProgressDialog();
				return false;
			}
			else
			{
				return base.HandleStartOver();
			}
		}

		#endregion

		#region event handlers

		/// <summary>
		/// May be raised off the UI thread. BeginInvoke queues the same call on the UI thread and
		/// returns at once. The bar keeps its default 0–100 range, so a value outside it throws.
		/// </summary>
		private void MyController_AnalysisProgress(int percentComplete)
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new FormSelectMusic.AnalysisProgressHandler(MyController_AnalysisProgress), new object[] {percentComplete});
				return;
			}
			progressBar.Value = percentComplete;
		}

		/// <summary>
		/// Fills the bar, hides it and the label, and repaints the preview area. It then blocks the
		/// UI thread for two seconds before starting the preview. _previewing is set before
		/// _analyzing is cleared, so SetViewBusyState keeps ViewBusy true. Toggles are re-enabled
		/// first, but queued clicks only run after this handler returns, when _analyzing is already
		/// false.
		/// </summary>
		private void MyController_AnalysisComplete()
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new FormSelectMusic.AnalysisCompleteHandler(MyController_AnalysisComplete));
				return;
			}
			progressBar.Value = 100;
			progressBar.Hide();
			initializingLabel.Hide();
			moviePreviewer.Invalidate();
			moviePreviewer.Update();
			System.Threading.Thread.Sleep(2000);
			MyController.StartPreview();
			_previewing = true;
			EnableSongToggles(true);
			_analyzing = false;
			SetViewBusyState();
		}

		/// <summary>
		/// Clears the preview flag. If a song was picked during the preview, it now starts the
		/// deferred switch.
		/// </summary>
		private void MyController_PreviewComplete()
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new FormSelectMusic.PreviewCompleteHandler(MyController_PreviewComplete));
				return;
			}
			_previewing = false;
			SetViewBusyState();
			if (_switchingSongs)
			{
				_switchingSongs = false;
				SwitchSongs();
			}
		}

		#endregion

		#region private methods

		/// <summary>
		/// tab.TabIndex holds the array position that SetUpTabs assigned (0–8), not the designer
		/// value. Any preview is stopped before the switch.
		/// </summary>
		private void tab_tabTouched(object sender, System.EventArgs e)
		{
			// if this function was called by an event handler attached to a MusicTab
			//  activate that tab.
			MusicTabXL tab = sender as MusicTabXL;
			if (tab == null)
			{
				return;
			}
			MyController.StopPreview();
			ActivateTab(tab.TabIndex);
		}

		// Set the tab controls to the default.
		private void SetUpTabs(int tabCount)
		{
			// Walks all nine tabs whatever tabCount is. For example, with tabCount 3, tabs 0–2
			// show localized category names and tabs 3–8 are hidden; a count above nine shows only
			// the first nine.
			for (int tabIndex = 0; tabIndex < MaxTabCount; tabIndex++)
			{
				MusicTabXL tab = _tabs[tabIndex];
				tab.TabIndex = tabIndex;
				if (tabIndex < tabCount)
				{
					tab.Visible = true;
					tab.TabLabelText = _mm.GetTextString(MyController.CategoryNameAt(tabIndex));
					tab.IdentifierForControl = MyController.CategoryNameAt(tabIndex);
				}
				else
				{
					tab.Visible = false;
				}
				tab.Update();
			}
		}

		// Make the default tab active
		private void ActivateTab()
		{
			for (int tabIndex = 0; tabIndex < MaxTabCount; tabIndex++)
			{
				_tabs[tabIndex].SelectedMode = false;
			}
			// Requires the controller's ActiveTab to be in 0–8; any other value throws here.
			_tabs[MyController.ActiveTab].SelectedMode = true;
			ShowPage();
		}

		// used when we are not activating the default tab, and we are waiting till the
		// user makes a choice. get here by touching a tab.
		private void ActivateTab(int index)
		{
			// An ActiveTab below zero means no tab was selected, so there is nothing to deselect.
			if (MyController.ActiveTab >= 0)
			{
				_tabs[MyController.ActiveTab].SelectedMode = false;
			}
			_tabs[index].SelectedMode = true;
			MyController.ActiveTab = index;
			ShowPage();
		}

		// Set the view up for the first time in the default state.
		private void HideCategoriesAndSongs()
		{
			for (int tabIndex = 0; tabIndex < MaxTabCount; tabIndex++)
			{
				_tabs[tabIndex].Visible = false;
			}
			for (int toggleIndex = 0; toggleIndex < MaxSongsDisplayed; toggleIndex++)
			{
				_songToggles[toggleIndex].Visible = false;
				_songLabels[toggleIndex].Visible = false;
			}
			buttonUpPage.Visible = false;
			buttonDownPage.Visible = false;
		}

		//display the songs and paging buttons appropriate to current page
		private void ShowPage()
		{
			errorLabel.Hide(); // Remove error message if visible

			// A null result hides every slot and both paging arrows. Both null and an empty array
			// show errorLabel.
			string[] songs = MyController.GetSongNamesOnPage();
			if (songs == null)
			{
				for (int i = 0; i < MaxSongsDisplayed; i++)
				{
					_songToggles[i].Visible = false;
					_songLabels[i].Visible = false;
					buttonUpPage.Visible = false;
					buttonDownPage.Visible = false;
				}
			}
			else
			{
				// Fills slots in order. For example, five songs show slots 0–4 and hide slots 5–7;
				// more than eight songs show only the first eight.
				for (int i = 0; i < songs.Length && i < MaxSongsDisplayed; i++)
				{
					// The song name is used as the label's text lookup key.
					_songLabels[i].TextDatabaseKey = songs[i];
					_songToggles[i].Visible = true;
					_songLabels[i].Visible = true;
				}
				// if there aren't enough, remove the remaining entries.
				for (int i = songs.Length; i < MaxSongsDisplayed; i++)
				{
					_songToggles[i].Visible = false;
					_songLabels[i].Visible = false;
				}
				// make sure the paging buttons display as needed.
				buttonUpPage.Visible = true;
				buttonDownPage.Visible = true;
				if (MyController.IsFirstPage)
				{
					buttonUpPage.Visible = false;
				}
				if (MyController.IsLastPage)
				{
					buttonDownPage.Visible = false;
				}
				// show the appropriate selection marker
				SelectOnlyToggleAt(MyController.IsCurrentSongOnPage());
			}

			if (songs == null || songs.Length < 1)
				errorLabel.Show();

			// update the screen to make sure changes appear
			Update();
		}

		// show a dialog telling the user they need to wait for analysis to complete before navigating
		private void ShowInProgressDialog()
		{
			var response = new KioskMessageWindowXL
			{
				BackgroundDatabaseKey = "Dialog.Background.Alert",
				MessageDatabaseKey = "FormSelectMusic.OperationMustComplete",
				ButtonDatabaseKeys = "Dialog.Button.OK",
				LabelDatabaseKeys = "Common.OK",
				AutoDismissSeconds = 30,
				AutoDismissButtonIndex = 0
			};
			response.ShowDialog();
		}

		#endregion

		#region eventHandlers

		private void buttonDownPage_Click(object sender, System.EventArgs e)
		{
			MyController.PageChanged(1);
			ShowPage();
		}

		private void buttonUpPage_Click(object sender, System.EventArgs e)
		{
			MyController.PageChanged(-1);
			ShowPage();
		}

		/// <summary>
		/// Reached after the slot's own handler has already moved the check mark. The progress bar
		/// is reset so the next analysis starts from empty.
		/// </summary>
		private void songToggle_Click(int songIndex)
		{
			if (_analyzing)
			{
				// we aren't concerned about locking up the tabs because they just won't do
				// anything if _analyzing is true when they are clicked.
				return;
			}
			// Setup the progress bar.
			progressBar.Value = 0;
			_songSelected = true;
			_newSongIndex = songIndex;
			// During a preview, the switch is deferred until PreviewComplete arrives after
			// StopPreview.
			if (_previewing)
			{
				// Interrupt preview.
				_switchingSongs = true;
				MyController.StopPreview();
			}
			else
			{
				// Not previewing, switch right away.
				SwitchSongs();
			}
		}

		#endregion

		#region song switching and analysis

		/// <summary>
		/// Sets _analyzing and ViewBusy before asking the controller to analyse, so clicks and
		/// navigation are blocked from the start. AnalysisComplete undoes all of this.
		/// </summary>
		private void SwitchSongs()
		{
			EnableSongToggles(false);
			_analyzing = true;
			SetViewBusyState();
			progressBar.Show();
			initializingLabel.Show();
			// we have stopped previewing, now tell the controller to use the selected song for previewing
			MyController.SetSong(_newSongIndex);

			// start the analysis going.
			MyController.AnalyzePreview();
		}

		#endregion

		#region gui related methods

		/// <summary>
		/// Checked toggles are skipped, so the selected slot stays as it is while the others are
		/// locked or unlocked.
		/// </summary>
		private void EnableSongToggles(bool enableIt)
		{
			for (int toggleIndex = 0; toggleIndex < _songToggles.Length; toggleIndex++)
			{
				if (!_songToggles[toggleIndex].Checked)
				{
					_songToggles[toggleIndex].Enabled = enableIt;
				}
			}
		}

		/// <summary>
		/// An index outside 0–7, such as -1 from IsCurrentSongOnPage, leaves every toggle
		/// unchecked.
		/// </summary>
		private void SelectOnlyToggleAt(int index)
		{
			for (int toggleIndex = 0; toggleIndex < _songToggles.Length; toggleIndex++)
			{
				if (toggleIndex == index)
				{
					_songToggles[toggleIndex].Checked = true;
				}
				else
				{
					_songToggles[toggleIndex].Checked = false;
				}
				_songToggles[toggleIndex].Update();
			}
		}

		/// <summary>
		/// ViewBusy is true while either analysis or preview runs.
		/// </summary>
		private void SetViewBusyState()
		{
			if (_analyzing || _previewing)
			{
				ViewBusy = true;
			}
			else
			{
				ViewBusy = false;
			}
		}

		#endregion

		#region toggle handlers
		/// <summary>
		/// Each of the eight slot handlers marks its own toggle, then passes its zero-based slot to
		/// songToggle_Click.
		/// </summary>
		private void songToggle1_Click(object sender, System.EventArgs e)
		{
			// indicate to the user that they are choosing toggle 1
			SelectOnlyToggleAt(0);	
			// and handle the choice
			songToggle_Click(0);

		}

		private void songToggle2_Click(object sender, System.EventArgs e)
		{
			SelectOnlyToggleAt(1);
			songToggle_Click(1);

		}

		private void songToggle3_Click(object sender, System.EventArgs e)
		{
			SelectOnlyToggleAt(2);
			songToggle_Click(2);

		}

		private void songToggle4_Click(object sender, System.EventArgs e)
		{
			SelectOnlyToggleAt(3);
			songToggle_Click(3);

		}

		private void songToggle5_Click(object sender, System.EventArgs e)
		{
			SelectOnlyToggleAt(4);
			songToggle_Click(4);

		}

		private void songToggle6_Click(object sender, System.EventArgs e)
		{
			SelectOnlyToggleAt(5);
			songToggle_Click(5);

		}

		private void songToggle7_Click(object sender, System.EventArgs e)
		{
			SelectOnlyToggleAt(6);
			songToggle_Click(6);

		}

		private void songToggle8_Click(object sender, System.EventArgs e)
		{
			SelectOnlyToggleAt(7);
			songToggle_Click(7);

		}

		private void audiotracker_ValueChanged(object sender, EventArgs e)
		{
			// The designer limits the slider to 1–100, and each change is passed straight to the
			// controller.
			MyController.Volume = audiotracker.Value;
		}
		#endregion

		#region Dummy Controller

		/// <summary>
		/// Gives fixed answers: nine categories with null names, no songs (so ShowPage shows
		/// errorLabel), ActiveTab 0, a single page, volume 50 and no render errors. Setters ignore
		/// values, and its events are never raised.
		/// </summary>
		public class DummyController : KioskFormController, FormSelectMusic.IController
		{
			public DummyController(Navigator navigator) : base(navigator)
			{
			}

			#region Event Handlers for Fowarding Events

			// These functions are used to consume these events
			// so the user does not get a lot of extraneous exceptions
			public event FormSelectMusic.AnalysisProgressHandler AnalysisProgress;
			public event FormSelectMusic.AnalysisCompleteHandler AnalysisComplete;
			public event FormSelectMusic.PreviewCompleteHandler PreviewComplete;

			public void EnteringForm()
			{
			}

			public void AnalyzePreview()
			{
			}


			public int NumberOfSongsOnPage
			{
				get { return 0; }
			}


			public string MediaState
			{
				set { }
			}


			public void StartPreview()
			{
			}

			public void StopPreview()
			{
			}

			public long PreviewWindowHandle
			{
				set { }
			}

			public int ActiveTab
			{
				get { return 0; }
				set { }
			}

			public bool IsFirstPage
			{
				get { return true; }
			}

			public bool IsLastPage
			{
				get { return true; }
			}

			public bool RenderErrorsOccurred
			{
				get { return false; }
			}

			public int Volume
			{
				get { return 50; }
				set { }
			}

			public int SystemVolume
			{
				get { return 50; }
			}

			public string GetCategoryText(string categoryName)
			{
				return null;
			}

			public int GetNumberOfCategories()
			{
				// Returning MaxTabCount makes SetUpTabs show all nine tabs.
				return MaxTabCount;
			}

			public string CategoryNameAt(int tabIndex)
			{
				return null;
			}

			public int GetNumberOfSongsInCategory(string categoryName)
			{
				return 0;
			}

			public string[] GetSongNamesOnPage()
			{
				return null;
			}

			public string GetSongPath()
			{
				return null;
			}

			public void PageChanged(int page)
			{
			}

			public void SetSong(int songIndex)
			{
			}

			public int IsCurrentSongOnPage()
			{
				// Returns -1, so SelectOnlyToggleAt checks no slot.
				return -1;
			}

            #endregion
        }

        #endregion
    }
}
