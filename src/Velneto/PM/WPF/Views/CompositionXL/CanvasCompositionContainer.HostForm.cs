/*
 * Hosts the WPF canvas composition view inside a Windows Forms kiosk form and drives it through a
 * controller that implements the nested IController contract. InitializeComponent creates the
 * ElementHost and the container. The settings constructor can then pass a wrap-style ROI flag from
 * view settings to the controller. On activation the container's DataContext is set to the
 * controller, then the container and then the controller enter the form. On removal the controller
 * leaves before the container, the mirror of the entry order. Disposal detaches and disposes the
 * host and drops the container.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Velneto.MITETEC.Helpers;
using Velneto.PM.Common.Session;
using Velneto.PM.GUIComponents;
using Velneto.PM.MIKEObjects;
using Velneto.PM.WPF.Views.SelectionXL;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.SpecialtyProduct.Common;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    public class FormCanvasCompositionXL : WpfKpkFormBaseXL, IKioskViewTransition, IKioskViewTransition3, IKioskVersionLabelSettings
    {
        #region IController

        /// <summary>
        /// Contract the form expects from its controller: image, size and wrap-style state for the
        /// container's bindings, enter and leave notifications, and conversion between the editor's
        /// wrap-style enum and the business-object enum. The controller also raises events for
        /// message boxes, rotation and canvas brushes.
        /// </summary>
        public interface IController
        {
            Size PrintSize { get; set; }
            Size FrameSize { get; set; }
            CanvasWrapCropEditor.WrapStyles WrapStyle { get; set; }
            Rect Roi { get; set; }
            System.Drawing.Bitmap FrameBitmap { get; set; }
            Brush TopWrapBrush { get; set; }
            Brush LeftWrapBrush { get; set; }
            System.Drawing.Bitmap SubjectBitmap { get; }
            System.Drawing.Bitmap OverlayBitmap { get; }
            System.Drawing.Bitmap ProductOverlayBitmap { get; }
            bool ShowRotateButton { get; set; }
            List<object> WrapStyleChoices { get; set; }
            string SelectedWrapStyleId { get; set; }
            bool AdjustRoiForWrapStyleChange { get; set; }
            void EnteringForm();
            CanvasWrapCropEditor.WrapStyles ControlWrapStyleFromBOWrapStyle(WrapStyles boWrapStyle);
            WrapStyles BOWrapStyleFromControlWrapStyle(CanvasWrapCropEditor.WrapStyles controlWrapStyle);
            void LeavingForm();
            void ImageTapped(SelectionImageViewModel image);
            event ShowMessageBoxHandler ShowMessageBox;
            event RotateCanvasHandler RotateCanvas;
            event GetCanvasBrushesHandler GetCanvasBrushes;
            Visibility WrapStyleChoicesVisibility { get; set; }
        }

        #endregion

        #region Member Variables

        /// <summary>
        /// This is null when Controller does not implement IController, so each member below that
        /// dereferences it needs a controller of that type.
        /// </summary>
        private IController MyController => Controller as IController;

        private CanvasCompositionContainer _container;

        #endregion Member Variables

        #region Constructors

        public FormCanvasCompositionXL()
        {
            InitializeComponent();
        }

        public FormCanvasCompositionXL(Microsoft.ApplicationBlocks.UIProcess.ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();

            //the view settings can override whether the ROI is adjusted when the wrap style changes
            string adjustRoiForWrapStyle = viewSettings.Navigator.GetAttribute("AdjustRoiForWrapStyleChange", "");
            // A missing attribute yields the empty default and leaves the controller's value
            // unchanged. Boolean.TryParse accepts "true" or "false" in any letter case, so "True"
            // sets true while "yes" fails and is ignored.
            if (!string.IsNullOrWhiteSpace(adjustRoiForWrapStyle))
            {
                if (Boolean.TryParse(adjustRoiForWrapStyle, out bool adjustRoiForWrapStyleValue))
                {
                    MyController.AdjustRoiForWrapStyleChange = adjustRoiForWrapStyleValue;
                }
            }
        }

        #endregion

        #region Properties

        public override bool PreviousVisible => false;

        #endregion

        public override Microsoft.ApplicationBlocks.UIProcess.ViewChange InitializeKioskFormView()
        {
            return Microsoft.ApplicationBlocks.UIProcess.ViewChange.Update;
        }

        public override void KioskViewActivated()
        {
            // Paired with StopCheckingForMediaGone in KioskViewRemoved.
            StartCheckingForMediaGone();
            // Assigned first, so the container already has the controller as its data context when
            // its EnteringForm runs.
            _container.DataContext = MyController;

            _container.EnteringForm();
            MyController.EnteringForm();
        }

        public override void KioskViewRemoved()
        {
            StopCheckingForMediaGone();

            MyController.LeavingForm();
            _container.LeavingForm();
        }

        #region IKioskVersionLabelSettings

        public bool VersionLabelVisible => false;
        #endregion


        protected override void DisposeElementHostControls()
        {
            try
            {
                //clean up the child frameworkElement from the ElementHost
                if (elementHost != null)
                {
                    FrameworkElement childFrameworkElement = elementHost.Child as FrameworkElement;
                    if (childFrameworkElement != null)
                    {
                        //detach the size changed listener
                        SizeChangedEventHandler sizeChanged = (SizeChangedEventHandler)Delegate.CreateDelegate(typeof(SizeChangedEventHandler), elementHost, "childFrameworkElement_SizeChanged");
                        childFrameworkElement.SizeChanged -= sizeChanged;
                    }

                    //dispose the element host
                    elementHost.Child = null;
                    elementHost.Dispose();
                    elementHost.Parent = null;
                    elementHost = null;
                }

                // Reached only when nothing above threw; otherwise the container reference is
                // kept.
                _container = null;
            }
            catch (Exception exception)
            {
                //This can happen if the Application object was already removed before this control was disposed by its container.
                //This type of error is harmless and by logging with LogErr instead of Exception isn't flagged as a bug.
                LoggingHelper logger = new LoggingHelper("FormCanvasCompositionXL");
                logger.LogErr("Error disposing ElementHost and associated controls: " + exception.Message);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose call, where disposing is true,
            // and not on the finalizer path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Placed at (0, 90) with size 1920x990, so it fills the 1920x1080 client area below a
        /// 90-pixel top band (90 + 990 = 1080). Child index 0 brings it to the front.
        /// </summary>
        private System.Windows.Forms.Integration.ElementHost elementHost;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            elementHost = new System.Windows.Forms.Integration.ElementHost();
            _container = new CanvasCompositionContainer();
            SuspendLayout();
            // 
            // elementHost
            // 
            elementHost.BackColor = System.Drawing.SystemColors.Control;
            elementHost.ForeColor = System.Drawing.SystemColors.ControlLight;
            elementHost.Location = new System.Drawing.Point(0, 90);
            elementHost.Name = "elementHost";
            elementHost.Size = new System.Drawing.Size(1920, 990);
            elementHost.TabIndex = 1;
            elementHost.Text = "elementHost1";
            elementHost.Child = _container;
            // 
            // FormCanvasCompositionXL
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ButtonPlatformVisible = false;
            ClientSize = new System.Drawing.Size(1920, 1080);
            Controls.Add(elementHost);
            Name = "FormCanvasCompositionXL";
            Text = "FormCanvasCompositionXL";

            Controls.SetChildIndex(this.elementHost, 0);
            ResumeLayout(false);
        }

        #endregion
    }
}
