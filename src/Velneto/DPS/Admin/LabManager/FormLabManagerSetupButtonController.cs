/*
 * Keeps the lab manager setup screen closed while any order is active. CanLaunchUIP returns true,
 * so the button is always offered. When the button is clicked, LaunchUIP asks OrderStatusHelper
 * whether there are active orders. If there are none, it navigates to the name last given through
 * LaunchName. Otherwise it shows a topmost alert and stays put. LaunchName has to be set before a
 * click, because the navigation target is read from that field.
 */
using System;
using Velneto.RetailPlatform.Logging;
using Velneto.DPS.AppObjects;
using Microsoft.ApplicationBlocks.UIProcess;


namespace Velneto.DPS.Admin.LabManager
{
    /// <summary>
    /// Controller for the lab manager setup button.
    /// </summary>
    class FormLabManagerSetupButtonController : ControllerBase, ILaunchUIP, ILaunchNameAssignable
    {
        /// <summary>
        /// Logger named after this controller. It is created in the constructor and used here only
        /// to record exceptions caught in CanLaunchUIP.
        /// </summary>
        private LoggingHelper m_log;
        string _launchName;

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="navigator">Application navigator.</param>
        public FormLabManagerSetupButtonController(Navigator navigator) : base(navigator)
        {
            m_log = new LoggingHelper("FormLabManagerSetupButtonController");
        }
    #region ILaunchUIP Members

        ///<summary>
        /// Replacement for ControllerBase.
        /// Can the button show.
        ///</summary>
        ///<returns></returns>
        public virtual bool CanLaunchUIP()
        {
            bool bResult = false;

            try
            {
                // we can launch off NOC screen.
                bResult = true;

            }
            catch (Exception ex)
            {
                m_log.LogErr("CanLaunchUIP: " + ex.ToString());
            }

            return bResult;
        }
        ///<summary>
        /// Replacement for ControllerBase.
        /// Button Click event.
        ///</summary>
        public virtual void LaunchUIP()
        {
            // Any active order blocks setup. The else branch explains why and leaves the user on
            // the current screen.
            if (!OrderStatusHelper.Instance.AnyActiveOrders())
                Navigate(_launchName);
            else
            {
                KioskMessageBox _msgBox = new KioskMessageBox();
                _msgBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                _msgBox.MessageDatabaseKey = "FormLabMgrMain.lblCannotEnterMainConfig";
                _msgBox.LabelDatabaseKeys = "Common.OK";
                _msgBox.ButtonDatabaseKeys = "Dialog.Button.OK";
                _msgBox.TopMost = true;
                // ShowDialog is modal and no navigation follows it, so closing the dialog returns
                // the user to the screen they were on.
                _msgBox.ShowDialog();
            }
        }
    #endregion

    #region ILaunchNameAssignable Members

        public string LaunchName
        {
            set
            {
                _launchName = value;
            }
        }
    #endregion
    }
}
