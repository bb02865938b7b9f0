/*
 * Runs a kiosk dialog that offers up to two favourite enlargement sizes, or a show-me choice,
 * beside a thumbnail of the customer's image, with a continue button and an optional auto-dismiss.
 * The constructor reads the dialog's title, keys, text colour and timeout from navigator
 * attributes. Each activation tells the controller it is entering, substitutes message arguments
 * into the label, rebuilds the buttons and starts the timer. Every button handler and the timer
 * tick stop the timer before calling the controller, so a pending tick cannot also fire
 * ContinuePressed after a press.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Media;

using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;
using Velneto.PM.GUIComponentsXL;

using Gui = Velneto.RetailPlatform.Gui;

namespace Velneto.PM.Views.Preview
{
	/// <summary>
	/// Summary description for FormEnlargementsDialog.
	/// </summary>
	public class FormEnlargementsDialogXL : KioskFormBaseXL, IKioskActionSettings, IKioskViewTransition
	{
		private readonly Velneto.RetailPlatform.Logging.LoggingHelper mLog
			= new Velneto.RetailPlatform.Logging.LoggingHelper("FormEnlargementsDialog");
		
		private Gui.WinForm.TransparentLabel messageLabel;

		private Gui.WinForm.BorderPanel ProgressBkgnd;

		private Color mTextColor = Color.Black;

		private ViewSettings mViewSettings;
		private string mContinueButtonKey;
		private string mContinueLabelKey;
		/// <summary>
		/// Holds the label's unsubstituted message key, captured on the first activation.
		/// </summary>
		private string mMessageKey = null;

		private System.Windows.Forms.Timer mAutoDismissTimer;
		/// <summary>
		/// Zero, the value when AutoDismissSeconds is absent or empty, turns auto-dismiss off.
		/// </summary>
		private int mAutoDismissSeconds;
		private Gui.WinForm.ImaViewer imaViewer1;

		private Gui.WinForm.ImaViewer imaViewer2;
		private Gui.WinForm.ImageBox imageBox1;
		private Gui.WinForm.ImageButtonWithLabel favorite1Button;
		private Gui.WinForm.ImageButtonWithLabel favorite2Button;

        private Gui.WinForm.ImageButtonWithLabel continueButton;

		private FormEnlargementsDialogXL.DummyController _dummy;

		private System.ComponentModel.Container components = null;

		public FormEnlargementsDialogXL( ViewSettings viewSettings )
			: base( viewSettings )
		{
			InitializeComponent();

			this.ButtonPlatformVisible = false;

			mViewSettings = viewSettings;

			// Each attribute is optional; an empty value keeps the designer's setting.
			string dlgName = mViewSettings.Navigator.GetAttribute( "DialogName", "" );
			if ( dlgName != null && dlgName.Length > 0 )
			{
				this.Text = dlgName;
			}

			mContinueButtonKey = mViewSettings.Navigator.GetAttribute( "ContinueButtonDatabaseKey", "" );
			mContinueLabelKey = mViewSettings.Navigator.GetAttribute( "ContinueLabelDatabaseKey", "" );
			
			string messageStringKey = mViewSettings.Navigator.GetAttribute( "MessageDatabaseKey", "" );
			if ( messageStringKey != null && messageStringKey.Length > 0 )
			{
				messageLabel.DatabaseKey = messageStringKey;
			}

			string backgroundImageKey = mViewSettings.Navigator.GetAttribute( "BackgroundDatabaseKey", "" );
			if ( backgroundImageKey != null && backgroundImageKey.Length > 0 )
			{
				ProgressBkgnd.DatabaseKey = backgroundImageKey;
			}

			string colorText = mViewSettings.Navigator.GetAttribute( "TextColor", "" );
			if ( colorText != null && colorText.Length > 0 )
			{
				mTextColor = Color.FromName( colorText );
			}
			messageLabel.ForeColor = mTextColor;

			string autoDismissSecs = mViewSettings.Navigator.GetAttribute( "AutoDismissSeconds", "" );
			if ( autoDismissSecs != null && autoDismissSecs.Length > 0 )
			{
				// int.Parse throws on a non-numeric value, so a malformed AutoDismissSeconds
				// attribute makes construction fail.
				mAutoDismissSeconds = int.Parse( autoDismissSecs );
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Each SetChildIndex call moves its control to index 0, the top of the z-order, and pushes
		/// the earlier ones back. The continue button therefore ends in front, and the background
		/// panel ends behind every other control.
		/// </summary>
		private void InitializeComponent()
		{
            this.messageLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.ProgressBkgnd = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.imaViewer1 = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.imaViewer2 = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.imageBox1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.favorite1Button = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.favorite2Button = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.continueButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.SuspendLayout();
            // 
            // messageLabel
            // 
            this.messageLabel.DatabaseKey = "";
            this.messageLabel.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.messageLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Minimum;
            this.messageLabel.ForeColor = System.Drawing.Color.White;
            this.messageLabel.IdentifierForControl = null;
            this.messageLabel.Location = new System.Drawing.Point(421, 385);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new System.Drawing.Size(1078, 72);
            this.messageLabel.StaticContentControl = true;
            this.messageLabel.TabIndex = 1;
            this.messageLabel.Text = "messageLabel";
            this.messageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.messageLabel.TextAlignLocked = false;
            this.messageLabel.TextColorKey = null;
            this.messageLabel.TextDatabaseKey = "";
            this.messageLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Minimum;
            this.messageLabel.TextMargin = 0;
            this.messageLabel.TextOpacity = 255;
            this.messageLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.messageLabel.TextUseParentText = true;
            this.messageLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // ProgressBkgnd
            // 
            this.ProgressBkgnd.DatabaseKey = "Dialog.Background.Question";
            this.ProgressBkgnd.Location = new System.Drawing.Point(295, 358);
            this.ProgressBkgnd.Name = "ProgressBkgnd";
            this.ProgressBkgnd.Size = new System.Drawing.Size(1330, 452);
            this.ProgressBkgnd.TabIndex = 7;
            // 
            // imaViewer1
            // 
            this.imaViewer1.BackColor = System.Drawing.Color.SteelBlue;
            this.imaViewer1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.imaViewer1.ForeColor = System.Drawing.Color.White;
            this.imaViewer1.Location = new System.Drawing.Point(790, 524);
            this.imaViewer1.Name = "imaViewer1";
            this.imaViewer1.Size = new System.Drawing.Size(104, 104);
            this.imaViewer1.TabIndex = 8;
            // 
            // imaViewer2
            // 
            this.imaViewer2.BackColor = System.Drawing.Color.SteelBlue;
            this.imaViewer2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.imaViewer2.ForeColor = System.Drawing.Color.White;
            this.imaViewer2.Location = new System.Drawing.Point(1027, 474);
            this.imaViewer2.Name = "imaViewer2";
            this.imaViewer2.Size = new System.Drawing.Size(154, 154);
            this.imaViewer2.TabIndex = 9;
            // 
            // imageBox1
            // 
            this.imageBox1.DatabaseKey = "EnlargementsDialog.EnlargementArrow";
            this.imageBox1.IdentifierForControl = "EnlargementsDialog.EnlargementArrow";
            this.imageBox1.Location = new System.Drawing.Point(911, 489);
            this.imageBox1.Name = "imageBox1";
            this.imageBox1.Size = new System.Drawing.Size(99, 58);
            this.imageBox1.StaticContentControl = false;
            this.imageBox1.TabIndex = 10;
            // 
            // favorite1Button
            // 
            this.favorite1Button.ButtonSize = new System.Drawing.Size(50, 50);
            this.favorite1Button.Checked = false;
            this.favorite1Button.DatabaseKey = "";
            this.favorite1Button.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Minimum;
            this.favorite1Button.Hilighted = false;
            this.favorite1Button.IdentifierForControl = null;
            this.favorite1Button.Location = new System.Drawing.Point(653, 634);
            this.favorite1Button.Name = "favorite1Button";
            this.favorite1Button.SecureLogging = false;
            this.favorite1Button.Size = new System.Drawing.Size(150, 153);
            this.favorite1Button.StaticContentControl = true;
            this.favorite1Button.TabIndex = 17;
            this.favorite1Button.Text = "favorite1Button";
            this.favorite1Button.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.favorite1Button.TextAlignLocked = false;
            this.favorite1Button.TextColorKey = "Form.SmallButtonLabel";
            this.favorite1Button.TextDatabaseKey = null;
            this.favorite1Button.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Minimum;
            this.favorite1Button.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.favorite1Button.TextMargin = 0;
            this.favorite1Button.TextOpacity = 255;
            this.favorite1Button.TextTrimming = System.Drawing.StringTrimming.Word;
            this.favorite1Button.TextUseParentText = false;
            this.favorite1Button.Trimming = System.Drawing.StringTrimming.Word;
            this.favorite1Button.UseVisualStyleBackColor = true;
            // 
            // favorite2Button
            // 
            this.favorite2Button.ButtonSize = new System.Drawing.Size(50, 50);
            this.favorite2Button.Checked = false;
            this.favorite2Button.DatabaseKey = "";
            this.favorite2Button.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Minimum;
            this.favorite2Button.Hilighted = false;
            this.favorite2Button.IdentifierForControl = null;
            this.favorite2Button.Location = new System.Drawing.Point(885, 634);
            this.favorite2Button.Name = "favorite2Button";
            this.favorite2Button.SecureLogging = false;
            this.favorite2Button.Size = new System.Drawing.Size(150, 153);
            this.favorite2Button.StaticContentControl = true;
            this.favorite2Button.TabIndex = 18;
            this.favorite2Button.Text = "favorite2Button";
            this.favorite2Button.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.favorite2Button.TextAlignLocked = false;
            this.favorite2Button.TextColorKey = "Form.SmallButtonLabel";
            this.favorite2Button.TextDatabaseKey = null;
            this.favorite2Button.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Minimum;
            this.favorite2Button.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.favorite2Button.TextMargin = 0;
            this.favorite2Button.TextOpacity = 255;
            this.favorite2Button.TextTrimming = System.Drawing.StringTrimming.Word;
            this.favorite2Button.TextUseParentText = false;
            this.favorite2Button.Trimming = System.Drawing.StringTrimming.Word;
            this.favorite2Button.UseVisualStyleBackColor = true;
            // 
            // continueButton
            // 
            this.continueButton.ButtonSize = new System.Drawing.Size(50, 50);
            this.continueButton.Checked = false;
            this.continueButton.DatabaseKey = "";
            this.continueButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Minimum;
            this.continueButton.Hilighted = false;
            this.continueButton.IdentifierForControl = null;
            this.continueButton.Location = new System.Drawing.Point(1117, 634);
            this.continueButton.Name = "continueButton";
            this.continueButton.SecureLogging = false;
            this.continueButton.Size = new System.Drawing.Size(150, 153);
            this.continueButton.StaticContentControl = true;
            this.continueButton.TabIndex = 19;
            this.continueButton.Text = "continueButton";
            this.continueButton.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.continueButton.TextAlignLocked = false;
            this.continueButton.TextColorKey = "Form.SmallButtonLabel";
            this.continueButton.TextDatabaseKey = null;
            this.continueButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Minimum;
            this.continueButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.continueButton.TextMargin = 0;
            this.continueButton.TextOpacity = 255;
            this.continueButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.continueButton.TextUseParentText = false;
            this.continueButton.Trimming = System.Drawing.StringTrimming.Word;
            this.continueButton.UseVisualStyleBackColor = true;
            this.continueButton.Click += new System.EventHandler(this.continueButton_Click);
            // 
            // FormEnlargementsDialogXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.continueButton);
            this.Controls.Add(this.favorite2Button);
            this.Controls.Add(this.favorite1Button);
            this.Controls.Add(this.imageBox1);
            this.Controls.Add(this.imaViewer2);
            this.Controls.Add(this.imaViewer1);
            this.Controls.Add(this.messageLabel);
            this.Controls.Add(this.ProgressBkgnd);
            this.MessageText = "";
            this.MessageTextKey = "";
            this.Name = "FormEnlargementsDialogXL";
            this.Text = "FormEnlargementsDialogXL";
            this.Controls.SetChildIndex(this.ProgressBkgnd, 0);
            this.Controls.SetChildIndex(this.messageLabel, 0);
            this.Controls.SetChildIndex(this.imaViewer1, 0);
            this.Controls.SetChildIndex(this.imaViewer2, 0);
            this.Controls.SetChildIndex(this.imageBox1, 0);
            this.Controls.SetChildIndex(this.favorite1Button, 0);
            this.Controls.SetChildIndex(this.favorite2Button, 0);
            this.Controls.SetChildIndex(this.continueButton, 0);
            this.ResumeLayout(false);

        }
		#endregion

		private FormEnlargementsDialog.IController MyController
		{
			get
			{
				// In debug mode with no controller, one DummyController is created and reused.
				// Otherwise the as cast yields null if the controller lacks
				// FormEnlargementsDialog.IController.
				if ( Controller == null && DebugMode )
				{
					if ( _dummy == null )
					{
						_dummy = new DummyController( null );
					}
					return _dummy;
				}
				else
				{
					return Controller as FormEnlargementsDialog.IController;
				}
			}
		}

		private void SetupButtonsAndLabels()
		{
			// This runs on every activation, so the handlers are detached first. Without this, a
			// second activation would attach button_Click again, and one click would raise
			// FavoriteSizePressed twice.
			favorite1Button.Click -= new EventHandler( button_Click );
			favorite1Button.Click -= new EventHandler( showMeButton_Click );
			favorite2Button.Click -= new EventHandler( button_Click );

			favorite1Button.Hide();
			favorite2Button.Hide();

			string buttonData1 = MyController.FavoriteSize1;
			string buttonData2 = MyController.FavoriteSize2;

			if (buttonData1 != null )
			{
				favorite1Button.TextDatabaseKey = MediaSupport.Instance.GetMetricOrEnglishKey( buttonData1 );
				favorite1Button.DatabaseKey = "FormBatchCustomSelect2.Favorite1";

				favorite1Button.Tag = buttonData1;
				favorite1Button.Click += new EventHandler( button_Click );

				favorite1Button.Show();
			}

			// When only FavoriteSize2 is set, it moves into the first, leftmost slot and keeps its
			// Favorite2 image key.
			if (buttonData2 != null )
			{
				if ( favorite1Button.Visible )
				{
					favorite2Button.TextDatabaseKey = MediaSupport.Instance.GetMetricOrEnglishKey( buttonData2 );
					favorite2Button.DatabaseKey = "FormBatchCustomSelect2.Favorite2";

					favorite2Button.Tag = buttonData2;
					favorite2Button.Click += new EventHandler( button_Click );

					favorite2Button.Show();
				}
				else
				{
					favorite1Button.TextDatabaseKey = MediaSupport.Instance.GetMetricOrEnglishKey( buttonData2 );
					favorite1Button.DatabaseKey = "FormBatchCustomSelect2.Favorite2";

					favorite1Button.Tag = buttonData2;
					favorite1Button.Click += new EventHandler( button_Click );

					favorite1Button.Show();
				}
			}

			// With no favourite sizes, the first slot becomes a show-me button with a null Tag,
			// wired to showMeButton_Click instead of button_Click.
			if ( !favorite1Button.Visible && !favorite2Button.Visible )
			{
				favorite1Button.TextDatabaseKey = "UpsellEnlargementDialog.ShowMe";
				favorite1Button.DatabaseKey = "FormBatchCustomSelect2.MoreSizes";
				favorite1Button.Tag = null;
				favorite1Button.Click += new EventHandler( showMeButton_Click );

				favorite1Button.Show();
			}


			continueButton.DatabaseKey = mContinueButtonKey;
			continueButton.TextDatabaseKey = mContinueLabelKey;

			Image viewImage = null;
			try
			{
				// Asks for a thumbnail sized to the larger side of imaViewer2; with the designer
				// size of 154x154 that is 154. Both viewers share the one image. A failure is
				// logged and leaves both viewers with a null source.
				viewImage = MyController.GetThumbnailImage( imaViewer2.Width > imaViewer2.Height ? imaViewer2.Width : imaViewer2.Height );
			}
			catch ( Exception ex )
			{
				mLog.LogEvent( Velneto.RetailPlatform.Logging.EventSeverity.Error,
					Velneto.RetailPlatform.Logging.EventCategory.ControlFlow, "GetThumbnailImage exception = " + ex.ToString() );
			}

			imaViewer1.PreRenderedImageSource = viewImage;
			imaViewer2.PreRenderedImageSource = viewImage;
		}

		private void StopAutoDismissTimer()
		{
			// Returns early when no timer exists, so a second stop from another handler does
			// nothing.
			if ( mAutoDismissTimer == null )
				return;

			mAutoDismissTimer.Tick -= new EventHandler( AutoDismissTimer_Tick );
			mAutoDismissTimer.Enabled = false;
			mAutoDismissTimer = null;
		}

		private void StartAutoDismissTimer()
		{
			// Interval is in milliseconds, so 5 seconds gives 5000.
			if ( mAutoDismissSeconds == 0 )
				return;

			mAutoDismissTimer = new System.Windows.Forms.Timer();
			mAutoDismissTimer.Interval = mAutoDismissSeconds * 1000;
			mAutoDismissTimer.Tick += new EventHandler( AutoDismissTimer_Tick );
			mAutoDismissTimer.Enabled = true;
		}

		private void AutoDismissTimer_Tick( object sender, EventArgs e )
		{
			// Stopping first means the tick acts once and dismisses the dialog through the same
			// ContinuePressed call as the continue button.
			StopAutoDismissTimer();

			MyController.ContinuePressed( mViewSettings );
		}

		#region IKioskViewTransition Members

		public override ViewChange InitializeKioskFormView()
		{
			ViewChange viewChangeExit = MyController.InitializeKioskFormView();
			if ( viewChangeExit == ViewChange.Continuation )
			{	// The user has seen this dialog before -- so clicking "no" means clicking next.
				MyController.ContinuePressed( mViewSettings );
			}
			
			return viewChangeExit;
		}

		#region IKioskActionSettings Members
		/// <summary>
		/// Reports no action button, and its graphic and text keys are empty.
		/// </summary>
		public bool ActionVisible
		{
			get
			{
				return false;
			}
		}

		public string ActionGraphicKey
		{
			get
			{
				return "";
			}
		}

		public string ActionTextKey
		{
			get
			{
				return "";
			}
		}
		#endregion
		#region IKioskViewTransition Members
		public void KioskViewActivated()
		{
			MyController.EnteringForm();

			string[] msgArgs = MyController.GetMessageArgs();
			// Captured only once, so later activations substitute into the original template
			// rather than into the key replaced last time.
			if ( mMessageKey == null )
			{
				mMessageKey = messageLabel.DatabaseKey;
			}
			if ( msgArgs != null && msgArgs.Length > 0 )
			{
				messageLabel.DatabaseKey = MediaSupport.Instance.GetTextStringSubst( mMessageKey, msgArgs );
			}

			SetupButtonsAndLabels();

			// Started last, after the buttons and thumbnail are ready.
			StartAutoDismissTimer();
		}

		#endregion
		#endregion

		private void button_Click( object sender, EventArgs e )
		{
			StopAutoDismissTimer();

			Gui.WinForm.ImageButton selectButton = sender as Gui.WinForm.ImageButton;
			// Tag holds the size string set in SetupButtonsAndLabels. The show-me button never
			// reaches here because it is wired to showMeButton_Click.
			MyController.FavoriteSizePressed( (string)selectButton.Tag );
		}

		private void continueButton_Click( object sender, EventArgs e )
		{
			StopAutoDismissTimer();

			MyController.ContinuePressed( mViewSettings );
		}

		private void showMeButton_Click( object sender, EventArgs e )
		{
			StopAutoDismissTimer();

			MyController.ShowMePressed();
		}

		/// <summary>
		/// Previous and Start Over are hidden, leaving the dialog's own buttons and the timer as
		/// the only ways out.
		/// </summary>
		public override bool PreviousVisible
		{
			get
			{
				return false;
			}
		}

		public override bool StartOverVisible
		{
			get
			{
				return false;
			}
		}

		public class DummyController : KioskFormController, FormEnlargementsDialog.IController
		{
			public DummyController( Microsoft.ApplicationBlocks.UIProcess.Navigator navigator ) : base( navigator )
			{
			}

			public ViewChange InitializeKioskFormView()
			{
				return ViewChange.Advance;
			}

			public bool EnlargementsEnabled
			{
				get
				{
					return true;
				}
			}

			public bool EnlargementsUpsellEnabled
			{
				get
				{
					return true;
				}
			}

			public string FavoriteSize1
			{
				get
				{
					return "5x7";
				}
			}

			public string FavoriteSize2
			{
				get
				{
					return "8x10";
				}
			}

			public System.Drawing.Image GetThumbnailImage( int maxDimension )
			{
				return new Bitmap( maxDimension, maxDimension );
			}

			public void EnteringForm()
			{
				return;
			}

			public void FavoriteSizePressed( string produtID )
			{
			}

			public void ShowMePressed()
			{
			}

			public void ContinuePressed( ViewSettings settings )
			{
			}

			public string[] GetMessageArgs()
			{
				return null;
			}
		}
	}
}
