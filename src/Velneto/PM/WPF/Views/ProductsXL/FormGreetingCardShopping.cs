/*
 * Hosts a WPF greeting-card shopping container inside a Windows Forms kiosk view through an
 * ElementHost. When the kiosk activates the view, it gives the controller to the container as its
 * data context, tells the container it is active, then tells the controller the form is being
 * entered. Removal is only passed on to the container.
 */
using System.ComponentModel;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponentsXL;
using FormTypeEnum = Velneto.PM.GUIComponentsXL.FormTypeEnum;
using Velneto.PM.GUIComponents;

namespace Velneto.PM.WPF.Views.ProductsXL
{
    public class FormGreetingCardShopping : KpkFormBaseXL, IKioskViewTransition, IKioskViewTransition3
    {
        private readonly RetailPlatform.Logging.LoggingHelper _logger;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Integration.ElementHost WPF_Host;
        private GreetingCardShoppingContainer _greetingCardContainer;

    
      
		/// <summary>
		/// Builds only the layout, so _logger stays null on this path.
		/// </summary>
		public FormGreetingCardShopping()
        {
            InitializeComponent();
        }

        public FormGreetingCardShopping(ViewSettings viewSettings) : base(viewSettings)
        {
            InitializeComponent();
            _logger = new RetailPlatform.Logging.LoggingHelper("FormGreetingCardShopping");
        }

        #region PRIVATE
        private IController MyController
        {
            get { return Controller as IController; }
        }

       

        #endregion
     

        #region PUBLIC
        public interface IController
        {
            void EnteringForm();

            event FeaturedSearchStartersLoadedHandler FeaturedSearchStartersLoaded;

            event SearchStartersChangedHandler SearchStartersLoaded;
        }


        /// <summary>
        /// Returning false hides the previous-screen navigation for this view.
        /// </summary>
        public override bool PreviousVisible
        {
            get { return false; }
        }

       
      

        #endregion


   
        public  override void KioskViewActivated()
        {
            // The data context is set before the container's activation and EnteringForm, so both
            // run with the controller already bound; if Controller is not this type, the context
            // becomes null.
            _greetingCardContainer.DataContext = Controller as FormGreetingCardShoppingController;
            _greetingCardContainer.KioskViewActivated();
            MyController.EnteringForm();
        }


        public override void KioskViewRemoved()
        {
            _greetingCardContainer.KioskViewRemoved();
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
        /// The host sits 90 pixels down and fills 1920 by 990 beneath that band; SetChildIndex 0
        /// puts it at the front of the form's z-order.
        /// </summary>
        private void InitializeComponent()
        {
            this.WPF_Host = new System.Windows.Forms.Integration.ElementHost();
            this._greetingCardContainer = new GreetingCardShoppingContainer();
            this.SuspendLayout();
            // 
            // WPF_Host
            // 
            this.WPF_Host.BackColor = System.Drawing.SystemColors.Control;
            this.WPF_Host.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.WPF_Host.Location = new System.Drawing.Point(0, 90);
            this.WPF_Host.Name = "WPF_Host";
            this.WPF_Host.Size = new System.Drawing.Size(1920, 990);
            this.WPF_Host.TabIndex = 8;
            this.WPF_Host.Text = "BOGUS ELEMENT HOST TEXT";
            this.WPF_Host.Child = _greetingCardContainer;

            // 
            // FormGreetingCardShopping
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1904, 1042);
            this.Controls.Add(this.WPF_Host);
            this.Name = "FormGreetingCardXL";
            this.Text = "FormGreetingCardXL";
            this.Controls.SetChildIndex(this.WPF_Host, 0);
            this.ResumeLayout(false);
        }

       
    }
}
