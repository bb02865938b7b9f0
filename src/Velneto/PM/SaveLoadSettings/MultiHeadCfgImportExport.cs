/*
 * Imports and exports multi-head settings and carries the machine's slot number along with them.
 * Export lets the base class write the file, then appends a SlotNumber element. Import removes
 * that element while the base class imports the file and puts it back afterwards. Unless the
 * setting's PersonalityType is "true", it then reapplies slot-dependent state: fulfilled
 * locations, shared devices, the SlotSettings row, routing setup, the local DLS enabler,
 * service-level print sizes and the Hold/DontHold enablers. Every import ends by exporting
 * MultiHead again into the exported-settings area.
 */
using System;
using System.Xml;
using System.Collections;
using System.Collections.Specialized;
using System.IO;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.PM.EnablerManagement;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.Network;

namespace Velneto.PM.SaveLoadSettings
{
    public class MultiHeadCfgImportExport : CfgImportExport
    {
        const string UndoSatelliteEnabler = "RevertToNonSatellite";
        const string SatelliteEnabler = "Satellite";
        const string HostEnabler = "Host";
        const string Proximity = "Proximity";
        const string APEXDLSLOCAL = "APEXDLSLOCAL";

        public MultiHeadCfgImportExport():base()
        {
            // Replaces the base class's logger with one named after this class.
            _log = new Velneto.RetailPlatform.Logging.LoggingHelper("MultiHeadCfgImportExport");
        }

