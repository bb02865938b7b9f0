/*
 * Hosts a WPF SelectCalendarDateContainer in a WinForms kiosk form through an ElementHost and ties
 * it to the form's controller. On activation the controller becomes the container's data context
 * and both receive an entering call; on removal only the container is told.
 * DisposeElementHostControls tears down the host and its child.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Common.Session;
using Velneto.PM.Views.Keyboards;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.GUIComponents;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    public class FormSelectCalendarDate : WpfKioskFormBaseXL, IKioskViewTransition, IKioskViewTransition3
    {
        System.ComponentModel.IContainer components = null;
        ElementHost elementHost;
        SelectCalendarDateContainer _container = null;

        public FormSelectCalendarDate(ViewSettings viewSettings) : base(viewSettings)
        {
            InitializeComponent();
        }

        public interface IController
        {
            void EnteringForm();
            void CloseOrientationDialog();
            event ChooseOrientationPopupEventHandler ChooseOrientationPopup;
        }

        private IController MyController
        {
            // Null when Controller does not implement IController, so activation needs a
            // controller of that type.
            get { return Controller as IController; }
        }

        public virtual void KioskViewActivated()
        {
            // Assigned before both entering calls, so each runs with the container already bound
            // to the controller.
            _container.DataContext = MyController;
            _container.EnteringForm();
            MyController.EnteringForm();
        }

        public virtual void KioskViewRemoved()
        {
            _container.LeavingForm();
        }

        public override bool PreviousVisible
        {
            get
            {
                return false;
            }
        }

        public bool ActionVisible
        {
            get { return true; }
        }

        protected override void DisposeElementHostControls()
        {
            try
            {
                if (elementHost != null)
                {
                    FrameworkElement tmp = elementHost.Child as FrameworkElement;
                    if (tmp != null)
                    {
                        // Rebuilds a delegate for elementHost's method of this name; delegates
                        // compare by target and method, so the removal detaches that handler. A
                        // binding failure is caught and logged below.
                        SizeChangedEventHandler handler = (SizeChangedEventHandler)Delegate.CreateDelegate(typeof(SizeChangedEventHandler), elementHost, "childFrameworkElement_SizeChanged");
                        tmp.SizeChanged -= handler;
                    }
                    // The child is detached before disposal, and clearing Parent removes the host
                    // from the form's Controls.
                    elementHost.Child = null;
                    elementHost.Dispose();
                    elementHost.Parent = null;
                    elementHost = null;
                }
                _container = null;
            }
            catch (Exception exc)
            {
                // The failure is logged and not rethrown, and the reset of _container above is
                // skipped.
                LoggingHelper log = new LoggingHelper("FormSelectCalendarDate ");
                log.LogErr("Error disposing ElementHost and associated controls: " + exc.Message);
            }
        }
        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// At y = 90 with height 990 the host fills the 1080-pixel client area below a 90-pixel
        /// band; SetChildIndex with 0 brings it to the front.
        /// </summary>
        private void InitializeComponent()
        {
            this.elementHost = new System.Windows.Forms.Integration.ElementHost();
            this._container = new Velneto.PM.WPF.Views.SelectionXL.SelectCalendarDateContainer();
            this.SuspendLayout();
            // 
            // elementHost
            // 
            this.elementHost.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(227)))), ((int)(((byte)(222)))));
            this.elementHost.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.elementHost.Location = new System.Drawing.Point(0, 90);
            this.elementHost.Name = "elementHost";
            this.elementHost.Size = new System.Drawing.Size(1920, 990);
            this.elementHost.TabIndex = 1;
            this.elementHost.Text = "elementHost";
            this.elementHost.Child = this._container;
            // 
            // FormSelectCalendarDate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.ButtonPlatformVisible = false;
            this.Controls.Add(this.elementHost);
            this.MessageTextKey = "";
            this.Name = "FormSelectCalendarDate";
            this.Text = "FormSelectCalendarDate";
            this.Controls.SetChildIndex(this.elementHost, 0);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
