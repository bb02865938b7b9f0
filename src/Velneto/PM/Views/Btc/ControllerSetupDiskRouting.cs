/*
 * Connects the disk routing setup form to a DiskRoutingHelper. EnteringForm creates a new helper
 * and caches its service level type, the destination list and indexer pass straight through to
 * that helper, and Save writes the cached service level back before the helper saves. EnteringForm
 * must run before any other member, because _helper stays null until then.
 */
using System;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.PM.EnablerManagement;
using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;

namespace Velneto.PM.Views.Btc
{
    public class ControllerSetupDiskRouting : SetupKioskFormController, FormSetupDiskRouting.IController
    {
        private LoggingHelper _logger;
        private DiskRoutingHelper _helper;
        private String cdDVDOptionTypeOfService;
        /// <summary>
        /// Holds only the flag the form sets; the ChangesMade getter also reports the helper's own
        /// change state.
        /// </summary>
        private bool _changesMade;

        public ControllerSetupDiskRouting(Navigator navigator) : base(navigator)
        {
            _logger = new LoggingHelper("ControllerSetupDiskRouting");
        }

        #region IController Members

        public virtual void EnteringForm()
        {
            _helper = new DiskRoutingHelper();
            cdDVDOptionTypeOfService = _helper.ServiceLevelType;
        }

        public string[] DiskDestinations { 
            get {return _helper.DiskDestinations;}  
        }

        public DiskRoutingHelper.FulfillmentLocation this[string destination]
        {
            get { return _helper[destination]; }
            set { _helper[destination] = value; }
        }

        public virtual String getCdDVDOptionTypeOfService()
        {
            return cdDVDOptionTypeOfService;
        }
        public virtual void setCdDVDOptionTypeOfService(String newVal)
        {
            this.cdDVDOptionTypeOfService = newVal;
        }

        public bool ChangesMade
        {
            set { _changesMade = value; }
            // True if either side changed something, so a form that never sets the flag still sees
            // the helper's edits.
            get {  return _helper.ChangesMade || _changesMade; }
        }

        public void Save()
        {
            // The service level is edited only in the local copy, so it must be pushed into the
            // helper before helper.Save or that edit would be lost.
            _helper.ServiceLevelType = cdDVDOptionTypeOfService;
            _helper.Save();
        }
        #endregion
    }
}