        public override XmlDocument ImportConfig(string filename, SettingType setting)
        {
            bool restartNeeded = false;
            // Calls Update on the SlotSettings business object before anything is read from the
            // file.
            NudgeBOToUpdateSlotSettings();

            
            XmlDocument theXml = new XmlDocument();
            theXml.Load(filename);
            // The file on disk is rewritten without SlotNumber while the base import runs and is
            // restored in the finally block, so the node survives even if the base import throws.
            XmlNode slotNode = theXml.DocumentElement.SelectSingleNode("SlotNumber");
            if (slotNode != null)
            {
                //remove the SlotNumber node we added at export time - it can't be imported by retailconfig.dll
                theXml.DocumentElement.RemoveChild(slotNode);
                theXml.Save(filename);
            }

            // Captured before the base import so the slot in force beforehand can be compared with
            // the new slot further down.
            int preImportSlot = (int)MultiheadHelper.SlotNumber;

            XmlDocument rtnDoc;
            try
            {
                rtnDoc = base.ImportConfig(filename, setting);
            }
            finally
            {
                if (slotNode != null)
                {
                    //put the SlotNumber node back so the source file keeps its saved slot
                    theXml.DocumentElement.AppendChild(slotNode);
                    theXml.Save(filename);
                }
            }

            MultiHeadSettingHelper.Instance.Reload(); //Make sure copies of routing table have been reedited.

            // PersonalityType is compared case-insensitively. When it is "true", none of the slot
            // handling runs and only the re-export at the end happens.
            if (!setting.PersonalityType.ToLower().Equals("true"))
            {
                string mySystemName = SystemNameHelper.Name;
                restartNeeded = true;
                // With no SlotNumber in the file the target slot is 0, while a non-numeric value
                // makes uint.Parse throw out of ImportConfig.
                uint newSlot = 0;
                if (slotNode != null)
                {
                    newSlot = uint.Parse(slotNode.InnerText);
                    _log.LogInfo("Will be restoring to slot {0}", newSlot);
                }

                // Runs before CreateSharedDeviceTable, which reads the fulfilled locations set
                // here.
                ConvertProximityToFulfilledLocation((int)newSlot);

                XmlNode versionNode = theXml.DocumentElement.SelectSingleNode("Version");
                if (versionNode != null)
                {
                    // Only files whose Version element reads exactly "1.0" get a shared device
                    // table built.
                    if (versionNode.InnerText == "1.0")
                        CreateSharedDeviceTable(newSlot);
                }

                bool localDLSwasEnabled = false;
                // Records the DLS enabler state before the slot changes so the enabler can be
                // re-run afterwards. For example, local slot 0 with newSlot 2 takes this branch,
                // while equal slots skip both steps.
                if (((int)MultiheadHelper.LocalSlot) != (int)newSlot) //oonly need to check if we are changing the slot
                {
                    localDLSwasEnabled = EnablerManager.IsDeviceEnabled(APEXDLSLOCAL);
                    MakeSlotSettingsEntryForMyself(newSlot, mySystemName, MultiHeadSettingHelper.Instance.ClusterKey);
                }

                //NOTE: this is called in SaveSetUpConfigInfo but it consistently won't commit unless it is called before...
                MultiHeadSettingHelper.Instance.setSlotNumberValue(newSlot);
                MultiHeadSettingHelper.Instance.SaveSetUpConfigInfo(MultiHeadSettingHelper.Instance.GetCurrentRoutingTable());
                // The saved system name is written back only when the machine was at slot 0 before
                // the import and stays at slot 0.
                if ((preImportSlot == 0) && (newSlot == 0))
                    SystemNameHelper.Name = mySystemName; //This is because the BO SlotSettings keep trying to register my machinename.1, and in singlehost.net.this is equal to just my machinename.

                if (localDLSwasEnabled)
                {
                    _log.LogInfo("APEXDLSLOCAL was enabled before importing MultiHeadSettings, so rerunning the enabler now after MHSH.SaveSetUpConfigInfo()");
                    EnablerManager.EnableThis(APEXDLSLOCAL);
                }

                // Constructed only for the side effect of its constructor.
                DiskRoutingHelper drh = new DiskRoutingHelper(); //calling this will recreate the DLS-I/O files

                CopyPropsToServiceLevel();
                //rerun all the Hold and DontHold enablers because they now depend on enabler "Host" and they undo themselves IF this machine wasn't previously a host
                _log.LogInfo("Rerunning Hold/DontHold enablers after resatelliteing");
                string[] all = EnablerManager.GetEnabledList();
                // A null list skips the loop, and every enabled name starting with Hold or
                // DontHold is enabled again.
                for (int nHoldEnablers = 0; ((all != null) && (nHoldEnablers < all.Length)); nHoldEnablers++)
                {
                    if (all[nHoldEnablers].StartsWith("Hold") || all[nHoldEnablers].StartsWith("DontHold"))
                        EnablerManager.EnableThis(all[nHoldEnablers]);
                }
                _log.LogInfo("Done rerunning Hold/DontHold enablers");
            
                if (!restartNeeded)
                    _log.LogErr("ERROR, see log entries");
            }

            {
                // Runs whatever PersonalityType is, so the exported-settings area is updated after
                // every import.
                SaveLoadSettingsMgr saveLoadSettingsMgr = SaveLoadSettingsMgr.Instance;
                // Save away a copy of the imported file in the exported file area.
                saveLoadSettingsMgr.SaveSettings(PathAccessor.Qualify("{exported-settings}"), new string[]{"MultiHead"}, SaveLoadSettingsMgr.ModeExport, false);
            }

            return rtnDoc;
        }

        /// <summary>
        /// Adds one SlotSettings row only when the table is empty, using the slot, cluster group,
        /// system name and the SlotBrokerSettings connect string. Any exception is logged and
        /// swallowed so the import continues.
        /// </summary>
        private void MakeSlotSettingsEntryForMyself(uint slot, string mySystemName, string group)
        {
            try
            {
                IBOFactory factory = new BOFactory();
                ISlotSettingsCollection slots = (ISlotSettingsCollection)factory.GetBO("SlotSettingsCollection", true);
                IRow[] all = slots.GetRows(true);
                if (all.Length == 0)
                {
                    _log.LogInfo("MakeSlotSettingsEntryForMyself({0},{1},{2}) adding row to empty table", slot, mySystemName, group);
                    slots.AddRow((int)slot, group, mySystemName, Cfg.GetString("SlotBrokerSettings", "ConnectString"));
                    slots.Update();
                }
                else
                {
                    _log.LogInfo("MakeSlotSettingsEntryForMyself not adding a row - SlotSettings already has at least one row");
                }

            }
            catch (Exception e) { _log.LogErr("MakeSlotSettingsEntryForMyself {0}", e.ToString()); }
        }

