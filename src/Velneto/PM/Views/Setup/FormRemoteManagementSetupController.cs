using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Device;
using Velneto.PM.GUIComponents;

namespace Velneto.PM.Views.Setup
{
    /// <summary>
    /// FormRemoteManagementSetupController
    /// </summary>
    public class FormRemoteManagementSetupController : SetupKioskFormController, FormRemoteManagementSetup.IController
    {
        #region Variables
        private LoggingHelper _logger;
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor for the class
        /// </summary>
        public FormRemoteManagementSetupController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("FormRemoteManagementSetupController");
        }
       #endregion

        #region IController Members


        public virtual void EnteringForm()
        {
            
        }

        /// <summary>
        /// ServerID
        /// </summary>
        public string ServerID
        {
            get
            {
                return "test";
            }
            set
            {

            }
        }

       #endregion

        #region Action Handling

        /// <summary>
        /// Handle the action button
        /// </summary>
        public override void HandleAction()
        {
            base.HandleAction();
        }    
        #endregion
        
        #region Public Methods

        /// <summary>
        /// Handle the operation when previous button is pushed.
        /// </summary>
        public override void HandlePrevious()
        {
            base.HandlePrevious();
        }

        /// <summary>
        /// Handle the Start Over button
        /// </summary>
        public override bool HandleStartOver()
        {
            return base.HandleStartOver();
        }
        #endregion
    }
}
