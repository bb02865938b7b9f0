/*
 * Windows Forms kiosk view that hosts the WPF GreetingCardDesignContainer in an ElementHost placed
 * below the top 90 pixels. When the kiosk activates the view, the controller becomes the
 * container's DataContext and the container is told it is active. Only after that is the
 * controller told through EnteringForm. Removal of the view is passed on to the container. The
 * nested IController sets out what the controller must offer: the entry call, plus events for
 * showing and closing the preview design window and for refreshing the design cards.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Forms.Design;
using System.Windows.Forms.Integration;
using System.ComponentModel;
using Velneto.PM.GUIComponents;
using Microsoft.ApplicationBlocks.UIProcess;
using System.Windows.Interop;
using Velneto.PM.MIKEObjects;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.WPF.Views.ProductsXL 
{
    public class FormGreetingCardDesign : KpkFormBaseXL, IKioskViewTransition, IKioskViewTransition3
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows form generated code
        private void InitializeComponent()
        {
            this.WPF_Host = new System.Windows.Forms.Integration.ElementHost();
            this._greetingCarddesign = new GreetingCardDesignContainer();
            this.SuspendLayout();
            // 
            // WPF_Host
            // 
            this.WPF_Host.BackColor = System.Drawing.SystemColors.Control;
            this.WPF_Host.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.WPF_Host.Location = new System.Drawing.Point(0, 90);
            this.WPF_Host.Name = "WPF_Host";
            this.WPF_Host.Size = new System.Drawing.Size(1920, 956);
            this.WPF_Host.TabIndex = 8;
            this.WPF_Host.Text = "BOGUS ELEMENT HOST TEXT";
            this.WPF_Host.Child = this._greetingCarddesign;
            // 
            // FormGreetingCardDesign
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1904, 1042);
            this.Controls.Add(this.WPF_Host);
            this.Name = "FormGreetingCardDesign";
            this.Text = "FormGreetingCardDesign";
            this.Controls.SetChildIndex(this.WPF_Host, 0);
            this.ResumeLayout(false);
        }
        #endregion
        #region Ctor
        public FormGreetingCardDesign()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// New Ctor taking the viewSettings - used in BOOK flow
        /// </summary>
        /// <param name="viewSettings"></param>
        public FormGreetingCardDesign(Microsoft.ApplicationBlocks.UIProcess.ViewSettings viewSettings) : base(viewSettings)
        {
            InitializeComponent();
            // Only this constructor creates the logger; after the parameterless constructor
            // _logger stays null.
            _logger = new LoggingHelper("FormGreetingCardDesign");
        }
        #endregion
      
        #region private interface members
        IController MyController
        {
            get
            {
                // The controller must implement IController; otherwise the as cast yields null and
                // the EnteringForm call in KioskViewActivated fails.
                return this.Controller as IController;
            }
        }
        #endregion
        #region IKioskViewTransition implementation
        public override bool PreviousVisible
        {
            get { return false; }
        }
        #endregion
        #region IKioskViewTransition3 implementation

        public override void KioskViewActivated()
        {
            // Set before the container is activated so its bindings already see the controller; a
            // controller of any other type leaves the DataContext null.
            this._greetingCarddesign.DataContext = this.Controller as FormGreetingCardDesignController;

            //Clear the history
            this._greetingCarddesign.KioskViewActivated();

            this.MyController.EnteringForm();
        }

        public override void KioskViewRemoved()
        {
            this._greetingCarddesign.KioskViewRemoved();
        }
        #endregion
        #region public inteferace members
        public interface IController
        {
            void EnteringForm();

            event ShowPreviewDesignWindowHandler ShowDesignWindow;

            event ClosePreviewDesignWindowHandler CloseDesignWindow;

            /// <summary>
            /// Event to Refresh the design card with details from the controller
            /// </summary>
            event RefreshDesignCardsHandler RefreshDesignCards;

        }
        #endregion
        private System.Windows.Forms.Integration.ElementHost WPF_Host;
        private GreetingCardDesignContainer _greetingCarddesign;
        private LoggingHelper _logger;
    }
}