        public override XmlDocument ExportConfig(string dir, SettingType settingToBeSaved)
        {
            // The base export writes the file first, and this method then reopens it as
            // dir/Name.xml.
            XmlDocument rtnDoc = base.ExportConfig(dir, settingToBeSaved);

            //add a SlotNumber node to the exported xml file
            try
            {
                XmlDocument theXml = new XmlDocument();
                string filename = Path.Combine(PathAccessor.Qualify(dir), settingToBeSaved.Name + ".xml");
                theXml.Load(filename);
                int n = (int)MultiheadHelper.SlotNumber;
                _log.LogInfo("ExportConfig: saving node for SlotNumber {0}", n);
                // Produces <SlotNumber Name="SlotNumber">n</SlotNumber>, whose inner text
                // ImportConfig parses back as the new slot.
                var node = CreateNode(theXml, "SlotNumber", "SlotNumber", n.ToString());
                theXml.DocumentElement.AppendChild(node);
                theXml.Save(filename);
            }
            catch (Exception e) { _log.LogErr("ExportConfig {0}", e.ToString()); }

            // A failure while adding SlotNumber is only logged and the base result is returned
            // unchanged, so importing that file later targets slot 0.
            return rtnDoc;
        }


        /// <summary>
        /// Turns each enabled destination's Proximity property into a fulfilled location. "host"
        /// maps to the host slot and "local" to the given slot; a missing property maps to the
        /// given slot only if the destination has no fulfilled location yet. Afterwards, rows still
        /// at slot 0 are moved to the given slot.
        /// </summary>
        private void ConvertProximityToFulfilledLocation(int slot)
        {
            //first convert the "Proximity" properties to new FulfilledLocation objects
            IBOFactory factory = new BOFactory();
            IRowCollection props = (IRowCollection)factory.GetBO("ProductDestinationPropertyCollection", true);
            IRowCollection fulfilledLocations = (IRowCollection)factory.GetBO("FulfilledLocationCollection", true);

            StringCollection allDests;
            if (DestinationMgr.Mgr.DestinationEnabled(out allDests))
            {
                foreach (string name in allDests)
                {
                    string proximity = DestinationMgr.Mgr.GetPropertyForDestination(name, Proximity);
                    if (proximity == null) //then set to a default
                    {
                        // Single quotes are doubled for the filter string, so a'b becomes a''b.
                        IRow[] existingFulfilledLocations = fulfilledLocations.GetRows(true, "Destination='" + name.Replace("'", "''") + "'");
                        if (existingFulfilledLocations.Length == 0)
                        {
                            DestinationMgr.Mgr.SetFulfilledLocation(name, 1, slot);
                        }
                        // Destinations without a Proximity property never reach the deletion
                        // below.
                        continue;
                    }

                    if (proximity.ToLower() == "host")
                    {
                        DestinationMgr.Mgr.SetFulfilledLocation(name, 1,(int)MultiheadHelper.HostSlot);
                    }
                    else if (proximity.ToLower() == "local")
                    {
                        DestinationMgr.Mgr.SetFulfilledLocation(name, 1, slot);
                    }
                    else
                        _log.LogWarn("Unknown proximity {0} for destination {1}", proximity, name);

                    //and delete the Proximity property
                    IRow[] rows = props.GetRows(true, "Destination='" + name.Replace("'", "''") + "' and PropertyName='" + Proximity + "'");
                    // An unrecognised value is still deleted after the warning, and only the first
                    // matching row is removed.
                    if (rows.Length > 0)
                    {
                        props.DeleteRow(rows[0]);
                    }
                    props.Update();
                }
            }
            else
                _log.LogErr("Unable to get list of enabled destinations");

            //filter out any properties with "specific" location - those are apparently leftover from the initial conversion

            if (slot != 0)
            {
                // Fetched again so rows written by SetFulfilledLocation above are included. With
                // slot 2, for example, every row at 0 becomes 2; slot 0 skips this block.
                fulfilledLocations = (IRowCollection)factory.GetBO("FulfilledLocationCollection", true);
                IRow[] specific = fulfilledLocations.GetRows(true, "SlotWhereFulfilled=0"); //clean up...
                for (int i = 0; i < specific.Length; ++i)
                {
                    specific[i]["SlotWhereFulfilled"] = slot;
                    specific[i].Update();
                }
                fulfilledLocations.Update();
            }
        }



