/*
 * Shows a progress screen while preview images are prepared and then analyzed, driven entirely by
 * events from the controller. On activation it re-subscribes its handlers, starts watching for
 * removed media, tells the controller the form is entered, and then either waits for the remaining
 * preview images or starts analysis at once. Handlers may be raised off the UI thread, so each one
 * marshals itself onto it before touching controls. Once every image is ready, analysis starts and
 * the progress bar switches to a 0 to 100 scale. When analysis completes, any render error is
 * reported in a modal message, and then HandleAction runs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using static Velneto.PM.Views.Output.FormBypassPreviewDVD;

using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;
using Velneto.PM.GUIComponentsXL;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Output
{
	/// <summary>
	/// Summary description for FormBypassPreviewDVD.
	/// </summary>
	public class FormBypassPreviewDVDXL : KpkFormBaseXL, IKioskViewTransition
	{
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBox1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private Velneto.RetailPlatform.Logging.LoggingHelper _logger = null;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel progressLabel;
        private System.Windows.Forms.ProgressBar progressBar;
        /// <summary>
        /// Created lazily and cached, so every MyController read in debug mode returns the same
        /// object and the event subscriptions land on it.
        /// </summary>
        private DummyController _dummy = null;

        //If we are attached to the controller, this will be used.
        private FormBypassPreviewDVD.IController MyController
        {
            get
            {
                // With no attached controller in debug mode, the cached DummyController is used;
                // otherwise the attached controller is cast, and the as cast yields null if it
                // does not implement IController.
                if ((this.Controller == null) && this.DebugMode)
                {
                    if (_dummy == null)
                        _dummy = new DummyController(null);

                    return _dummy as FormBypassPreviewDVD.IController;
                }

                return this.Controller as FormBypassPreviewDVD.IController;
            }
        }

		public FormBypassPreviewDVDXL( ViewSettings viewSettings ) : base ( viewSettings )
		{
			//
			// Required for Windows Form Designer support.
			//
			InitializeComponent();
            // Entries are logged under the name FormBypassPreviewDVD, not under this XL class
            // name.
            _logger = new LoggingHelper("FormBypassPreviewDVD");

        }//CTOR


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components are released only on an explicit Dispose, not when called from the
			// finalizer.
			if( disposing )
			{
				if (components != null) 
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
            this.imageBox1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.progressLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // imageBox1
            // 
            this.imageBox1.DatabaseKey = "Dialog.Background.Info";
            this.imageBox1.IdentifierForControl = "Dialog.Background.Info";
            this.imageBox1.Location = new System.Drawing.Point(296, 268);
            this.imageBox1.Name = "imageBox1";
            this.imageBox1.Size = new System.Drawing.Size(1330, 452);
            this.imageBox1.StaticContentControl = false;
            this.imageBox1.TabIndex = 7;
            // 
            // progressLabel
            // 
            this.progressLabel.DatabaseKey = null;
            this.progressLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.progressLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.progressLabel.ForeColor = System.Drawing.Color.White;
            this.progressLabel.IdentifierForControl = null;
            this.progressLabel.Location = new System.Drawing.Point(660, 379);
            this.progressLabel.Name = "progressLabel";
            this.progressLabel.Size = new System.Drawing.Size(600, 56);
            this.progressLabel.StaticContentControl = true;
            this.progressLabel.TabIndex = 8;
            this.progressLabel.Text = "progressLabel";
            this.progressLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.progressLabel.TextAlignLocked = false;
            this.progressLabel.TextColorKey = null;
            this.progressLabel.TextDatabaseKey = null;
            this.progressLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.progressLabel.TextMargin = 0;
            this.progressLabel.TextOpacity = 255;
            this.progressLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.progressLabel.TextUseParentText = true;
            this.progressLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(485, 473);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(950, 72);
            this.progressBar.TabIndex = 9;
            // 
            // FormBypassPreviewDVDXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.progressLabel);
            this.Controls.Add(this.imageBox1);
            this.MessageTextKey = "FormBypassPreviewDVD.Message";
            this.Name = "FormBypassPreviewDVDXL";
            this.ShowInTaskbar = false;
            this.Text = "FormBypassPreviewDVD";
            this.Controls.SetChildIndex(this.imageBox1, 0);
            this.Controls.SetChildIndex(this.progressLabel, 0);
            this.Controls.SetChildIndex(this.progressBar, 0);
            this.ResumeLayout(false);

		}
		#endregion

		#region IKioskViewTransition Members
		public override void KioskViewActivated()
		{
            // Removing first keeps exactly one subscription per event across repeated activations,
            // because removing a handler that is not attached does nothing and delegates match by
            // target and method; activating twice still leaves one handler each.
            MyController.PreviewImageReady -= new PreviewImageReadyHandler(MyController_PreviewImageReady);
            MyController.AllPreviewImagesReady -= new AllPreviewImagesReadyHandler(MyController_AllPreviewImagesReady);
            MyController.AnalysisProgress -= new AnalysisProgressHandler(MyController_AnalysisProgress);
            MyController.AnalysisComplete -= new AnalysisCompleteHandler(MyController_AnalysisComplete);

            MyController.PreviewImageReady += new PreviewImageReadyHandler(MyController_PreviewImageReady);
            MyController.AllPreviewImagesReady += new AllPreviewImagesReadyHandler(MyController_AllPreviewImagesReady);
            MyController.AnalysisProgress += new AnalysisProgressHandler(MyController_AnalysisProgress);
            MyController.AnalysisComplete += new AnalysisCompleteHandler(MyController_AnalysisComplete);

			this.StartCheckingForMediaGone();

            // Called only after the handlers are attached, so any event raised from this point on
            // reaches this form.
            MyController.EnteringForm();

            Velneto.RetailPlatform.Gui.WinForm.GuiUtils.SetProgressBarColors(this.progressBar, Velneto.RetailPlatform.Media.MediaSupport.Instance.GetColor("ProgressBar.Background", Color.White), Velneto.RetailPlatform.Media.MediaSupport.Instance.GetColor("ProgressBar.Foreground", Color.Blue));

            // If we aren't ready to analyze yet, wait for the preview images
            if (MyController.TotalPreviewImages > MyController.TotalPreviewImagesReady)
            {
                // Picks the phase. For example, with 20 total and 12 ready, the bar runs 0 to 20
                // at 12 and PreviewImageReady advances it. With 20 of 20 ready, as the
                // DummyController reports, analysis starts directly.
                this.progressLabel.TextDatabaseKey = "Common.PreparingImages";

                // Maximum is set before Value because ProgressBar throws
                // ArgumentOutOfRangeException when Value exceeds the current Maximum.
                this.progressBar.Maximum = MyController.TotalPreviewImages;
                this.progressBar.Value = MyController.TotalPreviewImagesReady;

                MyController.WaitForPreviewImages();
            }
            // Go ahead and analyze
            else
            {
                this.progressLabel.TextDatabaseKey = "FormPreviewDVD.Analyzing";

                this.progressBar.Maximum = 100;
                this.progressBar.Value = 0;

                try
                {
                    // Failures are logged and not rethrown, so activation still returns normally.
                    MyController.BeginAnalysis();
                }
                catch (Exception e)
                {
                    _logger.LogErr("Analysis failed.  " + e.ToString());
                }
            }
		}

		public override bool PreviousVisible
		{
			get
			{
				return false;
			}
		}//PreviousVisible

		public override bool StartOverVisible
		{
			get
			{
				return false;
			}	
		}//StartOverVisible

		#endregion

        private void MyController_PreviewImageReady(int totalImagesReady)
        {
            // Invoke blocks the raising thread until the bar is updated. The count must not exceed
            // the Maximum set from TotalPreviewImages, or the setter throws.
            if (this.InvokeRequired)
                this.Invoke(new PreviewImageReadyHandler(MyController_PreviewImageReady), new object[] { totalImagesReady });
            else
                this.progressBar.Value = totalImagesReady;
        }//MyController_PreviewImageReady

        private void MyController_AllPreviewImagesReady()
        {
            if (this.InvokeRequired)
            {
                // Unlike the other handlers, this one uses BeginInvoke, so the raising thread
                // returns without waiting while BeginAnalysis runs on the UI thread.
                this.BeginInvoke(new AllPreviewImagesReadyHandler(MyController_AllPreviewImagesReady));
            }
            else
            {
                // Repeats the analysis branch of KioskViewActivated for the case where images
                // finished after the form was activated.
                this.progressLabel.TextDatabaseKey = "FormPreviewDVD.Analyzing";

                this.progressBar.Maximum = 100;
                this.progressBar.Value = 0;

                try
                {
                    MyController.BeginAnalysis();
                }
                catch (Exception e)
                {
                    _logger.LogErr("Analysis failed.  " + e.ToString());
                }
            }
        }//MyController_AllPreviewImagesReady

        private void MyController_AnalysisProgress(int percentComplete)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new AnalysisProgressHandler(MyController_AnalysisProgress), new object[] { percentComplete });
            }
            else
            {
                // Expects 0 to 100, matching the Maximum set when analysis began.
                this.progressBar.Value = percentComplete;
            }
        }//MyController_AnalysisProgress

        private void MyController_AnalysisComplete()
        {
            if (this.InvokeRequired)
            {
                // Invoked synchronously, so the raising thread waits until the error dialog is
                // dismissed and HandleAction has returned.
                this.Invoke(new AnalysisCompleteHandler(MyController_AnalysisComplete));
            }
            else
            {
                // Both the error path and the success path end in HandleAction, so the form moves
                // on in either case.
                if (MyController.RenderErrorOccurred)
                {
                    if (Velneto.RetailPlatform.RBMSupport.RBMHelper.Enabled)
                    {
                        // Writes the order-failure alert first, pauses 2000 ms, then writes the
                        // DV_ST1 alert. The pause runs on the UI thread, so the form does not
                        // respond during it.
                        Velneto.RetailPlatform.RBMSupport.RBMHelper.WriteComponentAlertMsgFile(Velneto.RetailPlatform.RBMSupport.RBMHelper.GetRBMAlertSourceName("KPK_SYS"),
                                                                                             "ORDER_FAIL",
                                                                                             "Order Failed",
                                                                                             "DVDPreview.RenderError");
                        System.Threading.Thread.Sleep(2000);
                        Velneto.RetailPlatform.RBMSupport.RBMHelper.WriteComponentAlertMsgFile(Velneto.RetailPlatform.RBMSupport.RBMHelper.GetRBMAlertSourceName("KPK_SYS"),
                                                                                             "DV_ST1",
                                                                                             "Device Found",
                                                                                             "");
                    }

                    // ShowDialog is modal, so HandleAction runs only after the user presses OK.
                    Velneto.RetailPlatform.Gui.WPF.KioskMessageWindowXL RenderError = new Velneto.RetailPlatform.Gui.WPF.KioskMessageWindowXL();
                    RenderError.BackgroundDatabaseKey = "Dialog.Background.Alert";
                    RenderError.MessageDatabaseKey = "DVDPreview.RenderError";
                    RenderError.ButtonDatabaseKeys = "Dialog.Button.OK";
                    RenderError.LabelDatabaseKeys = "Common.OK";
                    RenderError.ShowDialog();
                }

                this.HandleAction();
            }
        }
		#region DummyController
		/// <summary>
		/// Supplies fixed answers when no controller is attached: its methods do nothing, both
		/// image totals are 20, and RenderErrorOccurred is false. Nothing in this class raises its
		/// events, so AnalysisComplete never fires from it and HandleAction is not reached through
		/// it.
		/// </summary>
		public class DummyController : KioskFormController, FormBypassPreviewDVD.IController
		{
			/// <summary>
			/// MyController constructs it with a null navigator.
			/// </summary>
			public DummyController(Navigator navigator) : base(navigator)
			{
			}//CTOR

            public void EnteringForm()
            {
            }//EnteringForm

            /// <summary>
            /// Always reports that the form should be presented.
            /// </summary>
            public ViewChange ShouldShowForm()
            {
                return ViewChange.Present;
            }//ShouldShowForm

            public void WaitForPreviewImages()
            {
            }//WaitForPreviewImages

            public void BeginAnalysis()
            {
            }//BeginAnalysis

            /// <summary>
            /// Equal to TotalPreviewImagesReady, so activation takes the analysis branch
            /// immediately.
            /// </summary>
            public int TotalPreviewImages
            {
                get
                {
                        return 20;
                }
            }//TotalPreviewImages

            public int TotalPreviewImagesReady
            {
                get
                {
                        return 20;
                }
            }//TotalPreviewImagesReady

            public event PreviewImageReadyHandler PreviewImageReady;

            public event AllPreviewImagesReadyHandler AllPreviewImagesReady;

            public event AnalysisProgressHandler AnalysisProgress;

            public event AnalysisCompleteHandler AnalysisComplete;

            public bool RenderErrorOccurred
            {
                get
                {
                    return false;
                }
            }//RenderErrorOccurred
		}//DummyController

        #endregion
    }
}
