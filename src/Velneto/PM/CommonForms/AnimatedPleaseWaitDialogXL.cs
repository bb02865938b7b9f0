/*
 * Shows a borderless please-wait screen over a background image, with a progress bar and a
 * rotating tip label that a one-second WinForms timer drives. The first file event from the
 * tethered capture device switches the screen to a file-enumeration view with found counts. Device
 * events can arrive on another thread, so they are marshalled to the UI thread before any label
 * changes. The showVideo and DocFlag options decide which label rows are shown and which count
 * fills the found row. Dispose unsubscribes from the device and restores the connection view
 * before the base form is disposed.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Color = System.Drawing.Color;

using Velneto.RetailPlatform.Analytics;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.FileCaptureDevice;
using Velneto.RetailPlatform.Input.Grouping;

namespace Velneto.PM.CommonForms
{
	/// <summary>
	/// This form uses an animated background image and puts up the usual set of rotating please wait tips.
	/// </summary>

	public class AnimatedPleaseWaitDialogXL : System.Windows.Forms.Form
	{
		/// <summary>
		/// Media singleton that resolves text strings by database key.
		/// </summary>
		private IMediaSupport _mm = MediaSupport.Instance;

		private ITetheredCaptureDevice _tetheredInputDevice;
		private TransparentLabel label1;
		private ImageBox imageBox1;
		private System.Collections.Generic.List<string> databaseTags; //contains the database tags for each "page"
		private ProgressBar progressBar;
		private System.Windows.Forms.Timer _updateTimer;
		/// <summary>
		/// Index into databaseTags of the tip shown; NextScreen only ever passes 1 and then 2 to
		/// SetLabelText, and the index stays at 2 after that.
		/// </summary>
		private int _tagCount = 0;
		private TransparentLabel titleText;
		private string filesSearchedString = "";
		private string imagesFoundString = "";
		private string videosFoundString = "";

		private TransparentLabel enumerationSwappableLabel2;
		private TransparentLabel enumerationSwappableLabel1;
		private TransparentLabel enumerationImagesFoundLabel;
		private TransparentLabel enumerationSearchingLabel;

		/// <summary>
		/// False until the first device event switches the layout, so SetupEnumeration runs once;
		/// Dispose resets it.
		/// </summary>
		private bool enumerating = false;
		private TransparentLabel enumerationFilePathLabel;
		private TransparentLabel enumerationSwappableData2;
		private TransparentLabel enumerationImagesFoundData;
		private TransparentLabel enumerationSwappableData1;

		/// <summary>
		/// Labels in this list are always shown when enumeration starts; those in
		/// swappableLabelList are shown only when showVideo is true.
		/// </summary>
		private List<TransparentLabel> enumerationLabelList;
		private List<TransparentLabel> swappableLabelList;

		/// <summary>
		/// When false, the videos row is reused: its caption takes the files-searched key and its
		/// data label is blanked in SetDialogText.
		/// </summary>
		private bool showVideo = false;
		private bool DocFlag = false;

		private System.ComponentModel.Container components = null;

		public AnimatedPleaseWaitDialogXL(bool _showVideo)
		{
			showVideo = _showVideo;

			enumerationLabelList = new List<TransparentLabel>();
			swappableLabelList = new List<TransparentLabel>();

			//
			// Required for Windows Form Designer support.
			//
			InitializeComponent();

			// Theme colors replace the designer colors, falling back to white and blue when the
			// keys are absent.
			progressBar.BackColor = MediaSupport.Instance.GetColor("ProgressBar.Background", Color.White);
			progressBar.ForeColor = MediaSupport.Instance.GetColor("ProgressBar.Foreground", Color.Blue);
			progressBar.Style = ProgressBarStyle.Continuous;
			progressBar.Visible = true;
			progressBar.Refresh();

			// The cast needs the "PTPDEVICE" entry to implement ITetheredCaptureDevice, and the
			// subscription below dereferences it, so this constructor needs that device
			// registered.
			_tetheredInputDevice = (ITetheredCaptureDevice)DeviceManager.Instance.GetDevice("PTPDEVICE");
			filesSearchedString = _mm.GetTextString(enumerationSwappableLabel2.DatabaseKey);
			imagesFoundString = _mm.GetTextString(enumerationImagesFoundLabel.DatabaseKey);
			videosFoundString = _mm.GetTextString(enumerationSwappableLabel1.DatabaseKey);

			// Each count label starts with the key "0" until the first device event replaces it.
			enumerationSwappableData2.DatabaseKey = "0";
			enumerationSwappableData2.Refresh();
			enumerationImagesFoundData.DatabaseKey = "0";
			enumerationImagesFoundData.Refresh();
			enumerationSwappableData1.DatabaseKey = "0";
			enumerationSwappableData1.Refresh();

			if (!showVideo) // this a temporary hack into using this screen but bypassing videos
			{
				enumerationSwappableLabel1.DatabaseKey = enumerationSwappableLabel2.DatabaseKey;
				enumerationSwappableLabel1.Refresh();
			}

			this.BringToFront();

			// Removing before adding keeps a single subscription of this handler for this
			// instance.
			_tetheredInputDevice.FileFoundOnDevice -= FoundFileOnTetheredDevice;
			_tetheredInputDevice.FileFoundOnDevice += FoundFileOnTetheredDevice;

			//******** what tags do we want for our please wait slides ********
			databaseTags = new System.Collections.Generic.List<string>()
			{
				"AnimatedPleaseWaitDialog.FirstDialog",
				"AnimatedPleaseWaitDialog.SecondDialog",
				"AnimatedPleaseWaitDialog.ThirdDialog"
			};

			// Each tick calls NextScreen: with Maximum 45, ticks 1 to 45 fill the bar and tick 46
			// changes the tip and resets it, so each tip lasts about 46 seconds.
			_updateTimer = new System.Windows.Forms.Timer();
			_updateTimer.Tick += new EventHandler(UpdateTimer_Tick);
			_updateTimer.Interval = 1000;
			_updateTimer.Start();

			// Runs after InitializeComponent because the label fields are created there.
			AddLabelsToList();
		}

		public AnimatedPleaseWaitDialogXL(bool _showVideo, bool Docs)
		{
			// DocFlag must be set before InitializeComponent, because the designer code branches
			// on it to pick the title and found-row text keys.
			DocFlag = Docs;
			showVideo = _showVideo;

			enumerationLabelList = new List<TransparentLabel>();
			swappableLabelList = new List<TransparentLabel>();

			//
			// Required for Windows Form Designer support.
			//
			InitializeComponent();

			progressBar.BackColor = MediaSupport.Instance.GetColor("ProgressBar.Background", Color.White);
			progressBar.ForeColor = MediaSupport.Instance.GetColor("ProgressBar.Foreground", Color.Blue);
			progressBar.Style = ProgressBarStyle.Continuous;
			progressBar.Visible = true;
			progressBar.Refresh();

			_tetheredInputDevice = (ITetheredCaptureDevice)DeviceManager.Instance.GetDevice("PTPDEVICE");
			filesSearchedString = _mm.GetTextString(enumerationSwappableLabel2.DatabaseKey);
			imagesFoundString = _mm.GetTextString(enumerationImagesFoundLabel.DatabaseKey);
			videosFoundString = _mm.GetTextString(enumerationSwappableLabel1.DatabaseKey);

			enumerationSwappableData2.DatabaseKey = "0";
			enumerationSwappableData2.Refresh();
			enumerationImagesFoundData.DatabaseKey = "0";
			enumerationImagesFoundData.Refresh();
			enumerationSwappableData1.DatabaseKey = "0";
			enumerationSwappableData1.Refresh();

			if (!showVideo) // this a temporary hack into using this screen but bypassing videos
			{
				enumerationSwappableLabel1.DatabaseKey = enumerationSwappableLabel2.DatabaseKey;
				enumerationSwappableLabel1.Refresh();
			}

			this.BringToFront();

			_tetheredInputDevice.FileFoundOnDevice -= FoundFileOnTetheredDevice;
			_tetheredInputDevice.FileFoundOnDevice += FoundFileOnTetheredDevice;

			//******** what tags do we want for our please wait slides ********
			databaseTags = new System.Collections.Generic.List<string>()
			{
				"AnimatedPleaseWaitDialog.FirstDialog",
				"AnimatedPleaseWaitDialog.SecondDialog",
				"AnimatedPleaseWaitDialog.ThirdDialog"
			};

			_updateTimer = new System.Windows.Forms.Timer();
			_updateTimer.Tick += new EventHandler(UpdateTimer_Tick);
			_updateTimer.Interval = 1000;
			_updateTimer.Start();

			AddLabelsToList();
		}

		/// <summary>
		/// Groups the six labels that always toggle together and the files-searched caption and
		/// data pair that show only with video.
		/// </summary>
		private void AddLabelsToList()
		{
			enumerationLabelList.Add(enumerationImagesFoundLabel);
			enumerationLabelList.Add(enumerationSearchingLabel);
			enumerationLabelList.Add(enumerationImagesFoundData);
			enumerationLabelList.Add(enumerationFilePathLabel);
			enumerationLabelList.Add(enumerationSwappableData1);
			enumerationLabelList.Add(enumerationSwappableLabel1);

			swappableLabelList.Add(enumerationSwappableData2);
			swappableLabelList.Add(enumerationSwappableLabel2);

		}

		private void FoundFileOnTetheredDevice(object sender, EventArgs e)
		{
			// enumeration is called from a different thread and label updates need to be on same thread as the label owner
			if (this.InvokeRequired)
			{
				// BeginInvoke queues the same handler on the form's thread and returns at once;
				// the second pass finds InvokeRequired false and does the update.
				EventHandler theInvoker = new EventHandler(FoundFileOnTetheredDevice);
				this.BeginInvoke(theInvoker, new object[] { sender, e });
				return;
			}

			// The first event hides the progress bar and tip, stops the tip timer and shows the
			// count labels.
			if (!enumerating)
			{
				SetupEnumeration();
				enumerating = true;
			}

			// The args must be FindTetheredSourceEventArgs, or the as-cast yields null and the
			// field access throws; SetDialogText treats a count of "-1" as leave unchanged.
			SetDialogText
			(
			(e as FindTetheredSourceEventArgs)._filePath,
			(e as FindTetheredSourceEventArgs)._filesSearched.ToString(),
			(e as FindTetheredSourceEventArgs)._imagesFound.ToString(),
			(e as FindTetheredSourceEventArgs)._videosFound.ToString(),
			(e as FindTetheredSourceEventArgs)._documentsFound.ToString()
			);
		}

		private void SetupEnumeration()
		{
			HideConnectionDetails();
			ShowEnumerationText();
		}

		/// <summary>
		/// The form is repainted before the labels are made visible and brought in front of the
		/// background image.
		/// </summary>
		private void ShowEnumerationText()
		{
			this.Refresh();

			enumerationLabelList.ForEach(c => c.Visible = true);
			enumerationLabelList.ForEach(c => c.BringToFront());
			enumerationLabelList.ForEach(c => c.Refresh());

			if (showVideo)
			{
				swappableLabelList.ForEach(c => c.Visible = true);
				swappableLabelList.ForEach(c => c.BringToFront());
				swappableLabelList.ForEach(c => c.Refresh());
			}
		}

		/// <summary>
		/// Called from Dispose to return the labels to their hidden designer state.
		/// </summary>
		private void HideEnumerationText()
		{
			enumerationLabelList.ForEach(c => c.Visible = false);
			enumerationLabelList.ForEach(c => c.SendToBack());
			enumerationLabelList.ForEach(c => c.Refresh());

			swappableLabelList.ForEach(c => c.Visible = false);
			swappableLabelList.ForEach(c => c.SendToBack());
			swappableLabelList.ForEach(c => c.Refresh());

		}

		private void HideConnectionDetails()
		{
			progressBar.Visible = false;
			progressBar.SendToBack();
			progressBar.Refresh();

			label1.Visible = false;
			label1.SendToBack();
			label1.Refresh();

			// Stopping here freezes tip rotation; ShowConnectionDetails does not restart the
			// timer.
			_updateTimer.Stop();
		}

		private void ShowConnectionDetails()
		{
			progressBar.Visible = true;
			progressBar.BringToFront();
			progressBar.Refresh();

			label1.Visible = true;
			label1.BringToFront();
			label1.Refresh();
		}

		public void ResetDialog()
		{
			//clears the progress bar
			progressBar.Value = 0;
		}
		private void UpdateTimer_Tick(object o, EventArgs args)
		{
			//update the timer - 1 second
			NextScreen();
		}

		private void ResetDialog(object o, EventArgs args)
		{
			//clears the progress bar
			progressBar.Value = 0;

		}

		/// <summary>
		/// when time is up, progressbar is reset, new dialog page is set
		/// </summary>
		private void NextScreen()
		{
			// 45 matches progressBar.Maximum; the bar is only incremented below it, because a
			// Value above Maximum throws ArgumentOutOfRangeException.
			if (progressBar.Value < 45)
			{
				IncreaseProgress();
			}
			else
			{
				// Keeps the index within the three tags; once at 2 the last tip stays and only the
				// bar restarts.
				if (_tagCount < 2)
				{
					SetLabelText(++_tagCount);
				}
				ResetDialog();
			}
		}

		/// <summary>
		/// Set up the form specifying the size.
		/// </summary>
		/// <param name="windowSize">The size.</param> 
		public AnimatedPleaseWaitDialogXL(System.Drawing.Size windowSize)
		{
			//
			// Required for Windows Form Designer support.
			//
			InitializeComponent();

			// This constructor only lays out the form and does not subscribe to the device, start
			// the timer or fill the label lists; Dispose's null checks cover that case.
			imageBox1.Size = new System.Drawing.Size(windowSize.Width, windowSize.Height);

			this.ClientSize = new System.Drawing.Size(windowSize.Width, windowSize.Height);
			this.BringToFront();

		}

		public void SetDialogText(string filePath, string filesSearched, string imagesFound, string videosFound, string documentsFound)
		{
			// The data label of whichever row is not in use is blanked with the key " ".
			if (!showVideo) // need to fake the videos since there a single field for the label 
			{
				enumerationSwappableData1.DatabaseKey = " ";
				enumerationSwappableData1.Refresh();
			}
			else
			{
				enumerationSwappableData2.DatabaseKey = " ";
				enumerationSwappableData2.Refresh();
			}

			// In document mode the found row shows the documents count, and the image and video
			// counts are ignored.
			if (DocFlag)
			{
				// "-1" leaves the previous value; for example "12" shows 12, and a later "-1"
				// keeps 12.
				if (!documentsFound.Equals("-1"))
				{
					enumerationImagesFoundData.DatabaseKey = documentsFound;
					enumerationImagesFoundData.Refresh();
				}
			}
			else
			{
				if (!imagesFound.Equals("-1"))
				{
					enumerationImagesFoundData.DatabaseKey = imagesFound;
					enumerationImagesFoundData.Refresh();
				}

				// Without video, the videos data label was blanked above and sits under the
				// files-searched caption, so no video count is written.
				if (!videosFound.Equals("-1") && showVideo)
				{
					enumerationSwappableData1.DatabaseKey = videosFound;
					enumerationSwappableData1.Refresh();
				}
			}
		}

		/// <summary>
		/// textID must be 0 to 2, or the list indexer throws ArgumentOutOfRangeException.
		/// </summary>
		public void SetLabelText(int textID)
		{
			//sets the text to a different set
			label1.DatabaseKey = databaseTags[textID];
			label1.Refresh();
		}

		/// <summary>
		/// Callers must keep Value below Maximum before calling, as NextScreen does.
		/// </summary>
		public void IncreaseProgress()
		{
			//progress bar moves every second
			progressBar.Value = progressBar.Value + 1;
		}

		protected override void Dispose(bool disposing)
		{
			// Unsubscribing first stops later device events from reaching this form while it is
			// torn down.
			if (_tetheredInputDevice != null)
			{
				_tetheredInputDevice.FileFoundOnDevice -= FoundFileOnTetheredDevice;
			}
			enumerating = false;

			// The lists are null when the size constructor was used.
			if (enumerationLabelList != null && swappableLabelList != null)
			{
				HideEnumerationText();
			}
			// This runs whether disposing is true or false, restoring the progress bar and tip
			// label to visible.
			ShowConnectionDetails();

			if (disposing)
			{
				if (_updateTimer != null)
				{
					// Removing a new delegate works because delegates compare equal by target and
					// method.
					_updateTimer.Tick -= new EventHandler(UpdateTimer_Tick);
					_updateTimer.Stop();
					_updateTimer = null;
				}

				if (imageBox1 != null)
				{
					// Disposed and nulled here; the other child controls are disposed by
					// base.Dispose through the Controls collection.
					imageBox1.Dispose();
					imageBox1 = null;
				}

				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1 = new TransparentLabel();
			this.label1.DatabaseKey = null;
			this.label1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.label1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.label1.ForeColor = System.Drawing.Color.White;
			this.label1.IdentifierForControl = null;
			this.label1.Location = new System.Drawing.Point(319, 117);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(699, 152);
			this.label1.StaticContentControl = true;
			this.label1.TabIndex = 1;
			this.label1.Tag = "\\0";
			this.label1.Text = "label";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.label1.TextAlignLocked = true;
			this.label1.TextColorKey = null;
			this.label1.TextDatabaseKey = null;
			this.label1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.label1.TextMargin = 0;
			this.label1.TextOpacity = ((byte)(255));
			this.label1.TextTrimming = System.Drawing.StringTrimming.Word;
			this.label1.TextUseParentText = true;
			this.label1.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// imageBox1
			// 
			this.imageBox1 = new ImageBox();
			this.imageBox1.DatabaseKey = "Common.PleaseWait";
			this.imageBox1.IdentifierForControl = "Common.PleaseWait";
			this.imageBox1.Location = new System.Drawing.Point(0, 0);
			this.imageBox1.Name = "imageBox1";
			this.imageBox1.Size = new System.Drawing.Size(1330, 452);
			this.imageBox1.StaticContentControl = false;
			this.imageBox1.TabIndex = 2;
			this.imageBox1.Load += new System.EventHandler(this.imageBox1_Load);

			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.progressBar.BackColor = System.Drawing.Color.DimGray;
			this.progressBar.ForeColor = System.Drawing.Color.Gold;
			this.progressBar.Location = new System.Drawing.Point(190, 272);
			this.progressBar.Maximum = 45;
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(950, 72);
			this.progressBar.TabIndex = 22;
			// 
			// titleText
			// 
			this.titleText = new TransparentLabel();
			this.titleText.DatabaseKey = "AnimatedPleaseWaitDialog.TitleText";
			this.titleText.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.titleText.FontCategory = Velneto.RetailPlatform.Media.TextCategory.StatusHeader;
			this.titleText.ForeColor = System.Drawing.Color.White;
			this.titleText.IdentifierForControl = null;
			this.titleText.Location = new System.Drawing.Point(0, -4);
			this.titleText.Name = "titleText";
			this.titleText.Size = new System.Drawing.Size(1330, 152);
			this.titleText.StaticContentControl = true;
			this.titleText.TabIndex = 23;
			this.titleText.Tag = "\\0";
			this.titleText.Text = "label";
			this.titleText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.titleText.TextAlignLocked = true;
			this.titleText.TextColorKey = null;
			if (DocFlag)
			{
				this.titleText.TextDatabaseKey = "AnimatedPleaseWaitDialogDoc.TitleText"; // This is the Documents text
			}
			else
			{
				this.titleText.TextDatabaseKey = "AnimatedPleaseWaitDialog.TitleText"; // This is the Images and Videos text
			}
			this.titleText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.StatusHeader;
			this.titleText.TextMargin = 0;
			this.titleText.TextOpacity = ((byte)(255));
			this.titleText.TextTrimming = System.Drawing.StringTrimming.Word;
			this.titleText.TextUseParentText = true;
			this.titleText.Trimming = System.Drawing.StringTrimming.Word;

			this.enumerationSwappableLabel2 = new TransparentLabel();
			this.enumerationSwappableLabel2.DatabaseKey = "TetheredEnumerationDialog.FilesSearched";
			this.enumerationSwappableLabel2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.enumerationSwappableLabel2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.enumerationSwappableLabel2.ForeColor = System.Drawing.Color.White;
			this.enumerationSwappableLabel2.IdentifierForControl = null;
			this.enumerationSwappableLabel2.Location = new System.Drawing.Point(326, 304);
			this.enumerationSwappableLabel2.Name = "enumerationSwappableLabel2";
			this.enumerationSwappableLabel2.Size = new System.Drawing.Size(309, 35);
			this.enumerationSwappableLabel2.StaticContentControl = true;
			this.enumerationSwappableLabel2.TabIndex = 28;
			this.enumerationSwappableLabel2.Tag = "\\0";
			this.enumerationSwappableLabel2.Text = "label";
			this.enumerationSwappableLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.enumerationSwappableLabel2.TextAlignLocked = true;
			this.enumerationSwappableLabel2.TextColorKey = null;
			this.enumerationSwappableLabel2.TextDatabaseKey = "TetheredEnumerationDialog.FilesSearched";
			this.enumerationSwappableLabel2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.enumerationSwappableLabel2.TextMargin = 0;
			this.enumerationSwappableLabel2.TextOpacity = ((byte)(255));
			this.enumerationSwappableLabel2.TextTrimming = System.Drawing.StringTrimming.Word;
			this.enumerationSwappableLabel2.TextUseParentText = true;
			this.enumerationSwappableLabel2.Trimming = System.Drawing.StringTrimming.Word;
			this.enumerationSwappableLabel2.Visible = false;

			this.enumerationSwappableLabel1 = new TransparentLabel();
			this.enumerationSwappableLabel1.DatabaseKey = "TetheredEnumerationDialog.VideosFound";
			this.enumerationSwappableLabel1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.enumerationSwappableLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.enumerationSwappableLabel1.ForeColor = System.Drawing.Color.White;
			this.enumerationSwappableLabel1.IdentifierForControl = null;
			this.enumerationSwappableLabel1.Location = new System.Drawing.Point(326, 259);
			this.enumerationSwappableLabel1.Name = "enumerationSwappableLabel1";
			this.enumerationSwappableLabel1.Size = new System.Drawing.Size(309, 35);
			this.enumerationSwappableLabel1.StaticContentControl = true;
			this.enumerationSwappableLabel1.TabIndex = 30;
			this.enumerationSwappableLabel1.Tag = "\\0";
			this.enumerationSwappableLabel1.Text = "label";
			this.enumerationSwappableLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.enumerationSwappableLabel1.TextAlignLocked = true;
			this.enumerationSwappableLabel1.TextColorKey = null;
			this.enumerationSwappableLabel1.TextDatabaseKey = "TetheredEnumerationDialog.VideosFound";
			this.enumerationSwappableLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.enumerationSwappableLabel1.TextMargin = 0;
			this.enumerationSwappableLabel1.TextOpacity = ((byte)(255));
			this.enumerationSwappableLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
			this.enumerationSwappableLabel1.TextUseParentText = true;
			this.enumerationSwappableLabel1.Trimming = System.Drawing.StringTrimming.Word;
			this.enumerationSwappableLabel1.Visible = false;

			this.enumerationImagesFoundLabel = new TransparentLabel();
			this.enumerationImagesFoundLabel.DatabaseKey = "TetheredEnumerationDialog.ImagesFound";
			this.enumerationImagesFoundLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.enumerationImagesFoundLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.enumerationImagesFoundLabel.ForeColor = System.Drawing.Color.White;
			this.enumerationImagesFoundLabel.IdentifierForControl = null;
			this.enumerationImagesFoundLabel.Location = new System.Drawing.Point(363, 216);
			this.enumerationImagesFoundLabel.Name = "enumerationImagesFoundLabel";
			this.enumerationImagesFoundLabel.Size = new System.Drawing.Size(309, 35);
			this.enumerationImagesFoundLabel.StaticContentControl = true;
			this.enumerationImagesFoundLabel.TabIndex = 29;
			this.enumerationImagesFoundLabel.Tag = "\\0";
			this.enumerationImagesFoundLabel.Text = "label";
			this.enumerationImagesFoundLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.enumerationImagesFoundLabel.TextAlignLocked = true;
			this.enumerationImagesFoundLabel.TextColorKey = null;

			if (this.DocFlag)
			{
				this.enumerationImagesFoundLabel.TextDatabaseKey = "TetheredEnumerationDialog.DocumentsFound";
			}
			else
			{
				this.enumerationImagesFoundLabel.TextDatabaseKey = "TetheredEnumerationDialog.ImagesFound";
			}

			this.enumerationImagesFoundLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.enumerationImagesFoundLabel.TextMargin = 0;
			this.enumerationImagesFoundLabel.TextOpacity = ((byte)(255));
			this.enumerationImagesFoundLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.enumerationImagesFoundLabel.TextUseParentText = true;
			this.enumerationImagesFoundLabel.Trimming = System.Drawing.StringTrimming.Word;
			this.enumerationImagesFoundLabel.Visible = false;

			this.enumerationSearchingLabel = new TransparentLabel();
			this.enumerationSearchingLabel.DatabaseKey = "TetheredEnumerationDialog.Searching";
			this.enumerationSearchingLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.enumerationSearchingLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.enumerationSearchingLabel.ForeColor = System.Drawing.Color.White;
			this.enumerationSearchingLabel.IdentifierForControl = null;
			this.enumerationSearchingLabel.Location = new System.Drawing.Point(326, 162);
			this.enumerationSearchingLabel.Name = "enumerationSearchingLabel";
			this.enumerationSearchingLabel.Size = new System.Drawing.Size(381, 35);
			this.enumerationSearchingLabel.StaticContentControl = true;
			this.enumerationSearchingLabel.TabIndex = 27;
			this.enumerationSearchingLabel.Tag = "\\0";
			this.enumerationSearchingLabel.Text = " ";
			this.enumerationSearchingLabel.TextAlignLocked = true;
			this.enumerationSearchingLabel.TextColorKey = null;
			this.enumerationSearchingLabel.TextDatabaseKey = "TetheredEnumerationDialog.Searching";
			this.enumerationSearchingLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.enumerationSearchingLabel.TextMargin = 0;
			this.enumerationSearchingLabel.TextOpacity = ((byte)(255));
			this.enumerationSearchingLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.enumerationSearchingLabel.TextUseParentText = true;
			this.enumerationSearchingLabel.Trimming = System.Drawing.StringTrimming.Word;
			this.enumerationSearchingLabel.Visible = false;

			this.enumerationFilePathLabel = new TransparentLabel();
			this.enumerationFilePathLabel.DatabaseKey = null;
			this.enumerationFilePathLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.enumerationFilePathLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.enumerationFilePathLabel.ForeColor = System.Drawing.Color.White;
			this.enumerationFilePathLabel.IdentifierForControl = null;
			this.enumerationFilePathLabel.Location = new System.Drawing.Point(747, 162);
			this.enumerationFilePathLabel.Name = "enumerationFilePathLabel";
			this.enumerationFilePathLabel.Size = new System.Drawing.Size(497, 35);
			this.enumerationFilePathLabel.StaticContentControl = true;
			this.enumerationFilePathLabel.TabIndex = 31;
			this.enumerationFilePathLabel.Tag = "\\0";
			this.enumerationFilePathLabel.Text = " ";
			this.enumerationFilePathLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.enumerationFilePathLabel.TextAlignLocked = true;
			this.enumerationFilePathLabel.TextColorKey = null;
			this.enumerationFilePathLabel.TextDatabaseKey = null;
			this.enumerationFilePathLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.enumerationFilePathLabel.TextMargin = 0;
			this.enumerationFilePathLabel.TextOpacity = ((byte)(255));
			this.enumerationFilePathLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.enumerationFilePathLabel.TextUseParentText = true;
			this.enumerationFilePathLabel.Trimming = System.Drawing.StringTrimming.Word;
			this.enumerationFilePathLabel.Visible = false;

			this.enumerationSwappableData2 = new TransparentLabel();
			this.enumerationSwappableData2.DatabaseKey = "TetheredEnumerationDialog.FilesSearched";
			this.enumerationSwappableData2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.enumerationSwappableData2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.enumerationSwappableData2.ForeColor = System.Drawing.Color.White;
			this.enumerationSwappableData2.IdentifierForControl = null;
			this.enumerationSwappableData2.Location = new System.Drawing.Point(747, 304);
			this.enumerationSwappableData2.Name = "enumerationSwappableData2";
			this.enumerationSwappableData2.Size = new System.Drawing.Size(309, 35);
			this.enumerationSwappableData2.StaticContentControl = true;
			this.enumerationSwappableData2.TabIndex = 32;
			this.enumerationSwappableData2.Tag = "\\0";
			this.enumerationSwappableData2.Text = "label";
			this.enumerationSwappableData2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.enumerationSwappableData2.TextAlignLocked = true;
			this.enumerationSwappableData2.TextColorKey = null;
			this.enumerationSwappableData2.TextDatabaseKey = "TetheredEnumerationDialog.FilesSearched";
			this.enumerationSwappableData2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.enumerationSwappableData2.TextMargin = 0;
			this.enumerationSwappableData2.TextOpacity = ((byte)(255));
			this.enumerationSwappableData2.TextTrimming = System.Drawing.StringTrimming.Word;
			this.enumerationSwappableData2.TextUseParentText = true;
			this.enumerationSwappableData2.Trimming = System.Drawing.StringTrimming.Word;
			this.enumerationSwappableData2.Visible = false;

			this.enumerationImagesFoundData = new TransparentLabel();
			this.enumerationImagesFoundData.DatabaseKey = "TetheredEnumerationDialog.ImagesFound";
			this.enumerationImagesFoundData.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.enumerationImagesFoundData.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.enumerationImagesFoundData.ForeColor = System.Drawing.Color.White;
			this.enumerationImagesFoundData.IdentifierForControl = null;
			this.enumerationImagesFoundData.Location = new System.Drawing.Point(747, 216);
			this.enumerationImagesFoundData.Name = "enumerationImagesFoundData";
			this.enumerationImagesFoundData.Size = new System.Drawing.Size(309, 35);
			this.enumerationImagesFoundData.StaticContentControl = true;
			this.enumerationImagesFoundData.TabIndex = 33;
			this.enumerationImagesFoundData.Tag = "\\0";
			this.enumerationImagesFoundData.Text = "label";
			this.enumerationImagesFoundData.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.enumerationImagesFoundData.TextAlignLocked = true;
			this.enumerationImagesFoundData.TextColorKey = null;
			this.enumerationImagesFoundData.TextDatabaseKey = "TetheredEnumerationDialog.ImagesFound";
			this.enumerationImagesFoundData.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.enumerationImagesFoundData.TextMargin = 0;
			this.enumerationImagesFoundData.TextOpacity = ((byte)(255));
			this.enumerationImagesFoundData.TextTrimming = System.Drawing.StringTrimming.Word;
			this.enumerationImagesFoundData.TextUseParentText = true;
			this.enumerationImagesFoundData.Trimming = System.Drawing.StringTrimming.Word;
			this.enumerationImagesFoundData.Visible = false;

			this.enumerationSwappableData1 = new TransparentLabel();
			this.enumerationSwappableData1.DatabaseKey = "TetheredEnumerationDialog.VideosFound";
			this.enumerationSwappableData1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.enumerationSwappableData1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.enumerationSwappableData1.ForeColor = System.Drawing.Color.White;
			this.enumerationSwappableData1.IdentifierForControl = null;
			this.enumerationSwappableData1.Location = new System.Drawing.Point(747, 259);
			this.enumerationSwappableData1.Name = "enumerationSwappableData1";
			this.enumerationSwappableData1.Size = new System.Drawing.Size(309, 35);
			this.enumerationSwappableData1.StaticContentControl = true;
			this.enumerationSwappableData1.TabIndex = 34;
			this.enumerationSwappableData1.Tag = "\\0";
			this.enumerationSwappableData1.Text = "label";
			this.enumerationSwappableData1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.enumerationSwappableData1.TextAlignLocked = true;
			this.enumerationSwappableData1.TextColorKey = null;
			this.enumerationSwappableData1.TextDatabaseKey = "TetheredEnumerationDialog.VideosFound";
			this.enumerationSwappableData1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.enumerationSwappableData1.TextMargin = 0;
			this.enumerationSwappableData1.TextOpacity = ((byte)(255));
			this.enumerationSwappableData1.TextTrimming = System.Drawing.StringTrimming.Word;
			this.enumerationSwappableData1.TextUseParentText = true;
			this.enumerationSwappableData1.Trimming = System.Drawing.StringTrimming.Word;
			this.enumerationSwappableData1.Visible = false;
			// 
			// AnimatedPleaseWaitDialogXL

			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1330, 452);
			this.ControlBox = false;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.titleText);
			this.Controls.Add(this.imageBox1);
			this.Controls.Add(this.enumerationSwappableData1);
			this.Controls.Add(this.enumerationImagesFoundData);
			this.Controls.Add(this.enumerationSwappableLabel1);
			this.Controls.Add(this.enumerationImagesFoundLabel);
			this.Controls.Add(this.enumerationSwappableData2);
			this.Controls.Add(this.enumerationSwappableLabel2);
			this.Controls.Add(this.enumerationFilePathLabel);
			this.Controls.Add(this.enumerationSearchingLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AnimatedPleaseWaitDialogXL";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "PleaseWaitBox";
			this.ResumeLayout(false);
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// Wired to imageBox1.Load in InitializeComponent; it does nothing.
		/// </summary>
		private void imageBox1_Load(object sender, System.EventArgs e)
		{

		}
		#endregion Event Handlers
	}
}
