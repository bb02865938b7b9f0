/*
 * Shows a full-screen kiosk view with a preview of the current image in a crop viewer, next to a
 * paged grid of workflow buttons. On activation it asks the controller to prepare the form. It
 * lays out the buttons again only if the controller asks for a refresh, and then renders the
 * preview, blocking navigation while this runs. If entry or rendering throws, the error is logged,
 * an alert dialog is shown and the view steps back. When no controller is attached in debug mode,
 * a stub controller supplies a blank image so the view can still be shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.Views.SelectionViews;

using Velneto.PM.CommonForms;

using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.ContentServiceClient;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// The Main window for the XL Form Edit Screen
    /// 
    /// In this context, form does not mean windows form, or even Kiosk form.  It
    /// derives instead from the verbiage embedded in EPX. 
    /// </summary>
    public class FormEditScreenXL : FormGenericWorkflowXL, IKioskActionSettings, IKioskViewTransition3
    {

        LoggingHelper _logger; 				//* Logging Utility

        IMediaSupport _mm = MediaSupport.Instance;
        /// <summary>
        /// Created lazily on first use by MyController and then reused for every later call while
        /// no real controller is attached.
        /// </summary>
        private DummyController _dummy;
        private System.ComponentModel.IContainer components;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox previewBackground;
        private Velneto.RetailPlatform.Gui.WinForm.ImaCropViewer previewViewer;
        /// <summary>
        /// Starts true. It is cleared while KioskViewActivated runs and when the view is removed,
        /// and set back to true at the end of activation or on its failure path.
        /// </summary>
        private bool _permissionToNavigate = true;
        /// <summary>
        /// Generated constructor.
        /// </summary>
        public FormEditScreenXL()
        {

            InitializeComponent();

        }

        /// <summary>
        /// This sets up the base class dynamically
        /// </summary>
        public FormEditScreenXL(ViewSettings viewSettings)
            : base(viewSettings)
        {

            // Pixel geometry for the 1920x1080 screen: two button columns start at x 1512 (the
            // second at 1512 + 206 = 1718), and rows are 173 apart starting at y 210.
            ButtonWidth = 191;
            ButtonHeight = 173;
            ButtonsPerRow = 2;
            FirstButtonX = 1512;
            FirstButtonY = 210;

            VerticalButtonSpacing = 173;
            HorizButtonSpacing = 206;

            LabelFont = TextCategory.SingleSelectionButton;

            MaxButtonsPerPage = 9;

            ArrowWidth = 191;
            ArrowHeight = 173;
            NextArrowX = 1721;
            NextArrowY = 902;
            PrevArrowX = 1506;
            PrevArrowY = 785;
            NextArrowDBKey = "FormBatchCustomSelect2.MoreEdits";
            PrevArrowDBKey = "Common.PreviousArrow";

            // Arrow sizes, positions and keys are all assigned before SetUpArrows is called.
            SetUpArrows();

            InitializeComponent();

            _logger = new LoggingHelper("FormEditScreen");

            // The previous arrow stays hidden because paging only moves forward and wraps back to
            // the first page in nextButton_click.
            _prevButton.Visible = false;

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Refreshes the page label and keeps the next button enabled and on top of the other
        /// controls. SetStateLabel may still hide it when there is only one page.
        /// </summary>
        protected override void SetPrevNextButtons()
        {
            SetStateLabel();
            _nextButton.Enabled = true;
            _nextButton.BringToFront();
            _nextButton.RefreshBackground();
        }

        public override bool PermissionToNavigate
        {
            get
            {
                return _permissionToNavigate;
            }
        }
        /// <summary>
        /// Falls back to the stub only when Controller is null and DebugMode is on. Otherwise the
        /// cast uses as, so a controller that does not implement the interface gives null.
        /// </summary>
        private FormEditScreen.IController MyController
        {
            get
            {
                if (Controller == null && DebugMode)
                {
                    if (_dummy == null)
                    {
                        _dummy = new DummyController(null);
                    }
                    return _dummy;
                }
                else
                {
                    return Controller as FormEditScreen.IController;
                }
            }
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            previewBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            previewViewer = new Velneto.RetailPlatform.Gui.WinForm.ImaCropViewer();
            SuspendLayout();
            // 
            // previewBackground
            // 
            previewBackground.DatabaseKey = "Common.LargeBackground";
            previewBackground.IdentifierForControl = "Common.LargeBackground";
            previewBackground.Location = new System.Drawing.Point(129, 108);
            previewBackground.Name = "previewBackground";
            previewBackground.Size = new System.Drawing.Size(1226, 950);
            previewBackground.StaticContentControl = false;
            previewBackground.TabIndex = 7;
            // 
            // previewViewer
            // 
            previewViewer.AllowCropBoxMovement = true;
            previewViewer.BackColor = Color.SteelBlue;
            previewViewer.CropHeight = 1d;
            previewViewer.CropLineColor = Color.Red;
            previewViewer.CropLineWidth = 3;
            previewViewer.CropMaxHeight = 1d;
            previewViewer.CropMaxWidth = 1d;
            previewViewer.CropMinHeight = 0d;
            previewViewer.CropMinWidth = 0d;
            previewViewer.CropWidth = 1d;
            previewViewer.CropX = 0d;
            previewViewer.CropY = 0d;
            previewViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            previewViewer.ForeColor = System.Drawing.Color.White;
            previewViewer.Location = new System.Drawing.Point(317, 158);
            previewViewer.MaintainAspectRatio = true;
            previewViewer.Name = "previewViewer";
            previewViewer.ProcessMouseClicks = true;
            previewViewer.ShadeAlpha = 150;
            previewViewer.ShadeColor = System.Drawing.Color.Gray;
            previewViewer.ShowCropBox = false;
            previewViewer.Size = new System.Drawing.Size(854, 854);
            previewViewer.TabIndex = 9;
            // 
            // FormEditScreenXL
            // 
            AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            ButtonPlatformVisible = true;
            ClientSize = new System.Drawing.Size(1920, 1080);
            Controls.Add(previewViewer);
            Controls.Add(previewBackground);
            MessageText = "";
            MessageTextKey = "FormEditScreen.Message";
            Name = "FormEditScreenXL";
            ScreenTitleTextKey = "FormEditScreenXL.ScreenTitle";
            Controls.SetChildIndex(previewBackground, 0);
            Controls.SetChildIndex(previewViewer, 0);
            ResumeLayout(false);

        }

        /// <summary>
        /// Builds the next button caption by substituting the page numbers into the
        /// "Common.MoreEditsNofX" text. For example, page 2 of 3 passes {"2", "3"}.
        /// </summary>
        public void SetStateLabel()
        {
            int numButtons = NumButtonsDisplay;
            int currentPage = Page;
            int totalPages = TotalPages;

            string[] displayVal =
                {
                    currentPage.ToString(),
                    totalPages.ToString()
                };

            _nextButton.Text = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextStringSubst("Common.MoreEditsNofX", displayVal);
            _nextButton.TextColorKey = "Dialog.ButtonText";
            _nextButton.TextDatabaseKey = null;
            _nextButton.FontCategory = TextCategory.SingleSelectionButton;
            _nextButton.TextAlignLocked = false;
            _nextButton.TextFontCategory = TextCategory.SingleSelectionButton;
            _nextButton.TextImageRelation = TextImageRelation.ImageAboveText;
            _nextButton.TextMargin = 0;
            _nextButton.TextOpacity = 255;
            _nextButton.TextTrimming = StringTrimming.Word;
            _nextButton.TextUseParentText = true;
            _nextButton.Trimming = StringTrimming.Word;
            _nextButton.UseVisualStyleBackColor = true;
            _nextButton.Refresh();
            _nextButton.Visible = true;

            // With a single page there is nothing to page to, so the button is hidden again right
            // after being made visible.
            if (totalPages <= 1)
            {
                _nextButton.Visible = false;
            }


        }

        /// <summary>
        /// Moves to the next page of buttons, then refreshes the label and lays the buttons out
        /// again. With 20 buttons and 9 per page the first index goes 0 → 9 → 18 → 27, and since 27
        /// ≥ 20 it wraps back to 0.
        /// </summary>
        protected override void nextButton_click(object source, EventArgs e)
        {


            // Mark for a different set of buttons (next page). If we are beyond total buttons, loop back to first button
            _indexOfFirstButton += MaxButtonsPerPage;




            if (_indexOfFirstButton >= NumButtonsDisplay)
            {
                _indexOfFirstButton = 0;
            }

            SetStateLabel();

            LayoutWorkflowButtons(this, null);

        }

        #region IKioskActionSettings

        /// <summary>
        /// The action button is always visible and always uses the Done graphic and text keys.
        /// </summary>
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
        #endregion

        /// <summary>
        /// Overridden KioskViewActivated method to provide controller
        /// with notification that we are entering this form.
        /// </summary>
        public override void KioskViewActivated()
        {
            // The view is marked busy and navigation is blocked for the whole activation, until
            // the preview is rendered or entry fails.
            ViewBusy = true;

            _permissionToNavigate = false;

            try
            {
                MyController.EnteringForm();


            }
            catch (Exception ex)
            {
                // On failure to enter, the alert is shown modally and disposed, the view steps
                // back, and then the busy flag and navigation permission are restored before
                // returning so the view is not left locked.
                _logger.LogErr("Exception occurred in FormEditScreen.EnteringForm() : {0}.", ex.ToString());
                KioskMessageBoxXL dlg = new KioskMessageBoxXL();
                dlg.TextColor = Color.White;
                dlg.LabelDatabaseKeys = "Common.OK";
                dlg.ButtonDatabaseKeys = "Dialog.Button.OK";
                dlg.MessageDatabaseKey = "CANNOT_DISPLAY_IMAGE";
                dlg.BackgroundDatabaseKey = "Dialog.Background.Alert";
                dlg.ShowDialog();
                dlg.Dispose();
                dlg = null;
                HandlePrevious();
                ViewBusy = false;
                _permissionToNavigate = true;
                return;
            }

            // Every entry into the view starts again on the first page of buttons.
            _indexOfFirstButton = 0;

            // Buttons are laid out again here only when the controller asks for a refresh on show.
            if (MyController.RefreshOnShow)
            {
                RefreshOnShow = true; // Cannot hide the fact that this view needs to refresh when showing
                LayoutWorkflowButtons(this, null);
            }
            RenderCurrentImage();
            ViewBusy = false;

            _permissionToNavigate = true;
        }

        public override bool QueueManagerButtonVisible
        {
            get
            {
                return false;
            }
        }

        private void RenderCurrentImage()
        {
            try
            {

                // The viewer is hidden while its image and crop settings are replaced and shown
                // again once both are set.
                previewViewer.Visible = false;
                Image img;
                //get the largest dimension, the viewer has a 1:1 aspect ratio.  Use the larger dimension to prevent image distortion
                img = MyController.GetPreviewImage(previewViewer.Height > previewViewer.Width ? previewViewer.Height : previewViewer.Width);

                previewViewer.PreRenderedImageSource = img;

                // In fit mode the crop box is copied from the controller's region of interest and
                // full-image printing is enabled for the product. Otherwise full-image printing is
                // disabled and the crop values are left as they were.
                if (MyController.FitMode)
                {
                    Velneto.RetailPlatform.Imaging.Common.Roi cropValues = MyController.RegionOfInterest;
                    previewViewer.CropHeight = cropValues.Height;
                    previewViewer.CropWidth = cropValues.Width;
                    previewViewer.CropX = cropValues.XLoc;
                    previewViewer.CropY = cropValues.YLoc;

                    previewViewer.EnablePrintFullImage(MyController.ProductID);
                }
                else
                {
                    previewViewer.DisablePrintFullImage();
                }

                previewViewer.Visible = true;


                if (img != null)
                {
                    img.Dispose();
                    img = null;
                }
            }
            catch (Exception ex)
            {
                // The exception is handled here rather than passed on, so KioskViewActivated still
                // clears ViewBusy and restores navigation after this call returns.
                _logger.LogErr("Exception occurred in FormEditScreen.RenderCurrentImage() : {0}.", ex.ToString());
                KioskMessageBoxXL dlg = new KioskMessageBoxXL();
                dlg.TextColor = Color.White;
                dlg.LabelDatabaseKeys = "Common.OK";
                dlg.ButtonDatabaseKeys = "Dialog.Button.OK";
                dlg.MessageDatabaseKey = "CANNOT_DISPLAY_IMAGE";
                dlg.BackgroundDatabaseKey = "Dialog.Background.Alert";
                dlg.ShowDialog();
                dlg.Dispose();
                dlg = null;
                HandlePrevious();
            }
        }

        #region IKioskViewTransition3 Members

        /// <summary>
        /// Navigation stays blocked after the view is removed until the next KioskViewActivated
        /// sets it back to true.
        /// </summary>
        void IKioskViewTransition3.KioskViewRemoved()
        {
            _permissionToNavigate = false;
        }

        #endregion

        #region Dummy Controller Class

        /// <summary>
        /// This class allows designer to function sanely
        /// </summary>
        public class DummyController : KioskFormController, FormEditScreen.IController
        {

            public DummyController(Navigator navigator)
                : base(navigator)
            {

            }

            public void  EnteringForm    ()
            {
 	            // Not Supported
            }

            /// <summary>
            /// Returns a blank square bitmap of the requested size. RenderCurrentImage disposes it
            /// after handing it to the viewer.
            /// </summary>
            public Image GetPreviewImage(int maxDimension)
            {
                

                Image img =  new Bitmap(maxDimension, maxDimension);
                return img;
            }

            /// <summary>
            /// Always false, so the view never reads the region of interest or product ID from the
            /// stub.
            /// </summary>
            public bool FitMode
            {
                get
                {
                    return false;
                }
            }
            public string ProductID
            {
                get
                {
                    return "4x6";
                }
            }

            /// <summary>
            /// The full-image region (0, 0, 1, 1) matches the crop defaults the viewer is given in
            /// InitializeComponent.
            /// </summary>
            public  Velneto.RetailPlatform.Imaging.Common.Roi    RegionOfInterest   
            {
                get  { return new Velneto.RetailPlatform.Imaging.Common.Roi(0,0,1,1); }
            }

            public bool RefreshOnShow
            {
                get
                {
                    return false;
                }
            }
        }
        #endregion
    }
}
