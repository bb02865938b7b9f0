using Microsoft.ApplicationBlocks.UIProcess;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Media;
using Velneto.PM.Views.OnlineHelp;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Preview
{
	/// <summary>
	/// Summary description for FormSelectFaces.
	/// </summary>
	public class FormSelectFaces : KioskFormBase, IKioskActionSettings, IKioskActionSettings2, IKioskViewTransition, IKioskViewTransition3
	{
		private System.ComponentModel.IContainer components;
		private IMediaSupport _mm = MediaSupport.Instance;
		private IRenderable _lastRendered = null;   // use for performance testing for avoiding render when we can
		private ImageBox imageBox1;  // "FormEditZoomCrop.LargeViewerBackground"
		private bool _batchCapturePreviewMode = false;
		private LoggingHelper m_EventLogger;
		private ImaViewer imaViewer1;
		private TransparentLabel facesRetouchedValue;
		private ImageBox brightnessBackground;
		private TransparentLabel transparentLabel1;
		private Timer _delayActivateTimer;	// want image to preload before it is first displayed		
		
		public FormSelectFaces(ViewSettings viewSettings) : base(viewSettings)
		{
			// this logger lives as long as the object
			m_EventLogger = new LoggingHelper("FormSelectFaces");

			//See if we should be in Display from a Multicapture preview mode
			string strBatchCapturePreviewMode = viewSettings.Navigator.GetAttribute("BatchCapturePreviewMode", "");
			if ((null != strBatchCapturePreviewMode) && strBatchCapturePreviewMode.ToLower().Equals("true"))
			{
				_batchCapturePreviewMode = true;
			}
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			MessageText = "";	// Clear value for now as the DB key should be used

			// set control text that is updated at activation time
			MessageTextKey = @"FormRetouchFace.ProcessingMessage";
		}

		/// <summary>
		/// Dispose method overridden to dispose internal components
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}

                DisposeTimer();
            }

            base.Dispose(disposing);

        }		

		#region Form Design Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.imageBox1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.imaViewer1 = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
			this.facesRetouchedValue = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.brightnessBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.transparentLabel1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.SuspendLayout();
			// 
			// imageBox1
			// 
			this.imageBox1.DatabaseKey = "FormEditZoomCrop.LargeViewerBackground";
			this.imageBox1.Location = new System.Drawing.Point(5, 82);
			this.imageBox1.Name = "imageBox1";
			this.imageBox1.Size = new System.Drawing.Size(702, 678);
			this.imageBox1.TabIndex = 20;
			// 
			// imaViewer1
			// 
			this.imaViewer1.BackColor = System.Drawing.Color.SteelBlue;
			this.imaViewer1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imaViewer1.ForeColor = System.Drawing.Color.White;
			this.imaViewer1.Location = new System.Drawing.Point(32, 96);
			this.imaViewer1.Name = "imaViewer1";
			this.imaViewer1.Size = new System.Drawing.Size(656, 648);
			this.imaViewer1.TabIndex = 21;
			this.imaViewer1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.imaViewer1_MouseDown);
			// 
			// facesRetouchedValue
			// 
			this.facesRetouchedValue.DatabaseKey = null;
			this.facesRetouchedValue.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.facesRetouchedValue.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Details;
			this.facesRetouchedValue.ForeColor = System.Drawing.Color.White;
			this.facesRetouchedValue.IdentifierForControl = null;
			this.facesRetouchedValue.Location = new System.Drawing.Point(914, 670);
			this.facesRetouchedValue.Name = "facesRetouchedValue";
			this.facesRetouchedValue.Size = new System.Drawing.Size(25, 24);
			this.facesRetouchedValue.StaticContentControl = true;
			this.facesRetouchedValue.TabIndex = 56;
			this.facesRetouchedValue.Text = "0";
			this.facesRetouchedValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.facesRetouchedValue.TextAlignLocked = false;
			this.facesRetouchedValue.TextColorKey = null;
			this.facesRetouchedValue.TextDatabaseKey = null;
			this.facesRetouchedValue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Details;
			this.facesRetouchedValue.TextMargin = 0;
			this.facesRetouchedValue.TextOpacity = 255;
			this.facesRetouchedValue.TextTrimming = System.Drawing.StringTrimming.Word;
			this.facesRetouchedValue.TextUseParentText = true;
			this.facesRetouchedValue.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// brightnessBackground
			// 
			this.brightnessBackground.DatabaseKey = "FormBatchCustomSelect2.QuantityBackground";
			this.brightnessBackground.Location = new System.Drawing.Point(896, 670);
			this.brightnessBackground.Name = "brightnessBackground";
			this.brightnessBackground.Size = new System.Drawing.Size(64, 22);
			this.brightnessBackground.TabIndex = 57;
			// 
			// transparentLabel1
			// 
			this.transparentLabel1.DatabaseKey = "FormSelectFaces.FacesRetouched";
			this.transparentLabel1.Font = new System.Drawing.Font("Arial", 10F);
			this.transparentLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Details2;
			this.transparentLabel1.ForeColor = System.Drawing.Color.Black;
			this.transparentLabel1.IdentifierForControl = null;
			this.transparentLabel1.Location = new System.Drawing.Point(732, 657);
			this.transparentLabel1.Name = "transparentLabel1";
			this.transparentLabel1.Size = new System.Drawing.Size(156, 48);
			this.transparentLabel1.StaticContentControl = true;
			this.transparentLabel1.TabIndex = 58;
			this.transparentLabel1.Text = "transparentLabel1";
			this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.transparentLabel1.TextAlignLocked = false;
			this.transparentLabel1.TextColorKey = null;
			this.transparentLabel1.TextDatabaseKey = "FormSelectFaces.FacesRetouched";
			this.transparentLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Details2;
			this.transparentLabel1.TextMargin = 0;
			this.transparentLabel1.TextOpacity = 255;
			this.transparentLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
			this.transparentLabel1.TextUseParentText = true;
			this.transparentLabel1.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// FormSelectFaces
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.transparentLabel1);
			this.Controls.Add(this.facesRetouchedValue);
			this.Controls.Add(this.brightnessBackground);
			this.Controls.Add(this.imaViewer1);
			this.Controls.Add(this.imageBox1);
			this.Name = "FormSelectFaces";
			this.Controls.SetChildIndex(this.imageBox1, 0);
			this.Controls.SetChildIndex(this.imaViewer1, 0);
			this.Controls.SetChildIndex(this.brightnessBackground, 0);
			this.Controls.SetChildIndex(this.facesRetouchedValue, 0);
			this.Controls.SetChildIndex(this.transparentLabel1, 0);
			this.ResumeLayout(false);

		}
		#endregion Form Design Code

		#region Action Key Overrides
		/// <summary>
		/// Default property for toggling the action button.
		/// </summary>
		public bool ActionVisible
		{
			get { return true; }
		}

		/// <summary>
		/// Key for ForwardBitmap to use as the graphic image for this form.
		/// </summary>
		public string  ActionGraphicKey
		{
			get {return "Navigate.Action.Done";}
		}

		/// <summary>
		/// Resource Manager key for the right action button's text (Continue).  
		/// </summary>
		public string ActionTextKey
		{
			get {return "Common.Continue";}
		}

		public override bool ActionEnabled { get; set; }
		
		/// <summary>
		/// This method is called by the controller when the current Enablers change e.g. NewEnablersSet has been called.
		/// Calls should be made to ActionEnabled, ButtonEnabled, and FunctionEnabled for all relevant controls.
		/// Any *Enabled variables that are reset to true here can also be reset by NewEnablersSet without the need for a call to this method.
		/// </summary> 
		public void KioskViewUpdateActionEnabled()
		{
			// do nothing
		}
		#endregion // Action Key Overrides

		#region IKioskViewTransition Members
		public void KioskViewActivated()
		{
		    MessageTextKey = @"FormRetouchFace.ProcessingMessage";
		    ActionEnabled = false;

            imaViewer1.Visible = false;

            MyController.EnteringForm();
            MyController.BatchCapturePreviewMode = _batchCapturePreviewMode;
            // explicitly do deselect - this will be done by the inner core, but we want
            // the list of faces to show all features and not be limited to a selected
            // person
            MyController.DeselectFace();

            // the message that the operation will take a long time needs to show up,
            // hence the delay
            _delayActivateTimer = new Timer();
            _delayActivateTimer.Tick += _delayActivateTimer_Tick;

            // start with a delay - force it to be more than 1
            _delayActivateTimer.Interval = 100;
            _delayActivateTimer.Start();
			
		}

		protected override bool VerifyPrevious()
		{
		    if (MyController.FacesRetouched() > 0)
		    {
                // verify discard changes
                if (ShowDiscardChangesWarning() == false)
                {
                    return false;
                }
		    }

		    return true;
		}

		public void KioskViewRemoved()
		{
			
		}
		#endregion // IKioskViewTransition Members

		private void _delayActivateTimer_Tick(object sender, EventArgs e)
		{
		    if (_delayActivateTimer == null)
		    {
                return;
		    }

            // we don't need it anymore
            DisposeTimer();

            MyController.GetFaceROIs();

            ActionEnabled = true;
            ConfigureContainerGuiElements();

            int fromRetouching = MyController.FromRetouching();
            int facesRetouched = MyController.FacesRetouched();
            if (fromRetouching == 1)
            {
                AudioKey = @"FormSelectFaces_NextFace.Audio";
                PlayAudio();
                // fresh retouch job, for this asset
                if (facesRetouched == 1)
                {
                    MessageTextKey = @"FormSelectFaces.YouLookMarvelous";
                }
                else if (facesRetouched == 2)
                {
                    MessageTextKey = @"FormSelectFaces.NicePicture";
                }
                else if (facesRetouched > 2)
                {
                    MessageTextKey = @"FormSelectFaces.EveryoneLooksGreat";
                }
                else
                {
                    AudioKey = @"FormSelectFaces.Audio";
                    MessageTextKey = @"FormSelectFaces.Message";
                }
            }
            else
            {
                AudioKey = @"FormSelectFaces.Audio";
                MessageTextKey = @"FormSelectFaces.Message";
            }

            facesRetouchedValue.Text = facesRetouched.ToString();
            facesRetouchedValue.Update();
            RenderCurrentImage();

            PlayAudio();

        }

        private FormSelectFacesController MyController
        {
            get { return (FormSelectFacesController)(Controller); }
        }

        private void DisposeTimer()
        {
            if (_delayActivateTimer == null)
            {
                return;
            }

            _delayActivateTimer.Stop();
            _delayActivateTimer.Tick -= _delayActivateTimer_Tick;
            _delayActivateTimer.Dispose();
            _delayActivateTimer = null;
        }

        private void RenderCurrentImage()
        {
            try
            {
                _lastRendered = null;
                var toRender = MyController.AccessCurrentImage();
                if (toRender != null)
                {
                    // avoid re-rendering the same one if is the object is in the editor
                    if ((null == _lastRendered) || (false == object.ReferenceEquals(toRender, _lastRendered)))
                    {
                        // this will call the device interface(s) to render the image to the display
                        _lastRendered = toRender;
                        imaViewer1.Render("FormSelectFaces", toRender, ImageSize.Screen, null);
                    }
                    imaViewer1.Visible = true;
                }
                else
                {
                    // null returned
                    m_EventLogger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, @"RenderCurrentImage - the IRenderable object returned from the AccessCurrentImage() method was null");
                }
            }
            catch (Exception e)
            {
                m_EventLogger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, e.Message);
            }
        }

        protected bool ShowDiscardChangesWarning()
        {
            var dialog = new KioskMessageBox();

            dialog.ButtonDatabaseKeys = @"Dialog.Button.OK,Common.SmallRedCancel";
            dialog.LabelDatabaseKeys = @"FormBatchSelectTN.BackupYes,FormBatchSelectTN.BackupNo";
            dialog.AutoDismissButtonIndex = 0;
            dialog.AutoDismissSeconds = 0;
            dialog.MessageDatabaseKey = @"FormBatchSelectTN.LoseChangesWarning";
            dialog.BackgroundDatabaseKey = @"Dialog.Background.Alert";
            dialog.Owner = this;
            dialog.ShowDialog();
            return (0 == dialog.ButtonPressed);
        }

        private void imaViewer1_MouseDown(object sender, MouseEventArgs e)
        {
            int index = MyController.ConvertClickToFaceIndex(e.X, e.Y, imaViewer1.Width, imaViewer1.Height);
            if (index >= 0)
            {
                // a face button was hit
                MyController.HandleAction();
            }
            else
            {
                // tell the person they missed
                KioskMessageBox messageBox = new KioskMessageBox();
                messageBox.TextColor = System.Drawing.Color.White;
                messageBox.LabelDatabaseKeys = @"Common.OK";
                messageBox.ButtonDatabaseKeys = @"Dialog.Button.OK";
                messageBox.MessageDatabaseKey = @"FACE_NOT_FOUND_DIALOG";
                messageBox.BackgroundDatabaseKey = @"Dialog.Background.Alert";
                messageBox.ShowDialog();
                messageBox.Dispose();
                messageBox = null;

                MyController.ManualFaceSelectButtonClicked();
            }
        }
	}
}
