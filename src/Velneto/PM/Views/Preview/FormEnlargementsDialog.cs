/*
 * Shows a kiosk dialog that offers enlargement sizes for the current image. It has up to two
 * favorite-size buttons, or one "more sizes" button when there are none, a continue button, and
 * one thumbnail drawn in two viewers. The constructor reads text keys, background, text color and
 * an auto-dismiss delay from navigator attributes. Every decision is left to an IController, which
 * is the real controller or, in debug mode with no controller, a DummyController. On activation
 * the form asks the controller to prepare, builds the buttons, then starts the optional timer. Any
 * button press or timer tick stops the timer and passes the choice to the controller.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Velneto.PM.Views.Preview
{
	/// <summary>
	/// The form only lays out controls and forwards input through MyController. The action,
	/// Previous and Start Over buttons are all hidden, so the only ways out are the form's own
	/// buttons, the timer, or NextView from InitializeKioskFormView.
	/// </summary>
	public class FormEnlargementsDialog : Microsoft.ApplicationBlocks.UIProcess.KioskFormBase, Microsoft.ApplicationBlocks.UIProcess.IKioskActionSettings, 
        Microsoft.ApplicationBlocks.UIProcess.IKioskViewTransition
	{
        #region controller interface

        /// <summary>
        /// KioskViewActivated calls EnteringForm before the FavoriteSize getters and
        /// GetThumbnailImage, so an implementation can cache per-activation state there.
        /// </summary>
        public interface IController
        {
            Microsoft.ApplicationBlocks.UIProcess.ViewChange InitializeKioskFormView();

            System.Drawing.Image GetThumbnailImage( int maxDimension );

            bool EnlargementsEnabled { get;}
            bool EnlargementsUpsellEnabled { get;}
            string FavoriteSize1 { get; }
            string FavoriteSize2 { get; }

            void EnteringForm();
            void FavoriteSizePressed( String productID);
            void ShowMePressed();
            void ContinuePressed( Microsoft.ApplicationBlocks.UIProcess.ViewSettings settings);
            String[] GetMessageArgs();
        } // end of IController interface

        /// <summary>
        /// dummy controller for debugging without controller
        /// </summary>
        public class DummyController : Microsoft.ApplicationBlocks.UIProcess.KioskFormController, IController
        {
            /// <summary>
            /// MyController builds this with a null navigator, and none of its members navigate.
            /// </summary>
            public DummyController( Microsoft.ApplicationBlocks.UIProcess.Navigator navigator) : base( navigator)
            {}

            // IController functions 
            public Microsoft.ApplicationBlocks.UIProcess.ViewChange InitializeKioskFormView()
            {
                return Microsoft.ApplicationBlocks.UIProcess.ViewChange.SameView;
            }
            
            public bool EnlargementsEnabled { get{ return true;} }
            public bool EnlargementsUpsellEnabled { get{ return true;} }
            public string FavoriteSize1 { get { return "5x7";} }
            public string FavoriteSize2 {  get { return "8x10";}} 

            public System.Drawing.Image GetThumbnailImage( int maxDimension )
            { 
                // Returns a blank square bitmap maxDimension on a side, for example 154 by 154 for
                // imaViewer2, so both viewers still have an image to draw.
                return new System.Drawing.Bitmap(maxDimension, maxDimension); 
            }
            public void EnteringForm() {}
            public void FavoriteSizePressed(string produtID) {}
            public void ShowMePressed() {}
            public void ContinuePressed( Microsoft.ApplicationBlocks.UIProcess.ViewSettings settings) {}
            /// <summary>
            /// A null result makes KioskViewActivated leave the message key unsubstituted.
            /// </summary>
            public String[] GetMessageArgs() { return null; }
        } // end of DummyController class


        #endregion

		#region Private data members

        /// <summary>
        /// Black unless the TextColor attribute names another color; the constructor applies it to
        /// messageLabel.
        /// </summary>
        Color mTextColor = Color.Black;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel messageLabel;
		private Velneto.RetailPlatform.Gui.WinForm.BorderPanel ProgressBkgnd;

        Microsoft.ApplicationBlocks.UIProcess.ViewSettings mViewSettings = null;
        /// <summary>
        /// Read once in the constructor and applied on every activation; a missing attribute yields
        /// the empty default.
        /// </summary>
        private string mContinueButtonKey;
        private string mContinueLabelKey;
        /// <summary>
        /// Holds messageLabel's key as first seen on activation, so later activations substitute
        /// arguments into that key rather than into an earlier substituted result.
        /// </summary>
        private string mMessageKey = null;

        /// <summary>
        /// Non-null only while a countdown runs; with mAutoDismissSeconds at 0 no timer is created.
        /// </summary>
        private System.Windows.Forms.Timer mAutoDismissTimer = null;
        private int mAutoDismissSeconds = 0;

        private Velneto.RetailPlatform.Gui.WinForm.ImaViewer imaViewer1;
        private Velneto.RetailPlatform.Gui.WinForm.ImaViewer imaViewer2;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBox1;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton favorite1Button;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel favorite1Label;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel favorite2Label;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton favorite2Button;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel continueLabel;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton continueButton;

        /// <summary>
        /// Created lazily by MyController and reused on later calls.
        /// </summary>
        private DummyController dummy = null;

        private System.ComponentModel.Container components = null;

        Velneto.RetailPlatform.Logging.LoggingHelper mLog = new Velneto.RetailPlatform.Logging.LoggingHelper("FormEnlargementsDialog");

        #endregion

        #region Constructor

		/// <summary>
		/// Every attribute is optional; an empty or missing value keeps the designer setting or
		/// field default.
		/// </summary>
		public FormEnlargementsDialog( Microsoft.ApplicationBlocks.UIProcess.ViewSettings viewSettings) : base(viewSettings)
        {
            // This call is required by the Windows Form Designer.
			InitializeComponent();

            this.ButtonPlatformVisible = false;

            mViewSettings = viewSettings;

            string dialogName = mViewSettings.Navigator.GetAttribute( "DialogName", "");
            if ( dialogName != null && dialogName.Length > 0)
            {
                this.Text = dialogName;
            }
            
            mContinueButtonKey = mViewSettings.Navigator.GetAttribute( "ContinueButtonDatabaseKey", "");
            mContinueLabelKey = mViewSettings.Navigator.GetAttribute( "ContinueLabelDatabaseKey", "");

            string text = mViewSettings.Navigator.GetAttribute( "MessageDatabaseKey", "");
            if ( text != null  && text.Length > 0)
            {
                this.messageLabel.DatabaseKey = text;
            }

            string bkgdKey = mViewSettings.Navigator.GetAttribute( "BackgroundDatabaseKey", "");
            if ( bkgdKey != null  && bkgdKey.Length > 0)
            {
                this.ProgressBkgnd.DatabaseKey = bkgdKey;
            }

            string textColor = mViewSettings.Navigator.GetAttribute( "TextColor", "");
            if ( textColor != null && textColor.Length > 0)
            {
                // Takes a known color name such as "White".
                mTextColor = Color.FromName( textColor);
            }
            this.messageLabel.ForeColor = mTextColor;

            string autoDismissSeconds = mViewSettings.Navigator.GetAttribute( "AutoDismissSeconds", "");
            if ( autoDismissSeconds != null && autoDismissSeconds.Length > 0)
            {
                // int.Parse throws on text that is not a whole number, such as "5s", which aborts
                // construction; "5" later gives a 5000 ms interval.
                mAutoDismissSeconds = int.Parse( autoDismissSeconds);
            }
        }

		/// <summary>
		/// Disposes the designer container only on an explicit Dispose, then lets the base form
		/// release its own resources.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#endregion

		#region Designer-generated code

		/// <summary>
		/// Each SetChildIndex(…, 0) moves a control to the front, so ProgressBkgnd, moved first,
		/// ends up behind everything and continueLabel ends on top. Only continueButton gets its
		/// Click handler here; the favorite buttons are wired per activation.
		/// </summary>
		private void InitializeComponent()
		{
            this.messageLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.ProgressBkgnd = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.imaViewer1 = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.imaViewer2 = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.imageBox1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.favorite1Button = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.favorite1Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.favorite2Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.favorite2Button = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.continueLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.continueButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.SuspendLayout();
            // 
            // messageLabel
            // 
            this.messageLabel.DatabaseKey = "";
            this.messageLabel.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.messageLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.messageLabel.ForeColor = System.Drawing.Color.White;
            this.messageLabel.Location = new System.Drawing.Point(288, 208);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new System.Drawing.Size(520, 72);
            this.messageLabel.TabIndex = 1;
            this.messageLabel.Text = "messageLabel";
            this.messageLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.messageLabel.TextAlignLocked = false;
            this.messageLabel.TextColorKey = null;
            this.messageLabel.TextDatabaseKey = "";
            this.messageLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.messageLabel.TextMargin = 0;
            this.messageLabel.TextOpacity = ((byte)(255));
            this.messageLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.messageLabel.TextUseParentText = true;
            this.messageLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // ProgressBkgnd
            // 
            this.ProgressBkgnd.DatabaseKey = "Dialog.Background.Question";
            this.ProgressBkgnd.Location = new System.Drawing.Point(181, 180);
            this.ProgressBkgnd.Name = "ProgressBkgnd";
            this.ProgressBkgnd.Size = new System.Drawing.Size(666, 417);
            this.ProgressBkgnd.TabIndex = 7;
            // 
            // imaViewer1
            // 
            this.imaViewer1.BackColor = System.Drawing.Color.SteelBlue;
            this.imaViewer1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.imaViewer1.ForeColor = System.Drawing.Color.White;
            this.imaViewer1.Location = new System.Drawing.Point(346, 344);
            this.imaViewer1.Name = "imaViewer1";
            this.imaViewer1.Size = new System.Drawing.Size(104, 104);
            this.imaViewer1.TabIndex = 8;
            // 
            // imaViewer2
            // 
            this.imaViewer2.BackColor = System.Drawing.Color.SteelBlue;
            this.imaViewer2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.imaViewer2.ForeColor = System.Drawing.Color.White;
            this.imaViewer2.Location = new System.Drawing.Point(560, 292);
            this.imaViewer2.Name = "imaViewer2";
            this.imaViewer2.Size = new System.Drawing.Size(154, 154);
            this.imaViewer2.TabIndex = 9;
            // 
            // imageBox1
            // 
            this.imageBox1.DatabaseKey = "EnlargementsDialog.EnlargementArrow";
            this.imageBox1.Location = new System.Drawing.Point(456, 288);
            this.imageBox1.Name = "imageBox1";
            this.imageBox1.Size = new System.Drawing.Size(99, 58);
            this.imageBox1.TabIndex = 10;
            // 
            // favorite1Button
            // 
            this.favorite1Button.DatabaseKey = "";
            this.favorite1Button.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
            this.favorite1Button.Hilighted = false;
            this.favorite1Button.Location = new System.Drawing.Point(296, 460);
            this.favorite1Button.Name = "favorite1Button";
            this.favorite1Button.Size = new System.Drawing.Size(79, 79);
            this.favorite1Button.TabIndex = 11;
            this.favorite1Button.Text = "favorite1Button";
            this.favorite1Button.TextAlignLocked = false;
            this.favorite1Button.TextColorKey = null;
            this.favorite1Button.TextDatabaseKey = null;
            this.favorite1Button.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
            this.favorite1Button.TextMargin = 0;
            this.favorite1Button.TextOpacity = ((byte)(255));
            this.favorite1Button.TextTrimming = System.Drawing.StringTrimming.Word;
            this.favorite1Button.TextUseParentText = false;
            this.favorite1Button.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // favorite1Label
            // 
            this.favorite1Label.DatabaseKey = null;
            this.favorite1Label.Font = new System.Drawing.Font("Arial", 10F);
            this.favorite1Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Instructions;
            this.favorite1Label.ForeColor = System.Drawing.Color.White;
            this.favorite1Label.Location = new System.Drawing.Point(272, 544);
            this.favorite1Label.Name = "favorite1Label";
            this.favorite1Label.Size = new System.Drawing.Size(128, 40);
            this.favorite1Label.TabIndex = 12;
            this.favorite1Label.Text = "favorite1Label";
            this.favorite1Label.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.favorite1Label.TextAlignLocked = false;
            this.favorite1Label.TextColorKey = null;
            this.favorite1Label.TextDatabaseKey = null;
            this.favorite1Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Instructions;
            this.favorite1Label.TextMargin = 0;
            this.favorite1Label.TextOpacity = ((byte)(255));
            this.favorite1Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.favorite1Label.TextUseParentText = true;
            this.favorite1Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // favorite2Label
            // 
            this.favorite2Label.DatabaseKey = null;
            this.favorite2Label.Font = new System.Drawing.Font("Arial", 10F);
            this.favorite2Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Instructions;
            this.favorite2Label.ForeColor = System.Drawing.Color.White;
            this.favorite2Label.Location = new System.Drawing.Point(448, 544);
            this.favorite2Label.Name = "favorite2Label";
            this.favorite2Label.Size = new System.Drawing.Size(128, 40);
            this.favorite2Label.TabIndex = 14;
            this.favorite2Label.Text = "favorite2Label";
            this.favorite2Label.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.favorite2Label.TextAlignLocked = false;
            this.favorite2Label.TextColorKey = null;
            this.favorite2Label.TextDatabaseKey = null;
            this.favorite2Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Instructions;
            this.favorite2Label.TextMargin = 0;
            this.favorite2Label.TextOpacity = ((byte)(255));
            this.favorite2Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.favorite2Label.TextUseParentText = true;
            this.favorite2Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // favorite2Button
            // 
            this.favorite2Button.DatabaseKey = "";
            this.favorite2Button.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
            this.favorite2Button.Hilighted = false;
            this.favorite2Button.Location = new System.Drawing.Point(472, 460);
            this.favorite2Button.Name = "favorite2Button";
            this.favorite2Button.Size = new System.Drawing.Size(79, 79);
            this.favorite2Button.TabIndex = 13;
            this.favorite2Button.Text = "favorite2Button";
            this.favorite2Button.TextAlignLocked = false;
            this.favorite2Button.TextColorKey = null;
            this.favorite2Button.TextDatabaseKey = null;
            this.favorite2Button.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
            this.favorite2Button.TextMargin = 0;
            this.favorite2Button.TextOpacity = ((byte)(255));
            this.favorite2Button.TextTrimming = System.Drawing.StringTrimming.Word;
            this.favorite2Button.TextUseParentText = false;
            this.favorite2Button.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // continueLabel
            // 
            this.continueLabel.DatabaseKey = null;
            this.continueLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.continueLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Instructions;
            this.continueLabel.ForeColor = System.Drawing.Color.White;
            this.continueLabel.Location = new System.Drawing.Point(624, 544);
            this.continueLabel.Name = "continueLabel";
            this.continueLabel.Size = new System.Drawing.Size(128, 40);
            this.continueLabel.TabIndex = 16;
            this.continueLabel.Text = "continueLabel";
            this.continueLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.continueLabel.TextAlignLocked = false;
            this.continueLabel.TextColorKey = null;
            this.continueLabel.TextDatabaseKey = null;
            this.continueLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Instructions;
            this.continueLabel.TextMargin = 0;
            this.continueLabel.TextOpacity = ((byte)(255));
            this.continueLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.continueLabel.TextUseParentText = true;
            this.continueLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // continueButton
            // 
            this.continueButton.DatabaseKey = "";
            this.continueButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
            this.continueButton.Hilighted = false;
            this.continueButton.Location = new System.Drawing.Point(648, 460);
            this.continueButton.Name = "continueButton";
            this.continueButton.Size = new System.Drawing.Size(79, 79);
            this.continueButton.TabIndex = 15;
            this.continueButton.Text = "continueButton";
            this.continueButton.TextAlignLocked = false;
            this.continueButton.TextColorKey = null;
            this.continueButton.TextDatabaseKey = null;
            this.continueButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
            this.continueButton.TextMargin = 0;
            this.continueButton.TextOpacity = ((byte)(255));
            this.continueButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.continueButton.TextUseParentText = false;
            this.continueButton.Trimming = System.Drawing.StringTrimming.Word;
            this.continueButton.Click += new System.EventHandler(this.continueButton_Click);
            // 
            // FormEnlargementsDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.continueLabel);
            this.Controls.Add(this.continueButton);
            this.Controls.Add(this.imageBox1);
            this.Controls.Add(this.imaViewer2);
            this.Controls.Add(this.imaViewer1);
            this.Controls.Add(this.favorite2Label);
            this.Controls.Add(this.favorite1Button);
            this.Controls.Add(this.favorite2Button);
            this.Controls.Add(this.favorite1Label);
            this.Controls.Add(this.messageLabel);
            this.Controls.Add(this.ProgressBkgnd);
            this.MessageText = "";
            this.MessageTextKey = "";
            this.MessageVisible = false;
            this.Name = "FormEnlargementsDialog";
            this.Text = "FormEnlargementsDialog";
            this.Controls.SetChildIndex(this.ProgressBkgnd, 0);
            this.Controls.SetChildIndex(this.messageLabel, 0);
            this.Controls.SetChildIndex(this.favorite1Label, 0);
            this.Controls.SetChildIndex(this.favorite2Button, 0);
            this.Controls.SetChildIndex(this.favorite1Button, 0);
            this.Controls.SetChildIndex(this.favorite2Label, 0);
            this.Controls.SetChildIndex(this.imaViewer1, 0);
            this.Controls.SetChildIndex(this.imaViewer2, 0);
            this.Controls.SetChildIndex(this.imageBox1, 0);
            this.Controls.SetChildIndex(this.continueButton, 0);
            this.Controls.SetChildIndex(this.continueLabel, 0);
            this.ResumeLayout(false);

        }
        #endregion

        #region private methods

        IController MyController
        {
            get
            {
                // A real controller is used whenever one is set; the dummy appears only in debug
                // mode without one.
                if ( this.Controller == null && this.DebugMode)
                {
                    if ( dummy == null)
                    {
                        dummy = new DummyController( null);
                    }
                    return dummy;
                }
                else
                {
                    // The result is null if the controller does not implement IController.
                    return this.Controller as IController;
                }
            }
        }

        /// <summary>
        /// Setup text and buttons
        /// </summary>
        void SetupButtonsAndLabels()
        {
            // Removes handlers from any earlier activation so a repeat visit does not stack them;
            // removing an unattached handler does nothing.
            favorite1Button.Click -= new EventHandler(button_Click);
            favorite1Button.Click -= new EventHandler(showMeButton_Click);
            favorite2Button.Click -= new EventHandler(button_Click);

            favorite1Label.Hide();
            favorite1Button.Hide();

            favorite2Label.Hide();
            favorite2Button.Hide();

            // off the controller, we will have either 0, 1 or 2 favorite sizes
            string size1 = MyController.FavoriteSize1;
            string size2 = MyController.FavoriteSize2;

            // The first favorite size goes in the first slot, with the size string kept in Tag for
            // button_Click.
            if ( size1 != null)
            {
                favorite1Label.TextDatabaseKey = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetMetricOrEnglishKey( size1);
                favorite1Button.DatabaseKey = "FormBatchCustomSelect2.Favorite1";
                favorite1Button.Tag = size1;
                favorite1Button.Click += new EventHandler(button_Click);
                favorite1Label.Show();
                favorite1Button.Show();
            }

            // The second size gets its own slot only when the first slot was filled. Otherwise,
            // for example with size1 null and size2 "8x10", it moves into the first slot on the
            // left.
            if ( size2 != null && favorite1Button.Visible)
            {
                favorite2Label.TextDatabaseKey = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetMetricOrEnglishKey( size2);
                favorite2Button.DatabaseKey = "FormBatchCustomSelect2.Favorite2";
                favorite2Button.Tag = size2;
                favorite2Button.Click += new EventHandler(button_Click);
                favorite2Label.Show();
                favorite2Button.Show();
            }
            else if ( size2 != null)
            {
                favorite1Label.TextDatabaseKey = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetMetricOrEnglishKey( size2);
                favorite1Button.DatabaseKey = "FormBatchCustomSelect2.Favorite2";
                favorite1Button.Tag = size2;
                favorite1Button.Click += new EventHandler(button_Click);
                favorite1Label.Show();
                favorite1Button.Show();
            }

            // if there are no favorite sizes to show, show "More sizes" button in favorite 1
            if ( !favorite1Button.Visible && !favorite2Button.Visible)
            {
                favorite1Label.TextDatabaseKey = "UpsellEnlargementDialog.ShowMe";
                favorite1Button.DatabaseKey = "FormBatchCustomSelect2.MoreSizes";
                favorite1Button.Tag = null;
                favorite1Button.Click += new EventHandler(showMeButton_Click);
                favorite1Label.Show();
                favorite1Button.Show();
            }

            // always show continue button
            continueButton.DatabaseKey = mContinueButtonKey;
            continueLabel.TextDatabaseKey = mContinueLabelKey;

            // get thumbnail  
            Image thumb = null;
            try
            {
                // Requests the larger side of imaViewer2; at 154 by 154 this is 154.
                thumb = MyController.GetThumbnailImage( (imaViewer2.Width > imaViewer2.Height) ? imaViewer2.Width : imaViewer2.Height);
            } 
            catch ( Exception exp)
            {
                // Any controller failure, including a failed render, is logged and leaves thumb
                // null, so the viewers show no image rather than the form failing.
                mLog.LogEvent( Velneto.RetailPlatform.Logging.EventSeverity.Error, 
                    Velneto.RetailPlatform.Logging.EventCategory.ControlFlow,
                    "GetThumbnailImage exception = " + exp.ToString());
            }

            // Both viewers share one image object.
            imaViewer1.PreRenderedImageSource = thumb;
            imaViewer2.PreRenderedImageSource = thumb;

        }

        void StopAutoDismissTimer()
        {
            if ( mAutoDismissTimer == null)
            {
                return;
            }
            // Detaching and disabling before dropping the reference stops the timer from firing
            // again.
            mAutoDismissTimer.Tick -= new EventHandler( AutoDismissTimer_Tick);
            mAutoDismissTimer.Enabled = false;
            mAutoDismissTimer = null;

        }
        void StartAutoDismissTimer()
        {
            if ( mAutoDismissSeconds == 0)
            {
                return;
            }
            mAutoDismissTimer = new Timer();
            // Converts seconds to milliseconds, so 10 becomes 10000.
            mAutoDismissTimer.Interval = mAutoDismissSeconds * 1000;
            mAutoDismissTimer.Tick += new EventHandler( AutoDismissTimer_Tick);
            mAutoDismissTimer.Enabled = true;
            
        }
        private void AutoDismissTimer_Tick(object sender, EventArgs e)
        {
            // Stopping first makes the tick fire only once, so ContinuePressed is not repeated.
            StopAutoDismissTimer();
            MyController.ContinuePressed( mViewSettings);
        }

        #endregion

        #region override methods

        public override Microsoft.ApplicationBlocks.UIProcess.ViewChange InitializeKioskFormView()
        {
            Microsoft.ApplicationBlocks.UIProcess.ViewChange retValue = MyController.InitializeKioskFormView();
            // When the controller reports NextView, the form continues at once as if Continue were
            // pressed, and still returns NextView to the caller.
            if ( retValue == Microsoft.ApplicationBlocks.UIProcess.ViewChange.NextView)
            {
                // if upsell not enabled, just get out of here
                MyController.ContinuePressed( mViewSettings);
            }
            return retValue;
        }


        #endregion

        #region public methods

        #region IKioskActionSettings Members

        /// <summary>
        /// Hides the base form's action button; its graphic and text keys are therefore empty.
        /// </summary>
        public bool ActionVisible
        {
            get{ return false;}
        }

        public string ActionGraphicKey
        {
            get{ return "";}
        }

        public string ActionTextKey
        {
            get {return "";}
        }

        #endregion

        #region IKioskViewTransition Members

        public void KioskViewActivated()
        {
            // Must come first, because the FavoriteSize getters used by SetupButtonsAndLabels rely
            // on what EnteringForm caches.
            MyController.EnteringForm();
            String[] args = MyController.GetMessageArgs();
            if ( mMessageKey == null)
            {
                mMessageKey = messageLabel.DatabaseKey;
            }
            if ( args != null && args.Length > 0)
            {
                // The substituted result replaces the label's DatabaseKey; the original key is
                // kept in mMessageKey.
                messageLabel.DatabaseKey = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextStringSubst( 
                    mMessageKey, args);
            }
            SetupButtonsAndLabels();

            // special case - start the auto dismiss timer
            StartAutoDismissTimer();
        }

        void button_Click(object sender, EventArgs e)
        {
            // Tag holds the size string placed by SetupButtonsAndLabels; it is only attached to
            // buttons given a size.
            StopAutoDismissTimer();
            Velneto.RetailPlatform.Gui.WinForm.ImageButton b = sender as Velneto.RetailPlatform.Gui.WinForm.ImageButton;
            MyController.FavoriteSizePressed( (string)b.Tag);
        }
        void continueButton_Click(object sender, EventArgs e)
        {
            StopAutoDismissTimer();
            MyController.ContinuePressed( mViewSettings);
        }
        void showMeButton_Click(object sender, EventArgs e)
        {
            StopAutoDismissTimer();
            MyController.ShowMePressed();
        }


        #endregion

        #endregion

        #region public properties

        /// <summary>
        /// Hides Previous and Start Over so the dialog can only be left through its own choices.
        /// </summary>
        public override bool PreviousVisible
        {
            get {return false;}
        }
        public override bool StartOverVisible
        {
            get {return false;}
        }

        #endregion
    }
}