        /// <summary>
        /// Copies each enabled destination's MaxPrintWidth and MaxPrintHeight properties into its
        /// service level. Destinations missing either property are skipped, and a parse or update
        /// failure is logged for that destination so the rest still run.
        /// </summary>
        private void CopyPropsToServiceLevel()
        {
            StringCollection allDests;
            if (DestinationMgr.Mgr.DestinationEnabled(out allDests))
            {
                foreach (string name in allDests)
                {
                    try
                    {
                        string maxWidth = DestinationMgr.Mgr.GetPropertyForDestination(name, eDestinationProperty.MaxPrintWidth.ToString());
                        string maxHeight = DestinationMgr.Mgr.GetPropertyForDestination(name, eDestinationProperty.MaxPrintHeight.ToString());
                        if (maxWidth == null || maxHeight == null)
                            continue;

                        // double.Parse reads the text using the current culture's number format.
                        double w = double.Parse(maxWidth);
                        double h = double.Parse(maxHeight);
                        Hashtable props = new Hashtable();
                        props.Add("MaxPrintWidth", w);
                        props.Add("MaxPrintHeight", h);
                        _log.LogInfo("CopyPropsToServiceLevel {0} MaxWidth={1} MaxHeight={2}", name, w, h);
                        DestinationMgr.Mgr.UpdateServiceLevel(new int[] { 1 }, name, props);
                    }
                    catch (Exception e)
                    {
                        _log.LogErr("CopyPropsToServiceLevel: {0}", e.ToString());
                    }
                }
            }
            else
            {
                _log.LogErr("Unable to get list of enabled destinations");
                return;
            }
        }

        /// <summary>
        /// Fetches a fresh SlotSettings collection and calls Update on it without changing any
        /// rows.
        /// </summary>
        private void NudgeBOToUpdateSlotSettings()
        {
            IBOFactory factory = new BOFactory();
            ISlotSettingsCollection slots = (ISlotSettingsCollection)factory.GetBO("SlotSettingsCollection", true);
            slots.Update();
        }


        /// <summary>
        /// Sets IsLocal on the shared device entry of each enabled destination whose fulfilled
        /// location equals newSlot. Errors for one destination are logged and the loop moves on to
        /// the next.
        /// </summary>
        void CreateSharedDeviceTable(uint newSlot)
        {
            SharedDeviceTable sharedDevTable = new SharedDeviceTable();
            StringCollection allDests;
            if (DestinationMgr.Mgr.DestinationEnabled(out allDests))
            {
                foreach (string name in allDests)
                {
                    try
                    {
                        if (DestinationMgr.Mgr.GetFulfilledLocation(name, 1) == newSlot)
                        {
                            _log.LogInfo("CreateSharedDeviceTable: set IsLocal=true for {0}", name);
                            sharedDevTable[name].IsLocal = true; //create entries for local all our IsDefined = true, and IsLocal = true.
                        }
                    }
                    catch (Exception e)
                    {
                        _log.LogErr("CreateSharedDeviceTable: GetFulfilledLocation for {0}: {1}", name, e.ToString());
                    }

                }
            }

            sharedDevTable.Dispose();
        }
    }
}
