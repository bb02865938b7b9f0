using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Velneto.PM.GUIComponents;
using Velneto.PM.Views.MainScreen;
using Velneto.RetailPlatform.Gui.WinForm;


using Microsoft.Win32;

namespace Velneto.PM.Views.SelroTor
{
    // AppQuadrantControl is a UserControl that implements the transparency
    // interfaces.  The child controls of this control use the controls behind
    // the AppQuadrantControl as their background.  
    public class AppQuadrantControl : System.Windows.Forms.UserControl,
                                      ITransparentControl,
                                      ITransparencyImageProvider,
                                      IQuadControl,
                                      IAutomatedTestingSupport
    {
        #region IQuadControl Members

        // The reference to the slideshow controller that updates the background
        // image for the slideshow.  
        private ZALSALIOAppSlideshowController SlideShowController;

        /// \brief Does whatever's necessary to show the quadrant.   From the perspective
        /// of the main screen, the module will be ready to receive messages and handle
        /// its display.
        /// \param SlideshowSequence The database key that identifies the sequence of
        /// images to display on the slideshow.  
        /// \param SlideshowRate The slideshow interval (in some unknown time unit).  
        /// \param TextDatabaseKey The database key for the text to display under the
        /// slideshow.  This key is also used to populate the contents of the button.
        /******************************************************************/
        public virtual bool ShowQuadrant( string SlideshowSequence, 
                                          int SlideshowRate,
                                          string TextDatabaseKey,
                                          object tag)
        {
            this.Visible = true;
            this.Tag = tag;

            // Set the database key that identifies the text block and the button.
            this.ApplicationLabel.DatabaseKey = TextDatabaseKey;
            this.ApplicationButton.IdentifierForControl = TextDatabaseKey;

            // Set the slideshow interval.  
            SlideShowController.SlideShowRate = SlideshowRate;

            // Start the slideshow using the images in the specified image sequence.  
            ApplicationSlideshow.StartSlideShow( SlideshowSequence );

            return true;
        }

		/******************************************************************/
		/// \brief Does whatever's necessary to show the quadrant.   From the perspective
		/// of the main screen, the module will be ready to receive messages and handle
		/// its display.
		/******************************************************************/
		public bool ShowQuadrant( string SlideshowSequence, 
								  int SlideshowRate,
								  string TextDatabaseKey,
								  string MarketingText,
								  string MarketingTextContent, 
								  object tag )
		{
			this.Visible = true;
			this.Tag = tag;
			
			this.ApplicationLabel.DatabaseKey = TextDatabaseKey;
			this.ApplicationButton.IdentifierForControl = TextDatabaseKey;

			SlideShowController.SlideShowRate = SlideshowRate;
			ApplicationSlideshow.StartSlideShow( SlideshowSequence );

			return true;
		}
      
        /// \brief Does whatever's necessary to cause the quadrant to disappear
        /// from the touch panel.
		/******************************************************************/
		public virtual void HideQuadrant()
		{
			this.Visible = false;
			ApplicationSlideshow.StopSlideShow();
		}

		#endregion IQuadControl Members

		#region ITransparentControl Members

		public Image Image
		{
			get
			{
				return _image;
			}
		}

		public event EventHandler ImageChanged;

        public void RefreshBackground()
        {
            if ( _image != null )
            {
                _image.Dispose();
            }

            _image = null;

            Invalidate();
        }

        public EventHandler UnderlyingImageChangedHandler
        {
            get
            {
                return null;
            }
        }

		#endregion

        private void Control_Click( object sender, EventArgs e )
        {
            OnClick( e );
        }
   
        private Container components;

        /******************************************************************/
        /// \brief The text that gets placed over the slideshow background.  
        /******************************************************************/
        TransparentLabel ApplicationLabel;   

        /******************************************************************/
        /// \brief The browse button.  
        /******************************************************************/
        private ImageButton ApplicationButton;

        /******************************************************************/
        /// \brief The slideshow control that serves as this control's
        /// background.  
        /******************************************************************/
        SlideShowControl ApplicationSlideshow;

        /******************************************************************/
        /// \brief Cleans up resources prior to destruction.  
        /******************************************************************/
        protected override void Dispose( bool disposing )
        {
            if ( disposing )
            {
                if ( null != _image )
                {
                    _image.Dispose();
                    _image = null;
                }
                if ( null != ApplicationSlideshow )
                {
                    ApplicationSlideshow.Click -= new EventHandler( Control_Click );
                    ApplicationSlideshow.Dispose();
                    ApplicationSlideshow = null;
                }
                if ( components != null )
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /******************************************************************/
        /// \brief Default constructor.  
        /******************************************************************/
        public AppQuadrantControl()
        {
            InitializeComponent();
            SlideShowController = new ZALSALIOAppSlideshowController();
            ApplicationSlideshow.SlideShowController = SlideShowController;
            this.ApplicationSlideshow.UseCapturedBackground = true;
        }

        /******************************************************************/
        /// \brief Initializes the component.
        /******************************************************************/
        private void InitializeComponent()
        {
            this.ApplicationLabel = new TransparentLabel();
            this.ApplicationButton = new ImageButton();
            this.ApplicationSlideshow = new SlideShowControl();
            this.SuspendLayout();
            // 
            // ApplicationLabel
            // 
            this.ApplicationLabel.DatabaseKey = null;
            this.ApplicationLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.ApplicationLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtitle;
            this.ApplicationLabel.ForeColor = Color.White;
            this.ApplicationLabel.Location = new System.Drawing.Point(16, 212);
            this.ApplicationLabel.Name = "ApplicationLabel";
            this.ApplicationLabel.Size = new System.Drawing.Size(243, 72);
            this.ApplicationLabel.TabIndex = 0;
            this.ApplicationLabel.Text = "transparentLabel1";
            this.ApplicationLabel.TextAlign = ContentAlignment.MiddleCenter;
            this.ApplicationLabel.TextAlignLocked = false;
            this.ApplicationLabel.TextColorKey = null;
            this.ApplicationLabel.TextDatabaseKey = null;
            this.ApplicationLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtitle;
            this.ApplicationLabel.TextMargin = 0;
            this.ApplicationLabel.TextOpacity = 255;
            this.ApplicationLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ApplicationLabel.TextUseParentText = true;
            this.ApplicationLabel.Trimming = System.Drawing.StringTrimming.Word;
            this.ApplicationLabel.Click += new System.EventHandler(this.Control_Click);
            // 
            // ApplicationButton
            // 
            this.ApplicationButton.StaticContentControl = false;
            this.ApplicationButton.IdentifierForControl = "imageButton1";
            this.ApplicationButton.DatabaseKey = "TabbedTopScreen.BrowseButton";
            this.ApplicationButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Title;
            this.ApplicationButton.Hilighted = false;
            this.ApplicationButton.Location = new System.Drawing.Point(268, 214);
            this.ApplicationButton.Name = "ApplicationButton";
            this.ApplicationButton.Size = new System.Drawing.Size(66, 66);
            this.ApplicationButton.TabIndex = 2;
            this.ApplicationButton.Text = "imageButton1";
            this.ApplicationButton.TextAlignLocked = false;
            this.ApplicationButton.TextColorKey = null;
            this.ApplicationButton.TextDatabaseKey = null;
            this.ApplicationButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Title;
            this.ApplicationButton.TextMargin = 0;
            this.ApplicationButton.TextOpacity = 255;
            this.ApplicationButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ApplicationButton.TextUseParentText = false;
            this.ApplicationButton.Trimming = System.Drawing.StringTrimming.Word;
            this.ApplicationButton.Click += new System.EventHandler(this.Control_Click);
            // 
            // ApplicationSlideshow
            // 
            this.ApplicationSlideshow.BackColor = Color.White;
            this.ApplicationSlideshow.Location = new System.Drawing.Point(0, 0);
            this.ApplicationSlideshow.Name = "ApplicationSlideshow";
            this.ApplicationSlideshow.Size = new System.Drawing.Size(345, 211);
            this.ApplicationSlideshow.SlideShowController = null;
            this.ApplicationSlideshow.TabIndex = 3;
            this.ApplicationSlideshow.Click += new System.EventHandler(this.Control_Click);
            // 
            // AppQuadrantControl
            // 
            this.BackColor = SystemColors.Control;
            this.Controls.Add(ApplicationButton);
            this.Controls.Add(this.ApplicationLabel);
            this.Controls.Add(ApplicationSlideshow);
            this.Name = "AppQuadrantControl";
            this.Size = new System.Drawing.Size(345, 293);
            this.ResumeLayout(false);
            
        }


        /******************************************************************/
        /// \brief Holds the background for the control.  When painted, the
        /// transparent controls on this control will hsow through to the
        /// controls behind this control.  
        /******************************************************************/
        private Image _image;

        /******************************************************************/
        /// \brief Paints the control.  
        /// \param e Contains the Graphics object that performs the actual
        /// painting.  
        /******************************************************************/
        protected override void OnPaint( PaintEventArgs e )
        {
            // If the control doesn't already have a background, get one.  
            if( null == _image )
            {
                // GuiUtils is a class defined by RetailPlatform.Gui.WinForm that
                // allows you to obtain what will be the control's background.  
                _image = GuiUtils.GetBackground( this, true );

                // Inform anyone listening that the image has changed.  
                RaiseImageChanged();
            }

            // If the background image contains something, use that as the background
            // for this control.  
            if( null != _image )
            {
                e.Graphics.DrawImage( _image, 0, 0, _image.Size.Width, _image.Size.Height );
            }
        }

        /******************************************************************/
        /// \brief This event is raised to inform listeners that the background
        /// image has changed.  
        /******************************************************************/
        private void RaiseImageChanged()
        {
            if( null != ImageChanged )
            {
                // Raise it.  
                ImageChanged( this, null );
            }
        }

        /******************************************************************/
        /// \brief Prevents the Windows Forms class libraries from painting the
        /// background for this control.  
        /// \param pevent Event arguments that contain a reference to the
        /// Graphics object that renders the background.  
        /******************************************************************/
        protected override void OnPaintBackground( PaintEventArgs pevent )
        {
            // The Windows Forms class libraries will attempt to paint the background
            // for this control prior to calling OnPaint.  This method override is needed
            // to prevent this behavior.  
        }

        #region IAutomatedTestingSupport Members

        public string IdentifierForControl
        {
            get
            {
                return ApplicationButton.IdentifierForControl;
            }
            set
            {
                ApplicationButton.IdentifierForControl = value;
            }
        }

        public bool StaticContentControl
        {
            get
            {
                return true;
            }
            set
            {
                // Do nothing.  
            }
        }

        #endregion
    }
}
