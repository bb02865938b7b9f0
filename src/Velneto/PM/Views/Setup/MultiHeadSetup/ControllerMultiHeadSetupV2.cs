/*
 * Drives the multi-head setup form. It reads and writes this kiosk's slot number and group code
 * through the shared MultiHeadSettingHelper, scans the network for the other slots of the group,
 * and works out which slot numbers the view may offer. EnteringForm records the original slot,
 * group and routing table, or takes both current and original values from State when
 * LaunchResolver stored them there before navigating away. ScanNetwork creates a Mapper whose
 * NameFound, Resolved, Finished and SearchFinished events fill per-slot arrays and are forwarded
 * to callbacks registered by the view. Save writes the routing chosen on the resolver form, the
 * routing derived from the scan, or none, and then exports settings. Reset runs on Start Over and
 * Previous; it writes back the recorded values and clears the State keys that the form and
 * resolver use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.RetailPlatform.SlotBroker;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Network;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.SlotBroker.Events;
using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;
using Velneto.PM.SaveLoadSettings;

namespace Velneto.PM.Views.Setup.MultiHeadSetup
{
    /// <summary>
    /// Members answer the view directly or act on the helper singleton; scan results live in the
    /// per-slot arrays declared below.
    /// </summary>
    public class ControllerMultiHeadSetupV2 : SetupKioskFormController, FormMultiHeadSetupV2.IController
    {
        Velneto.RetailPlatform.Logging.LoggingHelper _logger = new Velneto.RetailPlatform.Logging.LoggingHelper("ControllerMultiHeadSetupV2");

        public ControllerMultiHeadSetupV2(Navigator navigator)
            : base(navigator)
        {
        }
     
       

        #region View pass-through functions

        /// <summary>
        /// Comma-separated group names handed to SaveSettingsGroups at the end of every Save,
        /// whether or not the save succeeded.
        /// </summary>
        private string settingsGroups = "MultiheadSettings,NetworkSettings";

        /// <summary>
        /// Slot count cached by NumberOfSlots; 0 means it has not been read yet.
        /// </summary>
        int _nslots = 0;
        /// <summary>
        /// _map is the current scan's Mapper; StopScan and _map_SearchFinished set it back to null.
        /// </summary>
        MultiHeadSettingHelper _mhsh = null;
        Mapper _map = null;
        /// <summary>
        /// View callbacks set by ScanNetwork, ValidSlots and SearchFinished; each is null-checked
        /// before use, and StopScan nulls the first three so later events reach no view.
        /// </summary>
        FormMultiHeadSetupV2.NameFoundDel _nameFoundCallback = null;
        FormMultiHeadSetupV2.MapUpdateIPAddressDel _updateIPCallback = null;
        FormMultiHeadSetupV2.MapUpdateStatusDel _updateStatusCallback = null;
        FormMultiHeadSetupV2.ValidSlotsDel _updateValidSlotsCallback = null;
        FormMultiHeadSetupV2.SearchFinishedDel _searchFinishedCallback = null;
        bool _hosting = false;

        /// <summary>
        /// Per-slot arrays indexed by slot number, null until the first scan and reallocated with
        /// NumberOfSlots entries by each ScanNetwork: valid means the view may offer the slot,
        /// found means a system was located there, finished means the Mapper has reported on it.
        /// </summary>
        bool[] _validSlots = null;
        bool[] _foundSlots = null;
        bool[] _finishedSlots = null;
        /// <summary>
        /// Settings in force when the form was first entered; Reset writes them back, and the
        /// validity rules, ChangesMade, BreakingSatellites and the routing filters compare against
        /// them.
        /// </summary>
        string _oldGroupCode = null;
        int _oldSlotNumber = 0; // local
        Hashtable[] _oldFulfillers = null;
        

        public virtual void EnteringForm()
        {
            // The helper holds the live slot number and group code, so the SlotNumber and
            // GroupCode properties read and write it directly.
            _mhsh = MultiHeadSettingHelper.Instance;
            _allSlotsShare = UserModeSettings.IsEnabled("UM_ROUTING_FORM_ENABLED");
            // Forces CanIBeAHost to ask the helper again on each entry.
            _checkedCanHost = false;

            // Only LaunchResolver writes this key, so its presence means the form is being
            // re-entered from the resolver and the values saved there are reapplied instead of
            // re-read from the helper.
            if (State.Contains("FormMultiHeadSetupV2.SlotNumber"))
            {
                _oldGroupCode = (string)State["FormMultiHeadSetupV2.OldGroupCode"];
                _oldSlotNumber = (int)State["FormMultiHeadSetupV2.OldSlotNumber"];
                _oldFulfillers = (Hashtable[])State["FormMultiHeadSetupV2.OldFulfillers"];

                // These values equal those in State, so the setters' comparisons find no change
                // and the resolver's selected fulfillers are kept.
                SlotNumber = (int)State["FormMultiHeadSetupV2.SlotNumber"];
                GroupCode = (string)State["FormMultiHeadSetupV2.GroupCode"];
                Hosting = (bool)State["FormMultiHeadSetupV2.Hosting"];
            }
            else
            {
                // On first entry this kiosk counts as hosting only if its current slot is the host
                // slot.
                _hosting = (MultiHeadSettingHelper.Instance.getSlotNumberValue() == MultiheadHelper.HostSlot);

                _oldGroupCode = _mhsh.ClusterKey;
                _oldSlotNumber = (int)_mhsh.getSlotNumberValue();
                _oldFulfillers = _mhsh.GetCurrentRoutingTable();
            }

            // Kept so _map_Finished can accept a slot that resolved to this machine's own address.
            _myip = IPHelper.GetIP();
        }

        public int NumberOfSlots
        {
            get
            {
                // A count of 0 from BOFactory is not cached, so the factory is asked again on the
                // next read.
                if (0 == _nslots)
                {
                    BOFactory BO = new BOFactory();
                    _nslots = (int)BO.NumberOfSlots;
                    BO = null;
                }

                return _nslots;
            }
        }

        public int SlotNumber
        {
            get
            {
                return (int)_mhsh.getSlotNumberValue();
            }
            set
            {
                // Written straight into the helper; the State check below only applies after
                // LaunchResolver saved a slot, and drops the resolver's selection when the new
                // slot differs from that saved one, e.g. saved 3 then set to 4.
                _mhsh.setSlotNumberValue((uint)value);

                // when setting the slot number, clear out any old "FormResolveAmbiguities.SelectedFulfillers"
                if ( State.Contains("FormMultiHeadSetupV2.SlotNumber") && value != (int)State["FormMultiHeadSetupV2.SlotNumber"] )
                    State.Remove("FormResolveAmbiguities.SelectedFulfillers");

            }
        }

        public string GroupCode
        {
            get
            {
                return _mhsh.ClusterKey;
            }
            set
            {
                // Same rule as SlotNumber, compared with the group saved by LaunchResolver, so any
                // group change after visiting the resolver discards its chosen mapping.
                _mhsh.ClusterKey = value;

                // when setting the group code, clear out any old "FormResolveAmbiguities.SelectedFulfillers"
                //  assume people changing group don't want to keep existing mapping
                if ( State.Contains("FormMultiHeadSetupV2.SlotNumber") && value != (string)State["FormMultiHeadSetupV2.GroupCode"] )
                    State.Remove("FormResolveAmbiguities.SelectedFulfillers");
            }
        }

        public string[] KnownGroups
        {
            get
            {
                return MultiHeadSettingHelper.KnownGroups;
            }
        }

        string _myip = null;
        /// <summary>
        /// Captured from IPHelper in EnteringForm; null before that.
        /// </summary>
        public string MyIP
        {
            get
            {
                return _myip;
            }
        }

        public bool Hosting
        {
            get
            {
                return _hosting;
            }
            set
            {
                // Nothing happens until a scan has allocated _validSlots, and only a real change
                // recomputes validity; the new value is stored only inside this branch, so
                // assigning before a scan leaves _hosting as it was.
                if (value != _hosting && null != _validSlots)
                {
                    if (value)
                    {
                        // Becoming host: every slot from 1 up to HostSlot-1 becomes unusable and
                        // the host slot usable; slot 0 and slots above HostSlot keep their flags.
                        for (int i = 1; i < MultiheadHelper.HostSlot; ++i)
                        {
                            _validSlots[i] = false;
                        }
                        _validSlots[MultiheadHelper.HostSlot] = true;
                    }
                    else
                    {
                        // Leaving host: slots 1 to DPSSlot-1 are usable only once the DPS slot has
                        // been found, and then only if nothing was found there or it is this
                        // kiosk's original slot in the unchanged group.
                        bool hostFinished = _foundSlots[MultiheadHelper.DPSSlot];

                        for (int i = 1; i < MultiheadHelper.DPSSlot; ++i)
                        {
                            _validSlots[i] = hostFinished && ( false == _foundSlots[i] || ( GroupCode == _oldGroupCode && i == _oldSlotNumber ));
                        }
                    }
                    _hosting = value;
                    if (null != _updateValidSlotsCallback)
                        _updateValidSlotsCallback(_validSlots);
                }
            }
        }

        bool _canHost = false;
        bool _checkedCanHost = false;
        public bool CanIBeAHost
        {
            get
            {
                // The helper's answer is cached until EnteringForm clears _checkedCanHost.
                if (!_checkedCanHost)
                {
                    _canHost = _mhsh.CanIBeAHost();
                    _checkedCanHost = true;
                }
                return _canHost;
            }
        }

        /// <summary>
        /// Set by ScanNetwork and cleared only when the Mapper reports SearchFinished; Save and
        /// LaunchResolver use scan results only while it is false.
        /// </summary>
        bool _scanInProgress = false;

        /// <summary>
        /// Address and system name per slot as reported by the Mapper; RemoveSystem searches
        /// _systemNames by name.
        /// </summary>
        string[] _ipaddresses = null;
        string[] _systemNames = null;

        public void ScanNetwork(FormMultiHeadSetupV2.MapUpdateIPAddressDel m1, FormMultiHeadSetupV2.MapUpdateStatusDel m2, FormMultiHeadSetupV2.NameFoundDel m3)
        {
            // Reset so the finish callback reports false unless StopScan runs during this scan.
            _scanInProgress = true;
            _interrupted = false;
            _updateIPCallback = m1;
            _updateStatusCallback = m2;
            _nameFoundCallback = m3;

            // A new Mapper per scan; its four event handlers are the only route by which results
            // reach this controller.
            _map = new Mapper(_mhsh);
            _map.NameFound += new Mapper.NameFoundDelegate(_map_NameFound);
            _map.Resolved += new Mapper.ResolvedDelegate(_map_Resolved);
            _map.Finished += new Mapper.FinishedDelegate(_map_Finished);
            _map.SearchFinished += new Mapper.SearchFinishedDelegate(_map_SearchFinished);

            // Reallocation discards every result of an earlier scan; each array has NumberOfSlots
            // entries indexed by slot number.
            _ipaddresses = new string[NumberOfSlots];
            _systemNames = new string[NumberOfSlots];
            _validSlots = new bool[NumberOfSlots];
            _foundSlots = new bool[NumberOfSlots];
            _finishedSlots = new bool[NumberOfSlots];

            // Until results arrive only the kiosk's current slot is offered, and the view hears
            // this at once if it registered a ValidSlots callback.
            _validSlots[SlotNumber] = true;
            if (null != _updateValidSlotsCallback)
                _updateValidSlotsCallback(_validSlots);

            // Results reflect the group code at the moment the search starts.
            _map.StartSearch(GroupCode);
        }

        public void StopScan()
        {
            // prohibit callbacks, if any
            _updateIPCallback = null;
            _updateStatusCallback = null;
            _nameFoundCallback = null;

            // Marks the stop so the search-finished callback reports an interrupted scan;
            // _scanInProgress is left set and only _map_SearchFinished clears it.
            _interrupted = true;
            if (null != _map)
            {
                _map.StopSearch();
            }
            _map = null;
        }

        /// <summary>
        /// Stores the callback that receives the whole _validSlots array after every validity
        /// change.
        /// </summary>
        public void ValidSlots(FormMultiHeadSetupV2.ValidSlotsDel m1)
        {
            _updateValidSlotsCallback = m1;
        }

        /// <summary>
        /// Stores the callback that _map_SearchFinished invokes with the interrupted flag.
        /// </summary>
        public void SearchFinished(FormMultiHeadSetupV2.SearchFinishedDel cb)
        {
            _searchFinishedCallback = cb;
        }

        /// <summary>
        /// restore original settings, clear saved state
        /// </summary>
        public void Reset()
        {
            // The slot is written back unconditionally, while the group is written only when it
            // differs from the current one.
            _mhsh.setSlotNumberValue((uint)_oldSlotNumber);
            if (_oldGroupCode != _mhsh.ClusterKey)
            {
                _mhsh.ClusterKey = _oldGroupCode;
            }
            // Removing this form's round-trip keys and the resolver's keys makes the next
            // EnteringForm take the first-entry path and re-read the helper.
            State.Remove("FormMultiHeadSetupV2.SlotNumber");
            State.Remove("FormMultiHeadSetupV2.GroupCode");
            State.Remove("FormMultiHeadSetupV2.Hosting");
            State.Remove("FormMultiHeadSetupV2.SettingChanged");
            State.Remove("FormMultiHeadSetupV2.OldSlotNumber");
            State.Remove("FormMultiHeadSetupV2.OldGroupCode");
            State.Remove("FormMultiHeadSetupV2.OldFulfillers");
            State.Remove("FormResolveAmbiguities.SelectedFulfillers");
            State.Remove("FormResolveAmbiguities.NoCommit");
            State.Remove("FormResolveAmbiguities.Slots");
        }


        /// <summary>
        /// Save new settings (as of this writing, this means ContactInfo and Slot-To-Fulfiller routing)
        /// </summary>
        /// <returns>true for success, false for some kind of failure</returns>
        /// 
        public bool Save()
        {
            // Picks one of four ways to write the configuration: slot 0 saves with no routing
            // argument, a selection left by the resolver is saved as given, a finished scan
            // becomes a default routing table, and otherwise a null table is saved. Any exception
            // is logged and leaves retval false.
            bool retval = false;

            try
            {
                bool doNeedToAdvertise = false;
                Hashtable[] checkTable = null;

                // Slot 0 takes this branch regardless of any resolver selection or scan result.
                if ( 0 == SlotNumber )
                {
                    _mhsh.SaveSetUpConfigInfo();
                }
                else if (State.Contains("FormResolveAmbiguities.SelectedFulfillers"))
                {
                    // A resolver selection takes priority over scan results.
                    checkTable = State["FormResolveAmbiguities.SelectedFulfillers"] as Hashtable[];
                    _mhsh.SaveSetUpConfigInfo(checkTable);
                }
                else if (false == _scanInProgress && null != _foundSlots )
                {
                    // on scan-complete, on basic form, use found slots
                    ArrayList routingtable = new ArrayList();
                    
                    // Keeps found slots from MinSatelliteSlotNumber up, e.g. group unchanged, old
                    // slot 4, current slot 5: a system found at 4 is skipped as this kiosk's own
                    // former entry, but if the slot is still 4 it is kept.
                    for (int i = (int)_mhsh.MinSatelliteSlotNumber; i < _foundSlots.Length; ++i)
                    {
                        if (_foundSlots[i])
                        {
                            // knock out only if not matching current setup
                            if (GroupCode != _oldGroupCode || i != _oldSlotNumber ||
                                    SlotNumber == _oldSlotNumber)
                            {
                                routingtable.Add(i);
                            }
                        }
                    }

                    int[] toroutelist = new int[routingtable.Count];
                    routingtable.CopyTo(toroutelist);

                    // The helper expands the slot list into the routing table that is saved and
                    // then checked for routes to the host.
                    checkTable = _mhsh.GetDefaultRoutingTable(toroutelist);
                    _mhsh.SaveSetUpConfigInfo(checkTable);
                }
                else
                {
                    // Reached while a scan is still running or when none has run; the cast selects
                    // the overload taking a routing table.
                    _mhsh.SaveSetUpConfigInfo((Hashtable[])null);
                    doNeedToAdvertise = true;
                }

                // on scan-complete, on basic form or resolve form, any route to host, verify contact info
                //   and export settings for just contact info
                if (null != checkTable && false == Hosting)
                {
                    // Only when not hosting: the second table is searched, null values are
                    // skipped, and the first value equal to HostSlot sets doNeedToAdvertise and
                    // ends the loop; a non-int value throws and fails the whole save.
                    Hashtable h = checkTable[1];
                    foreach (string key in h.Keys)
                    {
                        object v = h[key];
                        if (null != v)
                        {
                            int slot = (int)v;
                            if (slot == MultiheadHelper.HostSlot)
                            {
                                doNeedToAdvertise = true;
                                break;
                            }
                        }
                    }

                    if (doNeedToAdvertise)
                    {
                        try
                        {
                            // Reads the ExportedSettings share on the host machine named by the
                            // helper; a failure here is only logged as a warning and does not fail
                            // the save.
                            string shareName = string.Format(@"\\{0}\ExportedSettings", _mhsh.GetHostMachineName());

                            SaveLoadSettingsMgr.Instance.LoadSettings(shareName, new string[] { "Satellite-PrintRelease" }, false, SaveLoadSettingsMgr.ModeBecomingSatellite, false);
                        }
                        catch (Exception e)
                        {
                            _logger.LogWarn("Save: Failed to LoadSettings from kiosk host: {0}", e.ToString());
                        }
                    }
                }

                // The MultiHead group is exported only when the helper reports more than a single
                // kiosk; an export failure is swallowed so Save can still return true.
                if (!MultiheadHelper.IsSingleKiosk)
                {
                    try
                    {
                        SaveLoadSettingsMgr.Instance.SaveSettings(PathAccessor.Qualify("{exported-settings}"), new string[] { "MultiHead" }, SaveLoadSettingsMgr.ModeExport, false);
                    }
                    catch(Exception)
                    {
                        // if export failed, just proceed
                    }
                 }

                // Reached only if every step above succeeded or had its exception caught locally.
                retval = true;
                            
            }
            catch (Exception e )
            {
                _logger.LogErr("Save: {0}", e.ToString());
            }
            
            // Saving Multihead settings (in any kind of kiosk) causes NetworkSettings to change too.
            if (settingsGroups.Length > 0)
            {
                // Runs outside the try block, so the listed groups are saved even when Save
                // failed, with retval telling the manager which case it was.
                Velneto.PM.SettingsManifestManager.SettingsManifestMgr smm = new Velneto.PM.SettingsManifestManager.SettingsManifestMgr();
                smm.SaveSettingsGroups(settingsGroups, retval);
            }

            return retval;
        }

        public bool RestartRequired
        {
            get
            {
                // On LocalSlot a restart is always reported; on any other slot one is needed only
                // when the routing form user mode is disabled.
                bool retval = true;

                if (SlotNumber != MultiheadHelper.LocalSlot)
                {
                    retval = !UserModeSettings.IsEnabled("UM_ROUTING_FORM_ENABLED");
                }

                return retval;
            }
        }

        public bool ChangesMade
        {
            get
            {
                // Example: old slot 2 in group A, now slot 2 in group B gives true; a group change
                // alone does not count while the slot is 0.
                return SlotNumber != _oldSlotNumber || (0 != SlotNumber && GroupCode != _oldGroupCode);
            }
        }

        public bool IsServiceModuleActive
        {
            get
            {
                // The registry is read only when the service module is not active, because the
                // second operand of || is evaluated only then.
                return 
                    Velneto.PM.ModuleSupport.ModuleHelper.Instance.ModuleIsActive("ServiceModuleType") || BackdoorIsOpen();
            }
        }

        public void LaunchResolver()
        {
            //Haaack!  navigate to resolve form!
            State["FormMultiHeadSetupV2.SlotNumber"] = SlotNumber;
            // Saving current and original values lets EnteringForm restore them on return, and
            // makes the saved slot and group the baseline for the SlotNumber and GroupCode
            // setters.
            State["FormMultiHeadSetupV2.GroupCode"] = GroupCode;
            State["FormMultiHeadSetupV2.Hosting"] = Hosting;
            State["FormMultiHeadSetupV2.OldSlotNumber"] = _oldSlotNumber;
            State["FormMultiHeadSetupV2.OldGroupCode"] = _oldGroupCode;
            State["FormMultiHeadSetupV2.OldFulfillers"] = _oldFulfillers;

            // ok, so the trick here is that if quit-early and launch-again, I don't want cached
            //  information from the scan, because the uses might be altered differently this time.
            // but if we are launching before a scan gets finished, we probably don't have a good list,
            //  since at least somewhere between we do (i) start-scan, (ii) alter-group-number-and-retry
            //  and because reset gets the group number right at _oldGroupCode = _mhsh.ClusterKey

            if (!_scanInProgress && null != _foundSlots)
            {
                ArrayList found = new ArrayList();
                // Same filter as in Save, except the loop starts at slot 1 instead of
                // MinSatelliteSlotNumber; the list is handed over only when a scan has finished.
                for (int i = 1; i < _foundSlots.Length; ++i)
                {
                    if (_foundSlots[i])
                    {
                        // knock out only if not matching current setup
                        if (GroupCode != _oldGroupCode || i != _oldSlotNumber ||
                                SlotNumber == _oldSlotNumber)
                        {
                            found.Add(i);
                        }
                    }
                }
                int[] routelist = new int[found.Count];
                found.CopyTo(routelist);
                State["FormResolveAmbiguities.Slots"] = routelist;
            }

            // Always set before navigating; Reset removes it along with the other resolver keys.
            State["FormResolveAmbiguities.NoCommit"] = true;

            // Unlike ChangesMade, a group change counts here even when the slot is 0.
            if (SlotNumber != _oldSlotNumber || GroupCode != _oldGroupCode)
                State["FormMultiHeadSetupV2.SettingChanged"] = true;

            this.Navigate("resolve");
        }

        public bool ShowResolverButton
        {
            get
            {
                // The resolver button is hidden whenever the routing form user mode is enabled;
                // the same setting sends ActionNavigateValue to routing.
                return false == UserModeSettings.IsEnabled("UM_ROUTING_FORM_ENABLED");
            }
        }

        public bool SetSystemNameForSlot(int slot, string name)
        {
			ISlotBroker iSlotBroker = new SlotBrokerClient();
			SlotBrokerEventType Status = SlotBrokerEventType.RequestCompleted;

            int foundSlot = 0;
			string foundGroupCode = "?";

			if (MultiheadHelper.DPSSlot == slot || MultiheadHelper.HostSlot == slot)
			{
				// For the DPS or host slot the broker reports which slot and group the named
				// system holds, and that group becomes this kiosk's GroupCode, which may drop the
				// resolver's selection.
				Status = iSlotBroker.GetSlotData(name, out foundSlot, out foundGroupCode);
				GroupCode = foundGroupCode;
				// Note, if we call SetSlot(HostSlot, ...) and the one of the slots changes, the "one to toss out" slot routing
				//  will fail, because we're likely still communicating through the DPSSLot (or possibly the HostSlot) under
				//  their be different name.  For now, we'll just ignore it.
            }
            else
            {
                // Any other slot is registered under the name in the current group.
                Status = iSlotBroker.SetSlot(slot, name, GroupCode);
            }

            // Only RequestCompleted counts as success; every other status is logged by its enum
            // name.
            if (SlotBrokerEventType.RequestCompleted != Status) 
                _logger.LogErr("SetSystemNameForSlot({0},{1},{2}) --> {3}", slot, name, GroupCode, Enum.GetName(typeof(SlotBrokerEventType), Status));

            return SlotBrokerEventType.RequestCompleted == Status;
        }

        public bool RemoveSlot(int slot)
        {
			ISlotBroker iSlotBroker = new SlotBrokerClient();
			SlotBrokerEventType Status;

			// Removes by slot number within the current group; unlike RemoveSystem, the scan
			// arrays and view are left untouched.
			Status = iSlotBroker.RemoveSlot(slot, GroupCode);

            if (SlotBrokerEventType.RequestCompleted != Status) 
                _logger.LogErr("RemoveSlot({0},{1}) --> {2}", slot, GroupCode, Enum.GetName(typeof(SlotBrokerEventType), Status));

            return SlotBrokerEventType.RequestCompleted == Status;
        }

        public bool RemoveSystem(string system)
        {
            ISlotBroker iSlotBroker = new SlotBrokerClient();
            SlotBrokerEventType Status;

            // Removes by system name within the current group.
            Status = iSlotBroker.RemoveSlot(system, GroupCode);

            if (SlotBrokerEventType.RequestCompleted != Status)
                _logger.LogErr("RemoveSystem({0},{1}) --> {2}", system, GroupCode, Enum.GetName(typeof(SlotBrokerEventType), Status));
            else
            {
                // On success the first slot holding that name is cleared by replaying an empty
                // name, empty address and not-found through the Mapper handlers, so view and
                // validity update as for an empty slot; nothing happens if no scan has run.
                for (int i = 0; null != _systemNames && i < _systemNames.Length; ++i)
                {
                    if (_systemNames[i] == system)
                    {
                        _map_NameFound(i, "");
                        _map_Resolved(i, "");
                        _map_Finished(i, false);
                        _systemNames[i] = null;
                        break;
                    }
                }
            }

            return SlotBrokerEventType.RequestCompleted == Status;
        }

        /// <summary>
        /// Read from the routing form user mode in EnteringForm; it lets satellites stay valid
        /// while hosting and widens BreakingSatellites.
        /// </summary>
        protected bool _allSlotsShare;
        public bool AllSlotsShare
        {
            get
            {
                return _allSlotsShare;
            }
        }

        public bool BreakingSatellites
        {
            get
            {
                // Example: originally the host slot, now a different slot or group gives true; in
                // all-share mode leaving any original non-local slot also gives true, while an
                // unchanged slot and group always gives false.
                bool wasSatellite = _oldGroupCode == GroupCode && _oldSlotNumber == SlotNumber;
                bool mightRouteSystem = _oldSlotNumber == MultiheadHelper.HostSlot || (_allSlotsShare && _oldSlotNumber != MultiheadHelper.LocalSlot);
                return false == wasSatellite && mightRouteSystem;
            }
        }


        protected override string ActionNavigateValue
        {
            get
            {
                // With the routing form enabled the next step is routing; otherwise the base class
                // decides, and both outcomes are logged.
                if ( UserModeSettings.IsEnabled("UM_ROUTING_FORM_ENABLED") )
                {
                    _logger.LogInfo("ActionNavigateValue returning 'routing'");
                    return "routing";
                }

                _logger.LogInfo("ActionNavigateValue returning '{0}'", base.ActionNavigateValue);
                return base.ActionNavigateValue;
            }
        }
       

        /// <summary>
        /// Mapper handler, also called by RemoveSystem; it writes into the scan arrays, so it
        /// relies on ScanNetwork having allocated them.
        /// </summary>
        void _map_NameFound(int slot, string name)
        {
            _systemNames[slot] = name;
            if (null != _nameFoundCallback)
                _nameFoundCallback(slot, name);
        }

        /// <summary>
        /// Stores the address used by the own-machine test in _map_Finished, then forwards it.
        /// </summary>
        void _map_Resolved(int slot, string ipaddress)
        {
            _ipaddresses[slot] = ipaddress;
            if (null != _updateIPCallback)
                _updateIPCallback(slot, ipaddress);
        }

        /// <summary>
        /// Decides whether the view may offer this slot: a candidate is a slot where nothing was
        /// found, this kiosk's original slot in the unchanged group, or a slot that resolved to
        /// this machine's address.
        /// </summary>
        void _map_Finished(int slot, bool found)
        {
            // The view hears the status before validity is computed, and again each time
            // recheck_my_slot replays this slot.
            if (null != _updateStatusCallback)
                _updateStatusCallback(slot, found);

            _foundSlots[slot] = found;
            _finishedSlots[slot] = true;

            _logger.LogDebug("slot {0} found={1}", slot, found);
            bool thisSlotValid =
                !found
                || (GroupCode == _oldGroupCode && slot == _oldSlotNumber)
                || _ipaddresses[slot] == _myip;

            // The DPS slot is never offered, while the host slot keeps the candidate rule alone;
            // finishing either one re-evaluates every finished satellite, since their validity
            // depends on both being found.
            if (slot == MultiheadHelper.DPSSlot)
            {
                thisSlotValid = false;
                recheck_my_slot();
            }
            else if (MultiheadHelper.HostSlot == slot)
            {
                recheck_my_slot();
            }
            else
            {
                // Satellites also need all-share mode or not hosting, both DPS and host found, and
                // must not be the original host slot after a group change; e.g. while hosting
                // without all-share mode every satellite is invalid.
                thisSlotValid = thisSlotValid && (_allSlotsShare || false == Hosting) &&
                    _foundSlots[MultiheadHelper.DPSSlot] && _foundSlots[MultiheadHelper.HostSlot]
                    && !(GroupCode != _oldGroupCode && slot == _oldSlotNumber && _oldSlotNumber == MultiheadHelper.HostSlot);
            }
            
            // The whole array is sent after each slot, so the view redraws from complete state.
            _validSlots[slot] = thisSlotValid;
            if (null != _updateValidSlotsCallback)
                _updateValidSlotsCallback(_validSlots);
        }

        private void recheck_my_slot()
        {
            // Replays each finished slot from 1 to SatelliteSlotCount with its stored result;
            // unfinished slots are decided when their own report arrives.
            for (int i = 1; i <= MultiheadHelper.SatelliteSlotCount; ++i)
            {
                if (_finishedSlots[i])
                    _map_Finished(i, _foundSlots[i]);
            }
        }

        void _map_SearchFinished()
        {
            // Dropping the Mapper lets the next ScanNetwork start clean; the callback receives
            // true only if StopScan ran during this scan.
            _scanInProgress = false;
            _map = null;
            if (null != _searchFinishedCallback)
                _searchFinishedCallback(_interrupted);
        }

        /// <summary>
        /// Set by StopScan and cleared by ScanNetwork.
        /// </summary>
        bool _interrupted = false;

        /// <summary>
        /// Forget the current values (restore the original settings) and start over.
        /// </summary>
        /// <returns></returns>
        public override bool HandleStartOver()
        {
            // Original settings are restored before the base class navigates away.
            Reset();
            return base.HandleStartOver();
        }

        public override void HandlePrevious()
        {
            // Going back also restores the original settings first.
            Reset();
            base.HandlePrevious();
        }

        /// <summary>
        /// Detect Service Mode Backdoor Open
        /// </summary>
        private bool BackdoorIsOpen()
        {
            //Check for registry key
            const string USC_STARTUP_REGISTRY_SUBKEY = @"SOFTWARE\Velneto\Kiosk\Startup";
            // Reads DisableFloppyLoad under LocalMachine; only the integer 1 counts as open, and a
            // missing key or value counts as closed.
            const string DISABLE_FLOPPY_LOAD = @"DisableFloppyLoad";
            Microsoft.Win32.RegistryKey subkey = null;
            bool backdoorIsOpen = false;


            try
            {
                subkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(USC_STARTUP_REGISTRY_SUBKEY);

                if (null == subkey)
                {
                    _logger.LogDebug("BackdoorOpen - Registry Key not found:" + USC_STARTUP_REGISTRY_SUBKEY);
                    backdoorIsOpen = false;
                }
                else
                {
                    object obj = subkey.GetValue(DISABLE_FLOPPY_LOAD);

                    //if floppy value found, then backdoor open.  0=closed, 1=open, -1=Backdoor failure
                    if (null != obj)
                    {
                        // A value stored as anything other than an int throws here and is caught
                        // below, leaving the result false.
                        int iValue = (int)obj;

                        _logger.LogDebug("BackdoorOpen - Registry Value found.  Value =" + iValue);

                        if (1 == iValue)
                        {
                            backdoorIsOpen = true;
                        }
                        else  //not ready status
                        {
                            backdoorIsOpen = false;
                        }
                    }
                    else //value not found
                    {
                        backdoorIsOpen = false;
                        _logger.LogDebug("BackdoorOpen - Registry Value not found:" + DISABLE_FLOPPY_LOAD);
                    }
                }
               
            }
            catch (Exception ex)
            {
                // Any error is logged and leaves backdoorIsOpen false.
                _logger.LogErr("BackdoorOpen - exception during processing, message = " + ex);
            }
            finally
            {
                // The key handle is closed whether or not reading succeeded.
                if (null != subkey)
                {
                    subkey.Close();
                    subkey = null;
                }

            }

            return backdoorIsOpen;
            
        }

        #endregion View pass-through functions
    }
}
