using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Threading;
using Velneto.PM.GUIComponents;
using Velneto.PM.WPF.Models;
using Velneto.PM.WPF.Views.SelectionXL;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.MIKEObjects;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Gui.WPF;

namespace Velneto.PM.WPF.Views.CompositionXL {
    /// <summary>
    /// Form for Mini Prints (Rolls style) Composition
    /// </summary>
    public class FormMiniPrintsCompositionXL : WpfKpkFormBaseXL, IKioskViewTransition, IKioskViewTransition3 {

        /// <summary>
        /// The controller shim for this form
        /// </summary>
        public interface IController {
            LayoutController MyLayoutController { get; set; }
            WPFVisualLayout WPFVisualLayoutEditor { get; set; }
            void EnteringForm();
            void EnteringForm2();

            #region Methods

            /// <summary>
            /// Handler for the item being tapped.
            /// </summary>
            /// <param name="printModel">The selected print model to be printed</param>
            void PrintTapped(MiniPrintsProductViewModel printModel);

            /// <summary>
            /// Handler for the image being tapped to be added to a print
            /// </summary>
            /// <param name="image"></param>
            void ImageTapped(SelectionImageViewModel image);
            event ShowMessageBoxHandler ShowMessageBox;

            event ChangeBackgroundStartedHandler ChangeBackgroundStarted;
            event ChangeBackgroundEndedHandler ChangeBackgroundEnded;
            event ShowHelpWindowHandler ShowHelpWindow;

            IMiniPrintsBackgroundHelper BackgroundHelper { get; }
            bool CanChangeBackground { get; }

            /// <summary>
            /// Handler for the selected dimension of a print changing
            /// </summary>
            void BackgroundStyleTapped(object style);

            /// <summary>
            /// Handler for the selected background of a print changing
            /// </summary>
            void BackgroundTapped(object model);

            /// <summary>
            /// Handler for the selected picture shape style of a print
            /// changing 
            /// </summary>
            void PictureShapeTapped(MiniPrintsPictureShapeViewModel shapeModel);
            #endregion

            #region Amend

            void ReplaceImageInMiniPrint(SelectionImageViewModel imageToAdd, string imageToRemoveID);
            IProductItem FindItemWithProductEditsID(String uniqueID);
            IProductItem FindItemWithSource(IInputSource inputSource);
            #endregion

            #region Kiosk frame operations

            /// <summary>
            /// Method to clean up resources
            /// </summary>
            void ClearOutEverything();
            void ShowProgress();
            void ShowProgress(int percentDone);
            void HideProgress();
            #endregion

            #region Navigation
            bool CanPrev { get; }
            bool CanNext { get; }
            void PrevPrint();
            void NextPrint();
            #endregion

            #region Increment Allowed
            bool CanIncrementQuantity { get; }
            bool CanDecrementQuantity { get; }
            void IncrementQuantity();
            void DecrementQuantity();
            #endregion

            #region Cart operations
            void AddPrint();
            void DeleteCurrentPrint();
            #endregion

            #region Misc

            /// <summary>
            /// When the selection changes index or set, need to recache the
            /// selected set since it is a subset of the overall set
            /// </summary>
            void RefreshSelectedSetCache();

            #endregion
        }

        private System.ComponentModel.IContainer components = null;
        private ElementHost elementHost;
        private MiniPrintsCompositionContainer _container;

        public FormMiniPrintsCompositionXL(ViewSettings viewSettings): base(viewSettings) {
            InitializeComponent();
        }

        private IController MyController {
            get { return Controller as IController; }
        }

        public override void KioskViewActivated() {
            StartCheckingForMediaGone();
            if (MyController != null && MyController.MyLayoutController != null && MyController.MyLayoutController.WPFVisualLayoutEditor != null) {
                MyController.MyLayoutController.WPFVisualLayoutEditor.Reset();
                MyController.MyLayoutController.WPFVisualLayoutEditor.ResetLayout = true;
            }
            MyController.ShowProgress(20);
            MyController.EnteringForm();
            _container.DataContext = MyController;
            _container.EnteringForm();
            MyController.ShowProgress(35);
            if (MyController.CanChangeBackground && (MyController.BackgroundHelper.TexturesLoading || MyController.BackgroundHelper.TextureSet.Count == 0)) {
                MyController.BackgroundHelper.TexturesLoaded += BackgroundHelper_TexturesLoaded;
            }
            else {
                FinishActivation();
            }
        }

        public override void KioskViewRemoved() {
            StopCheckingForMediaGone();
            _container.LeavingForm();
            if (MyController.BackgroundHelper !=  null)
                MyController.BackgroundHelper.TexturesLoaded -= BackgroundHelper_TexturesLoaded;
        }

        /// <summary>
        /// Overridden to handle proper disposal of WPF controls hosted in ElementHost.
        /// </summary>
        protected override void DisposeElementHostControls()
        {
            try
            {
                //Dispose of any WPF controls hosted in ElementHost
                if (elementHost != null)
                {
                    //Unsubscribe from WPF events to prevent memory leaks
                    if (elementHost.Child is FrameworkElement childFrameworkElement)
                    {
                        childFrameworkElement.SizeChanged -= (SizeChangedEventHandler)Delegate.CreateDelegate(typeof(SizeChangedEventHandler), elementHost, "childFrameworkElement_SizeChanged");
                    }
                    
                    //Remove child element
                    elementHost.Child = null;
                    
                    //Dispose of the ElementHost itself
                    elementHost.Dispose();
                    elementHost.Parent = null;
                    elementHost = null;
                }
                
                //Clear MiniPrintsContainer reference
                _container = null;
            }
            catch (Exception ex)
            {
                var logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormMiniPrintsCompositionXL");
                logger.LogErr($"Error disposing ElementHost and associated controls: {ex.Message}");
            }
        }

        private void BackgroundHelper_TexturesLoaded() {
            MyController.BackgroundHelper.TexturesLoaded -= BackgroundHelper_TexturesLoaded;
            FinishActivation();
        }

        private void FinishActivation() {
            DispatcherTimer dt = null;
            EventHandler eh = null;
            eh =
                (sender, args) => {
                    dt.Stop();
                    dt.Tick -= eh;
                    dt = null;
                    MyController.EnteringForm2();
                    MyController.ShowProgress(70);
                    _container.EnteringForm2();
                    MyController.ShowProgress(90);
                    MyController.HideProgress();
                };
            dt = new DispatcherTimer(DispatcherPriority.Normal, WpfGuiUtils.ApplicationDispatcher) {Interval = System.TimeSpan.FromMilliseconds(500)};
            dt.Tick += eh;
            dt.Start();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing)
            {
                if (components != null) { 
                    components.Dispose();
                }
                if (MyController != null) {
                    MyController.ClearOutEverything();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.elementHost = new System.Windows.Forms.Integration.ElementHost();
            _container = new MiniPrintsCompositionContainer();
            this.SuspendLayout();
            // 
            // elementHost
            // 
            this.elementHost.BackColor = System.Drawing.SystemColors.Control;
            this.elementHost.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.elementHost.Location = new System.Drawing.Point(0, 90);
            this.elementHost.Name = "elementHost";
            this.elementHost.Size = new System.Drawing.Size(1920, 990);
            this.elementHost.TabIndex = 1;
            this.elementHost.Text = "elementHost1";
            this.elementHost.Child = _container;
            // 
            // FormMiniPrintsCompositionXL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.elementHost);
            this.Name = "FormMiniPrintsCompositionXL";
            this.Text = "FormMiniPrintsCompositionXL";
            this.Controls.SetChildIndex(this.elementHost, 0);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
