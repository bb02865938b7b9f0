/*
 * Shows a kiosk workflow screen with a preview of the current image beside a paged grid of edit
 * buttons. When the view is activated, the controller is told the form is being entered, the
 * buttons are laid out again if the controller asks for it, the preview is rendered and audio is
 * played. If entering or rendering fails, the error is logged, an alert dialog is shown and the
 * screen navigates back. Navigation is refused while activation runs and after the view is
 * removed. When no controller is attached in debug mode, a nested minimal controller supplies a
 * blank square preview.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.Views.SelectionViews;
using Velneto.PM.Views.Preview;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using MediaSupport = Velneto.RetailPlatform.Media.MediaSupport;

namespace Velneto.PM.Views.ImageEdit
{
	public class FormEditScreen : FormGenericWorkflow, IKioskActionSettings, IKioskViewTransition, IKioskViewTransition3
	{
		private readonly LoggingHelper _logger;
		/// <summary>
		/// Created on first use by MyController and reused after that, so debug mode keeps a single
		/// controller instance.
		/// </summary>
		private DummyController _dummy;
		private readonly IMediaSupport _mm = MediaSupport.Instance;
		/// <summary>
		/// Returned by PermissionToNavigate. It is false while KioskViewActivated runs and from
		/// KioskViewRemoved until the next activation finishes.
		/// </summary>
		private bool _permissionToNavigate = true;
	    /// <summary>
	    /// Replaced by a fully configured label in the ViewSettings constructor; the parameterless
	    /// constructor keeps this bare instance.
	    /// </summary>
	    protected TransparentLabel MoreEdits = new TransparentLabel();

		#region Dev Studio generated code

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components;
		private ImageBox previewBackground;
		private ImaCropViewer previewViewer;
		private ImageBox longButtonPlatform;
		private ImageBox lineSep;

		public FormEditScreen()
		{
			InitializeComponent();
		}

		public FormEditScreen(ViewSettings viewSettings) : base(viewSettings)
		{
			// These pixel sizes, positions and paging counts feed the base class layout of the
			// edit buttons and arrows.
			this.ButtonWidth = 79;
			this.ButtonHeight = 79;
			this.ButtonsPerRow = 2;
			this.FirstButtonX = 756;
			this.FirstButtonY = 248;
			this.VerticalButtonSpacing = 128;
			this.HorizButtonSpacing = 135;
			this.LabelWidth = 130;
			this.LabelHeight = 32;
			this.LabelFont = LabelTextCategory.TN20Image;			
			this.MaxButtonsPerPage = 6;
			this.ArrowWidth = 79;
			this.ArrowHeight = 79;
			this.NextArrowX = 890;
			this.NextArrowY = 618;
			this.PrevArrowX = 734;
			this.PrevArrowY = 674;
			this.NextArrowDBKey = "FormBatchCustomSelect2.MoreEdits";
			this.PrevArrowDBKey = "Common.PreviousArrow";
			// Called after every arrow size, position and key above has been set, so the arrows
			// are built from them.
			this.SetUpArrows();

			InitializeComponent();
			this._logger = new LoggingHelper("FormEditScreen");

			this.MoreEdits = new TransparentLabel();
			this.MoreEdits.Name = "MoreEdits";
			this.MoreEdits.Size = new Size(119, 47);
			this.MoreEdits.Location = new Point(870, 700);
			this.MoreEdits.TextAlign = ContentAlignment.TopCenter;

			this.MoreEdits.Visible = true;
			this.MoreEdits.BackColor = Color.FromArgb(0, 0, 0, 0);
			this.MoreEdits.FontCategory = this.LabelFont;

			this.Controls.Add(this.MoreEdits);

			this.Controls.SetChildIndex(this.MoreEdits, 0);  //put underneath the last button created. Must do this before calling bring to front.

			this.MoreEdits.BringToFront();
			// The previous arrow stays hidden because paging only moves forward and wraps back to
			// the first page in nextButton_click.
			this._prevButton.Visible = false;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}			
			base.Dispose(disposing);
		}

		#endregion // Dev Studio generated code

		protected override void SetPrevNextButtons()
		{
			// The next button stays enabled even on the last page, because clicking it there wraps
			// to the first page.
			SetStateLabel();
			this._nextButton.Enabled = true;
			this._nextButton.BringToFront();//since we are using the floating labels we need to keep them on top
			this._nextButton.RefreshBackground();
		}

		public override bool PermissionToNavigate
		{
			get { return this._permissionToNavigate; }
		}

		private IController MyController
		{
			get
			{
				// The minimal controller is used only when no controller is attached and DebugMode
				// is on. Otherwise the cast with as gives null if the attached controller does not
				// implement IController.
				if (this.Controller == null && this.DebugMode)
				{
					if (_dummy == null)
					{
						_dummy = new DummyController(null);
					}
					return (IController)_dummy;
				}
				else
				{
					return this.Controller as IController;
				}
			}
		}

		private void InitializeComponent()
		{
            previewBackground = new ImageBox();
            longButtonPlatform = new ImageBox();
            lineSep = new ImageBox();
            this.previewViewer = new ImaCropViewer();
            this.SuspendLayout();
            // 
            // previewBackground
            // 
            this.previewBackground.DatabaseKey = "FormEditZoomCrop.LargeViewerBackground";
            this.previewBackground.Location = new System.Drawing.Point(0, 81);
            this.previewBackground.Name = "previewBackground";
            this.previewBackground.OverlappedPeers = null;
            this.previewBackground.Size = new System.Drawing.Size(702, 679);
            this.previewBackground.TabIndex = 7;
            // 
            // longButtonPlatform
            // 
            this.longButtonPlatform.DatabaseKey = "Common.LongButtonPlatform";
            this.longButtonPlatform.Location = new System.Drawing.Point(704, 241);
            this.longButtonPlatform.Name = "longButtonPlatform";
            this.longButtonPlatform.OverlappedPeers = null;
            this.longButtonPlatform.Size = new System.Drawing.Size(320, 520);
            this.longButtonPlatform.TabIndex = 8;
            this.longButtonPlatform.Visible = true;
            // 
            // previewViewer
            // 
            this.previewViewer.BackColor = System.Drawing.Color.SteelBlue;
            this.previewViewer.CropHeight = 1D;
            this.previewViewer.CropLineColor = System.Drawing.Color.Red;
            this.previewViewer.CropLineWidth = 3;
            this.previewViewer.CropMaxHeight = 1D;
            this.previewViewer.CropMaxWidth = 1D;
            this.previewViewer.CropMinHeight = 0D;
            this.previewViewer.CropMinWidth = 0D;
            this.previewViewer.CropWidth = 1D;
            this.previewViewer.CropX = 0D;
            this.previewViewer.CropY = 0D;
            this.previewViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.previewViewer.ForeColor = System.Drawing.Color.White;
            this.previewViewer.Location = new System.Drawing.Point(30, 95);
            this.previewViewer.MaintainAspectRatio = true;
            this.previewViewer.Name = "previewViewer";
            this.previewViewer.ProcessMouseClicks = true;
            this.previewViewer.ShadeAlpha = 150;
            this.previewViewer.ShadeColor = System.Drawing.Color.Gray;
            this.previewViewer.ShowCropBox = false;
            this.previewViewer.Size = new System.Drawing.Size(652, 652);
            this.previewViewer.TabIndex = 9;
            // 
            // lineSep
            // 
            this.lineSep.DatabaseKey = "Common.DividerLine";
            this.lineSep.Location = new System.Drawing.Point(718, 650);
            this.lineSep.Name = "lineSep";
            this.lineSep.OverlappedPeers = null;
            this.lineSep.Size = new System.Drawing.Size(300, 3);
            this.lineSep.TabIndex = 8;
            this.lineSep.Visible = false;
            // 
            // FormEditScreen
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.lineSep);
            this.Controls.Add(this.previewViewer);
            this.Controls.Add(this.longButtonPlatform);
            this.Controls.Add(this.previewBackground);
            this.MessageText = "";
            this.MessageTextKey = "FormEditScreen.Message";
            this.Name = "FormEditScreen";
            this.Controls.SetChildIndex(this.previewBackground, 0);
            this.Controls.SetChildIndex(this.longButtonPlatform, 0);
            this.Controls.SetChildIndex(this.previewViewer, 0);
            this.Controls.SetChildIndex(this.lineSep, 0);
            this.ResumeLayout(false);

		}

	    public void SetStateLabel()
		{
		    int total = this.NumButtonsDisplay;
		    int iCurrentPage = this.Page;
		    int iTotal = this.TotalPages;
		    // The current page and the page count fill the "n of x" text; for example, page 2 of 3
		    // gives {"2", "3"}.
		    string[] substStrings = new string[] { iCurrentPage.ToString(), iTotal.ToString() };

		    MoreEdits.Text = MediaSupport.Instance.GetTextStringSubst("Common.MoreEditsNofX", substStrings);
            MoreEdits.DatabaseKey = null;
		    MoreEdits.Visible = true;
		    // With a single page or none there is nothing to page through, so the label is hidden.
		    if (iTotal <= 1)
		        MoreEdits.Visible = false;

		}

	    protected override void nextButton_click(object source, System.EventArgs e)
	    {
	        // For example, with 8 buttons and 6 per page, index 0 becomes 6, which shows buttons 6
	        // and 7. The next click gives 12, which is at least 8, so the index wraps to 0.
	        _indexOfFirstButton += MaxButtonsPerPage;
            if (_indexOfFirstButton >= NumButtonsDisplay)
	            _indexOfFirstButton = 0;

            // The label is updated before the relayout so that both reflect the new page.
            SetStateLabel();
            this.LayoutWorkflowButtons(this, null);
	    }

	    public bool ActionVisible
	    {
	        get { return true; }
	    }

	    public string ActionGraphicKey
	    {
	        get { return "Navigate.Action.Done"; }
	    }

	    public string ActionTextKey
	    {
	        get { return "Common.Done"; }
	    }
	    //---------------------------------------------------------------------		
		public override void KioskViewActivated()
		{
			this.ViewBusy = true;
			// Busy is set and navigation refused until entering, layout, rendering and audio are
			// done.
			this._permissionToNavigate = false;
			try
			{
                this.MyController.EnteringForm();
			}
			catch(Exception e)
			{
				_logger.LogErr("Exception occurred in FormEditScreen.EnteringForm() : {0}.", e.ToString());
				KioskMessageBox dialog = new KioskMessageBox();
				dialog.TextColor = Color.White;
				dialog.LabelDatabaseKeys = "Common.OK";
				dialog.ButtonDatabaseKeys = "Dialog.Button.OK";
				dialog.MessageDatabaseKey = "CANNOT_DISPLAY_IMAGE";	
				dialog.BackgroundDatabaseKey = "Dialog.Background.Alert";
				dialog.ShowDialog();
				dialog.Dispose();
				dialog = null;
				// After a failure to enter, the screen goes back and clears both flags before
				// returning, so the view is not left busy or locked.
				this.HandlePrevious();
				this.ViewBusy = false;
				this._permissionToNavigate = true;
				return;
			}
			// Every activation starts at the first page of buttons.
			this._indexOfFirstButton = 0;

            if (this.MyController.RefreshOnShow)
            {
                this.RefreshOnShow = true;
				this.LayoutWorkflowButtons(this, null);
            }

			this.RenderCurrentImage();
		    this.PlayAudio();

			this.ViewBusy = false;
			this._permissionToNavigate = true;
		}

	    public override bool QueueManagerButtonVisible
	    {
	        get { return false; }
	    }

	    private void RenderCurrentImage()
		{
			try
			{
				// The viewer is hidden while its image and crop settings change, and shown again
				// once they are all set.
				this.previewViewer.Visible = false;

			    // The preview is requested at the larger viewer dimension; the 652x652 viewer asks
			    // for 652.
			    var renderWidth = Math.Max(this.previewViewer.Height, this.previewViewer.Width);
			    Image image = this.MyController.GetPreviewImage(renderWidth);
			    this.previewViewer.PreRenderedImageSource = image;

                // In fit mode the crop box takes the controller's region of interest and
                // full-image printing is enabled for the product; otherwise full-image printing is
                // turned off.
                if (this.MyController.FitMode)
				{
					Roi regionOfInterest = this.MyController.RegionOfInterest;
					this.previewViewer.CropHeight = regionOfInterest.Height;
					this.previewViewer.CropWidth = regionOfInterest.Width;
					this.previewViewer.CropX = regionOfInterest.XLoc;
					this.previewViewer.CropY = regionOfInterest.YLoc;
					this.previewViewer.EnablePrintFullImage( this.MyController.ProductID );
				}
				else
				{
					this.previewViewer.DisablePrintFullImage();
				}

				this.previewViewer.Visible = true;
				if(image != null)
				{
					image.Dispose();
					image = null;
				}
			}
			catch(Exception e)
			{
				// Unlike the failure in activation, this path returns normally, so
				// KioskViewActivated still plays audio and clears its flags afterwards.
				_logger.LogErr("Exception occurred in FormEditScreen.RenderCurrentImage() : {0}.", e.ToString());
				KioskMessageBox dialog = new KioskMessageBox();
				dialog.TextColor = Color.White;
				dialog.LabelDatabaseKeys = "Common.OK";
				dialog.ButtonDatabaseKeys = "Dialog.Button.OK";
				dialog.MessageDatabaseKey = "CANNOT_DISPLAY_IMAGE";	
				dialog.BackgroundDatabaseKey = "Dialog.Background.Alert";
				dialog.ShowDialog();
				dialog.Dispose();
				dialog = null;
				this.HandlePrevious();
			}
		}

		#region IKioskViewTransition3
		void IKioskViewTransition3.KioskViewRemoved()
		{
			// Refuses navigation from removal until the next activation completes.
			_permissionToNavigate = false;
		}
		#endregion

		/// <summary>
		/// Minimal controller returned by MyController in debug mode: it gives a blank preview, no
		/// fit mode, a 0,0,1,1 region and no refresh on show.
		/// </summary>
		public class DummyController : KioskFormController, IController
		{
			public DummyController(Navigator navigator) : base(navigator)
			{}
			#region IEditImageController Members
            public void EnteringForm()
			{}
			
			public Image GetPreviewImage( int maxDimension )
			{
				// Returns a blank square bitmap of the requested size, for example 652x652.
				return new Bitmap(maxDimension, maxDimension);
			}

			public bool FitMode
			{
				get { return false; }
			}

			public string ProductID
			{
				get { return "4x6"; }
			}

			public Roi RegionOfInterest
			{
				get { return new Roi(0,0,1,1); }
			}
            public bool RefreshOnShow
            {
                get { return false; }
            }
			#endregion
		}
		/// <summary>
		/// Members the screen needs from its controller: entering the form, the preview image, fit
		/// mode with its region and product, and whether buttons should be laid out again on show.
		/// </summary>
		public interface IController
		{
			void EnteringForm();
            Image GetPreviewImage( int maxDimension );

			bool FitMode
			{
				get;
			}

			string ProductID
			{
				get;
			}

			Roi RegionOfInterest
			{
				get;
			}

            bool RefreshOnShow
            {
                get;
            }
		}
	}
}
