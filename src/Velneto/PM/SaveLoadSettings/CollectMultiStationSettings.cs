/*
 * Collects and restores settings for a group of kiosk stations sharing one cluster key. Export
 * runs only on a host: it saves the host's MultiHead group, then gathers each station's exported
 * settings into one local collection folder, with a "host" subfolder and one subfolder per slot
 * number. Import reads that same layout. It takes the cluster key from the saved host settings,
 * pings the stations recorded for that key, and asks the user which role this machine should take.
 * It then loads that folder's settings and re-registers the machine as host or satellite.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Velneto.PM.AppObjects;
using Velneto.PM.KioskPing;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.RetailPlatform.Network;

namespace Velneto.PM.SaveLoadSettings {
	public class CollectMultiStationSettings : ISettingsHelper
	{
		public CollectMultiStationSettings ()
		{
		}
		/// <summary>
		/// Returns null if the user picks neither host nor satellite. While the slot table is read,
		/// the shared helper's ClusterKey is temporarily switched to the saved group code and
		/// restored afterwards, so lookups use the saved group.
		/// </summary>
		public XmlDocument HelpDuringImport(string path, GroupType setting, bool hasSettingsBeenLoadedYet)
		{
			XmlDocument clusterDoc = new XmlDocument ();
			clusterDoc.Load(path + @"\host\MultiHead\MultiHeadSettings.xml");
			XmlNode node = clusterDoc.DocumentElement.SelectSingleNode("AddKey[@Name='MultiHeadSettings']/AddValue[@Name='ClusterKey']");
			string groupCode = node.InnerText;
			Logger.LogInfo("HelpDuringImport: groupCode {0}", groupCode);

			KioskMessageBox pleaseWait = new KioskMessageBox();
			pleaseWait.TextColor = Color.White;
			pleaseWait.MessageDatabaseKey = "Dialog.PleaseWait";
			pleaseWait.Visible = true;
			pleaseWait.BringToFront();
			pleaseWait.Update();
			KioskPing.KioskPing pingr = new KioskPing.KioskPing();

			// preserve groupcode 
			string groupCodeOrig = MultiHeadSettingHelper.Instance.ClusterKey;
			MultiHeadSettingHelper.Instance.ClusterKey = groupCode;
			MultiHeadSettingHelper mhsh = MultiHeadSettingHelper.Instance;
			mhsh.GetSlotTableInfo (groupCode);
			string systemName = mhsh.GetSystemNameFromCache (groupCode, (int) MultiheadHelper.HostSlot);
			pingr.PingHost(systemName);
			bool noHostFound = false;
			bool foundSatellite = false;
			int useSlot = 0;
			ArrayList missingSlots = new ArrayList();

			// True when the cached host name is this machine's own current or pending name, not
			// when a ping answered.
			bool ping_succeeded = systemName != null && systemName.Length > 0 && 
				(systemName.ToUpper() == SystemNameHelper.Name.ToUpper() ||	systemName.ToUpper() == SystemNameHelper.PendingName.ToUpper());
			// The host counts as missing if it would be this machine itself or if the ping got no
			// connection. The suggestion then defaults to the host slot.
			if (ping_succeeded || !pingr.IsConnection) {
				Logger.LogInfo("HelpDuringImport: ping did not find host");
				noHostFound = true;
				useSlot = (int) MultiheadHelper.HostSlot;
			}
			else {
				Logger.LogInfo("HelpDuringImport: ping found host");
			}

			// LastSlot is exclusive, and only slots that have a saved folder under the import path
			// are examined.
			for (int newslot = (int) MultiheadHelper.FirstSlot; newslot < (int) MultiheadHelper.LastSlot; newslot++) {
				if (Directory.Exists (path + @"\" + newslot)) {
					string satsys = mhsh.GetSystemNameFromCache (groupCode, newslot);
					bool pingResult = false;

					// Same own-name test as for the host. A slot whose recorded name is this
					// machine's is never pinged and is treated as unreachable.
					ping_succeeded = satsys != null && satsys.Length > 0 && 
						(satsys.ToUpper() == SystemNameHelper.Name.ToUpper() || satsys.ToUpper() == SystemNameHelper.PendingName.ToUpper());

					if (satsys != null && satsys.Length > 0 && ! ping_succeeded) {
						Logger.LogInfo ("Saved slot {0}, in current table has system name {1}, attempting to ping", newslot, satsys);
						pingr.PingHost (satsys);
						pingResult = pingr.IsConnection;
					}
					if (!pingResult) {
						if (ping_succeeded) {
							Logger.LogInfo ("Saved slot {0}, in current table has system name {1}, which is my system name, not pinging", newslot, satsys);
						} else {
							Logger.LogInfo ("HelpDuringImport: ping did not find satellite {0}", newslot);
						}
						missingSlots.Add (newslot);
						// A slot matching this machine's name always becomes the suggestion.
						// Otherwise, the first unreachable slot is suggested only when the host
						// was found. For example, with the host reachable and slots 2 and 4
						// unreachable, useSlot becomes 2.
						if ((ping_succeeded || !(noHostFound || foundSatellite))) {
							foundSatellite = true;
							useSlot = newslot;
						}
					}
				}
			}
			// restore groupcode
			MultiHeadSettingHelper.Instance.ClusterKey = groupCodeOrig;

			pleaseWait.Hide();
			pleaseWait.Dispose();

			string hostOrSatFoundMessage = "MultiStationSettings.SuggestSatellite";
			if (noHostFound) {
				hostOrSatFoundMessage = "MultiStationSettings.SuggestHost";
			}
			else if (!foundSatellite) {
				hostOrSatFoundMessage = "MultiStationSettings.AllFound";
			}
			string messageStationsNotFoundSubst = MediaSupport.Instance.GetTextStringSubst (hostOrSatFoundMessage, groupCode, useSlot.ToString());
			DialogSelectSlot dlgSelectSlot = new DialogSelectSlot ();
			dlgSelectSlot.TextColor = Color.White;
			dlgSelectSlot.LabelDatabaseKeys = "Common.OK";
			dlgSelectSlot.ButtonDatabaseKeys = "Dialog.Button.OK";
			dlgSelectSlot.BackgroundDatabaseKey = "Dialog.Background.Alert";
			dlgSelectSlot.MessageText = messageStationsNotFoundSubst;
			// Every unreachable slot is offered to the user, not just the suggested one.
			dlgSelectSlot.SetAvailableSatelliteNumbers ((int[]) missingSlots.ToArray (typeof(int)));
			if (noHostFound)
				dlgSelectSlot.SetHost ();
			else if (foundSatellite)
				dlgSelectSlot.SetSatellite (useSlot);
			else 
				dlgSelectSlot.SetDoNothing();
			
			dlgSelectSlot.SetAvailableHost(noHostFound);
			dlgSelectSlot.ShowDialog ();

			// The user's choice overrides the ping-based suggestion. Any answer other than "Host"
			// or "Satellite" abandons the import.
			string kt = dlgSelectSlot.GetKioskType ();
			if (kt == "Host")    {
				noHostFound = true;
				foundSatellite = false;
			} else if (kt == "Satellite")    {
				noHostFound = false;
				foundSatellite = true;
				useSlot = dlgSelectSlot.GetSatelliteNumber ();
			} else {
				return null;
			}
			// Matches the export layout: "host" for the host, or the slot number as the folder
			// name.
			string load_path = path + Path.DirectorySeparatorChar + (noHostFound ? "host" : useSlot.ToString());
			string[] relativePaths = SaveLoadSettingsMgr.Instance.GetAvailableSettingsGroupsToLoad (load_path);

			// The server generally does not clear slot files so the slot shows up twice. We know we want to
			// use this slot, so let's clear it out so there is no conflict.
			Logger.LogInfo ("Clearing out slot {0} in group {1}, because we want to take it", useSlot, groupCode);
			// The slot is cleared before loading so the registration made below does not clash
			// with a leftover entry. A failure is only logged and the import continues.
			if (!MultiheadHelper.RemoveSlot (useSlot, groupCode)) {
				Logger.LogWarn ("RemoveSlot failed");
			}
			XmlDocument desiredSettingsDoc = SaveLoadSettingsMgr.Instance.LoadSettings (load_path, relativePaths, false, null);
			Logger.LogInfo ("Now try to fix SlotSettings by becoming single kiosk and then ...");
			// The machine is reset to a single kiosk first, so the following host or satellite
			// setup starts from a neutral state.
			MultiheadHelper.SetSystemAsSingleKiosk ();
			if (noHostFound) {
				Logger.LogInfo ("... becoming a host for group {0}", groupCode);
				MultiheadHelper.SetSystemAsHost (groupCode);
			} else if (foundSatellite) {
				Logger.LogInfo ("... becoming slot {0} in group {1}", useSlot, groupCode);
				MultiheadHelper.SetSystemAsSatellite ((uint) useSlot, groupCode);
			}

			return desiredSettingsDoc;
		}

		/// <summary>
		/// Always returns null, and all work happens through file copies. The collection folder is
		/// wiped and recreated before the host check, so a non-host ends up with an empty
		/// collection.
		/// </summary>
		public XmlDocument HelpDuringExport(string path, GroupType setting, bool hasSettingsBeenLoadedYet)
		{
			string collectionPath = PathAccessor.Qualify ("{collected-multistation-settings}");
			try {
				Logger.LogInfo ("Deleting {0}", collectionPath);
				Directory.Delete (collectionPath, true);
			} catch {}
			Directory.CreateDirectory (collectionPath);


			if (!MultiheadHelper.IsHost) {
				Logger.LogInfo ("Not a host, not doing anything");
				return null;
			}

			try {
				KioskMessageBox pleaseWait = new KioskMessageBox();
				pleaseWait.TextColor = Color.White;
				pleaseWait.MessageDatabaseKey = "Dialog.PleaseWait";
				pleaseWait.Visible = true;
				pleaseWait.BringToFront();
				pleaseWait.Update();

				try {
					// A failed MultiHead save is only logged. The host folder is then filled from
					// whatever is already in the exported-settings folder.
					SaveLoadSettingsMgr.Instance.SaveSettings (PathAccessor.Qualify ("{exported-settings}"), new string[] {"MultiHead"}, 
						SaveLoadSettingsMgr.ModeExport, false);
				} catch (Exception ex) {
					Logger.LogWarn ("HelpDuringExport: exception while exporting MultiHead: {0}", ex.ToString());
				}

				string listOfFoundSlots = "";

				CopyFiles (collectionPath + @"\host", PathAccessor.Qualify ("{exported-settings}"), MultiheadHelper.HostName);

				MultiheadHelper multiheadHelper = new MultiheadHelper ();
				// Each satellite's ExportedSettings share is read through a UNC path built from
				// the name the helper reports for that slot.
				for (int newslot = (int) MultiheadHelper.FirstSlot; newslot < MultiheadHelper.LastSlot; newslot++) {
					string localFolder = collectionPath + @"\" + newslot;
					string systemName = multiheadHelper.SystemNameBySlotNumber (((uint) newslot));
					string remoteFolder = @"\\" + systemName + @"\ExportedSettings";
					CopyFiles (localFolder, remoteFolder, systemName);
					// CopyFiles deletes a local folder that stayed empty, so the folder existing
					// here means something was collected from that slot.
					if (Directory.Exists (localFolder)) {
						listOfFoundSlots += (listOfFoundSlots.Length > 0 ? ", " : "") + newslot.ToString();
					}
				}

				pleaseWait.Hide();
				pleaseWait.Dispose();

				string messageStationsFoundSubst = MediaSupport.Instance.GetTextStringSubst ("MultiStationSettings.Collected", listOfFoundSlots);
				// The found-slot list can be empty if no satellite yielded any files.
				messageStationsFoundSubst += "\n\n" + MediaSupport.Instance.GetTextString ("MultiStationSettings.AnyMissing");

				KioskMessageBox dlg = new KioskMessageBox ();
				dlg.AllowLabelToExpand = true;
				dlg.TextColor = Color.White;
				dlg.LabelDatabaseKeys = "Common.OK";
				dlg.ButtonDatabaseKeys = "Dialog.Button.OK";
				dlg.BackgroundDatabaseKey = "Dialog.Background.Alert";
				dlg.MessageText = messageStationsFoundSubst;
				dlg.ShowDialog ();
				Logger.LogInfo ("HelpDuringExport: returned from dialog");
				dlg.Hide();
				dlg.Dispose();
			} catch (Exception exportEx) {
				Logger.LogErr ("HelpDuringExport: {0}", exportEx.ToString());
			}
			return null;
		}

		/// <summary>
		/// Recursively mirrors the files and subfolders of remoteFolder into localFolder. Any
		/// exception silently ends copying for the current level. Because each recursive call has
		/// its own catch, a failing subfolder does not stop its siblings.
		/// </summary>
		private void CopyFiles(string localFolder, string remoteFolder, string system) {
			Logger.LogInfo ("CopyFiles({0}, {1}, {2})", localFolder, remoteFolder, system);
			Directory.CreateDirectory (localFolder);
			try {
				foreach (string sourceFile in Directory.GetFiles (remoteFolder)) {
					Logger.LogInfo ("CopyFiles copying {0}", sourceFile);
					File.Copy (sourceFile, localFolder + Path.DirectorySeparatorChar + Path.GetFileName(sourceFile));
				}
				foreach (string remoteSubFolder in Directory.GetDirectories (remoteFolder)) {
					Logger.LogInfo ("CopyFiles folder {0}", remoteSubFolder);
					CopyFiles (localFolder + Path.DirectorySeparatorChar + Path.GetFileName(remoteSubFolder), remoteSubFolder, system);
				}
			} catch {}
			// Removes the folder when nothing was copied, for example when the remote share is
			// unreachable. Callers rely on this to tell which stations answered.
			if (Directory.GetFiles (localFolder).Length == 0 && Directory.GetDirectories (localFolder).Length == 0) {
				Directory.Delete (localFolder);
			}
		}

		/// <summary>
		/// Created on first use and reused afterwards.
		/// </summary>
		protected LoggingHelper Logger
		{
			get
			{
				if (_logger == null)
				{
					_logger = new LoggingHelper("CollectMultiStationSettings");
				}
				return _logger;
			}
		}
		LoggingHelper _logger;
	}
}
