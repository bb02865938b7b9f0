/*
 * Supplies pieces of the main screen: a comparer that orders ListView rows by the integer in their
 * fifth sub-item, a start-point controller that navigates to whatever command the crash-checkpoint
 * support computes, and two quadrant user controls. Each quadrant control is filled by
 * ShowQuadrant, which sets database keys on its children, starts a slideshow on its own slideshow
 * controller and stores the button key in Tag. Clicks on any child are re-raised as the quadrant's
 * own Click, so a listener can read Tag to tell which quadrant was pressed. Both controls paint a
 * cached background captured through GuiUtils.GetBackground and raise ImageChanged each time it is
 * recaptured; RefreshBackground drops the cache so the next paint captures it again.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.CommonForms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.PM.AppObjects;

namespace Velneto.PM.Views.MainScreen
{
    internal class ListViewDeviceComparer : IComparer
    {
        #region IComparer Members

        /// <summary>
        /// Null sorts before non-null, and two nulls are equal. Otherwise both items are cast to
        /// ListViewItem and the text of sub-item 4 is parsed as an integer, so "2" vs "10" gives -1
        /// (numeric, not textual, order). A failed cast, a row with fewer than five sub-items or
        /// non-numeric text is caught and yields 0, so such rows compare as equal.
        /// </summary>
        public int Compare(object x, object y)
        {
            int returnVal = 0;

            if ((x == null) && (y == null))
            {
                returnVal = 0;
            }
            else if (y == null)
            {
                returnVal = 1;
            }
            else if (x == null)
            {
                returnVal = -1;
            }
            else
            {
                try
                {
                    ListViewItem firstObj = (ListViewItem)x;
                    ListViewItem secondObj = (ListViewItem)y;

                    int firstObjValue = Int32.Parse(firstObj.SubItems[CONTROLS_NORMAL_ORDER].Text);
                    int secondObjValue = Int32.Parse(secondObj.SubItems[CONTROLS_NORMAL_ORDER].Text);

                    if (firstObjValue < secondObjValue)
                    {
                        returnVal = -1;
                    }
                    else if (firstObjValue > secondObjValue)
                    {
                        returnVal = 1;
                    }
                }
                catch (Exception)
                {
                    returnVal = 0;
                }
            }

            return returnVal;
        }

        /// <summary>
        /// Index of the sub-item holding the numeric sort key; 4 is the fifth column.
        /// </summary>
        const int CONTROLS_NORMAL_ORDER = 4;
        #endregion
        
    }

    /// <summary>
    /// The controller simply starts the workflow in the proper view. It is used by 
    /// AppFlowController as a start point.
    /// </summary>
    internal class ControllerPlaceUserInWorkflow : KioskFormController, IDummyController
    {
        private Velneto.RetailPlatform.Logging.LoggingHelper _logger;

        public ControllerPlaceUserInWorkflow(Navigator navigator)
            : base(navigator)
        {
            _logger = new Velneto.RetailPlatform.Logging.LoggingHelper("ControllerPlaceUserInWorkflow");
        }

        #region Methods

        /// <summary>
        /// See IAction.
        /// </summary>
        /// <param name="viewSettings"></param>
        public void ThinkAndNavigate(ViewSettings viewSettings)
        {
            // The destination comes entirely from the checkpoint support. It is logged before
            // Navigate so the chosen route is recorded even if navigation fails.
            string navigateTo = CrashCheckpointSupport.Instance.ComputeNavigationCommand();
            _logger.LogInfo("ThinkAndNavigate - computed navigate value = {0}", navigateTo);
            Navigate(navigateTo);
        }

        #endregion
    }

    
	/// <summary>
	/// Summary description for ScreenQuadrantControl.
	/// </summary>
	internal class ScreenQuadrantControl : UserControl, ITransparentControl, ITransparencyImageProvider, IScreenQuadControl, IAutomatedTestingSupport
	{
		private System.ComponentModel.Container components = null;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel ApplicationLabel;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox ProductGraphic;
		private Velneto.RetailPlatform.Gui.WinForm.SlideShowControl ApplicationSlideshow;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton ApplicationButton;
        /// <summary>
        /// Created before InitializeComponent but attached only afterwards, because the designer
        /// code sets ApplicationSlideshow.SlideShowController to null and would overwrite an
        /// earlier assignment.
        /// </summary>
        private ZALSALIOAppSlideshowController SlideShowController;

		public ScreenQuadrantControl()
		{
            SlideShowController = new ZALSALIOAppSlideshowController();
            // This call is required by the Windows.Forms Designer.
			InitializeComponent();
            // Must follow InitializeComponent for the reason given on the field; the slideshow
            // then uses the captured background behind it.
            ApplicationSlideshow.SlideShowController = SlideShowController;
            ApplicationSlideshow.UseCapturedBackground = true;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
                if (ProductGraphic != null)
                {
                    ProductGraphic.Dispose();
                }
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		/// 
		private void InitializeComponent()
        {
            this.ApplicationLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.ProductGraphic = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.ApplicationButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.ApplicationSlideshow = new Velneto.RetailPlatform.Gui.WinForm.SlideShowControl();
            this.SuspendLayout();
            // 
            // ApplicationLabel
            // 
            this.ApplicationLabel.DatabaseKey = null;
            this.ApplicationLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.ApplicationLabel.FontCategory = RetailPlatform.Media.TextCategory.ImageAreaText;
            this.ApplicationLabel.ForeColor = System.Drawing.Color.White;
            this.ApplicationLabel.Location = new System.Drawing.Point(2, 215);
            this.ApplicationLabel.Name = "ApplicationLabel";
            this.ApplicationLabel.Size = new System.Drawing.Size(301, 78);
            this.ApplicationLabel.TabIndex = 0;
            this.ApplicationLabel.Text = "transparentLabel1";
            this.ApplicationLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ApplicationLabel.TextAlignLocked = false;
            this.ApplicationLabel.TextColorKey = null;
            this.ApplicationLabel.TextDatabaseKey = null;
            this.ApplicationLabel.TextFontCategory = RetailPlatform.Media.TextCategory.ImageAreaText;
            this.ApplicationLabel.TextMargin = 0;
            this.ApplicationLabel.TextOpacity = ((byte)(255));
            this.ApplicationLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ApplicationLabel.TextUseParentText = true;
            this.ApplicationLabel.Trimming = System.Drawing.StringTrimming.Word;
            this.ApplicationLabel.Click += new System.EventHandler(this.Control_Click);
            // 
            // ProductGraphic
            // 
            this.ProductGraphic.DatabaseKey = "GREETING_PHOTO_CARD_GRAPHIC";
            this.ProductGraphic.Location = new System.Drawing.Point(80, 9);
            this.ProductGraphic.Name = "ProductGraphic";
            this.ProductGraphic.Size = new System.Drawing.Size(240, 240);
            this.ProductGraphic.TabIndex = 2;
            this.ProductGraphic.Text = "imageButton1";
            this.ProductGraphic.Click += new System.EventHandler(this.Control_Click);
            // 
            // ApplicationButton
            // 
            this.ApplicationButton.StaticContentControl = false;
            this.ApplicationButton.IdentifierForControl = "imageButton1";
            this.ApplicationButton.DatabaseKey = "TabbedTopScreen.BrowseButton";
            this.ApplicationButton.FontCategory = RetailPlatform.Media.TextCategory.HotCornerHeadings;
            this.ApplicationButton.Hilighted = false;
            this.ApplicationButton.Location = new System.Drawing.Point(305, 217);
            this.ApplicationButton.Name = "ApplicationButton";
            this.ApplicationButton.Size = new System.Drawing.Size(66, 66);
            this.ApplicationButton.TabIndex = 2;
            this.ApplicationButton.Text = "imageButton1";
            this.ApplicationButton.TextAlignLocked = false;
            this.ApplicationButton.TextColorKey = null;
            this.ApplicationButton.TextDatabaseKey = null;
            this.ApplicationButton.TextFontCategory = RetailPlatform.Media.TextCategory.HotCornerHeadings;
            this.ApplicationButton.TextMargin = 0;
            this.ApplicationButton.TextOpacity = ((byte)(255));
            this.ApplicationButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ApplicationButton.TextUseParentText = false;
            this.ApplicationButton.Trimming = System.Drawing.StringTrimming.Word;
            this.ApplicationButton.Click += new System.EventHandler(this.Control_Click);
            // 
            // ApplicationSlideshow
            // 
            this.ApplicationSlideshow.BackColor = System.Drawing.Color.White;
            this.ApplicationSlideshow.Location = new System.Drawing.Point(27, 3);
            this.ApplicationSlideshow.Name = "ApplicationSlideshow";
            this.ApplicationSlideshow.Size = new System.Drawing.Size(345, 211);
            this.ApplicationSlideshow.SlideShowController = null;
            this.ApplicationSlideshow.TabIndex = 3;
            this.ApplicationSlideshow.Click += new System.EventHandler(this.Control_Click);
            // 
            // ScreenQuadrantControl
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.ApplicationButton);

            this.Controls.Add(this.ApplicationSlideshow);
            this.Controls.Add(this.ProductGraphic);
            this.Controls.Add(this.ApplicationLabel);
            this.Name = "ScreenQuadrantControl";
            this.Size = new System.Drawing.Size(401, 330);
            this.ResumeLayout(false);

        }

		#endregion

        /// <summary>
        /// Shows the control, sets the label's text key and the graphic's key and name from button,
        /// hides the graphic, and starts the slideshow with the animation key at rate 3. It returns
        /// true on every path.
        /// </summary>
        public virtual bool ShowQuadrant(string text, string button, string animation, string mText, string mTextDetail)
        {
            Visible = true;

            ApplicationLabel.DatabaseKey = text;
            ProductGraphic.DatabaseKey = button;
            // The name also becomes the button key, so IdentifierForControl reports that key for
            // automated testing.
            this.ProductGraphic.Name = button;

            // The graphic keeps its key and name but is not shown; the slideshow overlaps the same
            // area.
            this.ProductGraphic.Visible = false;

            SlideShowController.SlideShowRate = 3;
            ApplicationSlideshow.StartSlideShow(animation);
            // Attach the button name to the quadrant so the application knows what button has been pressed
            this.Tag = button;

            return true;
        }

        public virtual void HideQuadrant()
        {
            Visible = false;
        }

        /// <summary>
        /// Shared by every child's Click so that a click anywhere in the quadrant raises this
        /// control's Click, letting the owner read Tag.
        /// </summary>
        private void Control_Click(object sender, EventArgs e)
        {
            OnClick(e);
        }

        #region ITransparencyImageProvider Members

        public Image Image
        {
            get { return _image; }
        }

        public event EventHandler ImageChanged;

        /// <summary>
        /// Returns null: this control offers no handler for changes in an image beneath it.
        /// </summary>
        public EventHandler UnderlyingImageChangedHandler
        {
            get { return null; }
        }

        /// <summary>
        /// Disposes and clears the cached background, then Invalidate forces a paint, which
        /// recaptures it.
        /// </summary>
        public void RefreshBackground()
        {
            if (_image != null)
            {
                _image.Dispose();
            }
            _image = null;
            Invalidate();
        }

        /// <summary>
        /// Lazy capture: the first paint after construction or RefreshBackground fetches the
        /// background and raises ImageChanged so consumers re-read Image. The image is drawn at the
        /// origin at its own size.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (_image == null)
            {
                _image = GuiUtils.GetBackground(this, true);
                RaiseImageChanged();
            }

            // Guards the case where GetBackground gave back null; nothing is drawn then.
            if (_image != null)
            {
                e.Graphics.DrawImage(_image, 0, 0, _image.Size.Width, _image.Size.Height);
            }
        }

        /// <summary>
        /// Left empty so the default background fill does not paint over the area before OnPaint
        /// draws the captured image.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
        }

        private void RaiseImageChanged()
        {
            if (ImageChanged != null)
            {
                // Handlers receive this control as sender and null rather than EventArgs.Empty.
                ImageChanged(this, null);
            }
        }

        private Image _image;
        #endregion

        #region IAutomatedTestingSupport Members

        /// <summary>
        /// Backed by ProductGraphic.Name, which ShowQuadrant replaces with the button key, so a
        /// setter value lasts only until the next ShowQuadrant.
        /// </summary>
        public string IdentifierForControl
        {
            get
            {
                return ProductGraphic.Name;
            }
            set
            {
                ProductGraphic.Name = value;
            }
        }

        /// <summary>
        /// Always reports true; assigned values are ignored.
        /// </summary>
        public bool StaticContentControl
        {
            get
            {
                return true;
            }
            set
            {
                // do nothing
            }
        }
        #endregion
    }
    
    /// <summary>
	/// Summary description for DoubleScreenQuadrantControl.
	/// </summary>
	internal class DoubleScreenQuadrantControl : UserControl, ITransparentControl, ITransparencyImageProvider, IScreenQuadControl, IAutomatedTestingSupport
	{
        private ZALSALIOAppSlideshowController SlideShowController;

        private System.ComponentModel.Container components = null;

        private TransparentLabel ApplicationLabel;
        private ImageBox ProductGraphic;
        private TransparentLabel MarketingText;
        private TransparentLabel MarketingTextDetail;
        /// <summary>
        /// Flash player hosted by the control; HideQuadrant tears it down when one is present.
        /// </summary>
        private myAxShockwaveFlash flashViewer;
        private SlideShowControl ApplicationSlideshow;
        private ImageButton ApplicationButton;

		public DoubleScreenQuadrantControl()
		{
            SlideShowController = new ZALSALIOAppSlideshowController();
            // This call is required by the Windows.Forms Designer.
			InitializeComponent();
            // Assigned after InitializeComponent, which resets the slideshow's controller to null.
            ApplicationSlideshow.SlideShowController = SlideShowController;
            ApplicationSlideshow.UseCapturedBackground = true;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
                // Hiding first stops, unhooks, removes and disposes any flash viewer before the
                // remaining resources are released.
                HideQuadrant();

                if (_image != null)
                {
                    _image.Dispose();
                    _image = null;
                }

                if (ProductGraphic != null)
                {
                    ProductGraphic.Dispose();
                    // Fields are nulled so a later Dispose or IdentifierForControl call does not
                    // reach the disposed objects through these references.
                    ProductGraphic = null;
                }
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		/// 
		private void InitializeComponent()
        {
            this.ApplicationLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.MarketingText = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.MarketingTextDetail = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.ApplicationSlideshow = new Velneto.RetailPlatform.Gui.WinForm.SlideShowControl();
            this.ProductGraphic = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.ApplicationButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.SuspendLayout();
            // 
            // ApplicationLabel
            // 
            this.ApplicationLabel.DatabaseKey = null;
            this.ApplicationLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.ApplicationLabel.FontCategory = RetailPlatform.Media.TextCategory.ImageAreaText;
            this.ApplicationLabel.ForeColor = System.Drawing.Color.White;
            this.ApplicationLabel.Location = new System.Drawing.Point(428, 230);
            this.ApplicationLabel.Name = "ApplicationLabel";
            this.ApplicationLabel.Size = new System.Drawing.Size(291, 78);
            this.ApplicationLabel.TabIndex = 0;
            this.ApplicationLabel.Text = "transparentLabel1";
            this.ApplicationLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ApplicationLabel.TextAlignLocked = false;
            this.ApplicationLabel.TextColorKey = null;
            this.ApplicationLabel.TextDatabaseKey = null;
            this.ApplicationLabel.TextFontCategory = RetailPlatform.Media.TextCategory.ImageAreaText;
            this.ApplicationLabel.TextMargin = 0;
            this.ApplicationLabel.TextOpacity = ((byte)(255));
            this.ApplicationLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ApplicationLabel.TextUseParentText = true;
            this.ApplicationLabel.Trimming = System.Drawing.StringTrimming.Word;
            this.ApplicationLabel.Click += new System.EventHandler(this.Control_Click);
            // 
            // MarketingText
            // 
            this.MarketingText.DatabaseKey = null;
            this.MarketingText.Font = new System.Drawing.Font("Arial", 10F);
            this.MarketingText.FontCategory = RetailPlatform.Media.TextCategory.ImageAreaText;
            this.MarketingText.ForeColor = System.Drawing.Color.White;
            this.MarketingText.Location = new System.Drawing.Point(54, 61);
            this.MarketingText.Name = "MarketingText";
            this.MarketingText.Size = new System.Drawing.Size(275, 152);
            this.MarketingText.TabIndex = 0;
            this.MarketingText.Text = "transparentLabel1";
            this.MarketingText.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.MarketingText.TextAlignLocked = false;
            this.MarketingText.TextColorKey = null;
            this.MarketingText.TextDatabaseKey = null;
            this.MarketingText.TextFontCategory = RetailPlatform.Media.TextCategory.ImageAreaText;
            this.MarketingText.TextMargin = 0;
            this.MarketingText.TextOpacity = ((byte)(255));
            this.MarketingText.TextTrimming = System.Drawing.StringTrimming.Word;
            this.MarketingText.TextUseParentText = true;
            this.MarketingText.Trimming = System.Drawing.StringTrimming.Word;
            this.MarketingText.Click += new System.EventHandler(this.Control_Click);
            // 
            // MarketingTextDetail
            // 
            this.MarketingTextDetail.DatabaseKey = null;
            this.MarketingTextDetail.Font = new System.Drawing.Font("Arial", 10F);
            this.MarketingTextDetail.FontCategory = RetailPlatform.Media.TextCategory.ImageAreaText;
            this.MarketingTextDetail.ForeColor = System.Drawing.Color.White;
            this.MarketingTextDetail.Location = new System.Drawing.Point(80, 50);
            this.MarketingTextDetail.Name = "MarketingTextDetail";
            this.MarketingTextDetail.Size = new System.Drawing.Size(260, 200);
            this.MarketingTextDetail.TabIndex = 0;
            this.MarketingTextDetail.Text = "transparentLabel1";
            this.MarketingTextDetail.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.MarketingTextDetail.TextAlignLocked = false;
            this.MarketingTextDetail.TextColorKey = null;
            this.MarketingTextDetail.TextDatabaseKey = null;
            this.MarketingTextDetail.TextFontCategory = RetailPlatform.Media.TextCategory.ImageAreaText;
            this.MarketingTextDetail.TextMargin = 0;
            this.MarketingTextDetail.TextOpacity = ((byte)(255));
            this.MarketingTextDetail.TextTrimming = System.Drawing.StringTrimming.Word;
            this.MarketingTextDetail.TextUseParentText = true;
            this.MarketingTextDetail.Trimming = System.Drawing.StringTrimming.Word;
            this.MarketingTextDetail.Click += new System.EventHandler(this.Control_Click);
            // 
            // ApplicationButton
            // 
            this.ApplicationButton.StaticContentControl = false;
            this.ApplicationButton.IdentifierForControl = "imageButton1";
            this.ApplicationButton.DatabaseKey = "TabbedTopScreen.BrowseButton";
            this.ApplicationButton.FontCategory = RetailPlatform.Media.TextCategory.HotCornerHeadings;
            this.ApplicationButton.Hilighted = false;
            this.ApplicationButton.Location = new System.Drawing.Point(720, 217);
            this.ApplicationButton.Name = "ApplicationButton";
            this.ApplicationButton.Size = new System.Drawing.Size(66, 66);
            this.ApplicationButton.TabIndex = 2;
            this.ApplicationButton.Text = "imageButton1";
            this.ApplicationButton.TextAlignLocked = false;
            this.ApplicationButton.TextColorKey = null;
            this.ApplicationButton.TextDatabaseKey = null;
            this.ApplicationButton.TextFontCategory = RetailPlatform.Media.TextCategory.HotCornerHeadings;
            this.ApplicationButton.TextMargin = 0;
            this.ApplicationButton.TextOpacity = ((byte)(255));
            this.ApplicationButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ApplicationButton.TextUseParentText = false;
            this.ApplicationButton.Trimming = System.Drawing.StringTrimming.Word;
            this.ApplicationButton.Click += new System.EventHandler(this.Control_Click);
            // 
            // ApplicationSlideshow
            // 
            this.ApplicationSlideshow.BackColor = System.Drawing.Color.White;
            this.ApplicationSlideshow.Location = new System.Drawing.Point(453, 18);
            this.ApplicationSlideshow.Name = "ApplicationSlideshow";
            this.ApplicationSlideshow.Size = new System.Drawing.Size(345, 211);
            this.ApplicationSlideshow.SlideShowController = null;
            this.ApplicationSlideshow.TabIndex = 3;
            this.ApplicationSlideshow.Click += new System.EventHandler(this.Control_Click);
            // 
            // ProductGraphic
            // 
            this.ProductGraphic.Location = new System.Drawing.Point(80, 9);
            this.ProductGraphic.Name = "GREETING_STATIONERY_CARD_GRAPHIC";
            this.ProductGraphic.DatabaseKey = "GREETING_STATIONERY_CARD_GRAPHIC";
            this.ProductGraphic.Size = new System.Drawing.Size(240, 240);
            this.ProductGraphic.TabIndex = 2;
            this.ProductGraphic.Text = "imageButton1";
            this.ProductGraphic.Click += new System.EventHandler(this.Control_Click);
            // 
            // DoubleScreenQuadrantControl
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.ApplicationButton);
            this.Controls.Add(this.ProductGraphic);
            this.Controls.Add(this.ApplicationLabel);
            this.Controls.Add(this.ApplicationSlideshow);
            this.Controls.Add(this.MarketingText);
            this.Name = "DoubleScreenQuadrantControl";
            this.Size = new System.Drawing.Size(345, 293);
            this.ResumeLayout(false);

        }

		#endregion

        /// <summary>
        /// Same sequence as the single quadrant, plus MarketingText takes its key from mText. Tag
        /// is set before the slideshow starts, and the graphic is hidden after. It returns true on
        /// every path.
        /// </summary>
        public virtual bool ShowQuadrant(string text, string button, string animation, string mText, string mTextDetail)
        {
            Visible = true;

            ApplicationLabel.DatabaseKey = text;
            this.ProductGraphic.Name = button;
            this.ProductGraphic.DatabaseKey = button;
            // Attach the button name to the quadrant so the application knows what button has been pressed
            this.Tag = button;

            MarketingText.DatabaseKey = mText;

            SlideShowController.SlideShowRate = 3;
            ApplicationSlideshow.StartSlideShow(animation);

            this.ProductGraphic.Visible = false;

            return true;
        }

        public virtual void HideQuadrant()
        {
            // -- clean up flash object, if necessary
            if (flashViewer != null)
            {
                // -- always do a stop() just in case the current movie did an until() loop
                //    this will kill that off before we remove it!
                flashViewer.Stop();
                // The movie is cleared only after Stop, so a looping movie is halted before it is
                // emptied.
                flashViewer.Movie = "";
                // Unhooked before disposal so a late left-button message cannot forward a click
                // from a quadrant being hidden.
                flashViewer.MyClick -= new myAxShockwaveFlash.FlashClickHandler(Flash_Click);
                flashViewer.Visible = false;

                // Removed from Controls before Dispose. The field is then nulled, so a second
                // HideQuadrant call (for example from Dispose) skips this block.
                this.Controls.Remove(flashViewer);
                flashViewer.Dispose();
                flashViewer = null;
            }

            Visible = false;
        }

        private void Control_Click(object sender, EventArgs e)
        {
            OnClick(e);
        }

        /// <summary>
        /// This handles the click of the flash movie if there is one.  If the flash
        /// is handling the clicking, then it has to send a message to the parent control
        /// to handle the clicking.  If the flash isn't handling the clicking, the
        /// message arrives at the parent and they deal with it, like normal.
        /// 
        /// The only thing to watch out for is the fact that this is a static movie that
        /// DOESN'T contain any buttons.  If it did contain buttons, this wouldn't work,
        /// because the buttons would catch the actual clicks and we couldn't forward
        /// the message.
        /// </summary>
        private void Flash_Click()
        {
            // Builds a single left-button click at the fixed point (177, 126) with ProductGraphic
            // as sender. It routes this through Control_Click so that a press on the movie
            // surfaces as the quadrant's own Click.
            Control_Click(ProductGraphic, new MouseEventArgs(MouseButtons.Left, 1, 177, 126, 0));
        }

        /// <summary>
        /// This method is here just for checking the z-order on the flash player, and
        /// testing the method that we use to see if the click was over the flash without
        /// actually hitting it.
        /// 
        /// The UserControl that holds the flash builds a map and decides if the mouse up
        /// occurred in the flash, or in the empty space.  If the mouse came up on the
        /// empty space, the application does its normal thing, but we've already done
        /// an AXCapture at this point to build the image out behind the flash.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void panel1_MouseUp(object sender, MouseEventArgs e)
        {
            // Converts the sender-relative point to screen coordinates and then into the sender's
            // parent's client space, which is then tested against flashViewer.Bounds.
            Point location = ((Control)sender).PointToScreen(new Point(e.X, e.Y));
            Point parentLocation = ((Control)sender).Parent.PointToClient(location);

            if (flashViewer != null && flashViewer.Visible)
            {
                if (flashViewer.Bounds.Contains(parentLocation))
                {
                    MessageBox.Show("Clicked in flash player!");
                }
            }
        }

        #region ITransparencyImageProvider Members

        public Image Image
        {
            get { return _image; }
        }

        public event EventHandler ImageChanged;

        public void RefreshBackground()
        {
            if (_image != null)
            {
                _image.Dispose();
            }
            _image = null;
            Invalidate();
        }
        /// <summary>
        /// This control provides images
        /// </summary>
        public EventHandler UnderlyingImageChangedHandler
        {
            get { return null; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
	
                if (_image == null)
                {
                    _image = GuiUtils.GetBackground(this, true);
                    RaiseImageChanged();
                }

                if (_image != null)
                {
                    e.Graphics.DrawImage(_image, 0, 0, _image.Size.Width, _image.Size.Height);
                }         
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
        }

        private void RaiseImageChanged()
        {
            if (ImageChanged != null)
            {
                ImageChanged(this, null);
            }
        }

        private Image _image;

        #endregion



        #region IAutomatedTestingSupport Members

        public string IdentifierForControl
        {
            get
            {
                return ProductGraphic.Name;
            }
            set
            {
                ProductGraphic.Name = value;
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
                // do nothing
            }
        }
        #endregion

        /// <summary>
        /// Intercepts WM_LBUTTONDOWN and raises MyClick instead of passing the press to the flash
        /// control. This lets the hosting quadrant handle the click.
        /// </summary>
        private class myAxShockwaveFlash : AxShockwaveFlashObjects.AxShockwaveFlash
        {
            private const int WM_LBUTTONDOWN = 0x0201;
            
            protected override void WndProc(ref System.Windows.Forms.Message m)
            {
                switch (m.Msg)
                {
                    case WM_LBUTTONDOWN:
                        if (MyClick != null)
                        {
                            MyClick();
                        }
                        // Returning here skips base.WndProc, so the flash control never receives
                        // the left-button press.
                        return;
                    default:
                        break;
                }
                // Every other message reaches the ActiveX control unchanged.
                base.WndProc(ref m);
            }

            public event FlashClickHandler MyClick;

            public delegate void FlashClickHandler();
        }
    }
}
