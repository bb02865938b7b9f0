/*
 * Defines the XL kiosk form that hosts the order-tracker browser, laying out a 1660x991 browser
 * area, the keyboard toggle and its label on a 1920x1080 client. The browser is set back to that
 * size whenever the model changes while the on-screen keyboard is hidden. The single action
 * button, labelled by the Common.Done key, returns to the previous view, and the separate Previous
 * button is hidden.
 */
using System.Windows.Forms;
using Velneto.PM.AppObjects;
using static Velneto.PM.AppObjects.RetailerSettings;
using Velneto.PM.GUIComponents;
using Velneto.PM.WebBrowser;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Net2RetailServices;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Views.OrderManagement;
using System.Web;
using System.Drawing;
using System.ComponentModel;
using Velneto.RetailPlatform.Chromium;
using Velneto.RetailPlatform.Config;
using Velneto.PM.EnablerManagement;

namespace Velneto.PM.Views.OrderManagement
{
    public class FormHostOrderTracker : WebBrowser.WebBrowserFormXL, IKioskViewTransition, IKioskActionSettings
    {
        private System.ComponentModel.IContainer components = null;
        private Size _browserSize = new System.Drawing.Size(1660, 991);

        public FormHostOrderTracker(ViewSettings viewSettings) : base(viewSettings)
        {
            InitializeComponent();
        }

        protected override void _model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base._model_PropertyChanged(sender, e);
            // Runs after the base handler on every property change, so while the keyboard is
            // hidden this fixed size replaces whatever size the base handler applied.
            if (!_model.ShowKeyboard)
            {
                _browser.Size = _browserSize;
            }
        }

        #region Web Views Order Tracker Extension Methods

        public override void HandleAction()
        {
            base.HandlePrevious();
        }

        public bool ActionVisible
        {
            get { return true; }
        }

        public string ActionTextKey
        {
            get { return "Common.Done"; }
        }

        public override bool PreviousVisible
        {
            get { return false; }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
            components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._keyboardHost.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._keyboardToggle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._zoomIn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._zoomOut)).BeginInit();
            this.SuspendLayout();
            // 
            // Keyboard
            // 
            this._keyboard.IsReturnVisible = true;
            // 
            // _browser
            // 
            this._browser.Size = new System.Drawing.Size(this._browserSize.Width, this._browserSize.Height);
            // 
            // _keyboardToggle
            // 
            this._keyboardToggle.Location = new System.Drawing.Point(1740, 300);
            this._keyboardToggle.Visible = true;

            // 
            // _keyboardToggleLabel
            // 
            this._keyboardToggleLabel.Location = new System.Drawing.Point(1675, 390);
            this._keyboardToggleLabel.Size = new System.Drawing.Size(242, 70);
            this._keyboardToggleLabel.Visible = true;


            // 
            // FormHostOrderTracker
            // 
            this.ClientSize = new Size(1920, 1080);
            this.Name = "FormHostOrderTracker";
            this.Text = "FormHostOrderTracker";
            this._keyboardHost.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._keyboardToggle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._zoomIn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._zoomOut)).EndInit();
            this.ResumeLayout(false);
        }
	}
}
