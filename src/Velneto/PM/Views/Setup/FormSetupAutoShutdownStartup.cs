/*
 * Setup screen built on SetupKioskFormBase that adds only a typed accessor for its controller. All
 * other behaviour comes from the base form; the constructor does no setup of its own.
 */
#region Using directives
using System.Windows.Forms;
using Velneto.PM.GUIComponents;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.PM.EnablerManagement;
#endregion

namespace Velneto.PM.Views.Setup
{
    /// <summary>
    /// Summary description for FormSetupAutoShutdownStartup.
    /// </summary>
    public class FormSetupAutoShutdownStartup: SetupKioskFormBase
    {
        #region Private properties
        /// <summary>
        /// The direct cast throws InvalidCastException if Controller is some other type; a null
        /// Controller comes back as null.
        /// </summary>
        private FormSetupAutoShutdownStartupController MyController
        {
            get
            {
                return ((FormSetupAutoShutdownStartupController)this.Controller);
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor for the class
        /// </summary>
        public FormSetupAutoShutdownStartup()
        {
        }

        #endregion
    }
}
