using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows;
using Velneto.PM.GUIComponents;
using Velneto.PM.WPF.Views.SelectionXL;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.WPF.Views.CompositionXL {
    /// <summary>
    /// Form for Photo Tile Composition
    /// </summary>
    public class FormPhotoTileComposition : WpfKpkFormBaseXL, IKioskViewTransition, IKioskViewTransition3 {

        /// <summary>
        /// The controller shim for this form
        /// </summary>
        public interface IController {
            #region Methods

            void EnteringForm();

            /// <summary>
            /// Method to clean up resources
            /// </summary>
            void CleanUpObjects();

            /// <summary>
            /// When the selection changes index or set, need to recache the
            /// selected set since it is a subset of the overall set
            /// </summary>
            void RefreshSelectedSetCache();

            /// <summary>
            /// Handler for the image being tapped to be added to a tile
            /// </summary>
            /// <param name="image"></param>
            void ImageTapped(PM.WPF.Views.SelectionXL.SelectionImageViewModel image);
            event ShowMessageBoxHandler ShowMessageBox;

            /// <summary>
            /// Handler for the selection being dragged to broken/selected
            /// </summary>
            void DragSelectTile(PhotoTileViewModel selectedModel, SelectionImageViewModel selectedImage);

            /// <summary>
            /// Event to be thrown when a tile should be scrolled into view
            /// </summary>
            event ScrollTileIntoViewHandler ScrollTileIntoView;

            /// <summary>
            /// Get the title text
            /// </summary>
            string GetTitleText { get; }
            #endregion

            #region Navigation

            void NextTile();
            void PreviousTile();

            #endregion

            #region Misc

            void ShowPrintLimitWarningIfLimitPreviouslyReached();

            #endregion

        }

        private readonly LoggingHelper _logger = new LoggingHelper("FormPhotoTileComposition");
        private System.ComponentModel.IContainer _components = null;
        private ElementHost _elementHost;
        private PhotoTileCompositionContainer _container;

        public FormPhotoTileComposition(ViewSettings viewSettings)
        : base(viewSettings)
        {
            InitializeComponent();
        }

        private IController MyController {
            get { return Controller as IController; }
        }

        public override void KioskViewActivated() {
            StartCheckingForMediaGone();
            _container.DataContext = MyController;
            _container.EnteringForm();
            MyController.EnteringForm();
            SetupScreenText();
        }

        private void SetupScreenText() {
            ScreenTitleTextKey = MyController.GetTitleText;
            ConfigureContainerGuiElements();
            MyController.ShowPrintLimitWarningIfLimitPreviouslyReached();
        }

        public override void KioskViewRemoved() {
            StopCheckingForMediaGone();
            _container.LeavingForm();
        }

        /// <summary>
        /// Overridden to handle proper disposal of WPF controls hosted in ElementHost.
        /// </summary>
        protected override void DisposeElementHostControls()
        {
            try
            {
                //Dispose of any WPF controls hosted in ElementHost
                if (_elementHost != null)
                {
                    //Unsubscribe from WPF events to prevent memory leaks
                    if (_elementHost.Child is FrameworkElement childFrameworkElement)
                    {
                        childFrameworkElement.SizeChanged -= (SizeChangedEventHandler)Delegate.CreateDelegate(typeof(SizeChangedEventHandler), _elementHost, "childFrameworkElement_SizeChanged");
                    }
                    
                    //Remove child element
                    _elementHost.Child = null;
                    
                    //Dispose of the ElementHost itself
                    _elementHost.Dispose();
                    _elementHost.Parent = null;
                    _elementHost = null;
                }
                
                //Clear container reference
                _container = null;
            }
            catch (System.Exception ex)
            {
                _logger.LogErr($"Error disposing ElementHost and associated controls: {ex.Message}");
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (_components != null) {
                    _components.Dispose();
                }
                if (MyController != null) {
                    MyController.CleanUpObjects();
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
            this._elementHost = new System.Windows.Forms.Integration.ElementHost();
            this._container = new PhotoTileCompositionContainer();
            this.SuspendLayout();
            // 
            // _elementHost
            // 
            this._elementHost.BackColor = System.Drawing.SystemColors.Control;
            this._elementHost.ForeColor = System.Drawing.SystemColors.ControlLight;
            this._elementHost.Location = new System.Drawing.Point(0, 90);
            this._elementHost.Name = "_elementHost";
            this._elementHost.Size = new System.Drawing.Size(1920, 990);
            this._elementHost.TabIndex = 1;
            this._elementHost.Text = "_elementHost";
            this._elementHost.Child = _container;
            // 
            // FormPhotoTileComposition
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this._elementHost);
            this.Name = "FormPhotoTileComposition";
            this.Text = "FormPhotoTileComposition";
            this.Controls.SetChildIndex(this._elementHost, 0);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
