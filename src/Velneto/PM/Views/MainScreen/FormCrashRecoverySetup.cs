namespace Velneto.PM.Views.MainScreen
{
    using System.Windows.Forms;
    using Microsoft.ApplicationBlocks.UIProcess;
    using Velneto.PM.CommonForms;
    using Velneto.PM.GUIComponents;
    using Velneto.PM.AppObjects;
    using Velneto.RetailPlatform.Logging;

    /// <summary>
    /// Summary description for FormCrashRecoverySetup.
    /// </summary>
    public class FormCrashRecoverySetup : KioskFormBase
    {		
        
        #region Member variables
        protected ViewSettings m_viewSettings;
        #endregion
 	
		#region Constructor/Destructor
		#region -- Form specific additions .. <Use this region to add custom code> --
        public FormCrashRecoverySetup(ViewSettings viewSettings) : base(viewSettings)
        {
            m_viewSettings = viewSettings;
        }
		#endregion
		#endregion

		#region Properties
        /// <summary>
        /// used to reference this form's controller.
        /// </summary>
        private ICrashRecoverySetupController MyController
        {
            get { return (ICrashRecoverySetupController)Controller; }
        }
        #endregion

        #region KioskFormBase virtual functions
        /// <summary>
        /// Child classes must override this method.
        /// Generally, this is where you respond to the value of "ViewResults" and "Button" which should have
        /// been set before show() is called. Returns the result you want passed back to your controller.
        /// </summary>
        public override ViewChange InitializeKioskFormView()
        {
            MyController.BeginTimer(m_viewSettings);

            return ViewChange.DataNeitherSent;
        }
        #endregion
    }

    /// <summary>
    /// Actions/Method provided by Controller
    /// </summary>
    public interface ICrashRecoverySetupController
    {
        void BeginTimer(ViewSettings viewSettings);
    }
}
