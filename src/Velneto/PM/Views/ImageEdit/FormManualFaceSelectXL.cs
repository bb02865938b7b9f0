/*
 * Lets the user mark a face by clicking its two eyes on an image viewer and passes the result to
 * the edit controller. A first click stores the eye position as fractions of the viewer's width
 * and height, moves a square reticle there, draws a blue marker and enables undo. A second click
 * orders the two eyes left to right and asks the controller whether the face already exists. If it
 * does not, the controller adds it, and on success the form drops overlapping faces, fetches
 * regions and hands over to retouching; otherwise the form shows an alert and resets to waiting
 * for a first eye. Activation starts editing, shows the controller's cached image and checks the
 * controller's render error once 200 ms later. A please-wait dialog closes 600 ms after setup.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;

using EPXCROPCALCULATORLib;
using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.PM.CommonForms;

using Velneto.RetailPlatform.ContentAccessor;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Input;


namespace Velneto.PM.Views.ImageEdit
{
	/// <summary>
	/// Eye positions are held as fractions of the viewer size, and a first-eye x greater than zero
	/// marks that one eye is pending. A click at exactly x = 0 is therefore treated as no eye.
	/// </summary>
	public class FormManualFaceSelectXL : KioskEditFormBaseXL, IKioskActionSettings, IKioskViewTransition
	{
        /// <summary>
        /// MyController returns this controller when the base Controller is null and DebugMode is
        /// on. Its methods do nothing, and FaceAlreadyExists returns true, so in that mode a second
        /// click always shows the already-retouched alert.
        /// </summary>
        public class DummyController : KioskFormController, FormManualFaceSelect.IController
        {
            public DummyController(Navigator navigator) : base(navigator) { }
            #region IController Members

            public void HandleRetouch()
            {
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

            public bool AddFace(double xLeftEye, double yLeftEye, double xRightEye, double yRightEye)
            {
                return true;
            }

            public bool FaceAlreadyExists(double xLeftEye, double yLeftEye, double xRightEye, double yRightEye)
            {
                return true;
            }

            public void SetRightEye(double x, double y)
            {
            }

            public void SetLeftEye(double x, double y)
            {
            }

            public void GetFaceROIs()
            {
            }

            public void RemoveFace()
            {
            }

            public void RemoveOverlappingFaces(double xLeftEye, double yLeftEye, double xRightEye, double yRightEye)
            {
            }

            public void DrawASM(ImaViewer imaViewer1)
            {
            }

            public Image GetCachedImage()
            {
                // Gives the viewer a blank 100x100 image to display.
                return new Bitmap(100, 100);
            }

            public void HandleRenderError()
            {
            }

            public bool RenderError
            {
                get { return false; }
            }


            #endregion

        }

		/// <summary>
		/// ReticleWidths is a comma-separated list of reticle sizes, each a fraction of the
		/// viewer's larger side, with a ten-entry default. StartReticleWidth is an index into that
		/// list. The default of 4 selects "0.06667" from the default list, and the index must lie
		/// inside whatever list is configured.
		/// </summary>
		public FormManualFaceSelectXL(ViewSettings viewSettings) : base(viewSettings)
		{
            m_EventLogger = new LoggingHelper("FormManualFaceSelectXL");

			InitializeComponent();
			
			string widths = viewSettings.Navigator.GetAttribute("ReticleWidths", "");
			if(widths == null || widths.Length == 0)
				widths = "0.01667,0.025,0.03333,0.05,0.06667,0.1,0.125,0.16667,0.20833,0.25";
			// Entries are not trimmed here and are later parsed with the invariant culture, so
			// they must use '.' as the decimal point.
			mReticleWidths = widths.Split(',');

            String width = viewSettings.Navigator.GetAttribute("StartReticleWidth", "4");
            if (width == null || width.Length == 0)
                width = "4";
            // Int32.Parse throws on a non-numeric attribute, which would fail construction.
            mStartingReticleWidthIndex = Int32.Parse(width);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
                // Also stops and releases the one-shot error-check timer if it has not fired yet.
                DisposeTimer();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// The viewer starts with its crop box hidden, and its MouseDown drives eye selection; the
		/// undo button's Click resets a pending first eye.
		/// </summary>
		private void InitializeComponent()
		{
            this.undoFace = new ImageButtonWithLabel();
            this.viewer = new Velneto.RetailPlatform.Gui.WinForm.ImaCropViewer();
            this.viewerBorderPanel = new BorderPanel();
            this.SuspendLayout();
            // 
            // undoFace
            // 
            this.undoFace.ButtonSize = new System.Drawing.Size(79, 79);
            this.undoFace.Checked = false;
            this.undoFace.DatabaseKey = "FormManualFaceSelect.undoFace";
            this.undoFace.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.undoFace.Hilighted = false;
            this.undoFace.IdentifierForControl = null;
            this.undoFace.Location = new System.Drawing.Point(1655, 342);
            this.undoFace.Name = "undoFace";
            this.undoFace.SecureLogging = false;
            this.undoFace.Size = new System.Drawing.Size(191, 173);
            this.undoFace.StaticContentControl = true;
            this.undoFace.TabIndex = 11;
            this.undoFace.Tag = "";
            this.undoFace.Text = null;
            this.undoFace.TextAlignLocked = false;
            this.undoFace.TextColorKey = "Dialog.ButtonText";
            this.undoFace.TextDatabaseKey = "ICE_BTN_UNDO";
            this.undoFace.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.undoFace.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.undoFace.TextMargin = 0;
            this.undoFace.TextOpacity = 255;
            this.undoFace.TextTrimming = System.Drawing.StringTrimming.Word;
            this.undoFace.TextUseParentText = false;
            this.undoFace.Trimming = System.Drawing.StringTrimming.Word;
            this.undoFace.Click += new System.EventHandler(this.undo_Click);
            // 
            // viewer
            // 
            this.viewer.AllowCropBoxMovement = true;
            this.viewer.BackColor = System.Drawing.Color.SteelBlue;
            this.viewer.CropHeight = 1;
            this.viewer.CropLineColor = System.Drawing.Color.Red;
            this.viewer.CropLineWidth = 3;
            this.viewer.CropMaxHeight = 1;
            this.viewer.CropMaxWidth = 1;
            this.viewer.CropMinHeight = 0;
            this.viewer.CropMinWidth = 0;
            this.viewer.CropWidth = 1;
            this.viewer.CropX = 0;
            this.viewer.CropY = 0;
            this.viewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.viewer.ForeColor = System.Drawing.Color.White;
            this.viewer.Location = new System.Drawing.Point(312, 156);
            this.viewer.MaintainAspectRatio = true;
            this.viewer.Name = "viewer";
            this.viewer.ProcessMouseClicks = true;
            this.viewer.ShadeAlpha = 0;
            this.viewer.ShadeColor = System.Drawing.Color.Gray;
            this.viewer.ShowCropBox = false;
            this.viewer.Size = new System.Drawing.Size(854, 854);
            this.viewer.TabIndex = 17;
            this.viewer.EventError += new System.EventHandler(this.viewer_EventError);
            this.viewer.ImageChanged += new System.EventHandler(this.viewer_ImageChanged);
            this.viewer.MouseDown += new System.Windows.Forms.MouseEventHandler(this.viewer_MouseDown);
            // 
            // viewerBorderPanel
            // 
            this.viewerBorderPanel.DatabaseKey = "Common.LargeBackGround";
            this.viewerBorderPanel.Location = new System.Drawing.Point(126, 110);
            this.viewerBorderPanel.Name = "viewerBorderPanel";
            this.viewerBorderPanel.Size = new System.Drawing.Size(1225, 950);
            this.viewerBorderPanel.TabIndex = 18;
            // 
            // FormManualFaceSelectXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.undoFace);
            this.Controls.Add(this.viewer);
            this.Controls.Add(this.viewerBorderPanel);
            this.MessageTextKey = "FormManualFaceSelect.Message";
            this.Name = "FormManualFaceSelectXL";
            this.ScreenTitleTextKey = "FormManualFaceSelectXL.ScreenTitle";
            this.Controls.SetChildIndex(this.viewerBorderPanel, 0);
            this.Controls.SetChildIndex(this.viewer, 0);
            this.Controls.SetChildIndex(this.undoFace, 0);
            this.ResumeLayout(false);
        }
		#endregion

		/// <summary>
		/// Casts the base Controller to the face-select interface. This yields null if the
		/// controller is of another type, which viewer_ImageChanged guards against.
		/// </summary>
		private FormManualFaceSelect.IController MyController
		{
			get
			{
				if(Controller == null && DebugMode)
				{
					if(_dummy == null)
					{
						_dummy = new DummyController(null);
					}
					return _dummy;
				}
				return Controller as FormManualFaceSelect.IController;

			}
		}

        public bool ActionVisible
        {
            get { return true; }
        }

        public String ActionGraphicKey
        {
            get { return "Navigate.Action.Done"; }
        }

        public String ActionTextKey
        {
            get { return "Common.Done"; }
        }

        public override bool PreviousVisible
        {
            get{ return true; }
        }

        public override bool StartOverVisible
        {
            get { return true; }
        }
        /// <summary>
        /// Setting null hides and disposes any open dialog. Setting a text key builds a new dialog,
        /// shows it and calls Update so it paints at once, before the UI thread blocks in
        /// BeginEditing.
        /// </summary>
        private string MyPleaseWaitDialog
        {
            set
            {
                if (value == null)
                {
                    if (_pleaseWaitBox != null)
                    {
                        _pleaseWaitBox.Visible = false;
                        _pleaseWaitBox.Dispose();
                        _pleaseWaitBox = null;
                    }
                }
                else
                {
                    _pleaseWaitBox = new PleaseWaitDialogXL();
                    _pleaseWaitBox.SetLabelText(value);
                    _pleaseWaitBox.SetLabelFontCategory(TextCategory.FreeFormText);
                    _pleaseWaitBox.Visible = true;
                    _pleaseWaitBox.Update();
                }
            }
        }
        /// <summary>
        /// Delays closing the dialog by reusing one timer. Calling this again before it fires
        /// restarts the 600 ms countdown rather than adding a second close.
        /// </summary>
        private void StopPleaseWaitDialog()
        {
            if (this._pleaseWaitTimer == null)
            {
                this._pleaseWaitTimer = new Timer();
                this._pleaseWaitTimer.Tick += StopThePleaseWaitDialog;
            }
            this._pleaseWaitTimer.Stop();
            this._pleaseWaitTimer.Interval = 600;
            this._pleaseWaitTimer.Start();
        }

        /// <summary>
        /// Makes the timer one-shot: it is stopped, unhooked, disposed and nulled, so a later
        /// StopPleaseWaitDialog creates a fresh one.
        /// </summary>
        private void StopThePleaseWaitDialog(object sender, EventArgs e)
        {
            if (this._pleaseWaitTimer != null)
            {
                this._pleaseWaitTimer.Stop();
                this._pleaseWaitTimer.Tick -= new EventHandler(StopThePleaseWaitDialog);
                this._pleaseWaitTimer.Dispose();
                this._pleaseWaitTimer = null;
            }
            MyPleaseWaitDialog = null;
        }
        /// <summary>
        /// The order matters here: BeginEditing runs before GetCachedImage fetches the image, and
        /// SetupFullViewer resets the eye state for each activation. Any exception along the way
        /// logs the error, shows CANNOT_DISPLAY_IMAGE and navigates back.
        /// </summary>
        public void KioskViewActivated()
		{
			_rendering = false;
			_changesMade = false;
			try
			{

                Cursor.Current = Cursors.WaitCursor;
                MyPleaseWaitDialog = "Dialog.PleaseWait";

                MyController.BeginEditing();

                Cursor.Current = Cursors.Default;

                this.viewer.PreRenderedImageSource = MyController.GetCachedImage();
				SetupFullViewer();
				// Must be set before DisplayInactiveEye, which returns early otherwise. Because
				// SetupFullViewer just zeroed the first eye, no marker is drawn here.
				_imageRendered = true;

                DisplayInactiveEye();
				
				MessageTextKey = "FormManualFaceSelect.Message";

                // Fires once after 200 ms and then reads the controller's RenderError, so a render
                // problem shows an alert after the form appears.
                mErrorCheckTimer = new Timer();
                mErrorCheckTimer.Interval = 200;
                mErrorCheckTimer.Tick += new System.EventHandler(mErrorCheckTimer_Tick);
                mErrorCheckTimer.Enabled = true;
                StopPleaseWaitDialog();
                AudioKey = "FormManualFaceSelect.Audio";
			}
			catch(Exception ex)
			{
				// Cleared so that HandlePrevious below is not blocked by its _rendering guard.
				_rendering = false;
				Cursor.Current = Cursors.Default;
				MyPleaseWaitDialog = null;
				LoggingHelper m_EventLogger = new LoggingHelper("FormManualFaceSelectXL");
                m_EventLogger.LogErr("Exception occurred in KioskViewActivated() : {0}.", ex.ToString());

				int result;
				KioskMessageBoxXL messageBox = new KioskMessageBoxXL();

				messageBox.TextColor = Color.White;
				messageBox.LabelDatabaseKeys = "Common.OK";
				messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
				messageBox.MessageDatabaseKey = "CANNOT_DISPLAY_IMAGE";
				messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";

				result = (int)messageBox.ShowDialog();
				messageBox.Dispose();

				messageBox=null;

				HandlePrevious();
			}
		}

		/// <summary>
		/// Done is refused while only one eye has been chosen, so a half-selected face is never
		/// committed.
		/// </summary>
		public override void HandleAction()
		{
			if(_rendering)
				return;

            if (_xEye1 > 0)
            {
                int result;
                KioskMessageBoxXL messageBox = new KioskMessageBoxXL();

                messageBox.TextColor = Color.White;
                messageBox.LabelDatabaseKeys = "Common.OK";
                messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
                messageBox.MessageDatabaseKey = "SELECT_SECOND_EYE_WARNING";
                messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";

                result = (int)messageBox.ShowDialog();
                messageBox.Dispose();

                messageBox = null;
                return;

            }
            
            base.HandleAction();
		}

		public override void HandlePrevious()
		{
			if(_rendering)
				return;

			// The controller navigates back only when VerifyPrevious approves.
			if(VerifyPrevious())
            {
				MyController.HandlePrevious();
            }
		}

		public override bool HandleStartOver()
		{
			bool retBool = base.HandleStartOver();
			return retBool;
		}

		private void SetupFullViewer()
		{
			// Every activation restarts from the configured starting reticle size.
			mReticleWidthIndex = mStartingReticleWidthIndex;

            SetDefaultEyeLocations();

		}

        /// <summary>
        /// Returns to the no-eye-pending state: both eyes at zero, the reticle centred on the
        /// viewer origin at the current size, and undo disabled.
        /// </summary>
        private void SetDefaultEyeLocations()
        {
            _currentEye = 1;
            _xEye1 = 0.0;
            _yEye1 = 0.0;
            _xEye2 = 0.0; // x of second eye
            _yEye2 = 0.0; // y of second eye
            SetCropReticle(_xEye1, _yEye1, Double.Parse(mReticleWidths[mReticleWidthIndex], CultureInfo.InvariantCulture));
            undoFace.Enabled = false;
        }

		
		private void DisplayCurrentImage()
		{
			try
			{
				// On failure only the flag and the log entry record the problem; the viewer keeps
				// whatever image it already had.
				this.viewer.PreRenderedImageSource = MyController.GetCachedImage();
			}
			catch(Exception e)
			{
				_renderFailed = true;
				m_EventLogger.LogEvent(EventSeverity.Error, EventCategory.ImageScience, e.Message);
			}
		}

		private void viewer_EventError(object sender, EventArgs e)
		{
			if(InvokeRequired)
			{
				// Re-enters this handler on the UI thread through Invoke.
				this.Invoke(new EventHandler(viewer_EventError), new object[] { sender, e});	
			}
			_renderFailed = true;
		}

		private void viewer_ImageChanged(object sender, EventArgs e)
		{
                if (this.MyController == null)
                    return;

                if (InvokeRequired)
                {
                    // Returns after Invoke so the marker is drawn only on the UI thread.
                    this.Invoke(new EventHandler(viewer_ImageChanged), new object[] { sender, e });
                    return;
                }
            if (_drawASM)
                this.MyController.DrawASM(viewer);
                // The marker is painted into the viewer's image bitmap, so it has to be redrawn
                // whenever that image is replaced.
                DisplayInactiveEye();
		}

		/// <summary>
		/// Does nothing when no failure was reported. Otherwise it shows the alert and then lets
		/// the controller react through HandleRenderError.
		/// </summary>
		private void HandleRenderFailure(bool renderFailed)
		{
			if(renderFailed)
			{
				int result;
				KioskMessageBoxXL messageBox = new KioskMessageBoxXL();

				messageBox.TextColor = Color.White;
				messageBox.LabelDatabaseKeys = "Common.OK";
				messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
				messageBox.MessageDatabaseKey = "CANNOT_DISPLAY_IMAGE";
				messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";

				result = (int)messageBox.ShowDialog();

				MyController.HandleRenderError();
			}
		}

        /// <summary>
        /// Converts the stored fractions back to viewer pixels and draws a 24-pixel blue circle
        /// into the image. For example, x 0.25 on an 854-pixel-wide viewer gives 213, so the circle
        /// spans 201 to 225.
        /// </summary>
        private void DisplayInactiveEye()
        {
            if (!_imageRendered)
                return;

            if (_xEye1 == 0)
                return;

            Graphics g = Graphics.FromImage(this.viewer.Image);

            Pen p = new Pen(Color.Blue, 3);
            int x = (int)(_xEye1 * this.viewer.Width);
            int y = (int) (_yEye1 * this.viewer.Height);
            g.DrawEllipse(p, x-12, y-12, 24, 24);

            g.Dispose();
        }

        private void undo_Click(object sender, EventArgs e)
        {
            // Only a pending first eye is undone; a completed face has already been handed to the
            // controller.
            if (this._xEye1 > 0)
            {
                this._xEye1 = 0;
                this._yEye1 = 0;
                SetCropReticle(_xEye1, _yEye1, Double.Parse(mReticleWidths[mReticleWidthIndex], CultureInfo.InvariantCulture));


            }

            this.undoFace.Enabled = false;
            base.MessageTextKey = "FormManualFaceSelect.Message";
        }
        /// <summary>
        /// Sizes a square reticle and centres it on a point, with all values as viewer fractions.
        /// For an 854x854 viewer at size 0.06667: xyMax is 85400, reticleSize is 5693, and the crop
        /// width and height are each about 0.0667. The factor of 100 keeps two extra digits before
        /// the int truncation.
        /// </summary>
        private void SetCropReticle(double centerX, double centerY, double size)
        {
            int xyMax = Math.Max(viewer.Width, viewer.Height) * 100;
            int reticleSize = (int)(xyMax * size);

            // Aspect locking is turned off so that width and height can be set independently. This
            // keeps the reticle square in pixels on a non-square viewer.
            viewer.MaintainAspectRatio = false;
            viewer.CropWidthNoRedraw = reticleSize / (viewer.Width * 100.0);
            viewer.CropHeightNoRedraw = reticleSize / (viewer.Height * 100.0);
            viewer.MaintainAspectRatio = true;

            // Converts the centre to a top-left corner. For example, centre 0.5 with a crop width
            // of 0.0667 gives a CropX of about 0.4667.
            viewer.CropXNoRedraw = centerX - viewer.CropWidth / 2.0;
            viewer.CropY = centerY - viewer.CropHeight / 2.0;
        }

		/// <summary>
		/// Runs once: the timer tears itself down before the render error is checked, so the alert
		/// cannot repeat.
		/// </summary>
		private void mErrorCheckTimer_Tick(object sender, System.EventArgs e)
		{
			this.mErrorCheckTimer.Enabled = false;

			this.mErrorCheckTimer.Tick -= new System.EventHandler(this.mErrorCheckTimer_Tick);
			this.mErrorCheckTimer.Dispose();
			this.mErrorCheckTimer = null;
			HandleRenderFailure(MyController.RenderError);
		}


		private void saveButton_Click(object sender, EventArgs e)
		{
			if(_rendering)
				return;

            // Applies the same single-eye check as HandleAction before delegating to it.
            if (_xEye1 > 0)
            {
                int result;
                KioskMessageBoxXL messageBox = new KioskMessageBoxXL();

                messageBox.TextColor = Color.White;
                messageBox.LabelDatabaseKeys = "Common.OK";
                messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
                messageBox.MessageDatabaseKey = "SELECT_SECOND_EYE_WARNING";
                messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";

                result = (int)messageBox.ShowDialog();
                messageBox.Dispose();

                messageBox = null;
                return;
            }
            
            
			HandleAction();
		}

		private void previousButton_Click(object sender, EventArgs e)
		{
			if(_rendering)
				return;

			HandlePrevious();
		}

		private void startOverButton_Click(object sender, EventArgs e)
		{
			if(_rendering)
				return;
			
			HandleStartOver();
		}
		/// <summary>
		/// Does nothing when the timer has already fired and nulled itself.
		/// </summary>
		private void DisposeTimer()
		{
			if(mErrorCheckTimer != null) 
			{
				mErrorCheckTimer.Stop();
				mErrorCheckTimer.Tick -= new EventHandler(mErrorCheckTimer_Tick);
				mErrorCheckTimer.Dispose();
				mErrorCheckTimer = null;
			}
			
		}
        
        
        
                    

        /// <summary>
        /// A two-click sequence: without a pending first eye the click records one, and with one
        /// pending the click completes the face.
        /// </summary>
        private void viewer_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            m_EventLogger.LogEvent(EventSeverity.Informational, EventCategory.Undefined, "viewer_MouseDown");

            if (_xEye1 > 0)
            {
                // The second eye is stored in the same 0..1 fractions as the first.
                _xEye2 = e.X / (double)viewer.Width;
                _yEye2 = e.Y / (double)viewer.Height;


                // Swaps the eyes so that eye 1 is the leftmost, whatever the click order. For
                // example, a first click at x 0.6 and a second at 0.4 end up as 0.4 and 0.6.
                if (_xEye2 < _xEye1)
                {
                    double temp = _xEye1;
                    _xEye1 = _xEye2;
                    _xEye2 = temp;

                    temp = _yEye1;
                    _yEye1 = _yEye2;
                    _yEye2 = temp;

                }

                // A face the controller already has is rejected with a warning, and AddFace is
                // skipped.
                if (MyController.FaceAlreadyExists(_xEye1, _yEye1, _xEye2, _yEye2))
                {
                    KioskMessageBoxXL messageBox = new KioskMessageBoxXL();
                    messageBox.TextColor = Color.White;
                    messageBox.LabelDatabaseKeys = "Common.OK";
                    messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
                    messageBox.MessageDatabaseKey = "FACE_ALREADY_RETOUCHED_WARNING";
                    messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                    messageBox.ShowDialog();
                    messageBox.Dispose();
                    messageBox = null;
                }
                else
                {


                    m_EventLogger.LogEvent(EventSeverity.Informational, EventCategory.Undefined, "viewer_MouseDown: calling AddFace.");
                    // A false result means the controller could not accept a face at these eye
                    // positions.
                    bool faceFound = MyController.AddFace(_xEye1, _yEye1, _xEye2, _yEye2);

                    if (faceFound)
                    {
                        m_EventLogger.LogEvent(EventSeverity.Informational, EventCategory.Undefined, "viewer_MouseDown: face found. Calling GetFaceROIs...");
                        // The order matters: overlapping faces are dropped before regions are
                        // fetched, and retouching starts only after both steps.
                        MyController.RemoveOverlappingFaces(_xEye1, _yEye1, _xEye2, _yEye2);
                        MyController.GetFaceROIs();
                        _changesMade = true;
                        MyController.HandleRetouch();
                        // Returns without resetting the eye state, because control moves on to
                        // retouching.
                        return;
                    }
                    else
                    {
                        m_EventLogger.LogEvent(EventSeverity.Informational, EventCategory.Undefined, "viewer_MouseDown: face not found.");

                        KioskMessageBoxXL messageBox = new KioskMessageBoxXL();
                        messageBox.TextColor = Color.White;
                        messageBox.LabelDatabaseKeys = "Common.OK";
                        messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
                        messageBox.MessageDatabaseKey = "PROBLEM_FACE_DIALOG";
                        messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                        messageBox.ShowDialog();
                        messageBox.Dispose();
                        messageBox = null;
                    }
                }

                if (_drawASM)
                    this.MyController.DrawASM(viewer);

                // Both the duplicate case and the failed case end here, clearing the eyes so the
                // user can start over.
                SetDefaultEyeLocations();
                MessageTextKey = "FormManualFaceSelect.Message";
            }
            else
            {
                // The first click is stored as a fraction of the viewer size, e.g. pixel 427 of
                // 854 becomes 0.5.
                _xEye1 = e.X / (double)viewer.Width;
                _yEye1 = e.Y / (double)viewer.Height;
                SetCropReticle(_xEye1, _yEye1, Double.Parse(mReticleWidths[mReticleWidthIndex], CultureInfo.InvariantCulture));
                DisplayInactiveEye();
                undoFace.Enabled = true;
                // Prompts the user for the second eye, both in text and with audio.
                MessageTextKey = "FormManualFaceSelect.NextEye";
                AudioKey = "FormManualFaceSelect_NextEye.Audio";
                this.PlayAudio();
            }

        }

		// Misc
		private string[] mReticleWidths;
        private int mStartingReticleWidthIndex;
		/// <summary>
		/// The current index into mReticleWidths, reset from the starting index on each activation.
		/// </summary>
		private int mReticleWidthIndex;
		private Timer mErrorCheckTimer = null;
        private LoggingHelper m_EventLogger;
        private bool _renderFailed;
        private bool _rendering;
		private bool _imageRendered;
		private IMediaSupport _mm = MediaSupport.Instance;
        private DummyController _dummy;
        private int _currentEye = 1;
        private bool _drawASM;
        /// <summary>
        /// Eye coordinates as fractions of the viewer's width and height; zero in _xEye1 means no
        /// first eye is pending.
        /// </summary>
        private double _xEye1;
        private double _yEye1;
        private double _xEye2;
        private double _yEye2;
        private PleaseWaitDialogXL _pleaseWaitBox;
        private Timer _pleaseWaitTimer;
        private ImageButtonWithLabel undoFace;
        private ImaCropViewer viewer;
        private BorderPanel viewerBorderPanel;
        private IContainer components;
	}
}
