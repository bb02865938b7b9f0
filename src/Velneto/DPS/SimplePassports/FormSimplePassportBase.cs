using System;
using System.ComponentModel;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.AppObjects;

namespace Velneto.DPS.SimplePassports
{
    public partial class FormSimplePassportBase : KioskFormBase, IKioskViewTransition, IKioskViewTransition3, IKioskNavigationPanelSettings, IKioskVersionLabelSettings
    {

        /// <summary>
        /// Displaying label to show current APEX version and OS version
        /// </summary>
        private TransparentLabel VersionLabel;

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="viewSettings">ViewSettings instance used by the framework to associate
        /// IViewTransition implementations with the view.</param>
        public FormSimplePassportBase(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();
            VersionLabel.Text = VersionService.ProductVersion + "  " +VersionService.OSVersion;
        }
        
        /// <summary>
        /// Designer constructor.
        /// </summary>
        public FormSimplePassportBase()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets the VersionLabelVisible property to false to hide the label on the lower right hand
        /// portion of each screen
        /// </summary>
        public bool VersionLabelVisible
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Sets a form attirbute when View is ready. As a part of transition, KioskViewTransition will call this method.
        /// </summary>
        public virtual void KioskViewActivated()
        {
            KioskFormContainer container = Form.ActiveForm as KioskFormContainer;
            if (container != null)
            {
                container.SetBackground = "FormSimpleBase.Background";
            }
        }
        /// <summary>
        /// This method will be called when transitioning from KioskViewTransition and allows us to hide form attributes when they are no longer needed.
        /// </summary>
        public virtual void KioskViewRemoved()
        {
        }

        #region IKioskNavigationPanelSettings Members

        string IKioskNavigationPanelSettings.PreviousBtnKey
        {
            get { return null; }
        }

        string IKioskNavigationPanelSettings.PreviousTextKey
        {
            get { return null; }
        }

        bool IKioskNavigationPanelSettings.PreviousVisible
        {
            get { return false; }
        }

        string IKioskNavigationPanelSettings.StartOverBtnKey
        {
            get { return null; }
        }

        string IKioskNavigationPanelSettings.StartOverTextKey
        {
            get { return null; }
        }

        bool IKioskNavigationPanelSettings.StartOverVisible
        {
            get { return false; }
        }

        #endregion

        public override void HandleTimeout()
        {
        }

        /// <summary>
        /// Virtual method for derived classes to set up the continue button click behavior.  Giving derived classes the ability to override the button behavior allows derived classes to "bypass" validation rules
        /// </summary>
        protected virtual void btnContinue_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Virtual method for derived classes to set up the cancel button click behavior.  Giving derived classes the ability to override the button behavior allows derived classes to "bypass" validation rules
        /// </summary>
        protected virtual void btnCancel_Click(object sender, EventArgs e)
        {
        }
    }
}
