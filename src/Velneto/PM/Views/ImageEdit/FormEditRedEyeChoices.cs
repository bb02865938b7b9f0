/*
 * Shows a kiosk screen with a red-eye preview and lets the user accept and finish, accept and
 * continue, or reject the change. On activation the form hides its controls, notifies the
 * controller, subscribes to PreviewReady, starts editing, and arms a single-shot 200 ms timer. The
 * timer tick shows a progress dialog and asks the controller for a preview sized to the viewer's
 * longer side. The PreviewReady callback may arrive on another thread, so it is moved onto the UI
 * thread before it closes the dialog and either shows the preview or takes the reject path. The
 * _rendering flag blocks Done, Previous and Start Over until that callback has run.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.Views.ImageEdit;

namespace Velneto.PM.Views.ImageEdit
{
	public class FormEditRedEyeChoices : KioskEditFormBase, IKioskViewTransition, IKioskActionSettings
	{
		public static readonly int PreviewMaxDimension = 652;
		public delegate void PreviewReadyHandler( Image img );

		/// <summary>
		/// Contract the form drives. PreviewReady must eventually fire after NeedPreviewImage, or
		/// the form stays in its rendering state.
		/// </summary>
		public interface IController
		{
			int NumberOfDefects
			{
				get;
			}

			void EnteringForm();
			ViewChange ShouldShowForm();
			void BeginEditing();
			void EndEditing( bool commit );

			void AcceptAndDoneButtonPressed();
			void AcceptAndDoMoreButtonPressed();
			void RejectAndDoMoreButtonPressed();

			void NeedPreviewImage( int maxDimension );

			event PreviewReadyHandler PreviewReady;
		}
		public class DummyController : KioskFormController, IController
		{
			private PreviewReadyHandler _previewReady;
			public DummyController( Navigator navigator ) : base( navigator )
			{
			}

			public event PreviewReadyHandler PreviewReady
			{
				add
				{
					// Lock-free subscribe. It combines delegates and retries CompareExchange until
					// no other thread has replaced _previewReady between the read and the write.
					PreviewReadyHandler handler = _previewReady;
					PreviewReadyHandler assumed = null;
					do
					{
						assumed = handler;
						PreviewReadyHandler newHandler = (PreviewReadyHandler)Delegate.Combine( assumed, value );
						handler = System.Threading.Interlocked.CompareExchange<PreviewReadyHandler>( ref _previewReady, newHandler, assumed );
					} 
					while ( handler != assumed );
				}
				remove
				{
					PreviewReadyHandler handler = _previewReady;
					PreviewReadyHandler assumed = null;
					do
					{
						assumed = handler;
						PreviewReadyHandler newHandler = (PreviewReadyHandler)Delegate.Remove( assumed, value );
						handler = System.Threading.Interlocked.CompareExchange<PreviewReadyHandler>( ref _previewReady, newHandler, assumed );
					} 
					while ( handler != assumed );
				}
			}

			public int NumberOfDefects
			{
				get
				{
					// Reporting one defect keeps MyController_PreviewReady on the branch that
					// shows the preview.
					return 1;
				}
			}

			public void EnteringForm()
			{}

			public ViewChange ShouldShowForm()
			{
				return ViewChange.Update;
			}
			public void BeginEditing()
			{}
			public void EndEditing( bool commit )
			{}

			public void AcceptAndDoneButtonPressed()
			{}
			public void AcceptAndDoMoreButtonPressed()
			{}
			public void RejectAndDoMoreButtonPressed()
			{}

			public void NeedPreviewImage( int maxDimension )
			{}

			public void RaisePreviewReady()
			{
				// Raises the event with a null image, which the form accepts and assigns to the
				// viewer.
				if ( _previewReady != null )
					_previewReady( null );
			}
		}

		#region member data

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;
		private LoggingHelper _logger;

		private ImaViewer previewViewer;
		private ImageBox previewBackground;

		private TransparentLabel acceptAndDoMoreLabel;
		private ImageButton acceptAndDoMoreButton;
		private TransparentLabel rejectAndDoMoreLabel;
		private ImageButton rejectAndDoMoreButton;

		private TransparentLabel informationMessage;
		private Velneto.RetailPlatform.Media.IMediaSupport _mm = Velneto.RetailPlatform.Media.MediaSupport.Instance;

		private DummyController _dummy;

		private Timer _renderTimer;

		private bool _rendering;
		/// <summary>
		/// One cached delegate instance, so the same object is added on activation and removed in
		/// RemoveCallbackHandlers.
		/// </summary>
		private PreviewReadyHandler _previewReady;
		private RenderProgressDialog _renderProgressDialog;
		
		#endregion

		#region dispose and init comopnent
		public FormEditRedEyeChoices( ViewSettings viewSettings ) : base( viewSettings )
		{
			InitializeComponent();
			_logger = new LoggingHelper( "FormEditRedEyeChoices" );
			_previewReady = new PreviewReadyHandler( MyController_PreviewReady );
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.previewViewer = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
			this.previewBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.acceptAndDoMoreLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.acceptAndDoMoreButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.rejectAndDoMoreLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.rejectAndDoMoreButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.informationMessage = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.SuspendLayout();
			// 
			// previewViewer
			// 
			this.previewViewer.BackColor = System.Drawing.Color.SteelBlue;
			this.previewViewer.Font = new System.Drawing.Font( "Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)( 0 )) );
			this.previewViewer.ForeColor = System.Drawing.Color.White;
			this.previewViewer.Location = new System.Drawing.Point( 48, 128 );
			this.previewViewer.Name = "previewViewer";
			this.previewViewer.Text = "previewViewer";
			this.previewViewer.Size = new System.Drawing.Size( 612, 612 );
			this.previewViewer.TabIndex = 10;
			// 
			// previewBackground
			// 
			this.previewBackground.DatabaseKey = "FormEditZoomCrop.LargeViewerBackground";
			this.previewBackground.Location = new System.Drawing.Point( 0, 81 );
			this.previewBackground.Name = "previewBackground";
			this.previewBackground.Size = new System.Drawing.Size( 702, 679 );
			this.previewBackground.TabIndex = 11;
			// 
			// acceptAndDoMoreLabel
			// 
			this.acceptAndDoMoreLabel.DatabaseKey = "FormEditRedEyeChoices.AcceptAndDoMore";
			this.acceptAndDoMoreLabel.Font = new System.Drawing.Font( "Arial", 10F );
			this.acceptAndDoMoreLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Title;
			this.acceptAndDoMoreLabel.ForeColor = System.Drawing.Color.White;
			this.acceptAndDoMoreLabel.Location = new System.Drawing.Point( 739, 336 );
			this.acceptAndDoMoreLabel.Name = "acceptAndDoMoreLabel";
			this.acceptAndDoMoreLabel.Size = new System.Drawing.Size( 112, 120 );
			this.acceptAndDoMoreLabel.TabIndex = 15;
			this.acceptAndDoMoreLabel.Text = "acceptAndDoMoreLabel";
			this.acceptAndDoMoreLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.acceptAndDoMoreLabel.TextAlignLocked = false;
			this.acceptAndDoMoreLabel.TextColorKey = null;
			this.acceptAndDoMoreLabel.TextDatabaseKey = "FormEditRedEyeChoices.AcceptAndDoMore";
			this.acceptAndDoMoreLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Title;
			this.acceptAndDoMoreLabel.TextMargin = 0;
			this.acceptAndDoMoreLabel.TextOpacity = 255;
			this.acceptAndDoMoreLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.acceptAndDoMoreLabel.TextUseParentText = true;
			this.acceptAndDoMoreLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// acceptAndDoMoreButton
			// 
			this.acceptAndDoMoreButton.DatabaseKey = "Edit.RedEye";
			this.acceptAndDoMoreButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
			this.acceptAndDoMoreButton.Hilighted = false;
			this.acceptAndDoMoreButton.Location = new System.Drawing.Point( 756, 248 );
			this.acceptAndDoMoreButton.Name = "acceptAndDoMoreButton";
			this.acceptAndDoMoreButton.Size = new System.Drawing.Size( 79, 79 );
			this.acceptAndDoMoreButton.TabIndex = 14;
			this.acceptAndDoMoreButton.Text = "acceptAndDoMoreButton";
			this.acceptAndDoMoreButton.TextAlignLocked = false;
			this.acceptAndDoMoreButton.TextColorKey = null;
			this.acceptAndDoMoreButton.TextDatabaseKey = null;
			this.acceptAndDoMoreButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
			this.acceptAndDoMoreButton.TextMargin = 0;
			this.acceptAndDoMoreButton.TextOpacity = 255;
			this.acceptAndDoMoreButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.acceptAndDoMoreButton.TextUseParentText = false;
			this.acceptAndDoMoreButton.Trimming = System.Drawing.StringTrimming.Word;
			this.acceptAndDoMoreButton.Click += new System.EventHandler( this.acceptAndDoMoreButton_Click );
			// 
			// rejectAndDoMoreLabel
			// 
			this.rejectAndDoMoreLabel.DatabaseKey = "FormEditRedEyeChoices.RejectAndDoMore";
			this.rejectAndDoMoreLabel.Font = new System.Drawing.Font( "Arial", 10F );
			this.rejectAndDoMoreLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Title;
			this.rejectAndDoMoreLabel.ForeColor = System.Drawing.Color.White;
			this.rejectAndDoMoreLabel.Location = new System.Drawing.Point( 877, 336 );
			this.rejectAndDoMoreLabel.Name = "rejectAndDoMoreLabel";
			this.rejectAndDoMoreLabel.Size = new System.Drawing.Size( 128, 120 );
			this.rejectAndDoMoreLabel.TabIndex = 17;
			this.rejectAndDoMoreLabel.Text = "rejectAndDoMoreLabel";
			this.rejectAndDoMoreLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.rejectAndDoMoreLabel.TextAlignLocked = false;
			this.rejectAndDoMoreLabel.TextColorKey = null;
			this.rejectAndDoMoreLabel.TextDatabaseKey = "FormEditRedEyeChoices.RejectAndDoMore";
			this.rejectAndDoMoreLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Title;
			this.rejectAndDoMoreLabel.TextMargin = 0;
			this.rejectAndDoMoreLabel.TextOpacity = 255;
			this.rejectAndDoMoreLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.rejectAndDoMoreLabel.TextUseParentText = true;
			this.rejectAndDoMoreLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// rejectAndDoMoreButton
			// 
			this.rejectAndDoMoreButton.DatabaseKey = "FormEditRedEyeChoices.CancelRedEye";
			this.rejectAndDoMoreButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
			this.rejectAndDoMoreButton.Hilighted = false;
			this.rejectAndDoMoreButton.Location = new System.Drawing.Point( 901, 248 );
			this.rejectAndDoMoreButton.Name = "rejectAndDoMoreButton";
			this.rejectAndDoMoreButton.Size = new System.Drawing.Size( 79, 79 );
			this.rejectAndDoMoreButton.TabIndex = 16;
			this.rejectAndDoMoreButton.Text = "rejectAndDoMoreButton";
			this.rejectAndDoMoreButton.TextAlignLocked = false;
			this.rejectAndDoMoreButton.TextColorKey = null;
			this.rejectAndDoMoreButton.TextDatabaseKey = null;
			this.rejectAndDoMoreButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
			this.rejectAndDoMoreButton.TextMargin = 0;
			this.rejectAndDoMoreButton.TextOpacity = 255;
			this.rejectAndDoMoreButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.rejectAndDoMoreButton.TextUseParentText = false;
			this.rejectAndDoMoreButton.Trimming = System.Drawing.StringTrimming.Word;
			this.rejectAndDoMoreButton.Click += new System.EventHandler( this.rejectAndDoMoreButton_Click );
			// 
			// informationMessage
			// 
			this.informationMessage.DatabaseKey = "FormEditRedEyeChoices.InformationMessage";
			this.informationMessage.Font = new System.Drawing.Font( "Arial", 10F );
			this.informationMessage.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Info;
			this.informationMessage.ForeColor = System.Drawing.Color.White;
			this.informationMessage.Location = new System.Drawing.Point( 48, 96 );
			this.informationMessage.Name = "informationMessage";
			this.informationMessage.Size = new System.Drawing.Size( 612, 24 );
			this.informationMessage.TabIndex = 18;
			this.informationMessage.Text = "transparentLabel1";
			this.informationMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.informationMessage.TextAlignLocked = false;
			this.informationMessage.TextColorKey = "ImageCell.Filename";
			this.informationMessage.TextDatabaseKey = "FormEditRedEyeChoices.InformationMessage";
			this.informationMessage.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Info;
			this.informationMessage.TextMargin = 0;
			this.informationMessage.TextOpacity = 255;
			this.informationMessage.TextTrimming = System.Drawing.StringTrimming.Word;
			this.informationMessage.TextUseParentText = true;
			this.informationMessage.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// FormEditRedEyeChoices
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size( 5, 13 );
			this.ClientSize = new System.Drawing.Size( 1024, 768 );
			this.Controls.Add( this.informationMessage );
			this.Controls.Add( this.rejectAndDoMoreLabel );
			this.Controls.Add( this.rejectAndDoMoreButton );
			this.Controls.Add( this.acceptAndDoMoreLabel );
			this.Controls.Add( this.acceptAndDoMoreButton );
			this.Controls.Add( this.previewViewer );
			this.Controls.Add( this.previewBackground );
			this.MessageTextKey = "FormEditRedEyeChoices.Message";
			this.Name = "FormEditRedEyeChoices";
			this.ShowInTaskbar = false;
			this.Text = "FormEditRedEyeChoices";
			this.Controls.SetChildIndex( this.previewBackground, 0 );
			this.Controls.SetChildIndex( this.previewViewer, 0 );
			this.Controls.SetChildIndex( this.acceptAndDoMoreButton, 0 );
			this.Controls.SetChildIndex( this.acceptAndDoMoreLabel, 0 );
			this.Controls.SetChildIndex( this.rejectAndDoMoreButton, 0 );
			this.Controls.SetChildIndex( this.rejectAndDoMoreLabel, 0 );
			this.Controls.SetChildIndex( this.informationMessage, 0 );
			this.ResumeLayout( false );

		}
		#endregion

		// IKioskViewTransition overrides
		public void KioskViewActivated()
		{
			_rendering = false;
			// Controls stay hidden until the preview arrives; MyController_PreviewReady shows them
			// again.
			ShowControls( false );

			MyController.EnteringForm();
			// Subscribes before the render request is made in the timer tick, so the result is not
			// missed.
			MyController.PreviewReady += _previewReady;
			MyController.BeginEditing();
			RenderCurrentImage();
		}

		// KioskEditFormBase overrides
		public override ViewChange InitializeKioskFormView()
		{
			return MyController.ShouldShowForm();
		}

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

		public string ActionTextKey
		{
			get
			{
				return "Common.Done";
			}
		}
		#endregion

		public override void HandleAction()
		{
			// Ignored while a preview is pending. This stops navigation that would leave the
			// progress dialog and subscription behind.
			if ( _rendering )
				return;
			RemoveCallbackHandlers();
			MyController.AcceptAndDoneButtonPressed();
		}

		public override void HandlePrevious()
		{
			if ( _rendering )
				return;
			base.HandlePrevious();
		}

		public override bool HandleStartOver()
		{
			if ( _rendering )
				return false;
			return base.HandleStartOver();
		}

		private void RenderCurrentImage()
		{
			try
			{
				_rendering = true;
				// The request is not sent here. It is made on the first tick, about 200 ms later,
				// and _rendering stays true until PreviewReady is handled.
				RenderTimer.Start();
			}
			catch ( Exception ex )
			{
				_logger.LogErr( "Exception occurred in FormEditRedEyeChoices.RenderCurrentImage() : {0}.", ex.ToString() );
				KioskMessageBox message = new KioskMessageBox();
				message.TextColor = Color.White;
				message.LabelDatabaseKeys = "Common.OK";
				message.ButtonDatabaseKeys = "Dialog.Button.OK";
				message.MessageDatabaseKey = "CANNOT_DISPLAY_IMAGE";
				message.BackgroundDatabaseKey = "Dialog.Background.Alert";
				message.ShowDialog();
				message.Dispose();
				message = null;

				_rendering = false;
			}
		}

		private Timer RenderTimer
		{
			get
			{
				// Creates the timer lazily. The setter only handles null, which stops, unhooks and
				// disposes the timer; non-null values are ignored.
				lock ( this )
				{
					if ( _renderTimer == null )
					{
						_renderTimer = new Timer();
						_renderTimer.Interval = 200;
						_renderTimer.Tick += new EventHandler( _renderTimer_Tick );
					}
					return _renderTimer;
				}
			}
			set
			{
				lock ( this )
				{
					if ( value == null )
					{
						if ( _renderTimer != null )
						{
							_renderTimer.Stop();
							_renderTimer.Tick -= new EventHandler( _renderTimer_Tick );
							_renderTimer.Dispose();
							_renderTimer = null;
						}
					}
				}
			}
		}

		private void _renderTimer_Tick( object sender, EventArgs e )
		{
			// Tearing the timer down first makes the tick run once. A later RenderCurrentImage
			// call builds a fresh timer through the getter.
			RenderTimer = null;
			Cursor.Current = Cursors.WaitCursor;


			_renderProgressDialog = new RenderProgressDialog();
			_mm.PlayAudio( _mm.GetMultiMedia( "Common.PleaseWait" ), Velneto.RetailPlatform.Media.AudioCategory.Message );
			_renderProgressDialog.ShowThisDialog();
			// Passes the larger viewer side. For the 612x612 viewer this is 612.
			MyController.NeedPreviewImage( previewViewer.Height > previewViewer.Width ? previewViewer.Height : previewViewer.Width );
		}

		private IController MyController
		{
			get
			{
				// Uses the dummy only in debug mode with no real controller. Otherwise a
				// controller that does not implement IController yields null.
				if ( Controller == null && DebugMode )
				{
					if ( _dummy == null )
						_dummy = new DummyController( null );
					return _dummy;
				}
				return Controller as IController;
			}
		}

		void MyController_PreviewReady( Image img )
		{
			// Re-posts itself to the UI thread, because the controller may raise the event from a
			// worker thread.
			if ( this.InvokeRequired )
			{
				BeginInvoke( new PreviewReadyHandler( MyController_PreviewReady ), new object[] { img } );
				return;
			}

			// Relies on the dialog that the timer tick created before requesting the preview.
			_renderProgressDialog.HideThisDialog();
			_renderProgressDialog.Dispose();
			_renderProgressDialog = null;
			Cursor.Current = Cursors.Default;

			// With no defects found, nothing is shown. The image is discarded, and the form
			// follows the same path as the reject button.
			if ( MyController.NumberOfDefects < 1 )
			{
				if ( img != null )
				{
					img.Dispose();
					img = null;
				}
				RemoveCallbackHandlers();
				MyController.RejectAndDoMoreButtonPressed();
			}
			else
			{
				previewViewer.PreRenderedImageSource = img;
				ShowControls( true );
				PlayAudio();

				if ( img != null )
				{
					img.Dispose();
					img = null;
				}
			}
			// Cleared last, so navigation stays blocked until the preview outcome is fully
			// applied.
			_rendering = false;
		}

		protected override bool VerifyPrevious()
		{
			bool result = base.VerifyPrevious();

			// Unsubscribes only when the base class allows going back; otherwise the form stays
			// subscribed for a later preview.
			if( result )
			{
				RemoveCallbackHandlers();
			}
		
			return result;
		}

		private void acceptAndDoMoreButton_Click( object sender, EventArgs e )
		{
			// Unsubscribes before notifying the controller, so a later PreviewReady from the
			// controller does not reach this form.
			RemoveCallbackHandlers();
			MyController.AcceptAndDoMoreButtonPressed();
		}

		private void rejectAndDoMoreButton_Click( object sender, EventArgs e )
		{
			RemoveCallbackHandlers();
			MyController.RejectAndDoMoreButtonPressed();
		}

		private void ShowControls( bool showThem )
		{
			previewBackground.Visible = showThem;
			previewViewer.Visible = showThem;
			acceptAndDoMoreButton.Visible = showThem;
			acceptAndDoMoreLabel.Visible = showThem;
			rejectAndDoMoreButton.Visible = showThem;
			rejectAndDoMoreLabel.Visible = showThem;
			informationMessage.Visible = showThem;
			// Also toggles the base-class button platform and message area along with this form's
			// own controls.
			ButtonPlatformVisible = showThem;

			MessageVisible = showThem;
		}

		private void RemoveCallbackHandlers()
		{
			// Removes the same cached instance that KioskViewActivated added.
			MyController.PreviewReady -= _previewReady;
		}
	}
}
