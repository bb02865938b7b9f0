/*
 * Drives a full-screen form for stepping through a video, previewing one frame and saving chosen
 * frames as pictures. Each navigation button only moves the horizontal track bar; the bar's change
 * handlers then ask the controller for the frame image, swap it into the preview and refresh the
 * button states. A fast keyframe lookup is used for dragging, fast-forward and rewind, and an
 * exact frame lookup for single steps and rotation. Extracted frames go onto a clipboard that
 * three thumbnail viewers show as a sliding window, scrolled by a vertical bar and two buttons.
 * All of these handlers share one busy flag, which stops them from re-entering while a frame
 * request is still running.
 */
#region Using Directives

using System;
using System.Collections;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Common;

#endregion

namespace Velneto.PM.Views.Selection
{
	public class FormVideoExtraction : KpkFormBase, IKioskViewTransition3, IKioskActionSettings
	{
		#region Interfaces

		//-------------- Interface ---------------
		public interface IController
		{
			/// <summary>
			/// Frame numbers passed to these members run from 1 to TotalFrames, because the form
			/// feeds them straight from the horizontal track bar, whose minimum is 1.
			/// </summary>
			void EnteringForm();
			int TotalFrames {get;}
			int FrameNumber {get;}
			int LastRequestedFrameNumber {get;}
			int NumExtractedFrames {get;}
			int FramesPerSecond {get;}
			string VideoFileName {get;}
			string FrameFileName( int frame );
			string FullFrameFileName ( int frame );
			string ElapsedTime {get;}
			string DurationTime {get;}
			System.Drawing.Image GetFrameImage( int frame );
			System.Drawing.Image GetQuickFrameImage( int frame );
			/// <summary>
			/// Used only in quick mode; the direction says whether the search for the nearby
			/// keyframe moves forward, backward or not at all.
			/// </summary>
			System.Drawing.Image GetIFrameImage( int frame, Velneto.RetailPlatform.Imaging.ImageObjects.iFrameDirection direction );
			bool ExtractFrame( int frame );
			ITemporaryFileImageSource FrameImageSource( int frame );
			ITemporaryFileImageSource FrameImageSource( string frame );

			int ClipboardNumFrames {get;}
			/// <summary>
			/// While the clipboard is still filling, this indexes the viewer list (0, 1, 2) that
			/// the next extracted thumbnail is drawn into; the form advances it after each render.
			/// </summary>
			int ClipboardCurrentViewer {get; set;}
			int ClipboardNumViewers {get; set;}
			string ClipboardFrameNumber( int index );
			int ClipboardCurrentFrame {get; set;}   // note: this is the current frame indexed into the total clipboard list
			Velneto.RetailPlatform.Imaging.Common.Orientation Rotate { get; set; }

			bool ImagesExtracted {get;}
		}

		// just so we can design this control
		public class DummyController : KioskFormController, IController
		{
			/// <summary>
			/// Every member returns zero, an empty or fixed string, null or true, and every setter
			/// ignores its value, so the form can render with no real data behind it.
			/// </summary>
			public DummyController( Navigator navigator ) : base( navigator ) {}
			public void EnteringForm(){}
			public int TotalFrames { get { return 0; } }
			public int FrameNumber { get { return 0; } }
			public int LastRequestedFrameNumber { get { return 0; } }
			public int FramesPerSecond { get { return 0; } }
			public int NumExtractedFrames { get { return 0; } }
			public string VideoFileName { get { return "VideoFileName"; } }
			public string FrameFileName( int frame ) { return "FrameFileName"; }
			public string FullFrameFileName ( int frame ) { return"FullFrameFileName"; }
			public string ElapsedTime { get { return ""; } }
			public string DurationTime { get { return ""; } }
			public System.Drawing.Image GetFrameImage( int frame ){ return null; }
			public System.Drawing.Image GetQuickFrameImage( int frame ){ return null; }
			public System.Drawing.Image GetIFrameImage( int frame, iFrameDirection direction ){ return null; }
			public bool ExtractFrame( int frame ){ return true; }
			public virtual ITemporaryFileImageSource FrameImageSource( int frame ){ return null; }
			public virtual ITemporaryFileImageSource FrameImageSource( string frame ){ return null; }
			public int ClipboardCurrentViewer { get { return 0; } set {} }
			public int ClipboardNumViewers { get { return 0; } set {} }
			public int ClipboardNumFrames { get { return 0; } }
			public string ClipboardFrameNumber( int index ){ return ""; }
			public int ClipboardCurrentFrame { get { return 0; } set {} }
			public Velneto.RetailPlatform.Imaging.Common.Orientation Rotate { get { return (Velneto.RetailPlatform.Imaging.Common.Orientation)0; } set {} }

			public bool ImagesExtracted { get { return false; } }
		}

		//-------------- Interface ---------------
		#endregion
		#region Private Members
		private System.ComponentModel.Container components = null;
		private LoggingHelper _logger;
		/// <summary>
		/// Gives the real controller cast to IController, or one shared DummyController created on
		/// first use when there is no controller and DebugMode is set; the 'as' cast yields null if
		/// the controller does not implement the interface.
		/// </summary>
		private IController MyController
		{
			get
			{	
				// allows use of windows form designer in dev mode only
				if ( Controller == null && DebugMode )
				{
					if ( _dummy == null ) _dummy = new DummyController( null );
					return _dummy;
				}
				else return ( Controller as IController );
			}
		}
		/// <summary>
		/// Number of thumbnail viewers; it sets both the clipboard window size and the point at
		/// which vertical scrolling turns on.
		/// </summary>
		const int CLIP_BOARD_NUM_VIEWERS = 3;
		/// <summary>
		/// Holds imaViewer1..3 in top-to-bottom order, so index 2 always shows the newest clipboard
		/// entry in the current window.
		/// </summary>
		private ArrayList _clipboardViewer;
		/// <summary>
		/// True selects GetIFrameImage in the track bar handlers; the Next and Previous buttons
		/// clear it for one exact GetFrameImage lookup.
		/// </summary>
		private bool _quickMode = true; // enables quick GetIFrame()
		private string _tempExtractedFileName;
		/// <summary>
		/// Set by fast-forward or rewind and read by the next quick lookup, which then resets it to
		/// None so that a plain drag searches in no direction.
		/// </summary>
		private iFrameDirection _iFrameDirection;
		/// <summary>
		/// Counts clicks on the file name label; a second click inside the timer window toggles
		/// _showVideoInfo.
		/// </summary>
		private int _showVideoInfoClicks;
		/// <summary>
		/// When true, UpdateVideoInfo fills in the frame, total, fps and extracted-file labels;
		/// when false it blanks them.
		/// </summary>
		private bool _showVideoInfo;
		private System.Timers.Timer ShowVideoInfoTimer;

		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabelVideoFilename;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabelDuration;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabelElapsed;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabelFrame;
		private System.Windows.Forms.PictureBox videoPreview;
		private Velneto.RetailPlatform.Gui.WinForm.KioskTrackBarEx kioskTrackBarHorizontal;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabelTotalFrames;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton imageButtonPrevious;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton imageButtonNext;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton imageButtonRew;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton imageButtonFF;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton imageButtonRotate90;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton imageButtonExtractFrame;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabelExtractedFilename;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabelRotate;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabelMakePicture;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabelPictures;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox longButtonPlatform;
		private Velneto.RetailPlatform.Gui.WinForm.ImaViewer imaViewer1;
		private Velneto.RetailPlatform.Gui.WinForm.ImaViewer imaViewer2;
		private Velneto.RetailPlatform.Gui.WinForm.ImaViewer imaViewer3;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton imageButtonClipboardUp;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton imageButtonClipboardDown;
		private Velneto.RetailPlatform.Gui.WinForm.KioskTrackBarEx kioskTrackBarVertical;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabelFPS;

		private bool _busy; // used to prevent reentrance into the FinalTrackValueChanged functions

		/// <summary>
		/// Lazily created by MyController and reused, so design mode never builds more than one
		/// dummy.
		/// </summary>
		private DummyController _dummy;

		#endregion

		#region Construction / Destruction
		/// <summary>
		/// InitializeComponent must run first, because it creates the controls and wires the
		/// handlers that the rest of the form uses.
		/// </summary>
		public FormVideoExtraction(Microsoft.ApplicationBlocks.UIProcess.ViewSettings viewSettings) : base (viewSettings)
		{
			InitializeComponent();
			_logger = new LoggingHelper("FormVideoExtraction");
		}

		/// <summary>
		/// Detaches each handler that InitializeComponent attached to the track bars and buttons,
		/// then lets the base class finish disposing.
		/// </summary>
		override protected void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			
				// Remove Event Handlers
				kioskTrackBarVertical.ValueModified -= new EventHandler(VerticalFinalTrackValueChanged);
				kioskTrackBarVertical.ValueChanged -= new EventHandler(VerticalTrackValueChanged);
				kioskTrackBarVertical.PositionTextNeeded -= new Velneto.RetailPlatform.Gui.WinForm.KioskTrackBarEx.StringRequest(VerticalTrackPositionText);

				imageButtonClipboardDown.Click -= new EventHandler(ClipboardNextFrame);
				imageButtonClipboardUp.Click -= new EventHandler(ClipboardPreviousFrame);

