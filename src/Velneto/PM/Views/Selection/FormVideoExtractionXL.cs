/*
 * Lets a kiosk user step through a video's frames, preview one frame, and save chosen frames into
 * a strip of three viewers. Moving the horizontal trackbar fetches an image from the controller: a
 * fast key-frame fetch in quick mode, or the exact frame otherwise. The previous preview image is
 * then disposed. The frame buttons set _quickMode and _iFrameDirection before moving the trackbar,
 * so its handler knows which fetch to use. Saved frames first fill the strip's viewers, after
 * which the vertical trackbar scrolls it. The _busy flag stops handlers from overlapping, and two
 * quick clicks on the file name toggle a line of frame details.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Timers;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Orientation = Velneto.RetailPlatform.Imaging.Common.Orientation;

namespace Velneto.PM.Views.Selection
{
	/// <summary>
	/// Screen view driven by a FormVideoExtraction.IController, which holds the frame position, the
	/// clipboard counters and the rotation; the form only reads and writes those values and
	/// redraws.
	/// </summary>
	public class FormVideoExtractionXL : Velneto.PM.GUIComponents.KpkFormBaseXL, IKioskViewTransition, IKioskViewTransition3, IKioskActionSettings
	{
		#region Private Members

		private System.ComponentModel.Container components;
		/// <summary>
		/// Holds imaViewer1..3 from top to bottom; index 2 shows ClipboardCurrentFrame and indexes
		/// 1 and 0 show the two frames before it.
		/// </summary>
		private System.Collections.ArrayList _clipboardViewer;
		/// <summary>
		/// Name of the most recently extracted frame file, shown only while video info is visible;
		/// cleared on each activation.
		/// </summary>
		private string _tempExtractedFileName;
		/// <summary>
		/// Set by fast-forward or rewind, passed to the next quick-mode fetch, then reset to none
		/// so later drags carry no direction.
		/// </summary>
		private Velneto.RetailPlatform.Imaging.ImageObjects.iFrameDirection _iFrameDirection;
		/// <summary>
		/// Clicks on the file name label since the last timer expiry; a second click toggles
		/// _showVideoInfo.
		/// </summary>
		private int _showVideoInfoClicks;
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
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabelExtractedFilename;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabelPictures;
		private Velneto.RetailPlatform.Gui.WinForm.ImaViewer imaViewer2;
		private Velneto.RetailPlatform.Gui.WinForm.ImaViewer imaViewer3;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton imageButtonClipboardUp;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton imageButtonClipboardDown;
		private Velneto.RetailPlatform.Gui.WinForm.KioskTrackBarEx kioskTrackBarVertical;
		private TransparentLabel transparentLabelFPS;
		private ImageButtonWithLabel imageButtonRotate90;
		private ImageButtonWithLabel imageButtonExtractFrame;
		private ImaViewer imaViewer1;
		private ImaViewer imaViewer4;
		/// <summary>
		/// Re-entry guard: while true, the preview, extract and rotate handlers return at once, so
		/// a trackbar change raised during one of them loads nothing.
		/// </summary>
		private bool _busy;

		#endregion Private Members

		#region Public Properties

		/// <summary>
		/// Resolves to null if the assigned controller does not implement
		/// FormVideoExtraction.IController, because of the "as" cast.
		/// </summary>
		private FormVideoExtraction.IController MyController
		{
			get
			{
				return Controller as FormVideoExtraction.IController;
			}
		}

		/// <summary>
		/// Must match the three viewers added to _clipboardViewer; it is also the lowest value of
		/// the vertical trackbar once scrolling is enabled.
		/// </summary>
		private int CLIP_BOARD_NUM_VIEWERS = 3;
		/// <summary>
		/// True picks GetIFrameImage and false picks exact GetFrameImage; Next and Previous clear
		/// it, and the handler sets it back after one exact fetch.
		/// </summary>
		private bool _quickMode = true;

		#endregion Public Properties
		public FormVideoExtractionXL(Microsoft.ApplicationBlocks.UIProcess.ViewSettings viewSettings) :
			base(viewSettings)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			_logger = new LoggingHelper("FormVideoExtraction");
		}
		private Velneto.RetailPlatform.Logging.LoggingHelper _logger;


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Unhooks every handler attached in InitializeComponent, so the controls hold no
			// references back to this form.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				this.kioskTrackBarVertical.ValueModified -= new System.EventHandler(this.VerticalFinalTrackValueChanged);
				this.kioskTrackBarVertical.ValueChanged -= new System.EventHandler(this.VerticalTrackValueChanged);
				this.kioskTrackBarVertical.PositionTextNeeded -= new KioskTrackBarEx.StringRequest(this.VerticalTrackPositionText);
				this.imageButtonClipboardDown.Click -= new System.EventHandler(this.ClipboardNextFrame);
				this.imageButtonClipboardUp.Click -= new System.EventHandler(this.ClipboardPreviousFrame);
				imageButtonExtractFrame.Click -= new EventHandler(imageButtonExtractFrame_Click);
				imageButtonRotate90.Click -= new EventHandler(imageButtonRotate90_Click);				
				this.kioskTrackBarHorizontal.ValueModified -= new System.EventHandler(this.HorizontalFinalTrackValueChanged);
				this.kioskTrackBarHorizontal.ValueChanged -= new System.EventHandler(this.HorizontalTrackValueChanged);
				this.kioskTrackBarHorizontal.PositionTextNeeded -= new KioskTrackBarEx.StringRequest(this.HorizontalTrackPositionText);
				this.imageButtonPrevious.Click -= new System.EventHandler(this.PreviousFrame);
				this.imageButtonPrevious.AutoClick -= new System.EventHandler(this.PreviousFrame);
				this.imageButtonNext.Click -= new System.EventHandler(this.NextFrame);
				this.imageButtonNext.AutoClick -= new System.EventHandler(this.NextFrame);
				this.imageButtonRew.Click -= new System.EventHandler(this.RewindFrames);
				this.imageButtonRew.AutoClick -= new System.EventHandler(this.RewindFrames);
				this.imageButtonFF.Click -= new System.EventHandler(this.FastForwardFrames);
				this.imageButtonFF.AutoClick -= new System.EventHandler(this.FastForwardFrames);				
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Designer layout for a 1920x1080 screen that also wires the trackbar and button events;
		/// each SetChildIndex(...,0) moves a control to the front, so imaViewer4 ends up frontmost.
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
			this.transparentLabelExtractedFilename = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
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
			this.imageButtonRotate90 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.imageButtonExtractFrame = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.imaViewer4 = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
			((System.ComponentModel.ISupportInitialize)(this.videoPreview)).BeginInit();
			this.SuspendLayout();
			// 
			// videoPreview
			// 
			this.videoPreview.BackColor = System.Drawing.Color.Transparent;
			this.videoPreview.Location = new System.Drawing.Point(375, 175);
			this.videoPreview.Name = "videoPreview";
			this.videoPreview.Size = new System.Drawing.Size(731, 550);
			this.videoPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.videoPreview.TabIndex = 13;
			this.videoPreview.TabStop = false;
			// 
			// transparentLabelFPS
			// 
			this.transparentLabelFPS.DatabaseKey = null;
			this.transparentLabelFPS.Font = new System.Drawing.Font("Arial", 10F);
			this.transparentLabelFPS.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
			this.transparentLabelFPS.ForeColor = System.Drawing.Color.White;
			this.transparentLabelFPS.IdentifierForControl = null;
			this.transparentLabelFPS.Location = new System.Drawing.Point(1214, 1033);
			this.transparentLabelFPS.Name = "transparentLabelFPS";
			this.transparentLabelFPS.Size = new System.Drawing.Size(47, 26);
			this.transparentLabelFPS.StaticContentControl = true;
			this.transparentLabelFPS.TabIndex = 33;
			this.transparentLabelFPS.Text = "transparentLabel1";
			this.transparentLabelFPS.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.transparentLabelFPS.TextAlignLocked = false;
			this.transparentLabelFPS.TextColorKey = null;
			this.transparentLabelFPS.TextDatabaseKey = null;
			this.transparentLabelFPS.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
			this.transparentLabelFPS.TextMargin = 0;
			this.transparentLabelFPS.TextOpacity = ((byte)(255));
			this.transparentLabelFPS.TextTrimming = System.Drawing.StringTrimming.Word;
			this.transparentLabelFPS.TextUseParentText = true;
			this.transparentLabelFPS.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// transparentLabelPictures
			// 
			this.transparentLabelPictures.DatabaseKey = "FormVideoExtraction.Pictures";
			this.transparentLabelPictures.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.transparentLabelPictures.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Prompt;
			this.transparentLabelPictures.ForeColor = System.Drawing.Color.White;
			this.transparentLabelPictures.IdentifierForControl = null;
			this.transparentLabelPictures.Location = new System.Drawing.Point(1520, 245);
			this.transparentLabelPictures.Name = "transparentLabelPictures";
			this.transparentLabelPictures.Size = new System.Drawing.Size(250, 42);
			this.transparentLabelPictures.StaticContentControl = true;
			this.transparentLabelPictures.TabIndex = 26;
			this.transparentLabelPictures.Text = "transparentLabelPictures";
			this.transparentLabelPictures.TextAlignLocked = false;
			this.transparentLabelPictures.TextColorKey = null;
			this.transparentLabelPictures.TextDatabaseKey = "FormVideoExtraction.Pictures";
			this.transparentLabelPictures.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Prompt;
			this.transparentLabelPictures.TextMargin = 0;
			this.transparentLabelPictures.TextOpacity = ((byte)(255));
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
			this.kioskTrackBarVertical.IdentifierForControl = null;
			this.kioskTrackBarVertical.KnobKey = "FormVideoExtractionTrackBar.VerticalKnob";
			this.kioskTrackBarVertical.LocalizedCoordsLanguage = "";
			this.kioskTrackBarVertical.Location = new System.Drawing.Point(1824, 364);
			this.kioskTrackBarVertical.Maximum = 100;
			this.kioskTrackBarVertical.Minimum = 0;
			this.kioskTrackBarVertical.Name = "kioskTrackBarVertical";
			this.kioskTrackBarVertical.OverlapsPeers = true;
			this.kioskTrackBarVertical.PositionTextBackgroundVisible = true;
			this.kioskTrackBarVertical.PositionTextBorderVisible = true;
			this.kioskTrackBarVertical.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.kioskTrackBarVertical.Size = new System.Drawing.Size(44, 573);
			this.kioskTrackBarVertical.StaticContentControl = true;
			this.kioskTrackBarVertical.TabIndex = 32;
			this.kioskTrackBarVertical.Value = 0;
			this.kioskTrackBarVertical.ValueChanged += new System.EventHandler(this.VerticalTrackValueChanged);
			this.kioskTrackBarVertical.ValueModified += new System.EventHandler(this.VerticalFinalTrackValueChanged);
			this.kioskTrackBarVertical.PositionTextNeeded += new KioskTrackBarEx.StringRequest(this.VerticalTrackPositionText);
			// 
			// imageButtonClipboardDown
			// 
			this.imageButtonClipboardDown.AutoClickEnabled = true;
			this.imageButtonClipboardDown.AutoClicksPerSecond = 5F;
			this.imageButtonClipboardDown.DatabaseKey = "FormVideoExtraction.Down";
			this.imageButtonClipboardDown.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.imageButtonClipboardDown.Hilighted = false;
			this.imageButtonClipboardDown.IdentifierForControl = null;
			this.imageButtonClipboardDown.Location = new System.Drawing.Point(1824, 963);
			this.imageButtonClipboardDown.Name = "imageButtonClipboardDown";
			this.imageButtonClipboardDown.SecureLogging = false;
			this.imageButtonClipboardDown.Size = new System.Drawing.Size(44, 44);
			this.imageButtonClipboardDown.StaticContentControl = true;
			this.imageButtonClipboardDown.TabIndex = 31;
			this.imageButtonClipboardDown.Text = "imageButtonClipboardDown";
			this.imageButtonClipboardDown.TextAlignLocked = false;
			this.imageButtonClipboardDown.TextColorKey = null;
			this.imageButtonClipboardDown.TextDatabaseKey = null;
			this.imageButtonClipboardDown.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.imageButtonClipboardDown.TextMargin = 0;
			this.imageButtonClipboardDown.TextOpacity = ((byte)(255));
			this.imageButtonClipboardDown.TextTrimming = System.Drawing.StringTrimming.Word;
			this.imageButtonClipboardDown.TextUseParentText = false;
			this.imageButtonClipboardDown.Trimming = System.Drawing.StringTrimming.Word;
			this.imageButtonClipboardDown.UseVisualStyleBackColor = true;
			this.imageButtonClipboardDown.Click += new System.EventHandler(this.ClipboardNextFrame);
			// 
			// imageButtonClipboardUp
			// 
			this.imageButtonClipboardUp.AutoClickEnabled = true;
			this.imageButtonClipboardUp.AutoClicksPerSecond = 5F;
			this.imageButtonClipboardUp.DatabaseKey = "FormVideoExtraction.Up";
			this.imageButtonClipboardUp.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.imageButtonClipboardUp.Hilighted = false;
			this.imageButtonClipboardUp.IdentifierForControl = null;
			this.imageButtonClipboardUp.Location = new System.Drawing.Point(1824, 284);
			this.imageButtonClipboardUp.Name = "imageButtonClipboardUp";
			this.imageButtonClipboardUp.SecureLogging = false;
			this.imageButtonClipboardUp.Size = new System.Drawing.Size(44, 44);
			this.imageButtonClipboardUp.StaticContentControl = true;
			this.imageButtonClipboardUp.TabIndex = 30;
			this.imageButtonClipboardUp.Text = "imageButtonClipboardUp";
			this.imageButtonClipboardUp.TextAlignLocked = false;
			this.imageButtonClipboardUp.TextColorKey = null;
			this.imageButtonClipboardUp.TextDatabaseKey = null;
			this.imageButtonClipboardUp.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.imageButtonClipboardUp.TextMargin = 0;
			this.imageButtonClipboardUp.TextOpacity = ((byte)(255));
			this.imageButtonClipboardUp.TextTrimming = System.Drawing.StringTrimming.Word;
			this.imageButtonClipboardUp.TextUseParentText = false;
			this.imageButtonClipboardUp.Trimming = System.Drawing.StringTrimming.Word;
			this.imageButtonClipboardUp.UseVisualStyleBackColor = true;
			this.imageButtonClipboardUp.Click += new System.EventHandler(this.ClipboardPreviousFrame);
			// 
			// imaViewer3
			// 
			this.imaViewer3.BackColor = System.Drawing.Color.Transparent;
			this.imaViewer3.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imaViewer3.ForeColor = System.Drawing.Color.Transparent;
			this.imaViewer3.Location = new System.Drawing.Point(1520, 792);
			this.imaViewer3.LookupForeAndBackColors = false;
			this.imaViewer3.Name = "imaViewer3";
			this.imaViewer3.Size = new System.Drawing.Size(269, 202);
			this.imaViewer3.TabIndex = 29;
			// 
			// imaViewer2
			// 
			this.imaViewer2.BackColor = System.Drawing.Color.Transparent;
			this.imaViewer2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imaViewer2.ForeColor = System.Drawing.Color.Transparent;
			this.imaViewer2.Location = new System.Drawing.Point(1520, 544);
			this.imaViewer2.LookupForeAndBackColors = false;
			this.imaViewer2.Name = "imaViewer2";
			this.imaViewer2.Size = new System.Drawing.Size(269, 202);
			this.imaViewer2.TabIndex = 28;
			// 
			// imaViewer1
			// 
			this.imaViewer1.BackColor = System.Drawing.Color.Transparent;
			this.imaViewer1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imaViewer1.ForeColor = System.Drawing.Color.Transparent;
			this.imaViewer1.Location = new System.Drawing.Point(1520, 300);
			this.imaViewer1.LookupForeAndBackColors = false;
			this.imaViewer1.Name = "imaViewer1";
			this.imaViewer1.Size = new System.Drawing.Size(269, 202);
			this.imaViewer1.TabIndex = 23;
			// 
			// transparentLabelExtractedFilename
			// 
			this.transparentLabelExtractedFilename.DatabaseKey = null;
			this.transparentLabelExtractedFilename.Font = new System.Drawing.Font("Arial", 10F);
			this.transparentLabelExtractedFilename.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
			this.transparentLabelExtractedFilename.ForeColor = System.Drawing.Color.White;
			this.transparentLabelExtractedFilename.IdentifierForControl = null;
			this.transparentLabelExtractedFilename.Location = new System.Drawing.Point(1057, 984);
			this.transparentLabelExtractedFilename.Name = "transparentLabelExtractedFilename";
			this.transparentLabelExtractedFilename.Size = new System.Drawing.Size(362, 19);
			this.transparentLabelExtractedFilename.StaticContentControl = true;
			this.transparentLabelExtractedFilename.TabIndex = 22;
			this.transparentLabelExtractedFilename.Text = "transparentLabelExtractedFilename";
			this.transparentLabelExtractedFilename.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.transparentLabelExtractedFilename.TextAlignLocked = false;
			this.transparentLabelExtractedFilename.TextColorKey = null;
			this.transparentLabelExtractedFilename.TextDatabaseKey = null;
			this.transparentLabelExtractedFilename.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
			this.transparentLabelExtractedFilename.TextMargin = 0;
			this.transparentLabelExtractedFilename.TextOpacity = ((byte)(255));
			this.transparentLabelExtractedFilename.TextTrimming = System.Drawing.StringTrimming.Word;
			this.transparentLabelExtractedFilename.TextUseParentText = true;
			this.transparentLabelExtractedFilename.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// imageButtonFF
			// 
			this.imageButtonFF.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.GUIClick;
			this.imageButtonFF.AutoClickEnabled = true;
			this.imageButtonFF.AutoClicksPerSecond = 5F;
			this.imageButtonFF.DatabaseKey = "FormVideoExtraction.FF";
			this.imageButtonFF.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.imageButtonFF.Hilighted = false;
			this.imageButtonFF.IdentifierForControl = null;
			this.imageButtonFF.Location = new System.Drawing.Point(1093, 805);
			this.imageButtonFF.Name = "imageButtonFF";
			this.imageButtonFF.SecureLogging = false;
			this.imageButtonFF.Size = new System.Drawing.Size(64, 44);
			this.imageButtonFF.StaticContentControl = true;
			this.imageButtonFF.TabIndex = 19;
			this.imageButtonFF.Text = "imageButtonFF";
			this.imageButtonFF.TextAlignLocked = false;
			this.imageButtonFF.TextColorKey = null;
			this.imageButtonFF.TextDatabaseKey = null;
			this.imageButtonFF.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.imageButtonFF.TextMargin = 0;
			this.imageButtonFF.TextOpacity = ((byte)(255));
			this.imageButtonFF.TextTrimming = System.Drawing.StringTrimming.Word;
			this.imageButtonFF.TextUseParentText = false;
			this.imageButtonFF.Trimming = System.Drawing.StringTrimming.Word;
			this.imageButtonFF.UseVisualStyleBackColor = true;
			this.imageButtonFF.AutoClick += new System.EventHandler(this.FastForwardFrames);
			this.imageButtonFF.Click += new System.EventHandler(this.FastForwardFrames);
			// 
			// imageButtonRew
			// 
			this.imageButtonRew.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.GUIClick;
			this.imageButtonRew.AutoClickEnabled = true;
			this.imageButtonRew.AutoClicksPerSecond = 5F;
			this.imageButtonRew.DatabaseKey = "FormVideoExtraction.Rewind";
			this.imageButtonRew.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.imageButtonRew.Hilighted = false;
			this.imageButtonRew.IdentifierForControl = null;
			this.imageButtonRew.Location = new System.Drawing.Point(320, 805);
			this.imageButtonRew.Name = "imageButtonRew";
			this.imageButtonRew.SecureLogging = false;
			this.imageButtonRew.Size = new System.Drawing.Size(64, 44);
			this.imageButtonRew.StaticContentControl = true;
			this.imageButtonRew.TabIndex = 18;
			this.imageButtonRew.Text = "imageButtonRew";
			this.imageButtonRew.TextAlignLocked = false;
			this.imageButtonRew.TextColorKey = null;
			this.imageButtonRew.TextDatabaseKey = null;
			this.imageButtonRew.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.imageButtonRew.TextMargin = 0;
			this.imageButtonRew.TextOpacity = ((byte)(255));
			this.imageButtonRew.TextTrimming = System.Drawing.StringTrimming.Word;
			this.imageButtonRew.TextUseParentText = false;
			this.imageButtonRew.Trimming = System.Drawing.StringTrimming.Word;
			this.imageButtonRew.UseVisualStyleBackColor = true;
			this.imageButtonRew.AutoClick += new System.EventHandler(this.RewindFrames);
			this.imageButtonRew.Click += new System.EventHandler(this.RewindFrames);
			// 
			// imageButtonNext
			// 
			this.imageButtonNext.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.GUIClick;
			this.imageButtonNext.AutoClickEnabled = true;
			this.imageButtonNext.AutoClicksPerSecond = 5F;
			this.imageButtonNext.DatabaseKey = "FormVideoExtraction.Next";
			this.imageButtonNext.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.imageButtonNext.Hilighted = false;
			this.imageButtonNext.IdentifierForControl = null;
			this.imageButtonNext.Location = new System.Drawing.Point(1029, 805);
			this.imageButtonNext.Name = "imageButtonNext";
			this.imageButtonNext.SecureLogging = false;
			this.imageButtonNext.Size = new System.Drawing.Size(44, 44);
			this.imageButtonNext.StaticContentControl = true;
			this.imageButtonNext.TabIndex = 17;
			this.imageButtonNext.Text = "imageButtonNext";
			this.imageButtonNext.TextAlignLocked = false;
			this.imageButtonNext.TextColorKey = null;
			this.imageButtonNext.TextDatabaseKey = null;
			this.imageButtonNext.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.imageButtonNext.TextMargin = 0;
			this.imageButtonNext.TextOpacity = ((byte)(255));
			this.imageButtonNext.TextTrimming = System.Drawing.StringTrimming.Word;
			this.imageButtonNext.TextUseParentText = false;
			this.imageButtonNext.Trimming = System.Drawing.StringTrimming.Word;
			this.imageButtonNext.UseVisualStyleBackColor = true;
			this.imageButtonNext.AutoClick += new System.EventHandler(this.NextFrame);
			this.imageButtonNext.Click += new System.EventHandler(this.NextFrame);
			// 
			// imageButtonPrevious
			// 
			this.imageButtonPrevious.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.GUIClick;
			this.imageButtonPrevious.AutoClickEnabled = true;
			this.imageButtonPrevious.AutoClicksPerSecond = 5F;
			this.imageButtonPrevious.DatabaseKey = "FormVideoExtraction.Previous";
			this.imageButtonPrevious.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.imageButtonPrevious.Hilighted = false;
			this.imageButtonPrevious.IdentifierForControl = null;
			this.imageButtonPrevious.Location = new System.Drawing.Point(404, 805);
			this.imageButtonPrevious.Name = "imageButtonPrevious";
			this.imageButtonPrevious.SecureLogging = false;
			this.imageButtonPrevious.Size = new System.Drawing.Size(44, 44);
			this.imageButtonPrevious.StaticContentControl = true;
			this.imageButtonPrevious.TabIndex = 16;
			this.imageButtonPrevious.Text = "imageButtonPrevious";
			this.imageButtonPrevious.TextAlignLocked = false;
			this.imageButtonPrevious.TextColorKey = null;
			this.imageButtonPrevious.TextDatabaseKey = null;
			this.imageButtonPrevious.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.imageButtonPrevious.TextMargin = 0;
			this.imageButtonPrevious.TextOpacity = ((byte)(255));
			this.imageButtonPrevious.TextTrimming = System.Drawing.StringTrimming.Word;
			this.imageButtonPrevious.TextUseParentText = false;
			this.imageButtonPrevious.Trimming = System.Drawing.StringTrimming.Word;
			this.imageButtonPrevious.UseVisualStyleBackColor = true;
			this.imageButtonPrevious.AutoClick += new System.EventHandler(this.PreviousFrame);
			this.imageButtonPrevious.Click += new System.EventHandler(this.PreviousFrame);
			// 
			// transparentLabelTotalFrames
			// 
			this.transparentLabelTotalFrames.DatabaseKey = null;
			this.transparentLabelTotalFrames.Font = new System.Drawing.Font("Arial", 10F);
			this.transparentLabelTotalFrames.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
			this.transparentLabelTotalFrames.ForeColor = System.Drawing.Color.White;
			this.transparentLabelTotalFrames.IdentifierForControl = null;
			this.transparentLabelTotalFrames.Location = new System.Drawing.Point(1252, 1002);
			this.transparentLabelTotalFrames.Name = "transparentLabelTotalFrames";
			this.transparentLabelTotalFrames.Size = new System.Drawing.Size(47, 26);
			this.transparentLabelTotalFrames.StaticContentControl = true;
			this.transparentLabelTotalFrames.TabIndex = 15;
			this.transparentLabelTotalFrames.Text = "transparentLabelTotalFrames";
			this.transparentLabelTotalFrames.TextAlignLocked = false;
			this.transparentLabelTotalFrames.TextColorKey = null;
			this.transparentLabelTotalFrames.TextDatabaseKey = null;
			this.transparentLabelTotalFrames.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
			this.transparentLabelTotalFrames.TextMargin = 0;
			this.transparentLabelTotalFrames.TextOpacity = ((byte)(255));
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
			this.kioskTrackBarHorizontal.IdentifierForControl = null;
			this.kioskTrackBarHorizontal.KnobKey = "FormVideoExtractionTrackBar.HorizontalKnob";
			this.kioskTrackBarHorizontal.LocalizedCoordsLanguage = "";
			this.kioskTrackBarHorizontal.Location = new System.Drawing.Point(478, 805);
			this.kioskTrackBarHorizontal.Maximum = 100;
			this.kioskTrackBarHorizontal.Minimum = 0;
			this.kioskTrackBarHorizontal.Name = "kioskTrackBarHorizontal";
			this.kioskTrackBarHorizontal.OverlapsPeers = true;
			this.kioskTrackBarHorizontal.PositionTextBackgroundVisible = true;
			this.kioskTrackBarHorizontal.PositionTextBorderVisible = true;
			this.kioskTrackBarHorizontal.Size = new System.Drawing.Size(521, 44);
			this.kioskTrackBarHorizontal.StaticContentControl = true;
			this.kioskTrackBarHorizontal.TabIndex = 14;
			this.kioskTrackBarHorizontal.Value = 0;
			this.kioskTrackBarHorizontal.ValueChanged += new System.EventHandler(this.HorizontalTrackValueChanged);
			this.kioskTrackBarHorizontal.ValueModified += new System.EventHandler(this.HorizontalFinalTrackValueChanged);
			this.kioskTrackBarHorizontal.PositionTextNeeded += new KioskTrackBarEx.StringRequest(this.HorizontalTrackPositionText);
			// 
			// transparentLabelFrame
			// 
			this.transparentLabelFrame.DatabaseKey = null;
			this.transparentLabelFrame.Font = new System.Drawing.Font("Arial", 10F);
			this.transparentLabelFrame.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
			this.transparentLabelFrame.ForeColor = System.Drawing.Color.White;
			this.transparentLabelFrame.IdentifierForControl = null;
			this.transparentLabelFrame.Location = new System.Drawing.Point(1184, 1001);
			this.transparentLabelFrame.Name = "transparentLabelFrame";
			this.transparentLabelFrame.Size = new System.Drawing.Size(47, 26);
			this.transparentLabelFrame.StaticContentControl = true;
			this.transparentLabelFrame.TabIndex = 12;
			this.transparentLabelFrame.Text = "transparentLabelFrame";
			this.transparentLabelFrame.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.transparentLabelFrame.TextAlignLocked = false;
			this.transparentLabelFrame.TextColorKey = null;
			this.transparentLabelFrame.TextDatabaseKey = null;
			this.transparentLabelFrame.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
			this.transparentLabelFrame.TextMargin = 0;
			this.transparentLabelFrame.TextOpacity = ((byte)(255));
			this.transparentLabelFrame.TextTrimming = System.Drawing.StringTrimming.Word;
			this.transparentLabelFrame.TextUseParentText = true;
			this.transparentLabelFrame.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// transparentLabelElapsed
			// 
			this.transparentLabelElapsed.DatabaseKey = null;
			this.transparentLabelElapsed.Font = new System.Drawing.Font("Arial", 10F);
			this.transparentLabelElapsed.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Prompt;
			this.transparentLabelElapsed.ForeColor = System.Drawing.Color.White;
			this.transparentLabelElapsed.IdentifierForControl = null;
			this.transparentLabelElapsed.Location = new System.Drawing.Point(628, 762);
			this.transparentLabelElapsed.Name = "transparentLabelElapsed";
			this.transparentLabelElapsed.Size = new System.Drawing.Size(116, 19);
			this.transparentLabelElapsed.StaticContentControl = true;
			this.transparentLabelElapsed.TabIndex = 11;
			this.transparentLabelElapsed.Text = "transparentLabelElapsed";
			this.transparentLabelElapsed.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.transparentLabelElapsed.TextAlignLocked = false;
			this.transparentLabelElapsed.TextColorKey = null;
			this.transparentLabelElapsed.TextDatabaseKey = null;
			this.transparentLabelElapsed.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Prompt;
			this.transparentLabelElapsed.TextMargin = 0;
			this.transparentLabelElapsed.TextOpacity = ((byte)(255));
			this.transparentLabelElapsed.TextTrimming = System.Drawing.StringTrimming.Word;
			this.transparentLabelElapsed.TextUseParentText = true;
			this.transparentLabelElapsed.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// transparentLabelDuration
			// 
			this.transparentLabelDuration.DatabaseKey = null;
			this.transparentLabelDuration.Font = new System.Drawing.Font("Arial", 10F);
			this.transparentLabelDuration.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Prompt;
			this.transparentLabelDuration.ForeColor = System.Drawing.Color.White;
			this.transparentLabelDuration.IdentifierForControl = null;
			this.transparentLabelDuration.Location = new System.Drawing.Point(753, 762);
			this.transparentLabelDuration.Name = "transparentLabelDuration";
			this.transparentLabelDuration.Size = new System.Drawing.Size(116, 19);
			this.transparentLabelDuration.StaticContentControl = true;
			this.transparentLabelDuration.TabIndex = 10;
			this.transparentLabelDuration.Text = "transparentLabelDuration";
			this.transparentLabelDuration.TextAlignLocked = false;
			this.transparentLabelDuration.TextColorKey = null;
			this.transparentLabelDuration.TextDatabaseKey = null;
			this.transparentLabelDuration.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Prompt;
			this.transparentLabelDuration.TextMargin = 0;
			this.transparentLabelDuration.TextOpacity = ((byte)(255));
			this.transparentLabelDuration.TextTrimming = System.Drawing.StringTrimming.Word;
			this.transparentLabelDuration.TextUseParentText = true;
			this.transparentLabelDuration.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// transparentLabelVideoFilename
			// 
			this.transparentLabelVideoFilename.DatabaseKey = null;
			this.transparentLabelVideoFilename.Font = new System.Drawing.Font("Arial", 10F);
			this.transparentLabelVideoFilename.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Status;
			this.transparentLabelVideoFilename.ForeColor = System.Drawing.Color.White;
			this.transparentLabelVideoFilename.IdentifierForControl = null;
			this.transparentLabelVideoFilename.Location = new System.Drawing.Point(331, 102);
			this.transparentLabelVideoFilename.Name = "transparentLabelVideoFilename";
			this.transparentLabelVideoFilename.Size = new System.Drawing.Size(815, 24);
			this.transparentLabelVideoFilename.StaticContentControl = true;
			this.transparentLabelVideoFilename.TabIndex = 9;
			this.transparentLabelVideoFilename.Text = "transparentLabelVideoFilename";
			this.transparentLabelVideoFilename.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.transparentLabelVideoFilename.TextAlignLocked = false;
			this.transparentLabelVideoFilename.TextColorKey = null;
			this.transparentLabelVideoFilename.TextDatabaseKey = null;
			this.transparentLabelVideoFilename.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Status;
			this.transparentLabelVideoFilename.TextMargin = 0;
			this.transparentLabelVideoFilename.TextOpacity = ((byte)(255));
			this.transparentLabelVideoFilename.TextTrimming = System.Drawing.StringTrimming.Word;
			this.transparentLabelVideoFilename.TextUseParentText = true;
			this.transparentLabelVideoFilename.Trimming = System.Drawing.StringTrimming.Word;
			this.transparentLabelVideoFilename.Click += new System.EventHandler(this.transparentLabelVideoFilename_Click);
			// 
			// imageButtonRotate90
			// 
			this.imageButtonRotate90.ButtonSize = new System.Drawing.Size(137, 58);
			this.imageButtonRotate90.Checked = false;
			this.imageButtonRotate90.DatabaseKey = "FormVideoExtraction.Rotate";
			this.imageButtonRotate90.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Status;
			this.imageButtonRotate90.Hilighted = false;
			this.imageButtonRotate90.IdentifierForControl = null;
			this.imageButtonRotate90.Location = new System.Drawing.Point(553, 916);
			this.imageButtonRotate90.Name = "imageButtonRotate90";
			this.imageButtonRotate90.SecureLogging = false;
			this.imageButtonRotate90.Size = new System.Drawing.Size(191, 153);
			this.imageButtonRotate90.StaticContentControl = true;
			this.imageButtonRotate90.TabIndex = 84;
			this.imageButtonRotate90.Text = "imageButtonRotate90";
			this.imageButtonRotate90.TextAlignLocked = false;
			this.imageButtonRotate90.TextColorKey = "Dialog.ButtonText";
			this.imageButtonRotate90.TextDatabaseKey = "FormVideoExtraction.Rotate";
			this.imageButtonRotate90.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Status;
			this.imageButtonRotate90.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.imageButtonRotate90.TextMargin = 0;
			this.imageButtonRotate90.TextOpacity = ((byte)(255));
			this.imageButtonRotate90.TextTrimming = System.Drawing.StringTrimming.Word;
			this.imageButtonRotate90.TextUseParentText = false;
			this.imageButtonRotate90.Trimming = System.Drawing.StringTrimming.Word;
			this.imageButtonRotate90.UseVisualStyleBackColor = true;
			this.imageButtonRotate90.Click += new System.EventHandler(imageButtonRotate90_Click);
			// 
			// imageButtonExtractFrame
			// 
			this.imageButtonExtractFrame.ButtonSize = new System.Drawing.Size(137, 58);
			this.imageButtonExtractFrame.Checked = false;
			this.imageButtonExtractFrame.DatabaseKey = "FormVideoExtraction.MakePicture";
			this.imageButtonExtractFrame.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Status;
			this.imageButtonExtractFrame.Hilighted = false;
			this.imageButtonExtractFrame.IdentifierForControl = null;
			this.imageButtonExtractFrame.Location = new System.Drawing.Point(787, 916);
			this.imageButtonExtractFrame.Name = "imageButtonExtractFrame";
			this.imageButtonExtractFrame.SecureLogging = false;
			this.imageButtonExtractFrame.Size = new System.Drawing.Size(191, 153);
			this.imageButtonExtractFrame.StaticContentControl = true;
			this.imageButtonExtractFrame.TabIndex = 85;
			this.imageButtonExtractFrame.Text = "imageButtonExtractFrame";
			this.imageButtonExtractFrame.TextAlignLocked = false;
			this.imageButtonExtractFrame.TextColorKey = "Dialog.ButtonText";
			this.imageButtonExtractFrame.TextDatabaseKey = "FormVideoExtraction.MakePicture";
			this.imageButtonExtractFrame.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Status;
			this.imageButtonExtractFrame.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.imageButtonExtractFrame.TextMargin = 0;
			this.imageButtonExtractFrame.TextOpacity = ((byte)(255));
			this.imageButtonExtractFrame.TextTrimming = System.Drawing.StringTrimming.Word;
			this.imageButtonExtractFrame.TextUseParentText = false;
			this.imageButtonExtractFrame.Trimming = System.Drawing.StringTrimming.Word;
			this.imageButtonExtractFrame.UseVisualStyleBackColor = true;
			this.imageButtonExtractFrame.Click += new System.EventHandler(this.imageButtonExtractFrame_Click);
			// 
			// imaViewer4
			// 
			this.imaViewer4.BackColor = System.Drawing.Color.Transparent;
			this.imaViewer4.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imaViewer4.ForeColor = System.Drawing.Color.White;
			this.imaViewer4.Location = new System.Drawing.Point(13, 261);
			this.imaViewer4.LookupForeAndBackColors = false;
			this.imaViewer4.Name = "imaViewer4";
			this.imaViewer4.Size = new System.Drawing.Size(296, 296);
			this.imaViewer4.TabIndex = 86;
			// 
			// FormVideoExtractionXL
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1920, 1080);
			this.Controls.Add(this.imaViewer4);
			this.Controls.Add(this.videoPreview);
			this.Controls.Add(this.imaViewer1);
			this.Controls.Add(this.imageButtonExtractFrame);
			this.Controls.Add(this.imageButtonRotate90);
			this.Controls.Add(this.transparentLabelFPS);
			this.Controls.Add(this.transparentLabelPictures);
			this.Controls.Add(this.kioskTrackBarVertical);
			this.Controls.Add(this.imageButtonClipboardDown);
			this.Controls.Add(this.imageButtonClipboardUp);
			this.Controls.Add(this.imaViewer3);
			this.Controls.Add(this.imaViewer2);
			this.Controls.Add(this.transparentLabelExtractedFilename);
			this.Controls.Add(this.imageButtonFF);
			this.Controls.Add(this.imageButtonRew);
			this.Controls.Add(this.imageButtonNext);
			this.Controls.Add(this.imageButtonPrevious);
			this.Controls.Add(this.transparentLabelTotalFrames);
			this.Controls.Add(this.kioskTrackBarHorizontal);
			this.Controls.Add(this.transparentLabelFrame);
			this.Controls.Add(this.transparentLabelElapsed);
			this.Controls.Add(this.transparentLabelDuration);
			this.Controls.Add(this.transparentLabelVideoFilename);
			this.MessageTextKey = "FormVideoExtraction.Message";
			this.Name = "FormVideoExtractionXL";
			this.ScreenTitleTextKey = "FormVideoExtractionXL.ScreenTitle";
			this.ShowInTaskbar = false;
			this.Text = "FormVideoExtractionXL";
			this.Controls.SetChildIndex(this.transparentLabelVideoFilename, 0);
			this.Controls.SetChildIndex(this.transparentLabelDuration, 0);
			this.Controls.SetChildIndex(this.transparentLabelElapsed, 0);
			this.Controls.SetChildIndex(this.transparentLabelFrame, 0);
			this.Controls.SetChildIndex(this.kioskTrackBarHorizontal, 0);
			this.Controls.SetChildIndex(this.transparentLabelTotalFrames, 0);
			this.Controls.SetChildIndex(this.imageButtonPrevious, 0);
			this.Controls.SetChildIndex(this.imageButtonNext, 0);
			this.Controls.SetChildIndex(this.imageButtonRew, 0);
			this.Controls.SetChildIndex(this.imageButtonFF, 0);
			this.Controls.SetChildIndex(this.transparentLabelExtractedFilename, 0);
			this.Controls.SetChildIndex(this.imaViewer2, 0);
			this.Controls.SetChildIndex(this.imaViewer3, 0);
			this.Controls.SetChildIndex(this.imageButtonClipboardUp, 0);
			this.Controls.SetChildIndex(this.imageButtonClipboardDown, 0);
			this.Controls.SetChildIndex(this.kioskTrackBarVertical, 0);
			this.Controls.SetChildIndex(this.transparentLabelPictures, 0);
			this.Controls.SetChildIndex(this.transparentLabelFPS, 0);
			this.Controls.SetChildIndex(this.imageButtonRotate90, 0);
			this.Controls.SetChildIndex(this.imageButtonExtractFrame, 0);
			this.Controls.SetChildIndex(this.imaViewer1, 0);
			this.Controls.SetChildIndex(this.videoPreview, 0);
			this.Controls.SetChildIndex(this.imaViewer4, 0);
			((System.ComponentModel.ISupportInitialize)(this.videoPreview)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		#region IKioskViewTransition Interface

		public void KioskViewActivated()
		{
			_logger.LogInfo("KioskViewActivated - Entering");
			base.Interval = 3000;
            StartCheckingForMediaGone();
			// Cleared here so a flag left set by an earlier visit cannot block every handler.
			_busy = false;
			// Called before any frame is read, so that FrameNumber and GetFrameImage reflect the
			// video being entered.
			MyController.EnteringForm();
            System.Drawing.Image img = MyController.GetFrameImage(MyController.FrameNumber);
            _logger.LogDebug("KioskViewActivated Called. extracted image width and height: " + img.Width + " , " + img.Height);
            // Example: a 1920x1080 frame gives 1.78, so the 731x550 box becomes 731x411 and moves
            // down (550-411)/2 = 69. A 1080x1920 frame gives 0.5625, so the box becomes 309x550
            // and moves right (731-309)/2 = 211. A ratio of exactly 1 leaves the box unchanged.
            float imgAspectRatio = (float)img.Width / (float)img.Height;

            //fit the width of the video to the video preview dimension, also center vertically around video preview space
            if(imgAspectRatio > 1)
            {
                int saveHeight = videoPreview.Height;
                videoPreview.Height = (int)((float)videoPreview.Width * (1d / imgAspectRatio));
                int pointY = videoPreview.Location.Y + (saveHeight - videoPreview.Height) / 2;
                Point pt = new Point(videoPreview.Location.X,pointY);
                videoPreview.Location = pt;
            }
            //fits the height of the video to the video preview dimension, also center horizontally around video preview space
            else if(imgAspectRatio < 1)
            {
                int saveWidth = videoPreview.Width;
                videoPreview.Width = (int)(videoPreview.Height * imgAspectRatio);
                int pointX = videoPreview.Location.X + (saveWidth - videoPreview.Width) / 2;
                Point pt = new Point(pointX, videoPreview.Location.Y);
                videoPreview.Location = pt;
            }
            videoPreview.Image = img;
            videoPreview.Refresh();
            transparentLabelVideoFilename.Text = MyController.VideoFileName;
            transparentLabelElapsed.Text = MyController.ElapsedTime;
            // Trailing separator so the elapsed and duration labels read together as "elapsed /
            // duration".
            transparentLabelElapsed.Text = transparentLabelElapsed.Text + " / ";
			transparentLabelDuration.Text = MyController.DurationTime;
            // Frames are numbered from 1; the minimum is set before the value and the value before
            // the maximum taken from TotalFrames.
            kioskTrackBarHorizontal.Minimum = 1;
			kioskTrackBarHorizontal.Value = 1;
			kioskTrackBarHorizontal.Maximum = MyController.TotalFrames;
			InitializeClipboard();
			InitializeShowVideoInfo();
		}

		public override void KioskViewRemoved()
		{
			_busy = false;
            StopCheckingForMediaGone();
        }

		#endregion

		#region Private Methods

		/// <summary>
		/// Resets only the click count and the extracted name; _showVideoInfo keeps whatever state
		/// it had on the last visit.
		/// </summary>
		private void InitializeShowVideoInfo()
		{
			_showVideoInfoClicks = 0;
			_tempExtractedFileName = "";
			UpdateVideoInfo();
		}

		/// <summary>
		/// Starts with an empty strip and the vertical scroll controls disabled on a 1..1 range;
		/// UpdateView enables them once there are more frames than viewers.
		/// </summary>
		private void InitializeClipboard()
		{
			MyController.ClipboardNumViewers = CLIP_BOARD_NUM_VIEWERS;
			imaViewer1.ClearImage();
			imaViewer2.ClearImage();
			imaViewer3.ClearImage();
			_clipboardViewer = new System.Collections.ArrayList();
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
		/// Refreshes the elapsed time and the enabled state of every navigation control from the
		/// controller's counters and the horizontal trackbar value.
		/// </summary>
		private void UpdateView()
		{
			transparentLabelElapsed.Text = MyController.ElapsedTime;
			transparentLabelElapsed.Text = transparentLabelElapsed.Text + " / ";
			if (MyController.ClipboardNumFrames > CLIP_BOARD_NUM_VIEWERS)
			{
				kioskTrackBarVertical.Enabled = true;
				imageButtonClipboardUp.Enabled = true;
				imageButtonClipboardDown.Enabled = true;
				// The range starts at 3 because the current frame fills the bottom slot and needs
				// two earlier frames above it. Example: 5 saved frames give a range of 3..5.
				kioskTrackBarVertical.Minimum = CLIP_BOARD_NUM_VIEWERS;
				kioskTrackBarVertical.Maximum = MyController.ClipboardNumFrames;
			}
			if ((MyController.ClipboardCurrentFrame == MyController.ClipboardNumFrames) && (MyController.ClipboardNumFrames > CLIP_BOARD_NUM_VIEWERS))
			{
				imageButtonClipboardDown.Enabled = false;
			}
			else if (MyController.ClipboardNumFrames <= CLIP_BOARD_NUM_VIEWERS)
			{
				imageButtonClipboardDown.Enabled = false;
			}
			else
			{
				imageButtonClipboardDown.Enabled = true;
			}
			if ((MyController.ClipboardCurrentFrame == 1) && (MyController.ClipboardNumFrames > CLIP_BOARD_NUM_VIEWERS))
			{
				imageButtonClipboardUp.Enabled = false;
			}
			else if (MyController.ClipboardNumFrames <= CLIP_BOARD_NUM_VIEWERS)
			{
				imageButtonClipboardUp.Enabled = false;
			}
			else
			{
				imageButtonClipboardUp.Enabled = true;
			}
			// Next and fast-forward are available only below the last frame, and Previous and
			// rewind only above frame 1.
			if (kioskTrackBarHorizontal.Value < MyController.TotalFrames)
			{
				imageButtonNext.Enabled = true;
				imageButtonFF.Enabled = true;
			}	
			else
			{
				imageButtonNext.Enabled = false;
				imageButtonFF.Enabled = false;
			}
			if (kioskTrackBarHorizontal.Value > 1)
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
		/// Fills or blanks the frame number, total, fps and extracted-name labels according to
		/// _showVideoInfo.
		/// </summary>
		private void UpdateVideoInfo()
		{
			if (_showVideoInfo == true)
			{
				transparentLabelFrame.Text = MyController.FrameNumber + " / ";
				transparentLabelTotalFrames.Text = MyController.TotalFrames.ToString();
				transparentLabelFPS.Text = MyController.FramesPerSecond.ToString() + " fps";
				transparentLabelExtractedFilename.Text = "Extracted: " + _tempExtractedFileName;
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
		/// Shows the window of saved frames ending at ClipboardCurrentFrame. Example: a current
		/// value of 5 shows frames 3, 4 and 5 from top to bottom. A viewer whose source comes back
		/// null stays cleared.
		/// </summary>
		private void UpdateClipboardView()
		{
			Velneto.RetailPlatform.Gui.WinForm.ImaViewer viewer = (Velneto.RetailPlatform.Gui.WinForm.ImaViewer)_clipboardViewer[2];
			viewer.ClearImage();
			Velneto.RetailPlatform.Imaging.ImageObjects.ITemporaryFileImageSource img = MyController.FrameImageSource(MyController.ClipboardFrameNumber(MyController.ClipboardCurrentFrame));
			if (img != null)
			{
				viewer.Render("VideoFrameExtraction", img, ImageSize.Hires, null);
			}
			viewer = (Velneto.RetailPlatform.Gui.WinForm.ImaViewer)_clipboardViewer[1];
			viewer.ClearImage();
			img = MyController.FrameImageSource(MyController.ClipboardFrameNumber(MyController.ClipboardCurrentFrame - 1));
			if (img != null)
			{
				viewer.Render("VideoFrameExtraction", img, ImageSize.Hires, null);
			}
			viewer = (Velneto.RetailPlatform.Gui.WinForm.ImaViewer)_clipboardViewer[0];
			viewer.ClearImage();
			img = MyController.FrameImageSource(MyController.ClipboardFrameNumber(MyController.ClipboardCurrentFrame - 2));
			if (img != null)
			{
				viewer.Render("VideoFrameExtraction", img, ImageSize.Hires, null);
			}
		}

		#endregion

		#region TrackBar Events

		/// <summary>
		/// Runs on ValueModified, with the same body as HorizontalTrackValueChanged, so a final
		/// release of the knob loads the frame even if the last ValueChanged was skipped while
		/// busy.
		/// </summary>
		private void HorizontalFinalTrackValueChanged(System.Object sender, System.EventArgs e)
		{
			if (_busy)
				return;
			_busy = true;
			try
			{
				// The old image is kept until its replacement is assigned and then disposed, so
				// the PictureBox never holds a disposed image.
				System.Drawing.Image priorImage = videoPreview.Image;
				if (_quickMode == true)
				{
					_logger.LogDebug("HorizontalFinalTrackValueChanged Called. Stepping into GetIFrameImage. kioskTrackBarHorizontal.Value= " + kioskTrackBarHorizontal.Value);
					videoPreview.Image = MyController.GetIFrameImage(kioskTrackBarHorizontal.Value, _iFrameDirection);
					videoPreview.Refresh();
					_iFrameDirection = iFrameDirection.none;
				}
				else
				{
					_logger.LogDebug("HorizontalFinalTrackValueChanged Called. Stepping into GetFrameImage. kioskTrackBarHorizontal.Value= " + kioskTrackBarHorizontal.Value);
					videoPreview.Image = MyController.GetFrameImage(kioskTrackBarHorizontal.Value);
					videoPreview.Refresh();
					// An exact fetch applies only to the single step that asked for it; later
					// drags go back to key-frame fetching.
					_quickMode = true;
				}
				if (priorImage != null )
					priorImage.Dispose();
				UpdateView();
				_busy = false;
			}
			catch
			{
				_busy = false;
			}
		}

		private void HorizontalTrackValueChanged(System.Object sender, System.EventArgs e)
		{
			if (_busy)
				return;
			_busy = true;
			try
			{
				System.Drawing.Image priorImage = videoPreview.Image;
				if (_quickMode == true)
				{
					_logger.LogDebug("HorizontalTrackValueChanged Called. Stepping into GetIFrameImage. kioskTrackBarHorizontal.Value= " + kioskTrackBarHorizontal.Value);
					videoPreview.Image = MyController.GetIFrameImage(kioskTrackBarHorizontal.Value, _iFrameDirection);
					videoPreview.Refresh();
					_iFrameDirection = iFrameDirection.none;
				}
				else
				{
					_logger.LogDebug("HorizontalTrackValueChanged Called. Stepping into GetFrameImage. kioskTrackBarHorizontal.Value= " + kioskTrackBarHorizontal.Value);
					videoPreview.Image = MyController.GetFrameImage(kioskTrackBarHorizontal.Value);
					videoPreview.Refresh();
					_quickMode = true;
				}
				if (priorImage != null)
					priorImage.Dispose();
				UpdateView();
				_busy = false;
			}
			catch
			{
				_busy = false;
			}
		}

		/// <summary>
		/// Returns the controller's elapsed time and ignores the position argument, so the knob
		/// tooltip shows the currently loaded frame.
		/// </summary>
		private string HorizontalTrackPositionText(System.Object sender, int position)
		{
			return MyController.ElapsedTime;
		}

		/// <summary>
		/// Copies the knob position into the controller as the bottom clipboard frame, then redraws
		/// the strip and the buttons.
		/// </summary>
		private void VerticalFinalTrackValueChanged(object sender, System.EventArgs e)
		{
			MyController.ClipboardCurrentFrame = kioskTrackBarVertical.Value;
			UpdateClipboardView();
			UpdateView();
		}

		private void VerticalTrackValueChanged(System.Object sender, System.EventArgs e)
		{
			MyController.ClipboardCurrentFrame = kioskTrackBarVertical.Value;
			UpdateClipboardView();
			UpdateView();
		}

		private string VerticalTrackPositionText(System.Object sender, int position)
		{
			return kioskTrackBarVertical.Value.ToString();
		}

		#endregion

		#region Button Events

		/// <summary>
		/// Steps the strip down one frame, stopping at the newest saved frame, and moves the
		/// vertical knob to match.
		/// </summary>
		private void ClipboardNextFrame(System.Object sender, System.EventArgs e)
		{
			if (MyController.ClipboardCurrentFrame < MyController.ClipboardNumFrames)
			{
				MyController.ClipboardCurrentFrame = MyController.ClipboardCurrentFrame + 1;
				kioskTrackBarVertical.Value = MyController.ClipboardCurrentFrame;
			}
		}

		/// <summary>
		/// Stops at CLIP_BOARD_NUM_VIEWERS, the trackbar minimum, so the top viewer still has a
		/// frame.
		/// </summary>
		private void ClipboardPreviousFrame(System.Object sender, System.EventArgs e)
		{
			if (MyController.ClipboardCurrentFrame > CLIP_BOARD_NUM_VIEWERS)
			{
				MyController.ClipboardCurrentFrame = MyController.ClipboardCurrentFrame - 1;
				kioskTrackBarVertical.Value = MyController.ClipboardCurrentFrame;
			}
		}

		/// <summary>
		/// Checks bounds against the controller's FrameNumber rather than the trackbar value, and
		/// requests an exact frame with no direction.
		/// </summary>
		private void NextFrame(System.Object sender, System.EventArgs e)
		{
			_quickMode = false;
			_iFrameDirection = iFrameDirection.none;
			if (MyController.FrameNumber < MyController.TotalFrames)
			{
				kioskTrackBarHorizontal.Value = MyController.FrameNumber + 1;
			}
		}

		private void PreviousFrame(System.Object sender, System.EventArgs e)
		{
			_quickMode = false;
			_iFrameDirection = iFrameDirection.none;
			if (MyController.FrameNumber > 1)
			{
				kioskTrackBarHorizontal.Value = MyController.FrameNumber - 1;
			}
		}

		/// <summary>
		/// Jumps ahead FramesPerSecond frames, about one second, clamped to the last frame.
		/// Example: frame 100 at 30 fps with 110 frames gives 130, which is not below 110, so the
		/// value becomes 110.
		/// </summary>
		private void FastForwardFrames(System.Object sender, System.EventArgs e)
		{
			_quickMode = true;
			_iFrameDirection = iFrameDirection.forward;
			int frameNum = 0;
			if (MyController.FrameNumber + MyController.FramesPerSecond < MyController.TotalFrames)
			{
				frameNum = MyController.FrameNumber + MyController.FramesPerSecond;
			}
			else
			{
				frameNum = MyController.TotalFrames;
			}
			kioskTrackBarHorizontal.Value = frameNum;
		}

		/// <summary>
		/// Jumps back FramesPerSecond frames, clamped to 1. Example: frame 20 at 30 fps gives -10,
		/// which is not above 1, so the value becomes 1.
		/// </summary>
		private void RewindFrames(System.Object sender, System.EventArgs e)
		{
			_quickMode = true;
			_iFrameDirection = iFrameDirection.rewind;
			int frameNum = 0;
			if (MyController.FrameNumber - MyController.FramesPerSecond > 1)
			{
				frameNum = MyController.FrameNumber - MyController.FramesPerSecond;
			}
			else
			{
				frameNum = 1;
			}
			kioskTrackBarHorizontal.Value = frameNum;
		}
		#endregion

		/// <summary>
		/// Asks the controller to save the current frame; nothing changes on screen if ExtractFrame
		/// returns false.
		/// </summary>
		private void imageButtonExtractFrame_Click(object sender, EventArgs e)
		{
			if (_busy)
				return;
			_busy = true;
			try
			{
				if (MyController.ExtractFrame(MyController.FrameNumber) == true)
				{
					_tempExtractedFileName = MyController.FrameFileName(MyController.FrameNumber).ToString();
					// While the clipboard count is at most three, the frame is drawn into the next
					// empty viewer and the slot index advances. Beyond that, the vertical trackbar
					// is extended and moved to the newest frame so the strip scrolls to it.
					if (MyController.ClipboardNumFrames < CLIP_BOARD_NUM_VIEWERS + 1)
					{
						Velneto.RetailPlatform.Gui.WinForm.ImaViewer viewer = (Velneto.RetailPlatform.Gui.WinForm.ImaViewer)_clipboardViewer[MyController.ClipboardCurrentViewer];
						viewer.Render("VideoFrameExtraction", MyController.FrameImageSource(MyController.FrameNumber), ImageSize.Hires, null);
						MyController.ClipboardCurrentViewer = MyController.ClipboardCurrentViewer + 1;
					}
					else
					{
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

		private void imageButtonRotate90_Click(object sender, EventArgs e)
		{
			if (_busy)
				return;
			_busy = true;
			try
			{
				// Cycles the rotation Normal → 90 → 180 → 270 → Normal; any other orientation
				// value is left unchanged. The exact frame is then re-fetched so the preview shows
				// the new rotation.
				Velneto.RetailPlatform.Imaging.Common.Orientation rotate = MyController.Rotate;
				switch (rotate)
				{
					case Orientation.Normal:
						MyController.Rotate = Orientation.Rotate90;
						break;
					case Orientation.Rotate180:
						MyController.Rotate = Orientation.Rotate270;
						break;
					case Orientation.Rotate270:
						MyController.Rotate = Orientation.Normal;
						break;
					case Orientation.Rotate90:
						MyController.Rotate = Orientation.Rotate180;
						break;
				}
				System.Drawing.Image priorImage = videoPreview.Image;
				videoPreview.Image = MyController.GetFrameImage(MyController.FrameNumber);
				videoPreview.Refresh();
				if (priorImage != null)
					priorImage.Dispose();
				UpdateView();
				_busy = false;
			}
			catch
			{
				_busy = false;
			}
		}

		/// <summary>
		/// Asks for confirmation before leaving backwards only when frames have been extracted.
		/// Button 0, the first key "Dialog.Button.Continue", allows leaving and stops media
		/// checking; any other button keeps the user here.
		/// </summary>
		protected override bool VerifyPrevious()
		{
			if (MyController.ImagesExtracted == true)
			{
				using (Microsoft.ApplicationBlocks.UIProcess.KioskMessageBoxXL km =
					new Microsoft.ApplicationBlocks.UIProcess.KioskMessageBoxXL())
				{
					km.TextColor = Color.White;
					km.LabelDatabaseKeys = "Common.Previous," + "FormBatchSelectTN.BackupNo";
					km.ButtonDatabaseKeys = "Dialog.Button.Continue," + "Dialog.Button.Cancel";
					km.MessageDatabaseKey = "Dialog.Edit.BackupMessage";
					km.BackgroundDatabaseKey = "Dialog.Background.Question";
					km.ShowDialog();
					int buttonPressed = km.ButtonPressed;
					km.Dispose();
					if (buttonPressed == 0)
					{
						StopCheckingForMediaGone();
						return true;
					}
					return false;
				}
			}
			else
				return true;
		}

		/// <summary>
		/// The reverse of VerifyPrevious: it asks for confirmation only when nothing was extracted,
		/// and it continues to the base action on button 0 or when frames already exist.
		/// </summary>
		public override void HandleAction()
		{
			int buttonPressed = -1;
			if (MyController.ImagesExtracted == false)
			{
				using (Microsoft.ApplicationBlocks.UIProcess.KioskMessageBoxXL km =
					new Microsoft.ApplicationBlocks.UIProcess.KioskMessageBoxXL())
				{
					km.TextColor = Color.White;
					km.LabelDatabaseKeys = "Common.Done," + "FormBatchSelectTN.BackupNo";
					km.ButtonDatabaseKeys = "Dialog.Button.Continue," + "Dialog.Button.Cancel";
					km.MessageDatabaseKey = "FormVideoExtraction.NoExtractionVerify";
					km.BackgroundDatabaseKey = "Dialog.Background.Question";
					km.ShowDialog();
					buttonPressed = km.ButtonPressed;
					km.Dispose();
					if (buttonPressed == 0)
						base.HandleAction();
					else
						return;
				}
			}
			else
			{
				base.HandleAction();
			}
		}

		/// <summary>
		/// Allows the current form to determine if it should proceed with the
		/// start over navigation process.
		/// </summary>
		/// <returns></returns>
		protected override bool VerifyStartOver()
		{
			return base.VerifyStartOver();
		}

		#region IkioskActionSettings
		/// <summary>
		/// Together with ActionGraphicKey and ActionTextKey, this always shows the action button
		/// with the "Done" graphic and text.
		/// </summary>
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

		public string ActionTextKey
		{
			get
			{
				return "Common.Done";
			}
		}
		#endregion

		/// <summary>
		/// The queue manager button is hidden on this screen, both normally and when idle.
		/// </summary>
		public override bool QueueManagerButtonVisible
		{
			get
			{
				return false;
			}
		}
		public override bool QueueManagerButtonVisibleWhenIdle
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Each click starts a fresh one-shot 3-second timer. When a timer elapses, the click count
		/// returns to zero, so only a second click before that toggles the info labels.
		/// </summary>
		private void transparentLabelVideoFilename_Click(object sender, EventArgs e)
		{
			this.ShowVideoInfoTimer = new System.Timers.Timer(3000);
			this.ShowVideoInfoTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.ResetShowVideoInfo);
			this.ShowVideoInfoTimer.AutoReset = false;
			this.ShowVideoInfoTimer.Enabled = true;
			_showVideoInfoClicks = _showVideoInfoClicks + 1;
			if (_showVideoInfoClicks > 1)
			{
				if (_showVideoInfo == true)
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

		/// <summary>
		/// Raised by System.Timers.Timer on a thread-pool thread; it touches only the timer and the
		/// counter, never the controls.
		/// </summary>
		private void ResetShowVideoInfo(Object myObject, EventArgs myEventArgs)
		{
			KillShowVideoInfoTimer();
		}

		/// <summary>
		/// Unhooks and disposes the timer currently held in the field, clears the field, and
		/// restarts click counting from zero.
		/// </summary>
		private void KillShowVideoInfoTimer()
		{
			ShowVideoInfoTimer.Stop();
			ShowVideoInfoTimer.Enabled = false;
			ShowVideoInfoTimer.Elapsed -= new System.Timers.ElapsedEventHandler(this.ResetShowVideoInfo);
			ShowVideoInfoTimer.Dispose();
			ShowVideoInfoTimer = null;
			_showVideoInfoClicks = 0;
		}
	}
}
