using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.MultiPanel;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.WPF.Views.SelectionXL;
using Velneto.PM.GUIComponents;
using Velneto.PM.MIKEObjects;
using Velneto.PM.WPF.Views.CompositionXL;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    public class FormCubeCompositionXL : WpfKpkFormBaseXL, IKioskActionHandler, IKioskViewTransition, IKioskViewTransition3, IKioskVersionLabelSettings
    {
        /// <summary>
        /// Logger instance for this form
        /// </summary>
        LoggingHelper _logger;

        #region Construction and Destruction

        /// <summary>
        /// <para>The default constructor should only be used during design time</para>
        /// </summary>
        public FormCubeCompositionXL()
        {
            // Initialize controls created through designer
            InitializeComponent();
        }
        /// <summary>
        /// <para>Constructor that uses the supplied view settings.  Use this constructor to create a kiosk 
        /// view that uses a custom backgournd image (set in your view settings object).</para>
        /// </summary>
        /// <param name="viewSettings">Specifies the Winform settings</param>
        public FormCubeCompositionXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            // Initialize controls created through designer
            InitializeComponent();

            // create the local logger
            _logger = new LoggingHelper("FormCubeCompositionXL");
        }

        /// <summary>
        /// Disposes the element host and its associated controls.
        /// </summary>
        protected override void DisposeElementHostControls()
        {
            try
            {
                if (elementHost != null)
                {
                    // Unregister the element host's SizeChanged event handler before disposing
                    // to prevent it from firing during disposal.
                    FrameworkElement childElement = elementHost.Child as FrameworkElement;
                    if (childElement != null)
                    {
                        SizeChangedEventHandler sizeChangedHandler = (SizeChangedEventHandler)Delegate.CreateDelegate(typeof(SizeChangedEventHandler), elementHost, "childFrameworkElement_SizeChanged");
                        childElement.SizeChanged -= sizeChangedHandler;
                    }

                    // Unparent the WPF element before disposing to break the
                    // WPF↔WinForms dispose-ordering issue that causes an
                    // System.AccessViolationException crash in Windows.Presentation!DllMain
                    // during process teardown after a mode transition.
                    elementHost.Child = null;
                    elementHost.Dispose();
                    elementHost.Parent = null;   // detach from WinForms parent so WinForms dispose doesn't double-dispose it
                    elementHost = null;
                }

                _container = null;
            }
            catch (Exception e)
            {
                _logger.LogErr("Error disposing ElementHost and associated controls: " + e.Message);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                // clear out any myImages that were left behind
                if (MyController != null)
                {
                    this.MyController.ClearOutEverything();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// This form's controller
        /// </summary>
        private IController MyController
        {
            get
            {
                return base.Controller as IController;
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.elementHost = new System.Windows.Forms.Integration.ElementHost();
            this._container = new Velneto.PM.WPF.Views.CompositionXL.CubeCompositionContainer();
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
            // FormCubeCompositionXL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.elementHost);
            this.Name = "FormCubeCompositionXL";
            this.Text = "FormCubeCompositionXL";
            this.Controls.SetChildIndex(this.elementHost, 0);
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Integration.ElementHost elementHost;
        private CubeCompositionContainer _container;
        #endregion

#region IKioskViewTransition Members

        public override bool PreviousVisible { get { return false; } }

        /// <summary>
        /// Entering Form
        /// </summary>
        /// <remarks></remarks>
        public override void KioskViewActivated()
        {
            this.StartCheckingForMediaGone();

            this.MyController.EnteringForm();

            this._container.DataContext = this.MyController;

            this.MyController.EnteringForm2();
            _container.EnteringForm();
        }
        public override void KioskViewRemoved()
        {
            this.StopCheckingForMediaGone();
            this.MyController.LeavingForm();
            _container.LeavingForm();
        }
        #endregion
#region IKioskVersionLabelSettings members
        public bool VersionLabelVisible
        {
            get
            {
                return false;
            }
        }
#endregion

        /// <summary>
        /// The interface for this form's controller
        /// </summary>
        public interface IController
        {   
            void EnteringForm();
            void LeavingForm();
            WpfImaCompositionEditor WPFImaCompositionEditor { get; set; }
            void SetFirstImage(int firstImageIndex);
            void SetScrollModeWindowSize(int numThumbsVisible, int firstImageIndex);

            event ShowMessageBoxHandler ShowMessageBox;
            event ScrollPictureTrayToEndHandler ScrollPictureTrayToEnd;
            IProductItem AddImageToCollage(SelectionImageViewModel image);
            void RemoveImageFromCollage(SelectionImageViewModel image);
            void ReplaceImageInCollage(SelectionImageViewModel imageToAdd, String imageToRemoveID);
            void ImageTapped(SelectionImageViewModel image);
            IProductItem FindItemWithSource(IInputSource inputSource);
            void ClearOutEverything();
            void ShowProgress();
            void ShowProgress(int percentDone);
            void HideProgress();
            void EnteringForm2();
        }
    }
}