				imageButtonExtractFrame.Click -= new EventHandler(imageButtonExtractFrame_Click);
				imageButtonRotate90.Click -= new EventHandler(imageButtonRotate90_Click);

				kioskTrackBarHorizontal.ValueModified -= new EventHandler(HorizontalFinalTrackValueChanged);
				kioskTrackBarHorizontal.ValueChanged -= new EventHandler(HorizontalTrackValueChanged);
				kioskTrackBarHorizontal.PositionTextNeeded -= new Velneto.RetailPlatform.Gui.WinForm.KioskTrackBarEx.StringRequest(HorizontalTrackPositionText);

				imageButtonPrevious.Click -= new EventHandler(PreviousFrame);
				imageButtonPrevious.AutoClick -= new EventHandler(PreviousFrame);
				imageButtonNext.Click -= new EventHandler(NextFrame);
				imageButtonNext.AutoClick -= new EventHandler(NextFrame);
				imageButtonRew.Click -= new EventHandler(RewindFrames);
				imageButtonRew.AutoClick -= new EventHandler(RewindFrames);
				imageButtonFF.Click -= new EventHandler(FastForwardFrames);
				imageButtonFF.AutoClick -= new EventHandler(FastForwardFrames);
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
			this.videoPreview = new System.Windows.Forms.PictureBox();
			this.transparentLabelFPS = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.transparentLabelPictures = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.kioskTrackBarVertical = new Velneto.RetailPlatform.Gui.WinForm.KioskTrackBarEx();
			this.imageButtonClipboardDown = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.imageButtonClipboardUp = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.imaViewer3 = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
			this.imaViewer2 = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
			this.imaViewer1 = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
			this.longButtonPlatform = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.transparentLabelMakePicture = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.transparentLabelRotate = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.transparentLabelExtractedFilename = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.imageButtonExtractFrame = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.imageButtonRotate90 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.imageButtonFF = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.imageButtonRew = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.imageButtonNext = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.imageButtonPrevious = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.transparentLabelTotalFrames = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.kioskTrackBarHorizontal = new Velneto.RetailPlatform.Gui.WinForm.KioskTrackBarEx();
			this.transparentLabelFrame = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.transparentLabelElapsed = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.transparentLabelDuration = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.transparentLabelVideoFilename = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			((System.ComponentModel.ISupportInitialize)(this.videoPreview)).BeginInit();
			this.SuspendLayout();
			// 
			// videoPreview
			// 
			this.videoPreview.Location = new System.Drawing.Point(82, 125);
			this.videoPreview.Name = "videoPreview";
			this.videoPreview.Size = new System.Drawing.Size(548, 411);
			this.videoPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.videoPreview.TabIndex = 13;
			this.videoPreview.TabStop = false;
			// 
			// transparentLabelFPS
			// 
			this.transparentLabelFPS.DatabaseKey = null;
			this.transparentLabelFPS.Font = new System.Drawing.Font("Arial", 10F);
			this.transparentLabelFPS.FontCategory = Velneto.RetailPlatform.Media.TextCategory.None;
			this.transparentLabelFPS.ForeColor = System.Drawing.Color.White;
			this.transparentLabelFPS.IdentifierForControl = null;
			this.transparentLabelFPS.Location = new System.Drawing.Point(328, 588);
			this.transparentLabelFPS.Name = "transparentLabelFPS";
			this.transparentLabelFPS.Size = new System.Drawing.Size(47, 26);
			this.transparentLabelFPS.StaticContentControl = true;
			this.transparentLabelFPS.TabIndex = 33;
			this.transparentLabelFPS.Text = "transparentLabel1";
			this.transparentLabelFPS.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.transparentLabelFPS.TextAlignLocked = false;
			this.transparentLabelFPS.TextColorKey = null;
			this.transparentLabelFPS.TextDatabaseKey = null;
			this.transparentLabelFPS.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.None;
			this.transparentLabelFPS.TextMargin = 0;
			this.transparentLabelFPS.TextOpacity = 255;
			this.transparentLabelFPS.TextTrimming = System.Drawing.StringTrimming.Word;
			this.transparentLabelFPS.TextUseParentText = true;
			this.transparentLabelFPS.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// transparentLabelPictures
			// 
			this.transparentLabelPictures.DatabaseKey = "FormVideoExtraction.Pictures";
			this.transparentLabelPictures.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.transparentLabelPictures.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Title;
			this.transparentLabelPictures.ForeColor = System.Drawing.Color.White;
			this.transparentLabelPictures.IdentifierForControl = null;
			this.transparentLabelPictures.Location = new System.Drawing.Point(738, 238);
			this.transparentLabelPictures.Name = "transparentLabelPictures";
			this.transparentLabelPictures.Size = new System.Drawing.Size(209, 25);
			this.transparentLabelPictures.StaticContentControl = true;
			this.transparentLabelPictures.TabIndex = 26;
			this.transparentLabelPictures.Text = "transparentLabelPictures";
			this.transparentLabelPictures.TextAlignLocked = false;
			this.transparentLabelPictures.TextColorKey = null;
			this.transparentLabelPictures.TextDatabaseKey = "FormVideoExtraction.Pictures";
			this.transparentLabelPictures.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Title;
			this.transparentLabelPictures.TextMargin = 0;
			this.transparentLabelPictures.TextOpacity = 255;
			this.transparentLabelPictures.TextTrimming = System.Drawing.StringTrimming.Word;
			this.transparentLabelPictures.TextUseParentText = true;
			this.transparentLabelPictures.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// kioskTrackBarVertical
			// 
			this.kioskTrackBarVertical.BarKey = "FormVideoExtractionTrackBar.VerticalBackground";
			this.kioskTrackBarVertical.DrawBarToLength = true;
			this.kioskTrackBarVertical.FireMouseEvents = false;
			this.kioskTrackBarVertical.HideKnob = false;
			this.kioskTrackBarVertical.KnobKey = "FormVideoExtractionTrackBar.VerticalKnob";
			this.kioskTrackBarVertical.LocalizedCoordsLanguage = "";
			this.kioskTrackBarVertical.Location = new System.Drawing.Point(954, 317);
			this.kioskTrackBarVertical.Maximum = 100;
			this.kioskTrackBarVertical.Minimum = 0;
			this.kioskTrackBarVertical.Name = "kioskTrackBarVertical";
			this.kioskTrackBarVertical.OverlapsPeers = true;
			this.kioskTrackBarVertical.PositionTextBackgroundVisible = true;
			this.kioskTrackBarVertical.PositionTextBorderVisible = true;
			this.kioskTrackBarVertical.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.kioskTrackBarVertical.Size = new System.Drawing.Size(56, 381);
			this.kioskTrackBarVertical.TabIndex = 32;
			this.kioskTrackBarVertical.Value = 0;
			this.kioskTrackBarVertical.ValueModified += new System.EventHandler(this.VerticalFinalTrackValueChanged);
			this.kioskTrackBarVertical.ValueChanged += new System.EventHandler(this.VerticalTrackValueChanged);
			this.kioskTrackBarVertical.PositionTextNeeded += new Velneto.RetailPlatform.Gui.WinForm.KioskTrackBarEx.StringRequest(this.VerticalTrackPositionText);
			// 
			// imageButtonClipboardDown
			// 
			this.imageButtonClipboardDown.AutoClickEnabled = true;
			this.imageButtonClipboardDown.AutoClicksPerSecond = 5;
			this.imageButtonClipboardDown.DatabaseKey = "FormVideoExtraction.Down";
			this.imageButtonClipboardDown.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button_Label;
			this.imageButtonClipboardDown.Hilighted = false;
			this.imageButtonClipboardDown.IdentifierForControl = null;
			this.imageButtonClipboardDown.Location = new System.Drawing.Point(950, 698);
			this.imageButtonClipboardDown.Name = "imageButtonClipboardDown";
			this.imageButtonClipboardDown.Size = new System.Drawing.Size(59, 72);
			this.imageButtonClipboardDown.StaticContentControl = true;
			this.imageButtonClipboardDown.TabIndex = 31;
			this.imageButtonClipboardDown.Text = "imageButtonClipboardDown";
			this.imageButtonClipboardDown.TextAlignLocked = false;
			this.imageButtonClipboardDown.TextColorKey = null;
			this.imageButtonClipboardDown.TextDatabaseKey = null;
			this.imageButtonClipboardDown.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button_Label;
			this.imageButtonClipboardDown.TextMargin = 0;
			this.imageButtonClipboardDown.TextOpacity = 255;
			this.imageButtonClipboardDown.TextTrimming = System.Drawing.StringTrimming.Word;
			this.imageButtonClipboardDown.TextUseParentText = false;
			this.imageButtonClipboardDown.Trimming = System.Drawing.StringTrimming.Word;
			this.imageButtonClipboardDown.UseVisualStyleBackColor = true;
			this.imageButtonClipboardDown.Click += new System.EventHandler(this.ClipboardNextFrame);
			// 
			// imageButtonClipboardUp
			// 
			this.imageButtonClipboardUp.AutoClickEnabled = true;
			this.imageButtonClipboardUp.AutoClicksPerSecond = 5;
			this.imageButtonClipboardUp.DatabaseKey = "FormVideoExtraction.Up";
			this.imageButtonClipboardUp.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button_Label;
			this.imageButtonClipboardUp.Hilighted = false;
			this.imageButtonClipboardUp.IdentifierForControl = null;
			this.imageButtonClipboardUp.Location = new System.Drawing.Point(950, 263);
			this.imageButtonClipboardUp.Name = "imageButtonClipboardUp";
			this.imageButtonClipboardUp.Size = new System.Drawing.Size(59, 72);
			this.imageButtonClipboardUp.StaticContentControl = true;
			this.imageButtonClipboardUp.TabIndex = 30;
			this.imageButtonClipboardUp.Text = "imageButtonClipboardUp";
			this.imageButtonClipboardUp.TextAlignLocked = false;
			this.imageButtonClipboardUp.TextColorKey = null;
			this.imageButtonClipboardUp.TextDatabaseKey = null;
			this.imageButtonClipboardUp.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button_Label;
			this.imageButtonClipboardUp.TextMargin = 0;
			this.imageButtonClipboardUp.TextOpacity = 255;
			this.imageButtonClipboardUp.TextTrimming = System.Drawing.StringTrimming.Word;
			this.imageButtonClipboardUp.TextUseParentText = false;
			this.imageButtonClipboardUp.Trimming = System.Drawing.StringTrimming.Word;
			this.imageButtonClipboardUp.UseVisualStyleBackColor = true;
			this.imageButtonClipboardUp.Click += new System.EventHandler(this.ClipboardPreviousFrame);
			// 
			// imaViewer3
			// 
			this.imaViewer3.BackColor = System.Drawing.Color.LightGray;
			this.imaViewer3.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imaViewer3.ForeColor = System.Drawing.Color.White;
			this.imaViewer3.Location = new System.Drawing.Point(738, 595);
			this.imaViewer3.Name = "imaViewer3";
			this.imaViewer3.Size = new System.Drawing.Size(209, 157);
			this.imaViewer3.TabIndex = 29;
			// 
			// imaViewer2
			// 
			this.imaViewer2.BackColor = System.Drawing.Color.LightGray;
			this.imaViewer2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imaViewer2.ForeColor = System.Drawing.Color.White;
			this.imaViewer2.Location = new System.Drawing.Point(738, 427);
			this.imaViewer2.Name = "imaViewer2";
			this.imaViewer2.Size = new System.Drawing.Size(209, 157);
			this.imaViewer2.TabIndex = 28;
			// 
			// imaViewer1
			// 
			this.imaViewer1.BackColor = System.Drawing.Color.LightGray;
			this.imaViewer1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imaViewer1.ForeColor = System.Drawing.Color.White;
			this.imaViewer1.Location = new System.Drawing.Point(738, 261);
			this.imaViewer1.Name = "imaViewer1";
			this.imaViewer1.Size = new System.Drawing.Size(209, 157);
			this.imaViewer1.TabIndex = 23;
			// 
			// longButtonPlatform
			// 
			this.longButtonPlatform.DatabaseKey = "Common.LongButtonPlatform";
			this.longButtonPlatform.Location = new System.Drawing.Point(704, 251);
			this.longButtonPlatform.Name = "longButtonPlatform";
			this.longButtonPlatform.Size = new System.Drawing.Size(320, 515);
			this.longButtonPlatform.TabIndex = 27;
			// 
			// transparentLabelMakePicture
			// 
			this.transparentLabelMakePicture.DatabaseKey = "FormVideoExtraction.MakePicture";
			this.transparentLabelMakePicture.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.transparentLabelMakePicture.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Title;
			this.transparentLabelMakePicture.ForeColor = System.Drawing.Color.White;
			this.transparentLabelMakePicture.IdentifierForControl = null;
			this.transparentLabelMakePicture.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.transparentLabelMakePicture.Location = new System.Drawing.Point(543, 618);
			this.transparentLabelMakePicture.Name = "transparentLabelMakePicture";
			this.transparentLabelMakePicture.Size = new System.Drawing.Size(121, 47);
			this.transparentLabelMakePicture.StaticContentControl = true;
			this.transparentLabelMakePicture.TabIndex = 25;
			this.transparentLabelMakePicture.Text = "transparentLabelMakePicture";
			this.transparentLabelMakePicture.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.transparentLabelMakePicture.TextAlignLocked = false;
			this.transparentLabelMakePicture.TextColorKey = null;
			this.transparentLabelMakePicture.TextDatabaseKey = "FormVideoExtraction.MakePicture";
			this.transparentLabelMakePicture.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Title;
			this.transparentLabelMakePicture.TextMargin = 0;
			this.transparentLabelMakePicture.TextOpacity = 255;
			this.transparentLabelMakePicture.TextTrimming = System.Drawing.StringTrimming.Word;
			this.transparentLabelMakePicture.TextUseParentText = true;
			this.transparentLabelMakePicture.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// transparentLabelRotate
			// 
			this.transparentLabelRotate.DatabaseKey = "FormVideoExtraction.Rotate";
			this.transparentLabelRotate.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.transparentLabelRotate.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Title;
			this.transparentLabelRotate.ForeColor = System.Drawing.Color.White;
			this.transparentLabelRotate.IdentifierForControl = null;
			this.transparentLabelRotate.Location = new System.Drawing.Point(48, 619);
			this.transparentLabelRotate.Name = "transparentLabelRotate";
			this.transparentLabelRotate.Size = new System.Drawing.Size(121, 47);
			this.transparentLabelRotate.StaticContentControl = true;
			this.transparentLabelRotate.TabIndex = 24;
			this.transparentLabelRotate.Text = "transparentLabelRotate";
			this.transparentLabelRotate.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.transparentLabelRotate.TextAlignLocked = false;
			this.transparentLabelRotate.TextColorKey = null;
			this.transparentLabelRotate.TextDatabaseKey = "FormVideoExtraction.Rotate";
			this.transparentLabelRotate.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Title;
			this.transparentLabelRotate.TextMargin = 0;
			this.transparentLabelRotate.TextOpacity = 255;
			this.transparentLabelRotate.TextTrimming = System.Drawing.StringTrimming.Word;
			this.transparentLabelRotate.TextUseParentText = true;
			this.transparentLabelRotate.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// transparentLabelExtractedFilename
			// 
			this.transparentLabelExtractedFilename.DatabaseKey = null;
			this.transparentLabelExtractedFilename.Font = new System.Drawing.Font("Arial", 10F);
			this.transparentLabelExtractedFilename.FontCategory = Velneto.RetailPlatform.Media.TextCategory.None;
			this.transparentLabelExtractedFilename.ForeColor = System.Drawing.Color.White;
			this.transparentLabelExtractedFilename.IdentifierForControl = null;
			this.transparentLabelExtractedFilename.Location = new System.Drawing.Point(171, 539);
			this.transparentLabelExtractedFilename.Name = "transparentLabelExtractedFilename";
			this.transparentLabelExtractedFilename.Size = new System.Drawing.Size(362, 19);
			this.transparentLabelExtractedFilename.StaticContentControl = true;
			this.transparentLabelExtractedFilename.TabIndex = 22;
			this.transparentLabelExtractedFilename.Text = "transparentLabelExtractedFilename";
			this.transparentLabelExtractedFilename.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.transparentLabelExtractedFilename.TextAlignLocked = false;
			this.transparentLabelExtractedFilename.TextColorKey = null;
			this.transparentLabelExtractedFilename.TextDatabaseKey = null;
			this.transparentLabelExtractedFilename.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.None;
			this.transparentLabelExtractedFilename.TextMargin = 0;
			this.transparentLabelExtractedFilename.TextOpacity = 255;
			this.transparentLabelExtractedFilename.TextTrimming = System.Drawing.StringTrimming.Word;
			this.transparentLabelExtractedFilename.TextUseParentText = true;
			this.transparentLabelExtractedFilename.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// imageButtonExtractFrame
			// 
			this.imageButtonExtractFrame.AudioKey = "AUDIO_CAMERA_SHUTTER_CLICK";
			this.imageButtonExtractFrame.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.SFX;
			this.imageButtonExtractFrame.DatabaseKey = "FormVideoExtraction.MakePicture";
			this.imageButtonExtractFrame.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button_Label;
			this.imageButtonExtractFrame.Hilighted = false;
			this.imageButtonExtractFrame.IdentifierForControl = null;
			this.imageButtonExtractFrame.Location = new System.Drawing.Point(560, 537);
			this.imageButtonExtractFrame.Name = "imageButtonExtractFrame";
			this.imageButtonExtractFrame.Size = new System.Drawing.Size(79, 79);
			this.imageButtonExtractFrame.StaticContentControl = true;
			this.imageButtonExtractFrame.TabIndex = 21;
			this.imageButtonExtractFrame.Text = "imageButtonExtractFrame";
			this.imageButtonExtractFrame.TextAlignLocked = false;
			this.imageButtonExtractFrame.TextColorKey = null;
			this.imageButtonExtractFrame.TextDatabaseKey = null;
			this.imageButtonExtractFrame.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button_Label;
			this.imageButtonExtractFrame.TextMargin = 0;
			this.imageButtonExtractFrame.TextOpacity = 255;
			this.imageButtonExtractFrame.TextTrimming = System.Drawing.StringTrimming.Word;
			this.imageButtonExtractFrame.TextUseParentText = false;
			this.imageButtonExtractFrame.Trimming = System.Drawing.StringTrimming.Word;
			this.imageButtonExtractFrame.UseVisualStyleBackColor = true;
			this.imageButtonExtractFrame.Click += new System.EventHandler(this.imageButtonExtractFrame_Click);
			// 
			// imageButtonRotate90
			// 
			this.imageButtonRotate90.DatabaseKey = "FormVideoExtraction.Rotate";
			this.imageButtonRotate90.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button_Label;
			this.imageButtonRotate90.Hilighted = false;
			this.imageButtonRotate90.IdentifierForControl = null;
			this.imageButtonRotate90.Location = new System.Drawing.Point(69, 537);
			this.imageButtonRotate90.Name = "imageButtonRotate90";
			this.imageButtonRotate90.Size = new System.Drawing.Size(79, 79);
			this.imageButtonRotate90.StaticContentControl = true;
			this.imageButtonRotate90.TabIndex = 20;
			this.imageButtonRotate90.Text = "imageButtonRotate90";
			this.imageButtonRotate90.TextAlignLocked = false;
			this.imageButtonRotate90.TextColorKey = null;
			this.imageButtonRotate90.TextDatabaseKey = null;
			this.imageButtonRotate90.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button_Label;
			this.imageButtonRotate90.TextMargin = 0;
			this.imageButtonRotate90.TextOpacity = 255;
			this.imageButtonRotate90.TextTrimming = System.Drawing.StringTrimming.Word;
			this.imageButtonRotate90.TextUseParentText = false;
			this.imageButtonRotate90.Trimming = System.Drawing.StringTrimming.Word;
			this.imageButtonRotate90.UseVisualStyleBackColor = true;
			this.imageButtonRotate90.Click += new System.EventHandler(this.imageButtonRotate90_Click);
			// 
			// imageButtonFF
			// 
			this.imageButtonFF.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.SFX;
			this.imageButtonFF.AutoClickEnabled = true;
			this.imageButtonFF.AutoClicksPerSecond = 5;
			this.imageButtonFF.DatabaseKey = "FormVideoExtraction.FF";
			this.imageButtonFF.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button_Label;
			this.imageButtonFF.Hilighted = false;
			this.imageButtonFF.IdentifierForControl = null;
			this.imageButtonFF.Location = new System.Drawing.Point(572, 673);
			this.imageButtonFF.Name = "imageButtonFF";
			this.imageButtonFF.Size = new System.Drawing.Size(59, 59);
			this.imageButtonFF.StaticContentControl = true;
			this.imageButtonFF.TabIndex = 19;
			this.imageButtonFF.Text = "imageButtonFF";
			this.imageButtonFF.TextAlignLocked = false;
			this.imageButtonFF.TextColorKey = null;
			this.imageButtonFF.TextDatabaseKey = null;
			this.imageButtonFF.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button_Label;
			this.imageButtonFF.TextMargin = 0;
			this.imageButtonFF.TextOpacity = 255;
			this.imageButtonFF.TextTrimming = System.Drawing.StringTrimming.Word;
			this.imageButtonFF.TextUseParentText = false;
			this.imageButtonFF.Trimming = System.Drawing.StringTrimming.Word;
			this.imageButtonFF.UseVisualStyleBackColor = true;
			this.imageButtonFF.Click += new System.EventHandler(this.FastForwardFrames);
			this.imageButtonFF.AutoClick += new System.EventHandler(this.FastForwardFrames);
			// 
			// imageButtonRew
			// 
			this.imageButtonRew.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.SFX;
			this.imageButtonRew.AutoClickEnabled = true;
			this.imageButtonRew.AutoClicksPerSecond = 5;
			this.imageButtonRew.DatabaseKey = "FormVideoExtraction.Rewind";
			this.imageButtonRew.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button_Label;
			this.imageButtonRew.Hilighted = false;
			this.imageButtonRew.IdentifierForControl = null;
			this.imageButtonRew.Location = new System.Drawing.Point(82, 673);
			this.imageButtonRew.Name = "imageButtonRew";
			this.imageButtonRew.Size = new System.Drawing.Size(59, 59);
			this.imageButtonRew.StaticContentControl = true;
			this.imageButtonRew.TabIndex = 18;
			this.imageButtonRew.Text = "imageButtonRew";
			this.imageButtonRew.TextAlignLocked = false;
			this.imageButtonRew.TextColorKey = null;
			this.imageButtonRew.TextDatabaseKey = null;
			this.imageButtonRew.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button_Label;
			this.imageButtonRew.TextMargin = 0;
			this.imageButtonRew.TextOpacity = 255;
			this.imageButtonRew.TextTrimming = System.Drawing.StringTrimming.Word;
			this.imageButtonRew.TextUseParentText = false;
			this.imageButtonRew.Trimming = System.Drawing.StringTrimming.Word;
			this.imageButtonRew.UseVisualStyleBackColor = true;
			this.imageButtonRew.Click += new System.EventHandler(this.RewindFrames);
			this.imageButtonRew.AutoClick += new System.EventHandler(this.RewindFrames);
			// 
			// imageButtonNext
			// 
			this.imageButtonNext.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.SFX;
			this.imageButtonNext.AutoClickEnabled = true;
			this.imageButtonNext.AutoClicksPerSecond = 5;
			this.imageButtonNext.DatabaseKey = "FormVideoExtraction.Next";
			this.imageButtonNext.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button_Label;
			this.imageButtonNext.Hilighted = false;
			this.imageButtonNext.IdentifierForControl = null;
			this.imageButtonNext.Location = new System.Drawing.Point(518, 670);
			this.imageButtonNext.Name = "imageButtonNext";
			this.imageButtonNext.Size = new System.Drawing.Size(53, 59);
			this.imageButtonNext.StaticContentControl = true;
			this.imageButtonNext.TabIndex = 17;
			this.imageButtonNext.Text = "imageButtonNext";
			this.imageButtonNext.TextAlignLocked = false;
			this.imageButtonNext.TextColorKey = null;
			this.imageButtonNext.TextDatabaseKey = null;
			this.imageButtonNext.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button_Label;
			this.imageButtonNext.TextMargin = 0;
			this.imageButtonNext.TextOpacity = 255;
			this.imageButtonNext.TextTrimming = System.Drawing.StringTrimming.Word;
			this.imageButtonNext.TextUseParentText = false;
			this.imageButtonNext.Trimming = System.Drawing.StringTrimming.Word;
			this.imageButtonNext.UseVisualStyleBackColor = true;
			this.imageButtonNext.Click += new System.EventHandler(this.NextFrame);
			this.imageButtonNext.AutoClick += new System.EventHandler(this.NextFrame);
			// 
			// imageButtonPrevious
			// 
			this.imageButtonPrevious.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.SFX;
			this.imageButtonPrevious.AutoClickEnabled = true;
			this.imageButtonPrevious.AutoClicksPerSecond = 5;
			this.imageButtonPrevious.DatabaseKey = "FormVideoExtraction.Previous";
			this.imageButtonPrevious.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button_Label;
			this.imageButtonPrevious.Hilighted = false;
			this.imageButtonPrevious.IdentifierForControl = null;
			this.imageButtonPrevious.Location = new System.Drawing.Point(142, 670);
			this.imageButtonPrevious.Name = "imageButtonPrevious";
			this.imageButtonPrevious.Size = new System.Drawing.Size(53, 59);
			this.imageButtonPrevious.StaticContentControl = true;
			this.imageButtonPrevious.TabIndex = 16;
			this.imageButtonPrevious.Text = "imageButtonPrevious";
			this.imageButtonPrevious.TextAlignLocked = false;
			this.imageButtonPrevious.TextColorKey = null;
			this.imageButtonPrevious.TextDatabaseKey = null;
			this.imageButtonPrevious.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button_Label;
			this.imageButtonPrevious.TextMargin = 0;
			this.imageButtonPrevious.TextOpacity = 255;
			this.imageButtonPrevious.TextTrimming = System.Drawing.StringTrimming.Word;
			this.imageButtonPrevious.TextUseParentText = false;
			this.imageButtonPrevious.Trimming = System.Drawing.StringTrimming.Word;
			this.imageButtonPrevious.UseVisualStyleBackColor = true;
			this.imageButtonPrevious.Click += new System.EventHandler(this.PreviousFrame);
			this.imageButtonPrevious.AutoClick += new System.EventHandler(this.PreviousFrame);
			// 
			// transparentLabelTotalFrames
			// 
			this.transparentLabelTotalFrames.DatabaseKey = null;
			this.transparentLabelTotalFrames.Font = new System.Drawing.Font("Arial", 10F);
			this.transparentLabelTotalFrames.FontCategory = Velneto.RetailPlatform.Media.TextCategory.None;
			this.transparentLabelTotalFrames.ForeColor = System.Drawing.Color.White;
			this.transparentLabelTotalFrames.IdentifierForControl = null;
			this.transparentLabelTotalFrames.Location = new System.Drawing.Point(366, 557);
			this.transparentLabelTotalFrames.Name = "transparentLabelTotalFrames";
			this.transparentLabelTotalFrames.Size = new System.Drawing.Size(47, 26);
			this.transparentLabelTotalFrames.StaticContentControl = true;
			this.transparentLabelTotalFrames.TabIndex = 15;
			this.transparentLabelTotalFrames.Text = "transparentLabelTotalFrames";
			this.transparentLabelTotalFrames.TextAlignLocked = false;
			this.transparentLabelTotalFrames.TextColorKey = null;
			this.transparentLabelTotalFrames.TextDatabaseKey = null;
			this.transparentLabelTotalFrames.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.None;
			this.transparentLabelTotalFrames.TextMargin = 0;
			this.transparentLabelTotalFrames.TextOpacity = 255;
			this.transparentLabelTotalFrames.TextTrimming = System.Drawing.StringTrimming.Word;
			this.transparentLabelTotalFrames.TextUseParentText = true;
			this.transparentLabelTotalFrames.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// kioskTrackBarHorizontal
			// 
			this.kioskTrackBarHorizontal.BarKey = "FormVideoExtractionTrackBar.HorizontalBackground";
			this.kioskTrackBarHorizontal.DrawBarToLength = true;
			this.kioskTrackBarHorizontal.FireMouseEvents = false;
			this.kioskTrackBarHorizontal.HideKnob = false;
			this.kioskTrackBarHorizontal.KnobKey = "FormVideoExtractionTrackBar.HorizontalKnob";
			this.kioskTrackBarHorizontal.LocalizedCoordsLanguage = "";
			this.kioskTrackBarHorizontal.Location = new System.Drawing.Point(196, 670);
			this.kioskTrackBarHorizontal.Maximum = 100;
			this.kioskTrackBarHorizontal.Minimum = 0;
			this.kioskTrackBarHorizontal.Name = "kioskTrackBarHorizontal";
			this.kioskTrackBarHorizontal.OverlapsPeers = true;
			this.kioskTrackBarHorizontal.PositionTextBackgroundVisible = true;
			this.kioskTrackBarHorizontal.PositionTextBorderVisible = true;
			this.kioskTrackBarHorizontal.Size = new System.Drawing.Size(320, 67);
			this.kioskTrackBarHorizontal.TabIndex = 14;
			this.kioskTrackBarHorizontal.Value = 0;
			this.kioskTrackBarHorizontal.ValueModified += new System.EventHandler(this.HorizontalFinalTrackValueChanged);
			this.kioskTrackBarHorizontal.ValueChanged += new System.EventHandler(this.HorizontalTrackValueChanged);
			this.kioskTrackBarHorizontal.PositionTextNeeded += new Velneto.RetailPlatform.Gui.WinForm.KioskTrackBarEx.StringRequest(this.HorizontalTrackPositionText);
			// 
			// transparentLabelFrame
			// 
			this.transparentLabelFrame.DatabaseKey = null;
			this.transparentLabelFrame.Font = new System.Drawing.Font("Arial", 10F);
			this.transparentLabelFrame.FontCategory = Velneto.RetailPlatform.Media.TextCategory.None;
			this.transparentLabelFrame.ForeColor = System.Drawing.Color.White;
			this.transparentLabelFrame.IdentifierForControl = null;
			this.transparentLabelFrame.Location = new System.Drawing.Point(298, 556);
			this.transparentLabelFrame.Name = "transparentLabelFrame";
			this.transparentLabelFrame.Size = new System.Drawing.Size(47, 26);
			this.transparentLabelFrame.StaticContentControl = true;
			this.transparentLabelFrame.TabIndex = 12;
			this.transparentLabelFrame.Text = "transparentLabelFrame";
			this.transparentLabelFrame.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.transparentLabelFrame.TextAlignLocked = false;
			this.transparentLabelFrame.TextColorKey = null;
			this.transparentLabelFrame.TextDatabaseKey = null;
			this.transparentLabelFrame.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.None;
			this.transparentLabelFrame.TextMargin = 0;
			this.transparentLabelFrame.TextOpacity = 255;
			this.transparentLabelFrame.TextTrimming = System.Drawing.StringTrimming.Word;
			this.transparentLabelFrame.TextUseParentText = true;
			this.transparentLabelFrame.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// transparentLabelElapsed
			// 
			this.transparentLabelElapsed.DatabaseKey = null;
			this.transparentLabelElapsed.Font = new System.Drawing.Font("Arial", 10F);
			this.transparentLabelElapsed.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Title;
			this.transparentLabelElapsed.ForeColor = System.Drawing.Color.White;
			this.transparentLabelElapsed.IdentifierForControl = null;
			this.transparentLabelElapsed.Location = new System.Drawing.Point(241, 618);
			this.transparentLabelElapsed.Name = "transparentLabelElapsed";
			this.transparentLabelElapsed.Size = new System.Drawing.Size(116, 19);
			this.transparentLabelElapsed.StaticContentControl = true;
			this.transparentLabelElapsed.TabIndex = 11;
			this.transparentLabelElapsed.Text = "transparentLabelElapsed";
			this.transparentLabelElapsed.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.transparentLabelElapsed.TextAlignLocked = false;
			this.transparentLabelElapsed.TextColorKey = null;
			this.transparentLabelElapsed.TextDatabaseKey = null;
			this.transparentLabelElapsed.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Title;
			this.transparentLabelElapsed.TextMargin = 0;
			this.transparentLabelElapsed.TextOpacity = 255;
			this.transparentLabelElapsed.TextTrimming = System.Drawing.StringTrimming.Word;
			this.transparentLabelElapsed.TextUseParentText = true;
			this.transparentLabelElapsed.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// transparentLabelDuration
			// 
			this.transparentLabelDuration.DatabaseKey = null;
			this.transparentLabelDuration.Font = new System.Drawing.Font("Arial", 10F);
			this.transparentLabelDuration.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Title;
			this.transparentLabelDuration.ForeColor = System.Drawing.Color.White;
			this.transparentLabelDuration.IdentifierForControl = null;
			this.transparentLabelDuration.Location = new System.Drawing.Point(360, 618);
			this.transparentLabelDuration.Name = "transparentLabelDuration";
			this.transparentLabelDuration.Size = new System.Drawing.Size(116, 19);
			this.transparentLabelDuration.StaticContentControl = true;
			this.transparentLabelDuration.TabIndex = 10;
			this.transparentLabelDuration.Text = "transparentLabelDuration";
			this.transparentLabelDuration.TextAlignLocked = false;
			this.transparentLabelDuration.TextColorKey = null;
			this.transparentLabelDuration.TextDatabaseKey = null;
			this.transparentLabelDuration.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Title;
			this.transparentLabelDuration.TextMargin = 0;
			this.transparentLabelDuration.TextOpacity = 255;
			this.transparentLabelDuration.TextTrimming = System.Drawing.StringTrimming.Word;
			this.transparentLabelDuration.TextUseParentText = true;
			this.transparentLabelDuration.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// transparentLabelVideoFilename
			// 
			this.transparentLabelVideoFilename.DatabaseKey = null;
			this.transparentLabelVideoFilename.Font = new System.Drawing.Font("Arial", 10F);
			this.transparentLabelVideoFilename.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Description;
			this.transparentLabelVideoFilename.ForeColor = System.Drawing.Color.White;
			this.transparentLabelVideoFilename.IdentifierForControl = null;
			this.transparentLabelVideoFilename.Location = new System.Drawing.Point(82, 97);
			this.transparentLabelVideoFilename.Name = "transparentLabelVideoFilename";
			this.transparentLabelVideoFilename.Size = new System.Drawing.Size(548, 25);
			this.transparentLabelVideoFilename.StaticContentControl = true;
			this.transparentLabelVideoFilename.TabIndex = 9;
			this.transparentLabelVideoFilename.Text = "transparentLabelVideoFilename";
			this.transparentLabelVideoFilename.TextAlignLocked = false;
			this.transparentLabelVideoFilename.TextColorKey = null;
			this.transparentLabelVideoFilename.TextDatabaseKey = null;
			this.transparentLabelVideoFilename.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Description;
			this.transparentLabelVideoFilename.TextMargin = 0;
			this.transparentLabelVideoFilename.TextOpacity = 255;
			this.transparentLabelVideoFilename.TextTrimming = System.Drawing.StringTrimming.Word;
			this.transparentLabelVideoFilename.TextUseParentText = true;
			this.transparentLabelVideoFilename.Trimming = System.Drawing.StringTrimming.Word;
			this.transparentLabelVideoFilename.Click += new System.EventHandler(this.transparentLabelVideoFilename_Click);
			// 
			// FormVideoExtraction
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.transparentLabelFPS);
			this.Controls.Add(this.transparentLabelPictures);
			this.Controls.Add(this.kioskTrackBarVertical);
			this.Controls.Add(this.imageButtonClipboardDown);
			this.Controls.Add(this.imageButtonClipboardUp);
			this.Controls.Add(this.imaViewer3);
			this.Controls.Add(this.imaViewer2);
			this.Controls.Add(this.imaViewer1);
			this.Controls.Add(this.longButtonPlatform);
			this.Controls.Add(this.transparentLabelMakePicture);
			this.Controls.Add(this.transparentLabelRotate);
			this.Controls.Add(this.transparentLabelExtractedFilename);
			this.Controls.Add(this.imageButtonExtractFrame);
			this.Controls.Add(this.imageButtonRotate90);
			this.Controls.Add(this.imageButtonFF);
			this.Controls.Add(this.imageButtonRew);
			this.Controls.Add(this.imageButtonNext);
			this.Controls.Add(this.imageButtonPrevious);
			this.Controls.Add(this.transparentLabelTotalFrames);
			this.Controls.Add(this.kioskTrackBarHorizontal);
			this.Controls.Add(this.videoPreview);
			this.Controls.Add(this.transparentLabelFrame);
			this.Controls.Add(this.transparentLabelElapsed);
			this.Controls.Add(this.transparentLabelDuration);
			this.Controls.Add(this.transparentLabelVideoFilename);
			this.MessageTextKey = "FormVideoExtraction.Message";
			this.Name = "FormVideoExtraction";
			this.ShowInTaskbar = false;
			this.Text = "FormVideoExtraction";
			this.Controls.SetChildIndex(this.transparentLabelVideoFilename, 0);
			this.Controls.SetChildIndex(this.transparentLabelDuration, 0);
			this.Controls.SetChildIndex(this.transparentLabelElapsed, 0);
			this.Controls.SetChildIndex(this.transparentLabelFrame, 0);
			this.Controls.SetChildIndex(this.videoPreview, 0);
			this.Controls.SetChildIndex(this.kioskTrackBarHorizontal, 0);
			this.Controls.SetChildIndex(this.transparentLabelTotalFrames, 0);
			this.Controls.SetChildIndex(this.imageButtonPrevious, 0);
			this.Controls.SetChildIndex(this.imageButtonNext, 0);
			this.Controls.SetChildIndex(this.imageButtonRew, 0);
			this.Controls.SetChildIndex(this.imageButtonFF, 0);
			this.Controls.SetChildIndex(this.imageButtonRotate90, 0);
			this.Controls.SetChildIndex(this.imageButtonExtractFrame, 0);
			this.Controls.SetChildIndex(this.transparentLabelExtractedFilename, 0);
			this.Controls.SetChildIndex(this.transparentLabelRotate, 0);
			this.Controls.SetChildIndex(this.transparentLabelMakePicture, 0);
			this.Controls.SetChildIndex(this.longButtonPlatform, 0);
			this.Controls.SetChildIndex(this.imaViewer1, 0);
			this.Controls.SetChildIndex(this.imaViewer2, 0);
			this.Controls.SetChildIndex(this.imaViewer3, 0);
			this.Controls.SetChildIndex(this.imageButtonClipboardUp, 0);
			this.Controls.SetChildIndex(this.imageButtonClipboardDown, 0);
			this.Controls.SetChildIndex(this.kioskTrackBarVertical, 0);
			this.Controls.SetChildIndex(this.transparentLabelPictures, 0);
			this.Controls.SetChildIndex(this.transparentLabelFPS, 0);
			((System.ComponentModel.ISupportInitialize)(this.videoPreview)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region IKioskViewTransition3 Members
		/// <summary>
		/// EnteringForm is called before any frame or file data is read, so that every later
		/// controller query sees the state for the newly entered video. The busy flag is cleared
		/// first, so a flag left set by an earlier visit cannot block the handlers. The elapsed
		/// label gets " / " appended and the duration label sits beside it, giving a display such
		/// as "0:05 / 1:30". The horizontal minimum and value are set to 1 before the maximum
		/// becomes TotalFrames, which keeps the value inside the range at every step.
		/// </summary>
		public override void KioskViewActivated()
		{
			_logger.LogInfo("KioskViewActivated - Entering");
			base.Interval = 3000;
			StartCheckingForMediaGone();
			_busy = false;
			MyController.EnteringForm();
			// put up first vertical and first horizontal frame
			videoPreview.Image = MyController.GetFrameImage( MyController.FrameNumber);
			videoPreview.Refresh();
			transparentLabelVideoFilename.Text = MyController.VideoFileName;
			transparentLabelElapsed.Text = MyController.ElapsedTime;
			transparentLabelElapsed.Text+=" / ";
			transparentLabelDuration.Text = MyController.DurationTime;
			kioskTrackBarHorizontal.Minimum = 1;
			kioskTrackBarHorizontal.Value = 1;
			kioskTrackBarHorizontal.Maximum = MyController.TotalFrames;
			InitializeClipboard();
			InitializeShowVideoInfo();
			this.PlayAudio();
		}

		/// <summary>
		/// Clears the busy flag and stops the media check that was started on activation.
		/// </summary>
		public override void KioskViewRemoved()
		{
			_busy = false;
			StopCheckingForMediaGone();
		}

		#endregion

		#region ViewFunctions
		/// <summary>
		/// Resets the hidden-info click count and forgets the last extracted file name, then
		/// redraws the info labels in their current shown or hidden state.
		/// </summary>
		private void InitializeShowVideoInfo()
		{
			_showVideoInfoClicks = 0;
			_tempExtractedFileName = "";
			UpdateVideoInfo();
		}

		/// <summary>
		/// Tells the controller there are three viewers, blanks each thumbnail, and rebuilds the
		/// viewer list in the order that UpdateClipboardView indexes it. Vertical scrolling and
		/// both clipboard buttons start out disabled, with the bar pinned to 1..1, until UpdateView
		/// finds more than three clipboard entries.
		/// </summary>
		private void InitializeClipboard()
		{
			MyController.ClipboardNumViewers = CLIP_BOARD_NUM_VIEWERS;
			imaViewer1.ClearImage();
			imaViewer2.ClearImage();
			imaViewer3.ClearImage();
			_clipboardViewer = new ArrayList();
			_clipboardViewer.Add(imaViewer1);
			_clipboardViewer.Add(imaViewer2);
			_clipboardViewer.Add(imaViewer3);
			kioskTrackBarVertical.Enabled = false;
			imageButtonClipboardUp.Enabled = false;
			imageButtonClipboardDown.Enabled = false;
			kioskTrackBarVertical.Minimum = 1;
			kioskTrackBarVertical.Maximum = 1;
			kioskTrackBarVertical.Value = 1;
		}
		
		/// <summary>
		/// Refreshes the elapsed time and then sets the enabled state of every navigation control
		/// from the current positions. For example, with 5 clipboard entries and current entry 5
		/// the Down button is disabled and Up is enabled; with 3 or fewer entries both are
		/// disabled, since all of them already fit in the viewers.
		/// </summary>
		private void UpdateView()
		{
			transparentLabelElapsed.Text = MyController.ElapsedTime;
			transparentLabelElapsed.Text+=" / ";
			if(MyController.ClipboardNumFrames > CLIP_BOARD_NUM_VIEWERS)
			{
				kioskTrackBarVertical.Enabled = true;
				imageButtonClipboardUp.Enabled = true;
				imageButtonClipboardDown.Enabled = true;
				kioskTrackBarVertical.Minimum = CLIP_BOARD_NUM_VIEWERS; // decided to not allow users to scroll backwards in the clipboard
				kioskTrackBarVertical.Maximum = MyController.ClipboardNumFrames;
			}
			
			if(MyController.ClipboardCurrentFrame == MyController.ClipboardNumFrames && MyController.ClipboardNumFrames > CLIP_BOARD_NUM_VIEWERS)
			{
				imageButtonClipboardDown.Enabled = false;
			}
			else if(MyController.ClipboardNumFrames <= CLIP_BOARD_NUM_VIEWERS )
			{
				imageButtonClipboardDown.Enabled = false;
			}
			else
					imageButtonClipboardDown.Enabled = true;

			if(MyController.ClipboardCurrentFrame == 1 && MyController.ClipboardNumFrames > CLIP_BOARD_NUM_VIEWERS)
			{
				imageButtonClipboardUp.Enabled = false;
			}
			else if(MyController.ClipboardNumFrames <= CLIP_BOARD_NUM_VIEWERS )
			{
				imageButtonClipboardUp.Enabled = false;
			}
			else
					imageButtonClipboardUp.Enabled = true;



			// Next and fast-forward are enabled only while the bar is below the last frame, and
			// Previous and rewind only while it is above frame 1, so no button can push the bar
			// out of its range.
			if ( kioskTrackBarHorizontal.Value < MyController.TotalFrames )
			{
				imageButtonNext.Enabled = true;
				imageButtonFF.Enabled = true;
			}
			else
			{
				imageButtonNext.Enabled = false;
				imageButtonFF.Enabled = false;
			}
			if( kioskTrackBarHorizontal.Value > 1 )
			{
				imageButtonPrevious.Enabled = true;
				imageButtonRew.Enabled = true;
			}
			else
			{
				imageButtonPrevious.Enabled = false;
				imageButtonRew.Enabled = false;
			}
			UpdateVideoInfo();
		}

		/// <summary>
		/// Reads the frame number, total and fps from the controller on each call, so it has to be
		/// called again after any frame change for the numbers to stay current.
		/// </summary>
		private void UpdateVideoInfo()
		{
			// update video info 
			if( _showVideoInfo)
			{
				transparentLabelFrame.Text = MyController.FrameNumber.ToString()+" / ";
				transparentLabelTotalFrames.Text = MyController.TotalFrames.ToString();
				transparentLabelFPS.Text = MyController.FramesPerSecond.ToString()+" fps";
				transparentLabelExtractedFilename.Text = "Extracted: "+_tempExtractedFileName; 
			}
			else
			{
				transparentLabelFrame.Text = "";
				transparentLabelTotalFrames.Text = "";
				transparentLabelFPS.Text = "";
				transparentLabelExtractedFilename.Text = ""; 
			}
		}

		/// <summary>
		/// Fills the three-thumbnail window that ends at ClipboardCurrentFrame: viewer 2 gets entry
		/// N, viewer 1 gets N-1 and viewer 0 gets N-2. With N = 5 the viewers show entries 3, 4 and
		/// 5 from top to bottom. Each viewer is cleared before rendering, so one whose image source
		/// comes back null stays blank instead of keeping an old thumbnail.
		/// </summary>
		private void UpdateClipboardView()
		{
			// update thumbnail
			ImaViewer imaViewer;
			ITemporaryFileImageSource imageSource;

			imaViewer = (Velneto.RetailPlatform.Gui.WinForm.ImaViewer)_clipboardViewer[2];	// 0, 1, 2
			imaViewer.ClearImage();
			imageSource = MyController.FrameImageSource(MyController.ClipboardFrameNumber(MyController.ClipboardCurrentFrame));
			if(imageSource != null )
			{
				imaViewer.Render( "VideoFrameExtraction", imageSource, Velneto.RetailPlatform.Imaging.Common.ImageSize.ThumbNail,  null);
			}

			imaViewer = (Velneto.RetailPlatform.Gui.WinForm.ImaViewer)_clipboardViewer[1];	// 0, 1, 2
			imaViewer.ClearImage();
			imageSource = MyController.FrameImageSource(MyController.ClipboardFrameNumber(MyController.ClipboardCurrentFrame-1));
			if(imageSource != null )
			{
				imaViewer.Render( "VideoFrameExtraction", imageSource, Velneto.RetailPlatform.Imaging.Common.ImageSize.ThumbNail,  null);
			}

			imaViewer = (Velneto.RetailPlatform.Gui.WinForm.ImaViewer)_clipboardViewer[0];	// 0, 1, 2
			imaViewer.ClearImage();
			imageSource = MyController.FrameImageSource(MyController.ClipboardFrameNumber(MyController.ClipboardCurrentFrame-2));
			if(imageSource != null )
			{
				imaViewer.Render( "VideoFrameExtraction", imageSource, Velneto.RetailPlatform.Imaging.Common.ImageSize.ThumbNail,  null);
			}
		}
		#endregion

		#region Control Handlers

		/// <summary>
		/// Handles the final value when a drag ends, in the same way as HorizontalTrackValueChanged
		/// except that it does not switch the mode back to quick.
		/// </summary>
		private void HorizontalFinalTrackValueChanged(object sender, EventArgs e)
		{
			if( _busy ) return;
			_busy = true;
			try
			{ 
				// update video preview
				System.Drawing.Image oldImage = videoPreview.Image;
				if ( _quickMode ) 
				{
					_logger.LogDebug("HorizontalFinalTrackValueChanged Called. Stepping into GetIFrameImage. kioskTrackBarHorizontal.Value= "+ kioskTrackBarHorizontal.Value);
					videoPreview.Image = MyController.GetIFrameImage( kioskTrackBarHorizontal.Value, _iFrameDirection );
					videoPreview.Refresh();
					_iFrameDirection = iFrameDirection.None;
				}
				else
				{
					_logger.LogDebug("HorizontalFinalTrackValueChanged Called. Stepping into GetFrameImage. kioskTrackBarHorizontal.Value= "+ kioskTrackBarHorizontal.Value);
					videoPreview.Image = MyController.GetFrameImage( kioskTrackBarHorizontal.Value );
					videoPreview.Refresh();
				}
				// The old image is disposed only after the preview holds the new one, so the
				// picture box never draws a disposed image.
				if( oldImage != null ) oldImage.Dispose();
				UpdateView();
				_busy = false;
			}
			catch
			{ 
				// If the lookup throws, the exception is swallowed and the flag is released, so
				// the preview keeps the previous frame and later moves still work.
				_busy = false;
			}
		}

		/// <summary>
		/// Runs on every value change, whether it comes from a drag or from a button setting Value.
		/// The busy flag drops changes that arrive while a frame is still loading, instead of
		/// queuing them.
		/// </summary>
		private void HorizontalTrackValueChanged(object sender, EventArgs e)
		{
			if( _busy ) return;
			_busy = true;
			try
			{ 
				System.Drawing.Image oldImage = videoPreview.Image;
				if ( _quickMode ) 
				{
					_logger.LogDebug("HorizontalTrackValueChanged Called. Stepping into GetIFrameImage. kioskTrackBarHorizontal.Value= "+ kioskTrackBarHorizontal.Value);
					videoPreview.Image = MyController.GetIFrameImage( kioskTrackBarHorizontal.Value, _iFrameDirection );
					videoPreview.Refresh();
					_iFrameDirection = iFrameDirection.None;
				}
				else
				{
					_logger.LogDebug("HorizontalTrackValueChanged Called. Stepping into GetFrameImage. kioskTrackBarHorizontal.Value= "+ kioskTrackBarHorizontal.Value);
					videoPreview.Image = MyController.GetFrameImage( kioskTrackBarHorizontal.Value );
					videoPreview.Refresh();
					// After one exact lookup, the mode switches back to quick, so that only the
					// single step that asked for exact mode gets it and later drags use the faster
					// keyframe path.
					_quickMode = true;
				}
				if( oldImage != null ) 				oldImage.Dispose();
				UpdateView();
				_busy = false;
			}
			catch
			{ 
				_busy = false;
			}
		}

		/// <summary>
		/// Returns the controller's elapsed time for the current frame, not a value computed from
		/// the position argument.
		/// </summary>
		private string HorizontalTrackPositionText( object sender, int position )
		{
			return MyController.ElapsedTime;
		}

		/// <summary>
		/// Makes the bar position the current clipboard entry, then redraws the thumbnail window
		/// and the button states.
		/// </summary>
		private void VerticalFinalTrackValueChanged(object sender, EventArgs e)
		{
			MyController.ClipboardCurrentFrame = kioskTrackBarVertical.Value;
			UpdateClipboardView();
			UpdateView();
		}

		private void VerticalTrackValueChanged(object sender, EventArgs e)
		{
			MyController.ClipboardCurrentFrame = kioskTrackBarVertical.Value;
			UpdateClipboardView();
			UpdateView();
		}

		/// <summary>
		/// Shows the clipboard entry number taken from the bar's Value instead of the position
		/// argument.
		/// </summary>
		private string VerticalTrackPositionText( object sender, int position )
		{
			return kioskTrackBarVertical.Value.ToString();
		}

		// vertical tracking
		private void ClipboardNextFrame(object sender, EventArgs e)
		{
			// Stops at the last entry. Setting the bar value is what moves the thumbnail window,
			// through the vertical change handler.
			if( MyController.ClipboardCurrentFrame < MyController.ClipboardNumFrames)
			{
				MyController.ClipboardCurrentFrame++;
				kioskTrackBarVertical.Value = MyController.ClipboardCurrentFrame;
			}
		}

		private void ClipboardPreviousFrame(object sender, EventArgs e)
		{
			// Will not move below entry 3, which matches the bar minimum set in UpdateView and
			// keeps N-2 at entry 1 or higher for the top viewer.
			if((MyController.ClipboardCurrentFrame) > CLIP_BOARD_NUM_VIEWERS)
			{
				MyController.ClipboardCurrentFrame--;
				kioskTrackBarVertical.Value = MyController.ClipboardCurrentFrame;
			}
		}
		
		// horizontal tracking
		// this only moves the track bar; the track bar event does the update
		private void NextFrame(object sender, EventArgs e)
		{
			// Direction is cleared so that the exact lookup is not combined with a stale
			// fast-forward or rewind direction.
			_quickMode = false; // always use slow GetFrame() from buttons
			_iFrameDirection = iFrameDirection.None;
			// Moves one frame from the controller's current frame, not from the bar value, and is
			// skipped at the last frame.
			if ( MyController.FrameNumber < MyController.TotalFrames )
				kioskTrackBarHorizontal.Value = MyController.FrameNumber + 1;
		}

		private void PreviousFrame(object sender, EventArgs e)
		{
			_quickMode = false; // always use slow GetFrame() from buttons
			_iFrameDirection = iFrameDirection.None;
			if ( MyController.FrameNumber > 1 )
				kioskTrackBarHorizontal.Value = MyController.FrameNumber - 1;
		}

		private void FastForwardFrames(object sender, EventArgs e)
		{
			_quickMode = true; // always use quick (iframe only) GetFrame() from buttons
			_iFrameDirection = iFrameDirection.Forward;
			int newFrame;
			// Jumps ahead by about one second of video (FramesPerSecond frames), clamped to the
			// last frame; at frame 100 with 30 fps and 110 frames, 130 is not below 110, so the
			// bar goes to 110.
			if ( MyController.FrameNumber + MyController.FramesPerSecond < MyController.TotalFrames)
				newFrame = MyController.FrameNumber + MyController.FramesPerSecond;
			else newFrame = MyController.TotalFrames;

			kioskTrackBarHorizontal.Value = newFrame;
		}

		private void RewindFrames(object sender, EventArgs e)
		{
			_quickMode = true; // always use quick (iframe only) GetFrame() from buttons
			_iFrameDirection = iFrameDirection.Backward;
			int newFrame;
			// Jumps back by FramesPerSecond frames, clamped to 1; at frame 20 with 30 fps, -10 is
			// not above 1, so the bar goes to 1.
			if ( MyController.FrameNumber - MyController.FramesPerSecond > 1 )
				newFrame = MyController.FrameNumber - MyController.FramesPerSecond;
			else newFrame = 1;

			kioskTrackBarHorizontal.Value = newFrame;
		}

		private void imageButtonExtractFrame_Click(object sender, EventArgs e)
		{
			// catches hardware buttons that may be executing this handler while our current stream from imavideoplayer is still 
			// going on; mostly, this is the result of impatient users pressing the button multiple times.  (which internally 
			// throws an invalid argument or invalid operation exception in vfw through C++ wrapper
			if( _busy ) return;
			_busy = true;
			try
			{ 
				// Nothing changes on screen unless the controller reports that the extraction
				// succeeded. On success, the saved file name is kept so the info labels can show
				// it.
				if ( MyController.ExtractFrame( MyController.FrameNumber ) )
				{
					_tempExtractedFileName = MyController.FrameFileName( MyController.FrameNumber ).ToString();

					// update clipboard			
					if ( MyController.ClipboardNumFrames < CLIP_BOARD_NUM_VIEWERS + 1 ) // we are still filling the clipboard screens
					{
						// While there are at most three clipboard entries, the new thumbnail is
						// drawn straight into the next free viewer, and the viewer index then
						// moves on for the next extraction.
						ImaViewer imaViewer = (Velneto.RetailPlatform.Gui.WinForm.ImaViewer)_clipboardViewer[MyController.ClipboardCurrentViewer];	// 0, 1, 2
						imaViewer.Render( "VideoFrameExtraction", MyController.FrameImageSource( MyController.FrameNumber ), Velneto.RetailPlatform.Imaging.Common.ImageSize.ThumbNail, null );
						MyController.ClipboardCurrentViewer++;
					}
						
					else
					{
						// Once the clipboard holds more than three entries, the maximum is raised
						// before the value is moved to the newest entry, so the value stays in
						// range; the vertical change handler then shifts the window to show it.
						kioskTrackBarVertical.Maximum = MyController.ClipboardNumFrames;
						kioskTrackBarVertical.Value = MyController.ClipboardNumFrames;
					}

					UpdateView();
				}
				_busy = false;
			}
			catch
			{ 
				_busy = false;
			}
		}


		/// <summary>
		/// Shares the busy flag with frame loading, because the re-render below asks the controller
		/// for a frame.
		/// </summary>
		private void imageButtonRotate90_Click(object sender, EventArgs e)
		{
			// catches hardware buttons that may be executing this handler while our current stream from imavideoplayer is still 
			// going on; mostly, this is the result of impatient users pressing the button multiple times.  (which internally 
			// throws an invalid argument or invalid operation exception in vfw through C++ wrapper
			if( _busy ) return;
			_busy = true;
			try
			{
                
				// cycle through the 4 positions (to the right, so flipped, to the left, so flipped)
				switch ( MyController.Rotate )
				{
					// Each press moves the orientation one step around a fixed loop:
					// ORDER_SURROUNDING, Rotate270, UpLeftFlop, LeftUpperFlop, then back to
					// ORDER_SURROUNDING. A value outside these four matches no case and is left as
					// it is.
					case Velneto.RetailPlatform.Imaging.Common.Orientation.ORDER_SURROUNDING:
						MyController.Rotate = Velneto.RetailPlatform.Imaging.Common.Orientation.Rotate270;
						break;
					case Velneto.RetailPlatform.Imaging.Common.Orientation.LeftUpperFlop:
						MyController.Rotate = Velneto.RetailPlatform.Imaging.Common.Orientation.ORDER_SURROUNDING;
						break;
					case Velneto.RetailPlatform.Imaging.Common.Orientation.UpLeftFlop:
						MyController.Rotate = Velneto.RetailPlatform.Imaging.Common.Orientation.LeftUpperFlop;
						break;
					case Velneto.RetailPlatform.Imaging.Common.Orientation.Rotate270:
						MyController.Rotate = Velneto.RetailPlatform.Imaging.Common.Orientation.UpLeftFlop;
						break;
				}
				
				// now update preview 
				System.Drawing.Image oldImage = videoPreview.Image;
				// The current frame is fetched through the exact lookup so that the preview shows
				// the frame in its new orientation.
				videoPreview.Image = MyController.GetFrameImage( MyController.FrameNumber );
				videoPreview.Refresh();
				if( oldImage != null ) oldImage.Dispose();
				UpdateView();
				_busy = false;
			}
			catch
			{ 
				_busy = false;
			}
		}
		#endregion

		#region IKioskActionSettings Members
		/// <summary>
		/// Returns true to let the base class go back and false to stay. The warning dialog appears
		/// only when frames have been extracted, and Continue (the left button) also stops the
		/// media check before leaving.
		/// </summary>
		protected override bool VerifyPrevious()
		{
			// if no images have been extracted, allow going to previous form
			if( MyController.ImagesExtracted )
			{
				// bring up a warning screen asking if user wants to go back; if yes, extracted areas will be volid; if no, 
				// user will remain on this selection form
				KioskMessageBox kmb = new KioskMessageBox();
				kmb.TextColor = System.Drawing.Color.White;
				kmb.LabelDatabaseKeys = "Common.Previous,FormBatchSelectTN.BackupNo";
				kmb.ButtonDatabaseKeys = "Dialog.Button.Continue,Dialog.Button.Cancel";
				kmb.MessageDatabaseKey = "Dialog.Edit.BackupMessage";
				kmb.BackgroundDatabaseKey = "Dialog.Background.Question";
				kmb.ShowDialog();
				if ( kmb.ButtonPressed == (int) KioskMessageBox.ButtonPresses.ButtonLeft )
				{
					StopCheckingForMediaGone();
					return true;															// allow the previous call of the base to occur
				}
				else return false;															// cancel the base previous call
				
			}
			else return true; // go ahead and do the base previous()
		}

		/// <summary>
		/// Adds no logic of its own and returns whatever the base class decides.
		/// </summary>
		protected override  bool VerifyStartOver() 
		{	
			bool cancel = base.VerifyStartOver();
			return cancel;
		}

		/// <summary>
		/// When nothing has been extracted, the user must confirm with Continue before the base
		/// action runs; Cancel returns with the form unchanged. When frames exist, the base action
		/// runs with no prompt.
		/// </summary>
		public override void HandleAction()
		{
			int kmbButtonResult = -1;
			if( !MyController.ImagesExtracted )
			{
				// no pictures have been made; ask whether the user wants to finish anyway; if no, 
				// user will remain on this selection form
				KioskMessageBox kmb = new KioskMessageBox();
				kmb.TextColor = System.Drawing.Color.White;
				kmb.LabelDatabaseKeys = "Common.Done,FormBatchSelectTN.BackupNo";
				kmb.ButtonDatabaseKeys = "Dialog.Button.Continue,Dialog.Button.Cancel";
				kmb.MessageDatabaseKey = "FormVideoExtraction.NoExtractionVerify";
				kmb.BackgroundDatabaseKey = "Dialog.Background.Question";
				kmb.ShowDialog();
				kmbButtonResult = kmb.ButtonPressed;
				if ( kmbButtonResult == (int) KioskMessageBox.ButtonPresses.ButtonLeft )
				{
					base.HandleAction();
					return;
				}
			}
			else base.HandleAction();
		}

		/// <summary>
		/// The action button is always shown with the Done graphic and text, and the queue manager
		/// button is always hidden, whether busy or idle.
		/// </summary>
		public bool ActionVisible{ get{ return true; } }
		public string ActionGraphicKey{ get{ return "Navigate.Action.Done"; } }
		public string ActionTextKey{ get{ return "Common.Done"; } }
		public override bool QueueManagerButtonVisible{ get{ return false; } }
		public override bool QueueManagerButtonVisibleWhenIdle { get { return false; } }
		#endregion

		/// <summary>
		/// Hidden toggle for the technical info labels: each click starts a 3000 ms one-shot timer
		/// and counts the click. Two clicks within 3000 ms of the first one flip _showVideoInfo;
		/// otherwise the timer resets the count.
		/// </summary>
		private void transparentLabelVideoFilename_Click(object sender, EventArgs e)
		{
			ShowVideoInfoTimer = new System.Timers.Timer(3000);
			ShowVideoInfoTimer.Elapsed += new System.Timers.ElapsedEventHandler(ResetShowVideoInfo);
			ShowVideoInfoTimer.AutoReset = false;
			ShowVideoInfoTimer.Enabled = true;
			_showVideoInfoClicks++;
			
			if (_showVideoInfoClicks > 1)
			{
				if (_showVideoInfo)
				{
					_showVideoInfo = false;
				}
				else
				{
					_showVideoInfo = true;
				}
				UpdateVideoInfo();
			}
		}

		#region ShowVideoInfoTimer

		/// <summary>
		/// Runs when a one-shot timer elapses and sets the click count back to zero through
		/// KillShowVideoInfoTimer.
		/// </summary>
		private void ResetShowVideoInfo(object myObject, EventArgs myEventArgs)
		{
			KillShowVideoInfoTimer();
		}

		/// <summary>
		/// Stops, unhooks and disposes the timer held in the field, clears the field, and zeroes
		/// the click count so the next click starts a new double-click window.
		/// </summary>
		private void KillShowVideoInfoTimer()
		{
			ShowVideoInfoTimer.Stop();
			ShowVideoInfoTimer.Enabled = false;
			ShowVideoInfoTimer.Elapsed -= new System.Timers.ElapsedEventHandler(ResetShowVideoInfo);
			ShowVideoInfoTimer.Dispose();
			ShowVideoInfoTimer = null;
			_showVideoInfoClicks = 0;
		}

		#endregion
	}
}
