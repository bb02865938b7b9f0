/*
 * Lets a kiosk choose its group code and slot number in a multi-kiosk setup, checking the network
 * to see which slots are already in use. EnteringForm must run first: it loads the settings helper
 * and records the starting group code, slot and local IP. ScanNetwork then starts a Mapper. The
 * Mapper's events fill per-slot arrays and pass progress on to the form's callbacks. Save turns
 * the slots that answered into a routing table, saves it and updates product destinations, while
 * Reset, Start Over and Previous put back the starting values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Network;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;
using Velneto.PM.SaveLoadSettings;

namespace Velneto.PM.Views.Setup.MultiHeadSetup
{
    public class ControllerGrouping : SetupKioskFormController, FormSetupGrouping.IController
    {
        private LoggingHelper _logger = new LoggingHelper("ControllerGrouping");
        /// <summary>
        /// Zero means the slot count has not been read yet, so NumberOfSlots fetches it on first
        /// use.
        /// </summary>
        private int _nslots = 0;
        private MultiHeadSettingHelper _mhsh;
        private Mapper _map;

        private string[] _ipaddresses;      // IP address of each slot
        private bool[] _validSlots;         // True if this kiosk may use the slot number:
                                            // it is not taken on the network, or it is this kiosk's own

        private bool[] _foundSlots;          // True if a device was found and is responding on the network at the slot

        /// <summary>
        /// Set true when a scan starts and false when the Mapper reports that its search is
        /// finished.
        /// </summary>
        private bool _scanInProgress;

        /// <summary>
        /// Starting values taken in EnteringForm; ChangesMade, Reset, slot validity and Save
        /// compare against them.
        /// </summary>
        private string _oldGroupCode;
        private int _oldSlotNumber;

        /// <summary>
        /// Compared with each slot's resolved address, so a slot that answers at this kiosk's own
        /// IP stays usable.
        /// </summary>
        private string _myip;

        // Delegates
        private FormSetupGrouping.MapUpdateIPAddressDel _updateIPCallback;
        private FormSetupGrouping.MapUpdateStatusDel _updateStatusCallback;
        private FormSetupGrouping.NameFoundDel _nameFoundCallback;
        private FormSetupGrouping.ValidSlotsDel _updateValidSlotsCallback;

        public ControllerGrouping(Navigator navigator) : base(navigator) {}

        /// <summary>
        /// Every other member that touches _mhsh depends on this having run, since _mhsh is only
        /// assigned here.
        /// </summary>
        public virtual void EnteringForm() 
        {
            _mhsh = MultiHeadSettingHelper.Instance;
            _oldGroupCode = _mhsh.ClusterKey;
            _oldSlotNumber = (int)_mhsh.getSlotNumberValue();
            _myip = IPHelper.GetIP();
        }

        public int NumberOfSlots
        {
            get
            {
                // If the factory reports zero slots, the value is not cached and is read again on
                // every call.
                if (_nslots == 0)
                {
                    BOFactory f = new BOFactory();
                    _nslots = (int)f.NumberOfSlots;
                    f = null;
                }
                return _nslots;
            }
        }

        public int SlotNumber
        {
            // The helper stores the slot as an unsigned value; this property converts it to and
            // from int.
            get { return (int)_mhsh.getSlotNumberValue();  }
            set { _mhsh.setSlotNumberValue((uint)value); }
        }

        public string GroupCode
        {
            get { return _mhsh.ClusterKey; }
            set { _mhsh.ClusterKey = value; }
        }

        public string[] KnownGroups 
        {
            get { return MultiHeadSettingHelper.KnownGroups; }
        }

        //*********************** ScanNetwork ****************************
        public void ScanNetwork(FormSetupGrouping.MapUpdateIPAddressDel m1, FormSetupGrouping.MapUpdateStatusDel m2, FormSetupGrouping.NameFoundDel m3)
        {
            _scanInProgress = true;

            // Save the callbacks
            _updateIPCallback = m1;
            _updateStatusCallback = m2;
            _nameFoundCallback = m3;

           // A new Mapper is made for each scan, and the event handlers below are attached to that
           // instance only.
           _map = new Mapper(_mhsh);

            // Configure the callbacks
            _map.NameFound += new Mapper.NameFoundDelegate(_map_NameFound);
            _map.Resolved += new Mapper.ResolvedDelegate(_map_Resolved);
            _map.Finished += new Mapper.FinishedDelegate(_map_Finished);
            _map.SearchFinished += new Mapper.SearchFinishedDelegate(_map_SearchFinished);

            // Initialize array of slots              
            _ipaddresses = new string[NumberOfSlots];
            _validSlots = new bool[NumberOfSlots];
            _foundSlots = new bool[NumberOfSlots];

            // This is set before any results arrive, so the form can keep the current choice while
            // the scan runs.
            _validSlots[SlotNumber] = true;     // Can always use my own slot number

            // This only reaches the form if ValidSlots was called before the scan began.
            if (this._updateValidSlotsCallback != null)
                _updateValidSlotsCallback(_validSlots);

            // Begin the search for hostnames
            _map.StartSearch(GroupCode);
        }

        private void _map_Resolved(int slot, string ipaddress)
        {
            // The address is stored here so that _map_Finished can compare it with _myip when the
            // slot's result comes in.
            _ipaddresses[slot] = ipaddress;

            // Refresh IP addresses on screen
            if (_updateIPCallback != null)
                _updateIPCallback(slot, ipaddress);
        }

        private void _map_Finished(int slot, bool found)
        {
            // Refresh status on screen
            if (_updateStatusCallback != null)
                _updateStatusCallback(slot, found);
            // Save later reads this to decide which slots to include in the routing table.
            _foundSlots[slot] = found;

            // Determine if this kiosk may use the slot number
            bool valid = !found || (GroupCode == _oldGroupCode && slot == _oldSlotNumber) || _ipaddresses[slot] == _myip;
            // The DPS slot is never offered, whatever the scan found.
            if(slot == MultiheadHelper.DPSSlot)
                valid = false;
            _validSlots[slot] = valid;

            // Refresh list of valid slots
            if (_updateValidSlotsCallback != null)
                _updateValidSlotsCallback(_validSlots);
        }

        private void _map_NameFound(int slot, string name)
        {
            // Tell screen about getting new name
            if (_nameFoundCallback != null)
                _nameFoundCallback(slot, name);
        }

        private void _map_SearchFinished()
        {
            _scanInProgress = false;
            // The Mapper is released only here or in StopScan.
            _map = null;                       // now ok to destroy
        }

        public void ValidSlots(FormSetupGrouping.ValidSlotsDel del)
        {
            this._updateValidSlotsCallback = del;
        }

        public void StopScan()
        {
            // Callbacks are cleared first so that events arriving during the stop do not reach the
            // form. The valid-slots callback is kept.
            _updateIPCallback = null;
            _updateStatusCallback = null;
            _nameFoundCallback = null;
            if (_map != null)
                _map.StopSearch();
            _map = null;
        }

        public bool ChangesMade
        {
            get { return GroupCode != _oldGroupCode || SlotNumber != _oldSlotNumber; }
        }

        public bool RestartRequired
        {
            // Any change on this screen is always treated as needing a restart.
            get { return true; }
        }

        public void Reset()
        {
            SlotNumber = _oldSlotNumber;
            GroupCode = _oldGroupCode;
        }

        public Boolean Save()
        {
            Boolean retVal = false;

            try
            {
                Hashtable[] roots = null;

                // Create array of slots we are joining to this group
                ArrayList chosenSlotsList = new ArrayList();
                // The loop relies on ScanNetwork having filled _foundSlots; if not, the resulting
                // exception is caught below and Save returns false. A found slot is left out only
                // when the group is unchanged, the kiosk moved, and the slot is its old one. For
                // example, moving from slot 2 to slot 4 in the same group drops slot 2.
                for (int i = (int)MultiheadHelper.DPSSlot; i < _foundSlots.Length; ++i)
                {
                    if (_foundSlots[i] && (GroupCode != _oldGroupCode || i != _oldSlotNumber || SlotNumber == _oldSlotNumber))
                    {
                        chosenSlotsList.Add(i);
                    }
                }
                int[] chosenSlots = new int[chosenSlotsList.Count];
                chosenSlotsList.CopyTo(chosenSlots);

                //get one new routing table input the changes
                roots = _mhsh.GetDefaultRoutingTable(chosenSlots);

                // Save the new configuration, local and Multi kiosk
                _mhsh.SaveSetUpConfigInfo(roots);

                // update the product destination status for each product in config
                if (roots != null)
                {
                    StringCollection notifications;
                    foreach (int slot in chosenSlots)
                    {
                        // A failure for one slot is logged and the loop goes on to the next; the
                        // overall result stays true.
                        if (!  
                            ProductSupportMgr.Mgr.UpdateProductDestinationStatusFromSlot(slot, 1, out notifications)
                            )
                        {
                            _logger.LogErr("UpdateProductDestinationStatusFromHost: ProductSupportMgr.UpdateProductDestinationStatusFromSlot failed, slot={0}", slot);
                        }
                    }
                }

                // Also save in exported settings file if in multi mode
                if (!MultiheadHelper.IsSingleKiosk)
                {
                    // Errors from the export are caught and ignored so they do not change Save's
                    // result.
                    try
                    {
                        SaveLoadSettingsMgr ss = SaveLoadSettingsMgr.Instance;
                        String exported = PathAccessor.Qualify("{exported-settings}");
                        string[] groups = new string[] { "MultiHead" };
                        ss.SaveSettings(exported, groups, SaveLoadSettingsMgr.ModeExport, false);
                    }
                    catch (Exception)
                    {
                    }
                }

                retVal = true;
            }

            catch (Exception e)
            {
                _logger.LogErr("Save: {0}", e.ToString());
            }

            return retVal;
        }


        protected override string ActionNavigateValue
        {
            get { return "continue"; }
        }

        public override bool HandleStartOver()
        {
            // Reset runs first so the helper holds the starting group and slot before the base
            // class navigates away.
            Reset();
            return base.HandleStartOver();
        }

        public override void HandlePrevious()
        {
            // This is the same restore as for Start Over, applied before going back to the
            // previous screen.
            Reset();
            base.HandlePrevious();
        }
    }
}
