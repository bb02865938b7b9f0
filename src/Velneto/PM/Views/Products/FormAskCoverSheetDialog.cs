/*
 * Shows a kiosk yes/no dialog with a message, a background panel and a thumbnail image, and passes
 * the user's answer to a controller. The constructor reads navigator attributes for the message
 * text key, background key, text color and auto-dismiss seconds. KioskViewActivated then notifies
 * the controller, loads the thumbnail and starts the optional timer. Either button stops the timer
 * and calls yesPressed or noPressed, and a timer tick counts as a No. In debug mode with no
 * controller attached, a DummyController is used instead.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Input;

namespace Velneto.PM.Views.Products
{
	public class FormAskCoverSheetDialog : KioskFormBase, IKioskActionSettings, IKioskViewTransition
	{
		/// <summary>
		/// Calls the form makes on its controller: view setup, the thumbnail, entry notification,
		/// and the two answers.
		/// </summary>
		public interface IController
		{
			Microsoft.ApplicationBlocks.UIProcess.ViewChange InitializeKioskFormView();
			System.Drawing.Image GetThumbnailImage(int maxDimension);
			void EnteringForm();
			void yesPressed();
			void noPressed();
		}

		/// <summary>
		/// Starts as black, or the TextColor attribute if one is set, and is always applied to
		/// messageLabel in the constructor, replacing the designer's white.
		/// </summary>
		Color mTextColor = System.Drawing.Color.Black;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel messageLabel;
		private Velneto.RetailPlatform.Logging.LoggingHelper mLog = new Velneto.RetailPlatform.Logging.LoggingHelper("FormAskCoverSheetDialog");
        private Velneto.RetailPlatform.Gui.WinForm.BorderPanel ProgressBkgnd;
        private Microsoft.ApplicationBlocks.UIProcess.ViewSettings mViewSettings;
        private Timer mAutoDismissTimer;
        /// <summary>
        /// Stays zero when the AutoDismissSeconds attribute is missing or empty, which turns
        /// auto-dismiss off.
        /// </summary>
        private int mAutoDismissSeconds;
		private ImaViewer imaViewer;

		private ImageButton yesButton;
		private TransparentLabel yesLabel;
		private TransparentLabel noLabel;
		private ImageButton noButton;

		private DummyController _dummy;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Implements every controller call as a no-op, so the form can be shown in debug mode
		/// without navigation.
		/// </summary>
		public class DummyController : KioskFormController, IController
		{
			public DummyController (Navigator navigator) : base (navigator)
			{
			}

			public ViewChange InitializeKioskFormView ()
			{
				return ViewChange.Unknown;
			}

			public System.Drawing.Image GetThumbnailImage (int maxDimension)
			{
				// Returns a blank square bitmap; called with the viewer height, that is 177 by
				// 177.
				return (new Bitmap (maxDimension, maxDimension));
			}

			public void EnteringForm()
			{
			}

			public void yesPressed ()
			{
			}

			public void noPressed ()
			{
			}
		}

		public FormAskCoverSheetDialog (Microsoft.ApplicationBlocks.UIProcess.ViewSettings viewSettings) : base(viewSettings)
		{
			InitializeComponent();
            this.ButtonPlatformVisible = false;
            mViewSettings = viewSettings;

            // Each attribute replaces the designer value only when it is non-empty; a missing
            // attribute leaves the designer default.
            String msgKey = mViewSettings.Navigator.GetAttribute("MessageTextKey", "");
            if ((msgKey != null) && (msgKey.Length > 0))
            {
                this.messageLabel.TextDatabaseKey = msgKey;
            }

            String bkgnd = mViewSettings.Navigator.GetAttribute("BackgroundDatabaseKey", "");
            if ((bkgnd != null) && (bkgnd.Length > 0))
            {
                this.ProgressBkgnd.DatabaseKey = bkgnd;
            }

            String color = mViewSettings.Navigator.GetAttribute("TextColor", "");
            if ((color != null) && (color.Length > 0))
            {
                mTextColor = System.Drawing.Color.FromName(color);
            }
            messageLabel.ForeColor = mTextColor;

            String dismissSeconds = mViewSettings.Navigator.GetAttribute("AutoDismissSeconds", "");
            if ((dismissSeconds != null) && (dismissSeconds.Length > 0))
            {
                // int.Parse throws FormatException on non-numeric text, so a bad attribute stops
                // construction.
                mAutoDismissSeconds = int.Parse(dismissSeconds);
            }
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
                // Stops the timer before disposing, so a tick cannot reach the controller after
                // the form is gone.
                StopAutoDismissTimer();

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
                this.messageLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
                this.ProgressBkgnd = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
			    this.imaViewer = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
			    this.yesButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			    this.yesLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			    this.noLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			    this.noButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			    this.SuspendLayout();
			    // 
			    // messageLabel
			    // 
			    this.messageLabel.DatabaseKey = "";
			    this.messageLabel.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
			    this.messageLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.NA150;
			    this.messageLabel.ForeColor = System.Drawing.Color.White;
			    this.messageLabel.Location = new System.Drawing.Point(287, 173);
			    this.messageLabel.Name = "messageLabel";
			    this.messageLabel.Size = new System.Drawing.Size(539, 126);
			    this.messageLabel.TabIndex = 1;
			    this.messageLabel.Text = "messageLabel";
			    this.messageLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			    this.messageLabel.TextAlignLocked = false;
			    this.messageLabel.TextColorKey = null;
			    this.messageLabel.TextDatabaseKey = "";
			    this.messageLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.NA150;
			    this.messageLabel.TextMargin = 0;
			    this.messageLabel.TextOpacity = 255;
			    this.messageLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			    this.messageLabel.TextUseParentText = true;
			    this.messageLabel.Trimming = System.Drawing.StringTrimming.Word;
			    // 
			    // ProgressBkgnd
			    // 
			    this.ProgressBkgnd.DatabaseKey = "Dialog.Background.Info.Tall";
			    this.ProgressBkgnd.Location = new System.Drawing.Point(181, 146);
			    this.ProgressBkgnd.Name = "ProgressBkgnd";
			    this.ProgressBkgnd.Size = new System.Drawing.Size(666, 477);
			    this.ProgressBkgnd.TabIndex = 7;
			    // 
			    // imaViewer
			    // 
			    this.imaViewer.BackColor = System.Drawing.Color.SteelBlue;
			    this.imaViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			    this.imaViewer.ForeColor = System.Drawing.Color.White;
			    this.imaViewer.Location = new System.Drawing.Point(427, 308);
			    this.imaViewer.Name = "imaViewer";
			    this.imaViewer.Size = new System.Drawing.Size(177, 177);
			    this.imaViewer.TabIndex = 8;
			    // 
			    // yesButton
			    // 
			    this.yesButton.DatabaseKey = "Dialog.Button.OK";
			    this.yesButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body_1;
			    this.yesButton.Hilighted = false;
			    this.yesButton.Location = new System.Drawing.Point(397, 504);
			    this.yesButton.Name = "yesButton";
			    this.yesButton.Size = new System.Drawing.Size(77, 77);
			    this.yesButton.TabIndex = 11;
			    this.yesButton.Text = "yesButton";
			    this.yesButton.TextAlignLocked = false;
			    this.yesButton.TextColorKey = null;
			    this.yesButton.TextDatabaseKey = null;
			    this.yesButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body_1;
			    this.yesButton.TextMargin = 0;
			    this.yesButton.TextOpacity = 255;
			    this.yesButton.TextTrimming = System.Drawing.StringTrimming.Word;
			    this.yesButton.TextUseParentText = false;
			    this.yesButton.Trimming = System.Drawing.StringTrimming.Word;
			    this.yesButton.Click += new System.EventHandler(this.yesButton_Click);
			    // 
			    // yesLabel
			    // 
			    this.yesLabel.DatabaseKey = "Common.Yes";
			    this.yesLabel.Font = new System.Drawing.Font("Arial", 10F);
			    this.yesLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.NA60;
			    this.yesLabel.ForeColor = System.Drawing.Color.White;
			    this.yesLabel.Location = new System.Drawing.Point(375, 583);
			    this.yesLabel.Name = "yesLabel";
			    this.yesLabel.Size = new System.Drawing.Size(120, 30);
			    this.yesLabel.TabIndex = 12;
			    this.yesLabel.Text = "yesLabel";
			    this.yesLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			    this.yesLabel.TextAlignLocked = false;
			    this.yesLabel.TextColorKey = null;
			    this.yesLabel.TextDatabaseKey = "Common.Yes";
			    this.yesLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.NA60;
			    this.yesLabel.TextMargin = 0;
			    this.yesLabel.TextOpacity = 255;
			    this.yesLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			    this.yesLabel.TextUseParentText = true;
			    this.yesLabel.Trimming = System.Drawing.StringTrimming.Word;
			    // 
			    // noLabel
			    // 
			    this.noLabel.DatabaseKey = "Common.No";
			    this.noLabel.Font = new System.Drawing.Font("Arial", 10F);
			    this.noLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.NA60;
			    this.noLabel.ForeColor = System.Drawing.Color.White;
			    this.noLabel.Location = new System.Drawing.Point(536, 583);
			    this.noLabel.Name = "noLabel";
			    this.noLabel.Size = new System.Drawing.Size(120, 30);
			    this.noLabel.TabIndex = 16;
			    this.noLabel.Text = "noLabel";
			    this.noLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			    this.noLabel.TextAlignLocked = false;
			    this.noLabel.TextColorKey = null;
			    this.noLabel.TextDatabaseKey = "Common.No";
			    this.noLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.NA60;
			    this.noLabel.TextMargin = 0;
			    this.noLabel.TextOpacity = 255;
			    this.noLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			    this.noLabel.TextUseParentText = true;
			    this.noLabel.Trimming = System.Drawing.StringTrimming.Word;
			    // 
			    // noButton
			    // 
			    this.noButton.DatabaseKey = "Dialog.Button.Cancel";
			    this.noButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body_1;
			    this.noButton.Hilighted = false;
			    this.noButton.Location = new System.Drawing.Point(558, 504);
			    this.noButton.Name = "noButton";
			    this.noButton.Size = new System.Drawing.Size(77, 77);
			    this.noButton.TabIndex = 15;
			    this.noButton.Text = "noButton";
			    this.noButton.TextAlignLocked = false;
			    this.noButton.TextColorKey = null;
			    this.noButton.TextDatabaseKey = null;
			    this.noButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body_1;
			    this.noButton.TextMargin = 0;
			    this.noButton.TextOpacity = 255;
			    this.noButton.TextTrimming = System.Drawing.StringTrimming.Word;
			    this.noButton.TextUseParentText = false;
			    this.noButton.Trimming = System.Drawing.StringTrimming.Word;
			    this.noButton.Click += new System.EventHandler(this.noButton_Click);
			    // 
			    // FormAskCoverSheetDialog
			    // 
			    this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			    this.ButtonPlatformVisible = false;
			    this.ClientSize = new System.Drawing.Size(1024, 768);
			    this.Controls.Add(this.noLabel);
			    this.Controls.Add(this.noButton);
			    this.Controls.Add(this.imaViewer);
			    this.Controls.Add(this.yesButton);
			    this.Controls.Add(this.yesLabel);
			    this.Controls.Add(this.messageLabel);
			    this.Controls.Add(this.ProgressBkgnd);
			    this.MessageText = "";
			    this.MessageTextKey = "";
			    this.MessageVisible = false;
			    this.Name = "FormAskCoverSheetDialog";
			    this.Text = "FormAskCoverSheetDialog";
			    this.Controls.SetChildIndex(this.ProgressBkgnd, 0);
			    this.Controls.SetChildIndex(this.messageLabel, 0);
			    this.Controls.SetChildIndex(this.yesLabel, 0);
			    this.Controls.SetChildIndex(this.yesButton, 0);
			    this.Controls.SetChildIndex(this.imaViewer, 0);
			    this.Controls.SetChildIndex(this.noButton, 0);
			    this.Controls.SetChildIndex(this.noLabel, 0);
			    this.ResumeLayout(false);

			}


			private IController MyController
			{
				get
				{
					// Debug mode with no controller: one DummyController is created on first use
					// and reused. Otherwise the cast gives null if the controller does not
					// implement IController.
					if ((this.Controller == null) && this.DebugMode)
					{
						if (this._dummy == null)
						{
							this._dummy = new DummyController (null);
						}
						return this._dummy;
					}
					return (this.Controller as IController);
				}
			}

            private void StopAutoDismissTimer()
            {
                // Unhooks, disables, disposes and clears the timer. Because the field is nulled,
                // later calls do nothing.
                if (mAutoDismissTimer != null)
                {
                    mAutoDismissTimer.Tick -= new EventHandler(this.AutoDismissTimer_Tick);
                    mAutoDismissTimer.Enabled = false;
                    mAutoDismissTimer.Dispose();
                    mAutoDismissTimer = null;
                }
            }
            private void StartAutoDismissTimer()
            {
                // Zero means no auto-dismiss. For example, 5 seconds gives a 5000 ms interval.
                if (mAutoDismissSeconds == 0)
                {
                    return;
                }

                mAutoDismissTimer = new Timer();
                mAutoDismissTimer.Interval = (mAutoDismissSeconds * 1000);
                mAutoDismissTimer.Tick += new EventHandler(this.AutoDismissTimer_Tick);
                mAutoDismissTimer.Enabled = true;
            }
            private void AutoDismissTimer_Tick(object sender, EventArgs e)
            {
                // Stops the timer first so it fires only once, then treats the timeout as the user
                // pressing No.
                StopAutoDismissTimer();
                MyController.noPressed();
            }

			public override Microsoft.ApplicationBlocks.UIProcess.ViewChange InitializeKioskFormView()
			{
                // The controller decides the view change. The DummyController returns
                // ViewChange.Unknown.
                Microsoft.ApplicationBlocks.UIProcess.ViewChange viewChange = MyController.InitializeKioskFormView();

				return viewChange;
			}

			#endregion


			#region IKioskActionSettings Members

			/// <summary>
			/// Is the component attached to the action button visible?
			/// </summary>
			public bool ActionVisible
			{
				get
				{
					// Hides the action button. The blank graphic and text keys below leave it with
					// no image key and no text.
					return false;
				}
			}

			/// <summary>
			/// Returns the graphic database key for the image to display on the action button.
			/// If the key is blank, then the action button's image is controlled instead
			/// by its Enabled state.
			/// </summary>
			public string ActionGraphicKey
			{
				get
				{
                    return "";
				}
			}

			/// <summary>
			/// Returns the text database key for the text to display on the action
			/// button.  If the key is blank, then no text appears on top of the button.
			/// </summary>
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
				// The controller is told first, then the thumbnail is fetched, and only then does
				// the timer start, so a timeout cannot come before setup.
				MyController.EnteringForm();

				// Initialize the message text
				messageLabel.DatabaseKey = messageLabel.DatabaseKey;

				// Sizes the thumbnail to the viewer's height so it fits the square viewer.
				Image image = MyController.GetThumbnailImage(imaViewer.Height);

				imaViewer.PreRenderedImageSource = image;
                
                // Start a timer to dismiss the dialog automatically if we need to
                StartAutoDismissTimer();
			}

			#endregion

		private void yesButton_Click(object sender, EventArgs e)
		{
            // Stops the timer before forwarding, so a tick that is still pending cannot also send
            // noPressed.
            StopAutoDismissTimer();
            MyController.yesPressed();
		}

		private void noButton_Click(object sender, EventArgs e)
		{
            StopAutoDismissTimer();
            // Same order as the Yes button, ending in the same call a timeout makes.
            MyController.noPressed();
        }

        /// <summary>
        /// Hides the Previous and Start Over navigation, so the dialog can only end through Yes, No
        /// or the timer.
        /// </summary>
        public override bool PreviousVisible
        {
            get { return false; }
        }

        public override bool StartOverVisible
        {
            get { return false; }
        }

    }
}
