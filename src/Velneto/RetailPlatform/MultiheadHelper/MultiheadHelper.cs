/*
 * Switches this computer between the single-kiosk, satellite, host and DPS roles, and answers slot
 * questions for other components. Each SetSystemAs method follows the same order: if the slot
 * broker is running, it re-registers this computer's name at the role's slot in the group; then it
 * sets the business-object factory's slot number and clears the gifting temp files; then it
 * rewrites the ChangePaths entries in pathaccessor.xml. Those entries become shared UNC paths,
 * with Windows shares created through WMI, or go back to their configured local paths. Host and
 * DPS slots are read from the Multihead config on every access, and the slot count comes from the
 * factory. One static slot broker client and one lazily created factory are shared by all calls,
 * and the instance members are thin wrappers over the static ones.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;

using System.IO;
using System.Management;
using System.Security.Principal;

using Velneto.RetailPlatform.Logging;

using Velneto.RetailPlatform.BusinessObjects;

using Velneto.RetailPlatform.Network;

using Cfg = Velneto.RetailPlatform.Config.Cfg;

using Velneto.RetailPlatform.SlotBroker;
using Velneto.RetailPlatform.SlotBroker.Events;

namespace Velneto.RetailPlatform.MultiheadHelper
{
	// don't let late-bound clients call ownly-COM-visible methods or properties on this class's default interface (?)
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("F23D7F89-C855-4683-B656-44D9522BAC7A")]
	public class MultiheadHelper : IMultiheadHelper
	{
        // Constants:
        private static readonly string _CFG_FILE_NAME = "Multihead";

        /// <summary>
        /// Value name in the Multihead config holding the host's slot number; HostSlot reads it on
        /// every access rather than caching it.
        /// </summary>
        private static readonly string _CFG_HOST_SLOT_VALUE_NAME = @"HostSlot";

        /// <summary>
        /// Value name in the Multihead config holding the DPS slot number; DPSSlot reads it on
        /// every access.
        /// </summary>
        private static readonly string _CFG_DPS_SLOT_VALUE_NAME = @"DPSSlot";

        /// <summary>
        /// Config file holding the flow controller repeater settings.
        /// </summary>
        private static readonly string _CFG_REPEATER_FILE_NAME = @"RPFlowControllerRepeater";
        /// <summary>
        /// Boolean that DisableRepeater sets to false when the system becomes a single kiosk or a
        /// satellite; the host and DPS paths leave it alone.
        /// </summary>
        private static readonly string _CFG_REPEATER_START_VALUE_NAME = @"StartRepeater";

        /// <summary>
        /// Key whose value names are the path tokens that get switched between local and shared
        /// form; each value holds that token's local path.
        /// </summary>
        private static readonly string _CFG_CHANGEPATHS_KEY = @"ChangePaths";
        /// <summary>
        /// Combined key "Multihead\ChangePaths", used both to list the tokens and to read each
        /// token's local path.
        /// </summary>
        private static readonly string _CFG_CHANGEPATHS_PATH = _CFG_FILE_NAME + @"\" + _CFG_CHANGEPATHS_KEY;	// config
        /// <summary>
        /// Satellite numbering starts here; slot 0 is left to the local single kiosk.
        /// </summary>
        private static readonly uint _FIRST_SATELLITE_SLOT = 1;
        /// <summary>
        /// IsSingleKiosk compares the factory's slot number against this value.
        /// </summary>
        private static readonly uint _LOCAL_SLOT = 0;
        /// <summary>
        /// Slots are uint, so the "&gt;= 0" half of every range check always holds and only the
        /// upper bound limits a slot.
        /// </summary>
        private static readonly uint _MIN_SLOT_NUMBER = 0;

        private const string _EMPTY_STRING = "";
        /// <summary>
        /// A long is used so that -1 can mark "not read yet" without clashing with any uint slot
        /// value.
        /// </summary>
        private const long _UNINITIALIZED_SLOT_VALUE = -1;

        // Static members
        private static LoggingHelper _loggingHelper = new LoggingHelper("MultiheadHelper");
        /// <summary>
        /// Shared by all static calls; InfoEvent and ErrorEvent subscribers are attached directly
        /// to this client.
        /// </summary>
        static SlotBrokerClient _sbClient = new SlotBrokerClient();
        static bool _isDebugBuild = false;

        // Members
        static IBOFactory _factory = null;
        /// <summary>
        /// Per-instance cache of HostSlot, filled on the first read of HostSystemSlot and not
        /// refreshed afterwards.
        /// </summary>
        private long _hostSlot;
        /// <summary>
        /// Per-instance cache of DPSSlot, filled on the first read of DPSSystemSlot and not
        /// refreshed afterwards.
        /// </summary>
        private long _dpsSlot;

        /// <summary>
        /// Windows QueryDosDevice looks up the target that an MS-DOS device name such as "S:" maps
        /// to; GetQualifiedPath uses it to resolve drive letters.
        /// </summary>
        [DllImport("Kernel32.dll", CharSet = CharSet.Auto)]

        private static extern uint QueryDosDevice(string device, StringBuilder path, uint maxChars);

        /// <summary>
        /// Both caches start at the uninitialized marker, so the first read of each slot property
        /// loads it from config.
        /// </summary>
        public MultiheadHelper()
		{
            _hostSlot = _UNINITIALIZED_SLOT_VALUE;
            _dpsSlot = _UNINITIALIZED_SLOT_VALUE;
		}

        /// <summary>
        /// Returns the factory's data store name for the slot, or null if the factory throws; the
        /// exception is dropped without logging.
        /// </summary>
        public static string GetDatabaseName(uint slotNumber)
        {
            // Stays null if the factory call throws.
            string name = null;

            try
            {
                name = BOFactory.GetDataStoreName(slotNumber);
            }
            catch (Exception ex)
            {
                name = null;
            }

            return name;
        }

        /// <summary>
        /// The slot is checked against 0..LastSlot first, so an out-of-range slot returns null
        /// without calling the factory.
        /// </summary>
        public static string GetSatelliteNameBySlotNumber(uint slotNumber)
		{
			// if a single-kiosk or satellite
			string systemName = null;

			if (NumberIsValidSlot(slotNumber))
			{
				systemName = BOFactory.GetHostName(slotNumber);
			}

			return systemName;
		}

        /// <summary>
        /// Resolves a business-object id to its slot and system name. If the slot lookup throws,
        /// the method returns false with slot 0 and a null name; a true result can still carry a
        /// null name when the slot is out of range.
        /// </summary>
        public static bool GetSlotInfoFromBoId(object boId, out uint slot, out string name)
        {
            name = null;
            slot = 0;
            bool retStatus = true;

            try
            {
                slot = BOFactory.GetSlotNumberFromBOId(boId);
                name = GetSatelliteNameBySlotNumber(slot);
            }
            catch
            {
                retStatus = false;
            }

            return retStatus;
        }

        /// <summary>
        /// Re-registers the computer at the given slot in the group. Any entry for that name in the
        /// group is removed first, so the name doesn't end up registered twice. The removal's
        /// result is ignored, so the return value is SetSlot's; an exception is logged and gives
        /// false.
        /// </summary>
        public static bool ChangeSystemNameForSlotNumber(uint slotNumber, string computerName, string group)
		{
			try
			{
				Velneto.RetailPlatform.MultiheadHelper.MultiheadHelper.RemoveSlot(computerName, group);
				return Velneto.RetailPlatform.MultiheadHelper.MultiheadHelper.SetSlot((int)slotNumber, computerName, group);
			}
			catch(Exception ex)
			{
				_loggingHelper.LogErr("ChangeSystemNameForSlotNumber({0},{1},{2}) exception {3}", slotNumber, computerName, group, ex.Message);
				return false;
			}
		}

        public static bool IsDebugBuild
        {
	        get
	        {
		        return _isDebugBuild;
	        }
        }

		/// <summary>
		/// Order: drop this computer's broker entry from its current group, set the factory slot to
		/// 0, clear gifting files, restore local paths, then disable the repeater. Each later step
		/// runs only while the earlier ones have succeeded.
		/// </summary>
		public static bool SetSystemAsSingleKiosk()
        {
			bool success = true;
            string name = SystemNameHelper.Name;
			string originalGroup = "";
			int originalSlot = 0;
			// Read once so that the removal and the rollback in the catch act on the same answer.
			bool sbIsOnline = SlotBrokerIsLaunched;

			if(sbIsOnline)
			{
				// The group has to be read before the removal, because broker entries are keyed by
				// both name and group.
				originalGroup = Velneto.RetailPlatform.MultiheadHelper.MultiheadHelper.MyGroup;
				RemoveSlot(name, originalGroup);
			}

			if(success)
			{
				try
				{
					// Slot 0 equals LocalSlot, which is what makes IsSingleKiosk true afterwards.
					BOFactory.SlotNumber = 0;
					// An exception from the gifting cleanup also lands in this catch, even though
					// the slot number has already been changed by then.
					CleanupGiftingTempFiles();
				}
				catch (Exception ex)
				{
					_loggingHelper.LogErr("SetSystemAsSingleKiosk --> Caught an exception setting the BO slot number to local.\\n" + ex.Message);
					if(sbIsOnline)
					{
						if(originalSlot != 0)
							SetSlot(originalSlot, name, originalGroup);
					}
					success = false;
				}
			}

            // Paths are switched only after the slot change succeeds, so a failed slot change
            // leaves pathaccessor.xml untouched.
            if (success)
                success = MakeLocalPaths("SingleKiosk");

            // The repeater flag is written last and only when all earlier steps succeeded.
            if (success)
                success = DisableRepeater("SingleKiosk");

			if(success == false)
				_loggingHelper.LogErr("SetSystemAsSingleKiosk --> returning false");

            return success;
        }

        /// <summary>
        /// Rejects an empty group, or a slot outside 0..LastSlot or equal to the host or DPS slot,
        /// before anything changes. For example, with HostSlot 1 and DPSSlot 2, slot 1 returns
        /// false at once.
        /// </summary>
        public static bool SetSystemAsSatellite(uint slotNumber, string group)
        {
            bool success = true;

            if ((group == null || group.Length == 0) || NumberIsValidSatelliteSlot(slotNumber) == false) return false;

            string name = SystemNameHelper.Name;
            string originalGroup = "";
            int originalSlot = 0;

            // When the broker isn't running, registration is skipped and success stays true, so
            // the local slot and paths still change.
            bool sbIsOnline = SlotBrokerIsLaunched;

            if(sbIsOnline)
            {
                originalGroup = Velneto.RetailPlatform.MultiheadHelper.MultiheadHelper.MyGroup;
                RemoveSlot(name, originalGroup);
                // A failed registration stops all later steps, so the factory slot and paths keep
                // their old values.
                success = ChangeSystemNameForSlotNumber(slotNumber, name, group);
            }

            if(success)
            {
                try
                {
                    // Setting this property changes the slot that SlotNumber, IsSatellite, IsHost
                    // and the other role checks read.
                    BOFactory.SlotNumber = slotNumber;
                    _loggingHelper.LogDebug("SetSystemAsSatellite --> Changed the slot number to: " + BOFactory.SlotNumber);
                    CleanupGiftingTempFiles();
                }
                catch(Exception ex)
                {
                    _loggingHelper.LogDebug("SetSystemAsSatellite --> Caught an exception while changing the slot number: " + ex.Message);
                    if(sbIsOnline)
                    {
                        // Undoes the registration made above, then re-registers the name under the
                        // group that was read before the change.
                        RemoveSlot(name, group);
                        ChangeSystemNameForSlotNumber((uint)originalSlot, name, originalGroup);
                    }
                    success = false;
                }
            }

            // Satellites share their ChangePaths folders under this computer's name and then turn
            // the repeater off.
            if (success)
                success = MakeUNCPaths("Satellite", name);

            if (success)
                success = DisableRepeater("Satellite");

            _loggingHelper.LogDebug("SetSystemAsSatellite --> Returning 'success' = " + success);
			if(success == false)
				_loggingHelper.LogErr("SetSystemAsSatellite --> returning false");

			return success;
        }

        /// <summary>
        /// Same sequence as the satellite switch, except that the slot comes from the HostSlot
        /// config value and the repeater flag is not touched.
        /// </summary>
        public static bool SetSystemAsHost(string group)
        {
            bool success = true;

            if(group == null || group.Length == 0)
                return false;

            uint slotNumber = 0;

            // Read once so that the broker registration and the factory use the same value even if
            // the config changes meanwhile.
            slotNumber = HostSlot;

            string name = SystemNameHelper.Name;
            string originalGroup = "";
            int originalSlot = 0;
            // When false, the broker steps and their rollback are skipped entirely.
            bool sbIsOnline = SlotBrokerIsLaunched;

            if(sbIsOnline)
            {
                originalGroup = Velneto.RetailPlatform.MultiheadHelper.MultiheadHelper.MyGroup;
                RemoveSlot(name, originalGroup);
                success = ChangeSystemNameForSlotNumber(slotNumber, name, group);
            }

            if(success)
            {
                try
                {
                    BOFactory.SlotNumber = slotNumber;
                    _loggingHelper.LogDebug("SetSystemAsHost --> Successfully set the slot number: " + BOFactory.SlotNumber);
                    CleanupGiftingTempFiles();
                }
                catch (Exception ex)
                {
                    _loggingHelper.LogDebug("SetSystemAsHost --> Caught an exception while setting the slot number: " + ex.Message);
                    if(sbIsOnline)
                    {
                        RemoveSlot(name, group);
                        // Re-registers the name in the group it belonged to before this call
                        // started.
                        ChangeSystemNameForSlotNumber((uint)originalSlot, name, originalGroup);
                    }
                    success = false;
                }
            }

            if (success)
                success = MakeUNCPaths("Host", name);

			_loggingHelper.LogDebug("SetSystemAsHost --> Success = " +success);
			if(success == false)
				_loggingHelper.LogErr("SetSystemAsHost --> returning false");

			return success;
        }

		/// <summary>
		/// Unlike the other switches, this checks whether the computer is already registered at the
		/// DPS slot in its current group. If so, it either returns true or only moves the computer
		/// to the new group, without touching the factory slot, gifting files or paths.
		/// </summary>
		public static bool SetSystemAsDPS(string group)
		{
			bool success = true;

			if(group == null || group.Length == 0)
				return false;

            string name = SystemNameHelper.Name;
			string originalGroup = "";
			int originalSlot = 0;
            // DPS slot comes from the Multihead config.
            uint systemSlot = DPSSlot;
            bool sbIsOnline = SlotBrokerIsLaunched;

			if(sbIsOnline)
			{
				originalGroup = Velneto.RetailPlatform.MultiheadHelper.MultiheadHelper.MyGroup;

				if(originalGroup != null && originalGroup.Length > 0)
				{
					// Looks up this name in the original group's slot table; 0 comes back when the
					// table is empty, can't be parsed, or lacks the name.
					int slot = GetSlot(name, originalGroup);
					// Any other slot means the registration no longer matches this computer, so it
					// is removed and set again below.
					if(slot == (int)systemSlot)
					{
						// Group names are compared case-insensitively, so "Store" and "STORE"
						// count as the same group.
						if(String.Compare(originalGroup, group, true) == 0)
						{
							// Already in the new group
							return true;
						}
						else
						{
							// Only the broker's group changes here; ChangeMyGroup's result is
							// returned as is.
							return ChangeMyGroup(group);
						}
					}
					else
					{
						// System name has changed, blow everything away and re-set them
						RemoveSlot(name, originalGroup);
						// The failure path then skips the slot and path changes.
						success = ChangeSystemNameForSlotNumber(systemSlot, name, group);
					}
				}
				else
				{
					// Because the SB is running and the client has no group, the system must have changed its name.  Remove and re-set it's slot number.
					// System name has changed, blow everything away and re-set them
					RemoveSlot(name, originalGroup);
					// Here originalGroup is null or empty, and that value is passed to the removal
					// as it stands.
					success = ChangeSystemNameForSlotNumber(systemSlot, name, group);
				}
			}

			if(success)
			{
				try
				{
                    BOFactory.SlotNumber = systemSlot;
					_loggingHelper.LogDebug("SetSystemAsDPS --> Successfully set the slot number: " + BOFactory.SlotNumber);
					CleanupGiftingTempFiles();
				}
				catch(Exception ex)
				{
					_loggingHelper.LogDebug("SetSystemAsDPS --> Caught an exception while setting the slot number: " + ex.Message);
					if(sbIsOnline)
					{
						RemoveSlot(name, group);
						ChangeSystemNameForSlotNumber((uint)originalSlot, name, originalGroup);
					}
					success = false;
				}
			}

			// The DPS keeps local paths like a single kiosk, and its repeater flag is left as it
			// is.
			if (success)
                success = MakeLocalPaths("DPS");

			_loggingHelper.LogDebug("SetSystemAsDPS --> Success = " + success);
			if(success == false)
				_loggingHelper.LogErr("SetSystemAsDPS --> returning false");

			return success;
		}

		/// <summary>
		/// Asks the broker to rename the entry; true only when the broker answers Success.
		/// </summary>
		public static bool RenameThisComputer(string oldname, string newname)
		{
			SlotBrokerEventType result = _sbClient.Rename(oldname, newname);
			if(SlotBrokerEventType.Success != result)
			{
				return false;
			}
			return true;
		}

        /// <summary>
        /// Writes false to the repeater start flag; Cfg.SetBool's return value becomes the result,
        /// and an exception is logged and gives false.
        /// </summary>
        private static bool DisableRepeater(string requestor)
        {
            // The requestor is used only in log text.
            if (requestor == null) requestor = "Unknown";
            bool success = true;

            try
            {
                success = Cfg.SetBool(_CFG_REPEATER_FILE_NAME, _CFG_REPEATER_START_VALUE_NAME, false);
            }
            catch (Exception ex)
            {
                _loggingHelper.LogErr("DisableRepeater for " + requestor + " --> Caught an exception while setting the flow controller repeater start value: " + ex.Message);
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Shares every token listed under Multihead\ChangePaths and points its pathaccessor entry
        /// at the share. It stops at the first failing token, so tokens handled before that one
        /// stay shared and switched. With no tokens it returns true.
        /// </summary>
        private static bool MakeUNCPaths(string requestor, string name)
        {
            bool success = true;

            // sets all of the settings in multihead.ChangePaths to UNC equivalents in pathaccessor.xml
            string[] pathTokens = Cfg.GetValueNames(_CFG_CHANGEPATHS_PATH);

            // The loop condition also tests success, so no token after the first failure is
            // attempted.
            for (int i = 0; (success && (i < pathTokens.Length)); i++)
                success = success && EnableFolderSharing(requestor, name, pathTokens[i]);

            if (success == false) _loggingHelper.LogErr("MakeUNCPaths --> returning false");

            return success;
        }

        /// <summary>
        /// Puts every token back to its configured local path and deletes its share. Per-token
        /// results aren't collected, so this returns true whenever listing the tokens doesn't
        /// throw.
        /// </summary>
        private static bool MakeLocalPaths(string requestor)
        {
            bool success = true;

            // sets all of the settings in multihead.ChangePaths to local paths in pathaccessor.xml
            string[] pathTokens = Cfg.GetValueNames(_CFG_CHANGEPATHS_PATH);

            for (int i = 0; (i < pathTokens.Length); i++)
                DisableFolderSharing(requestor, pathTokens[i]);

            return success;
        }

        /// <summary>
        /// For one token: read its local path, expand it with PathAccessor.Qualify, resolve the
        /// drive through QueryDosDevice, create the folder if needed, share it under its last path
        /// segment, then store "\\{system-name}\&lt;segment&gt;" as the token's path.
        /// </summary>
        private static bool EnableFolderSharing(string requestor, string name, string token)
        {
            if (requestor == null) requestor = "Unknown";

            bool success = true;

            // The name is only checked for null; it isn't used to build the stored path.
            if (name == null)
            {
                _loggingHelper.LogErr("EnableFolderSharing for {0} --> the system name for the UNC path cannot be null", requestor);
                success = false;

                return success;
            }

            // The raw value may contain placeholders that Qualify expands on the next line.
            string originalPath = Cfg.GetString(_CFG_CHANGEPATHS_PATH, token);
            string qualifiedPath = Velneto.RetailPlatform.Config.PathAccessor.Qualify(originalPath);
            string path;

            // Fails when the root isn't a DOS device, for example when the configured path is
            // already a UNC path.
            if (GetQualifiedPath(qualifiedPath, out path) == false)
            {
                _loggingHelper.LogErr("EnableFolderSharing for {0} --> Failed to get a DOS device path, is this a UNC path to a shared folder (not allowed): {1}", requestor, qualifiedPath);
                success = false;

                return success;
            }

            _loggingHelper.LogDebug("EnableFolderSharing for {0} --> The qualified DOS path is: {1}", requestor, path);

            // The resolved device path is what gets created and shared.
            DirectoryInfo directoryInfo = new DirectoryInfo(path);
            if (directoryInfo.Exists == false)
            {
                directoryInfo.Create();
                _loggingHelper.LogWarn("EnableFolderSharing for {0} --> Created the folder: {1}", requestor, directoryInfo.FullName);
            }

            // The share name is the last segment of the qualified path, so
            // "S:\EK\Misc\SampleImages" gives "SampleImages". A trailing backslash would give an
            // empty segment.
            string[] arrRes = qualifiedPath.Split('\\');
            int idxLast = arrRes.GetUpperBound(0);

            // The description passed to the share is the same text as the share name.
            success = CreateFileShare(path, arrRes[idxLast], arrRes[idxLast]);

            if (success)
            {
                try
                {
                    // The stored entry keeps the literal {system-name} placeholder, followed by
                    // the platform separator and the share name.
                    success = SetFolderPath(token, @"\\{system-name}" + Path.DirectorySeparatorChar + arrRes[idxLast]);
                }
                catch (Exception ex)
                {
                    _loggingHelper.LogErr("EnableFolderSharing for {0} --> Caught an exception while setting the path: {1}", requestor, ex.Message);
                    success = false;
                }
            }

            if (success == false) _loggingHelper.LogErr("EnableFolderSharing --> returning false");

            return success;
        }

        /// <summary>
        /// Writes the token's configured path back into pathaccessor.xml, then deletes the share
        /// named after that path's last segment. An exception from the deletion is logged and
        /// leaves success at true.
        /// </summary>
        private static bool DisableFolderSharing(string requestor, string token)
        {
            if (requestor == null) requestor = "Unknown";

            bool success = true;

            // for changepaths
            string originalPath = Cfg.GetString(_CFG_CHANGEPATHS_PATH, token);

            // set it back
            try
            {
                // The unexpanded config value is written back, not the qualified form that
                // EnableFolderSharing shared.
                success = SetFolderPath(token, originalPath);
                _loggingHelper.LogDebug("DisableFolderSharing for {0} --> Successfully set the path", requestor);
            }
            catch (Exception ex)
            {
                _loggingHelper.LogDebug("DisableFolderSharing for {0} --> Caught an exception while setting the path: {1}", requestor, ex.Message);
                success = false;
            }

            // remove the share
            if (success)
            {
                try
                {

                    // The share name comes from the unqualified path here, so it matches the
                    // created share only when qualifying doesn't change the last segment.
                    string[] arrRes = originalPath.Split('\\');
                    int idxLast = arrRes.GetUpperBound(0);
                    // A share that is already gone counts as success in DeleteFileShare, so
                    // reverting twice doesn't fail here.
                    success = DeleteFileShare(arrRes[idxLast]);
                }
                catch (Exception ex)
                {
                    _loggingHelper.LogDebug("DisableFolderSharing for {0} --> Caught an exception while removing the file share: {1}", requestor, ex.Message);
                }
            }

            if (success == false) _loggingHelper.LogErr("DisableFolderSharing --> returning false");

            return success;
        }

		/// <summary>
		/// Creates a file share which maps to the desired path.
		/// </summary>
		/// <param name="directoryPath">The directroy path of the file or folder to share, eg.  S:\EK\Misc\SampleImages  Should
		/// be a qualified path.</param>
		/// <param name="shareName">Name of the share, eg.  SampleImages</param>
		/// <param name="shareDescription">The description in the share properties, eg.  This is a shared sample images directory</param>
		/// <returns>True if the share was successfully created, otherwise false.</returns>
        private static bool CreateFileShare(string directoryPath, string shareName, string shareDescription)
        {
            // Creates the folder if it is missing, then calls Win32_Share.Create with a security
            // descriptor whose DACL holds a single allow entry for the Everyone SID. Results 0 and
            // 22 both give true.
            _loggingHelper.LogDebug("CreateFileShare --> Enter. Params = directoryPath: " + directoryPath + " shareName: " + shareName + " shareDescription: " + shareDescription);

            DirectoryInfo directoryInfo = new DirectoryInfo(directoryPath);
            if (directoryInfo.Exists == false)
            {
                directoryInfo.Create();
                _loggingHelper.LogDebug("CreateFileShare --> Creating the directory to be shared: " + directoryInfo.FullName);
            }

            ManagementClass managementClass = null;
            object methodResult = null;
            bool success = true;

            try
            {
                managementClass = new ManagementClass("Win32_Share");

                // WorldSid is the well-known Everyone SID; it is passed to CreateTrusteeFromSID.
                SecurityIdentifier securityIdentifier = new SecurityIdentifier(WellKnownSidType.WorldSid, null);

                //  Step 1:  Create an instance of the Trustee class
                ManagementObject trustee = CreateTrusteeFromSID(securityIdentifier);

                // Step 2:  Create an instance of the ACE class
                ManagementObject ace = CreateAce(trustee);

                // Step 3 and 4: Create an instance of the security descriptor class and fill in properties
                //    ControlFlags = 0x4 (SE_DACL_PRESENT) | 0x100
                //    DACL = acl
                // Create an instance of the Win32_SecurityDescriptor class
                ManagementClass securityDescriptorClass = new ManagementClass(new ManagementPath("Win32_SecurityDescriptor"), null);
                securityDescriptorClass["ControlFlags"] = 0x0004 | 0x0100;
                // The DACL is a one-element array, so Everyone is the only trustee on the share.
                securityDescriptorClass["DACL"] = new object[] { ace };

                // Invoke the Create method on Win32_Share
                methodResult = managementClass.InvokeMethod("Create",
                                                            new object[] { directoryPath,
                                                                            shareName,
                                                                            (uint)(0),
                                                                            null,
                                                                            shareDescription,
                                                                            null,
                                                                            securityDescriptorClass });
            }
            catch (Exception ex)
            {
                _loggingHelper.LogDebug("CreateFileShare --> Caught an exception while sharing the directory '" + directoryPath + "': " + ex.Message);
                success = false;
            }
            finally
            {
                // The class is disposed in both the success and the failure case.
                if (managementClass != null) managementClass.Dispose();
            }

            // methodResult stays null when an exception was thrown above, so this branch also
            // covers that case.
            if (methodResult == null)
            {
                success = false;
                _loggingHelper.LogDebug("CreateFileShare --> Failed to share '" + directoryPath + "', methodResult = null.");
            }
            else
            {
                // WMI returns the status as an unsigned integer, which is converted here before it
                // is compared.
                int methodResultAsInt32 = Convert.ToInt32(methodResult);

                // Zero means the share was created.
                if (methodResultAsInt32 == 0)
                {
                    _loggingHelper.LogDebug("CreateFileShare --> Shared '" + directoryPath + "', methodResult: " + methodResultAsInt32);
                }
                else if (22 == methodResultAsInt32)
                {
                    // The code logs 22 as the share already existing and keeps success true, so a
                    // repeated switch doesn't fail on a share left from an earlier run.
                    _loggingHelper.LogDebug("CreateFileShare --> The share '" + directoryPath + "' already exists, methodResult: " + methodResultAsInt32);
                }
                else
                {
                    _loggingHelper.LogDebug("CreateFileShare --> Failed to share '" + directoryPath + "', methodResult: " + methodResultAsInt32);
                    success = false;
                }
            }

            return success;
        }

        /// <summary>
        /// Deletes a file share.
        /// </summary>
        /// <param name="shareName">Name of the share to delete, eg.  SampleImages</param>
        /// <returns>True on success, otherwise false.</returns>
        private static bool DeleteFileShare(string shareName)
        {
            // Binds to the Win32_Share instance by name and invokes Delete. A NotFound
            // ManagementException counts as success with result 0, so deleting a share that
            // doesn't exist returns true.
            ManagementObject managementObject = null;
            object methodResult = null;
            bool success = true;

            try
            {
                // The share name is placed between single quotes in the WMI object path.
                string managementPath = @"Win32_Share='" + shareName + @"'";
                managementObject = new ManagementObject(managementPath);

                methodResult = managementObject.InvokeMethod("Delete", null);
            }
            catch (ManagementException ex)
            {
                if (ex.ErrorCode == ManagementStatus.NotFound)
                {
                    _loggingHelper.LogDebug("DeleteFileShare --> Caught a 'NotFound' exception while deleting the file share (setting success to TRUE): " + ex.Message);
                    success = true;
                    // Setting 0 lets the result check below accept the not-found case.
                    methodResult = 0;
                }
                else
                {
                    _loggingHelper.LogDebug("DeleteFileShare --> Caught a 'NotFound' exception while deleting the file share (setting success to FALSE): " + ex.Message);
                    success = false;
                }
            }
            catch (Exception ex)
            {
                _loggingHelper.LogDebug("DeleteFileShare --> Caught an exception while deleting the file share: " + ex.Message);
                success = false;
            }
            finally
            {
                if (managementObject != null) managementObject.Dispose();
            }

            // A nonzero status from Delete, or a null result after any other exception, gives
            // false.
            if (methodResult != null)
            {
                int methodResultAsInt32 = Convert.ToInt32(methodResult);
                _loggingHelper.LogDebug("DeleteFileShare --> The delete file share result is (0 means success): " + methodResultAsInt32);
                if (methodResultAsInt32 != 0) success = false;
            }
            else
            {
                success = false;
            }

            _loggingHelper.LogDebug("DeleteFileShare --> Success = " + success);

            return success;
        }

        // Utility method for CreateFileShare
        private static ManagementObject CreateTrusteeFromSID(SecurityIdentifier sid)
        {
            // Create an instance of the Win32_Trustee class
            ManagementClass trusteeClass = new ManagementClass("Win32_Trustee");

            // Fills a Win32_Trustee with the name Everyone and both the string and the binary form
            // of the SID.
            ManagementObject trustee = trusteeClass.CreateInstance();
            trustee["Domain"] = null;
            trustee["Name"] = "Everyone";
            trustee["SIDString"] = sid.Value;

            // The buffer is sized to the SID's BinaryLength, because GetBinaryForm writes exactly
            // that many bytes from offset 0.
            byte[] array = new byte[sid.BinaryLength];
            sid.GetBinaryForm(array, 0);
            trustee["SID"] = array;
            trustee["SidLength"] = sid.BinaryLength;

            return trustee;
        }

        // Utility method for CreateFileShare
        public static ManagementObject CreateAce(ManagementObject trustee)
        {
            // Create an instance of the Win32_Ace class
            ManagementObject ace = new ManagementClass(new ManagementPath("Win32_Ace"), null);
            ace["AccessMask"] = 2032127;
            ace["AceFlags"] = 3;
            ace["AceType"] = 0; // Access Allowed
            ace["Trustee"] = trustee;

            return ace;
        }

        /// <summary>
        /// Maps a drive-letter path to the path behind its DOS device. Returns false when the root
        /// isn't a DOS device, and returns the input unchanged when the device target has no colon,
        /// as a plain volume target doesn't.
        /// </summary>
        private static bool GetQualifiedPath(string inputPath, out string outputPath)
        {
            DirectoryInfo directoryInfo = new DirectoryInfo(inputPath);
            // "S:"
            string root = directoryInfo.Root.Name;
            // "S:\" becomes "S:", the form that QueryDosDevice expects.
            root = root.TrimEnd(new char[] { '\\' });

            // 32K character buffer (by definition QueryDosDevice can't be bigger than this)
            StringBuilder sb = new StringBuilder(32767);
            // The returned count is what decides found or not found; 0 means the lookup failed.
            uint result = QueryDosDevice(root, sb, 32767);

            _loggingHelper.LogDebug(
                "GetQualifiedPath --> Queried for DOS device '" + root + "'.\n" +
                "Result (0 means not found): " + result + "\n" +
                "DOS path: " + sb
                );

            // Query for device failed
            if (result == 0)
            {
                outputPath = null;
                return false;
            }

            // Otherwise, check for : ( 2000 and 9x use"\0" as a separator vs. NT"\??\")
            string answer = sb.ToString();

            // A target like "\??\C:\Data" contains a drive colon, while "\Device\HarddiskVolume1"
            // has none and falls into the unchanged-path branch.
            int position = answer.IndexOf(":");
            if (position <= -1)
            {
                outputPath = inputPath;
                return true;
            }

            // For "\??\C:\Data" the colon is at index 5, so the drive starts at index 4 and the
            // substring is "C:\Data".
            int path = position - 1;
            int length = answer.Length - path;
            string drive = answer.Substring(path, length);

            // Combine the drive and the path
            // 1. Remove the drive letter+":" portion of the filename
            string startString = directoryInfo.Root.Name;
            string endString = directoryInfo.FullName;

            // Strips the root, so "S:\EK\Misc" minus "S:\" leaves "EK\Misc". Joined with the
            // drive, the result is "C:\Data\EK\Misc".
            string shareFolder = endString.Remove(0, startString.Length);

            outputPath = drive + @"\" + shareFolder;

            return true;
        }

        /// <summary>
        /// Valid range is 0 to NumberOfSlots - 1, the same range NumberIsValidSlot uses, since
        /// LastSlot returns MaxSlotNumber.
        /// </summary>
        private static string GetSystemNameBySlotNumber(uint slotNumber)
        {
            string systemName = null;

            if ((slotNumber >= MinSlotNumber) && (slotNumber <= MaxSlotNumber))
            {
                systemName = BOFactory.GetHostName(slotNumber);
            }
            return systemName;
        }

        private static bool NumberIsValidSlot(uint slotNumber)
		{
			// Both bounds are inclusive; with six slots, 0 through 5 are valid.
			return ((slotNumber >= _MIN_SLOT_NUMBER) && (slotNumber <= LastSlot)) ? true : false;
		}

		private static bool NumberIsValidSatelliteSlot(uint slotNumber)
		{
			// Besides the range check, the configured host and DPS slots are excluded.
			return ((slotNumber >= _MIN_SLOT_NUMBER) && (slotNumber <= LastSlot) && (slotNumber != HostSlot) && (slotNumber != DPSSlot)) ? true : false;
		}

        /// <summary>
        /// Loads pathaccessor.xml from the {config} folder and changes the Path element whose Name
        /// equals the token. Only an exact single match is changed and saved; zero or several
        /// matches return false and leave the file unsaved.
        /// </summary>
        private static bool SetFolderPath(string token, string path)
        {
            _loggingHelper.LogDebug("SetFolderPath({0},{1}) --> Enter", token, path);

            bool success = false;

            try
            {
                string pathAccessorFilePath = Velneto.RetailPlatform.Config.PathAccessor.Qualify("{config}");
                pathAccessorFilePath = pathAccessorFilePath + @"\pathaccessor.xml";

                XmlDocument document = new XmlDocument();
                // With no resolver, the load doesn't fetch external DTDs or entities.
                document.XmlResolver = null;
                document.Load(pathAccessorFilePath);
                // The token is placed between single quotes in the XPath expression.
                XmlNodeList nodeList = document.SelectNodes(string.Format(@"//configuration/Path[@Name='{0}']", token));

                if(nodeList.Count == 1)
                {
                    _loggingHelper.LogDebug("SetFolderPath --> Found the node.");
                    XmlNode node = nodeList[0];
                    string originalPath = node.InnerText;
                    node.InnerText = path;

                    _loggingHelper.LogDebug("SetFolderPath --> Changed {0} to {1}", token, node.InnerText);

                    document.Save(pathAccessorFilePath);
                    success = true;
                }
            }
            catch (Exception ex)
            {
                _loggingHelper.LogErr("SetFolderPath --> Caught an exception: {0}", ex.Message);
                success = false;
            }

            return success;
        }

        private static bool StringIsValid(string stringToValidate)
        {
            bool valid = false;

            // True only for a non-null string with at least one character.
            if ((stringToValidate != null) && (stringToValidate.Length > 0)) valid = true;

            return valid;
        }

        // dynamic (but type-safe) access to slot utilities used by other components
        public bool SlotInfoFromBoId(object boId, out uint slot, out string name)
        {
            return GetSlotInfoFromBoId(boId, out slot, out name);
        }

        public string SystemNameBySlotNumber(uint slotNumber)
        {
            return GetSystemNameBySlotNumber(slotNumber);
        }


        /// <summary>
        /// Deletes every file directly inside the gifting export subfolder and then inside the
        /// metadata folder itself; subfolders aren't descended. A file that can't be deleted is
        /// logged and skipped, but an exception from listing a folder reaches the caller's catch.
        /// </summary>
        private static void CleanupGiftingTempFiles()
        {
            // The metadata folder comes from the RPZenriTia MetaDataDirectory value, expanded by
            // PathAccessor.Qualify.
            string GiftingMetaDataLocation = Velneto.RetailPlatform.Config.PathAccessor.Qualify(Cfg.GetString("\\RPZenriTia\\", "MetaDataDirectory", ""));

            //OrderExportStateMachine2 folder is the export folder for gifting.
            string ExportLocation = GiftingMetaDataLocation + "OrderExportStateMachine2\\";
            // The subfolder name is appended without a separator, so it lands inside the metadata
            // folder only when the qualified value ends with a backslash.
            if (Directory.Exists(ExportLocation))
            {
                string[] files = Directory.GetFiles(ExportLocation, "*.*");
                foreach (string temp in files)
                {
                    try
                    {
                        // The existence check skips a file that vanished between the listing and
                        // the delete.
                        if (File.Exists(temp))
                            File.Delete(temp);
                    }
                    catch (Exception ex)
                    {
                        _loggingHelper.LogWarn("CleanupGiftingTempFiles could not delete file {0}, {1}", temp, ex.ToString());
                    }
                }
            }

            //GiftCreditMetaData folder is the metadata from the imports.
            if (Directory.Exists(GiftingMetaDataLocation))
            {
                string[] files = Directory.GetFiles(GiftingMetaDataLocation, "*.*");
                foreach (string temp in files)
                {
                    try
                    {
                        if (File.Exists(temp))
                            File.Delete(temp);
                    }
                    catch (Exception ex)
                    {
                        _loggingHelper.LogWarn("CleanupGiftingTempFiles could not delete file {0}, {1}", temp, ex.ToString());
                    }
                }
            }
        }

        #region  Public Interface


        /// <summary>
        /// Lowest slot counted as a satellite; slot 0 belongs to the single kiosk.
        /// </summary>
        public static uint FirstSlot
        {
            get
            {
                return _FIRST_SATELLITE_SLOT;
            }
        }

        /// <summary>
        /// Read from config on every access. Convert.ToUInt32 throws OverflowException if the
        /// configured value is negative.
        /// </summary>
        public static uint HostSlot
        {
            get
            {
                return Convert.ToUInt32(Cfg.GetInt(_CFG_FILE_NAME, _CFG_HOST_SLOT_VALUE_NAME));
            }
        }

        /// <summary>
        /// Read from config on every access; a negative configured value throws in the same way as
        /// HostSlot.
        /// </summary>
        public static uint DPSSlot
        {
            get
            {
                return Convert.ToUInt32(Cfg.GetInt(_CFG_FILE_NAME, _CFG_DPS_SLOT_VALUE_NAME));
            }
        }

        public static string HostName
        {
            get
            {
                // Name registered in the factory for the host slot.
                return BOFactory.GetHostName(HostSlot);
            }
        }

        public static string DPSName
        {
            get
            {
                return BOFactory.GetHostName(DPSSlot);
            }
        }

        /// <summary>
        /// A satellite is any slot from FirstSlot to MaxSlotNumber other than the host and DPS
        /// slots. With six slots, host 1 and DPS 2, slots 3 to 5 qualify.
        /// </summary>
        public static bool IsSatellite
        {
            get
            {
                uint slot = SlotNumber;
                bool isSatellite = false;

				if ((slot <= MaxSlotNumber) && (slot >= FirstSlot) && (slot != HostSlot) && (slot != DPSSlot)) isSatellite = true;

                return isSatellite;
            }
        }

        /// <summary>
        /// If the host slot were configured as 0, a single kiosk would also report true here.
        /// </summary>
        public static bool IsHost
        {
			get
			{
				return (SlotNumber == HostSlot) ? true : false;
			}
        }

		public static bool IsDPS
		{
			get
			{
				// Compares the factory's current slot with the configured DPS slot.
				return (SlotNumber == DPSSlot) ? true : false;
			}
		}

        /// <summary>True where the kiosk sends its orders to an APEX (enabler APEX).</summary>
        public static bool IsApex21
        {
            get
            {
                return Velneto.PM.EnablerManagement.EnablerManager.IsDeviceEnabled("APEX");
            }
        }

        public static bool IsSingleKiosk
        {
            get
            {
                // True when the factory slot is 0.
                return (SlotNumber == LocalSlot) ? true : false;
            }
        }

        /// <summary>
        /// Equals NumberOfSlots - 1; with zero slots the uint subtraction wraps to 4294967295
        /// unless overflow checking is on.
        /// </summary>
        public static uint LastSlot
        {
            get
            {
                return (MaxSlotNumber);
            }
        }

        public static uint LocalSlot
        {
            get
            {
                return (_LOCAL_SLOT);
            }
        }

                /// <summary>
                /// One entry per slot from FirstSlot to MaxSlotNumber except the host slot. The DPS
                /// slot isn't skipped, and entries are null where the factory has no name.
                /// </summary>
                public static string[] SatelliteNames
        {
		    get
		    {
			    uint hostSlot = HostSlot;

			    ArrayList systemNameList = new ArrayList();

			    for(uint i = (uint)FirstSlot; i <= MaxSlotNumber; i++)
			    {
				    if(i != hostSlot)
				    {
                        string name = GetSystemNameBySlotNumber(i);
                        systemNameList.Add(name);
				    }
			    }

			    string[] returnArray = new string[systemNameList.Count];
			    systemNameList.CopyTo(returnArray);

			    return returnArray;
		    }
        }

        public static int SatelliteSlotCount
        {
            get
            {
                // Two less than LastSlot, so six slots (LastSlot 5) give 3.
                return ((int)LastSlot - 2);
            }
        }

        public static uint SlotNumber
        {
            get
            {
                uint slotNumber = 0;

                // Every role property goes through this value, so they all follow whatever the
                // SetSystemAs methods last stored in the factory.
                slotNumber = BOFactory.SlotNumber;

                return slotNumber;
            }
        }

        #endregion  Public Interface

        #region  Shared Properties


        private static uint MaxSlotNumber
        {
            get
            {
                // A count, so the highest usable slot number is one less.
                uint slotCount = BOFactory.NumberOfSlots;
                return slotCount - 1;
            }
        }

        private static uint MinSlotNumber
        {
            get
            {
                return _MIN_SLOT_NUMBER;
            }
        }

        #endregion  Shared Properties

        #region	 Internal Properties
        private static IBOFactory BOFactory
        {
            get
            {
                // Created on first access and reused by every later static call.
                if (_factory == null) _factory = new BOFactory();

                return _factory;
            }
        }
		#endregion

        #region SlotBroker Interop

        /// <summary>
        /// Instance properties cache the config value on first read, unlike the static HostSlot,
        /// which rereads it on every access.
        /// </summary>
        public uint HostSystemSlot
        {
            get
            {
                if (_UNINITIALIZED_SLOT_VALUE == _hostSlot) _hostSlot = HostSlot;
                return (uint)_hostSlot;
            }
        }

        public uint DPSSystemSlot
        {
            get
            {
                // Same lazy caching as HostSystemSlot, using the DPS value.
                if (_UNINITIALIZED_SLOT_VALUE == _dpsSlot) _dpsSlot = DPSSlot;
                return (uint)_dpsSlot;
            }
        }

        // SlotBroker Requests
        public static bool SlotBrokerIsLaunched
        {
            get
            {
                // The SetSystemAs methods read this to decide whether to touch broker
                // registrations at all.
                return _sbClient.SlotBrokerIsLaunched;
            }
        }

        public static string[] Groups
        {
            get
            {
                return _sbClient.Groups;
            }
        }

        public static string MyGroup
        {
            get
            {
                return _sbClient.MyGroup;
            }
        }

        /// <summary>
        /// Fetches the group's slot table XML, parses it into parallel arrays, and returns the name
        /// at the first entry whose slot matches. An empty table, a failed parse or an absent slot
        /// all give "".
        /// </summary>
        public static string GetComputerName(int slot, string group)
        {
            string tableXmlString;

            GetSlotTable(group, out tableXmlString);

            // Only the table length is checked here; the result of GetSlotTable isn't.
            if (tableXmlString.Length == 0) return "";

            int[] slots;
            string[] computerNames;
            string[] groups;

            bool rc = GetSlotTableData(tableXmlString, out slots, out computerNames, out groups);

            if (!rc) return "";

            string name = "";
            // The arrays are parallel: index i in slots pairs with index i in computerNames.
            for (int i = 0; i < slots.Length; i++)
            {
                if (slots[i] == slot)
                {
                    name = computerNames[i];
                    break;
                }
            }
            return name;
        }

        /// <summary>
        /// Asks the broker directly, without a group.
        /// </summary>
        public static int GetSlot(string computerName)
        {
            return _sbClient.GetSlot(computerName);
        }

        /// <summary>
        /// Same table lookup as GetComputerName, but matched by name.
        /// SlotBrokerHelper.IsSameComputer does the comparison instead of string equality. Not
        /// found gives 0, the same value as LocalSlot.
        /// </summary>
        public static int GetSlot(string computerName, string group)
        {
            string tableXmlString;

            GetSlotTable(group, out tableXmlString);

            if (tableXmlString.Length == 0) return 0;

            int[] slots;
            string[] computerNames;
            string[] groups;

            bool rc = GetSlotTableData(tableXmlString, out slots, out computerNames, out groups);

            if (!rc) return 0;

            int slot = 0;
            for (int i = 0; i < slots.Length; i++)
            {
                if (SlotBrokerHelper.IsSameComputer(computerName, computerNames[i]))
                {
                    slot = slots[i];
                    break;
                }
            }
            return slot;
        }

        public static bool GetSlotData(string computerName, out int slot, out string group)
        {
            // Slot and group are filled by the client; the boolean only reports whether the broker
            // answered Success.
            SlotBrokerEventType result = _sbClient.GetSlotData(computerName, out slot, out group);
            if (SlotBrokerEventType.Success != result)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// This and the following broker wrappers reduce the broker's event type to a boolean, true
        /// only for Success.
        /// </summary>
        public static bool SetSlot(int slot, string computerName, string group)
        {
            SlotBrokerEventType result = _sbClient.SetSlot(slot, computerName, group);
            if (SlotBrokerEventType.Success != result)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Removes by slot number within the group, as opposed to the overload below, which removes
        /// by computer name.
        /// </summary>
        public static bool RemoveSlot(int slot, string group)
        {
            SlotBrokerEventType result = _sbClient.RemoveSlot(slot, group);
            if (SlotBrokerEventType.Success != result)
            {
                return false;
            }
            return true;
        }

        public static bool RemoveSlot(string computerName, string group)
        {
            SlotBrokerEventType result = _sbClient.RemoveSlot(computerName, group);
            if (SlotBrokerEventType.Success != result)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Removes every entry in the group in one request.
        /// </summary>
        public static bool RemoveSlots(string group)
        {
            SlotBrokerEventType result = _sbClient.RemoveSlots(group);
            if (SlotBrokerEventType.Success != result)
            {
                return false;
            }
            return true;
        }

        public static bool GetSlotTable(string group, out string table)
        {
            SlotBrokerEventType result = _sbClient.GetSlotTable(group, out table);
            if (SlotBrokerEventType.Success != result)
            {
                return false;
            }
            return true;
        }

        public static bool GetSlotTableData(string xmlSlotTable, out int[] slots, out string[] computerNames, out string[] groups)
        {
            SlotBrokerEventType result = _sbClient.GetSlotTableData(xmlSlotTable, out slots, out computerNames, out groups);
            if (SlotBrokerEventType.Success != result)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The append flag is passed through, so the client decides whether the table is merged or
        /// replaced.
        /// </summary>
        public static bool SetSlotTable(string xmlSlotTable, bool append)
        {
            SlotBrokerEventType result = _sbClient.SetSlotTable(xmlSlotTable, append);
            if (SlotBrokerEventType.Success != result)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Used by SetSystemAsDPS when only the group needs to change.
        /// </summary>
        public static bool ChangeMyGroup(string newGroup)
        {
            SlotBrokerEventType result = _sbClient.ChangeMyGroup(newGroup);
            if (SlotBrokerEventType.Success != result)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Handlers are attached to the shared client, so they receive events for every caller. A
        /// handler must be removed through this same event to be detached.
        /// </summary>
        public static event SlotBrokerDelegate InfoEvent
        {
            add
            {
                _sbClient.InfoEvent += value;
            }
            remove
            {
                _sbClient.InfoEvent -= value;
            }
        }

        /// <summary>
        /// Forwards in the same way as InfoEvent, for error notifications.
        /// </summary>
        public static event SlotBrokerDelegate ErrorEvent
        {
            add
            {
                _sbClient.ErrorEvent += value;
            }
            remove
            {
                _sbClient.ErrorEvent -= value;
            }
        }

        #endregion
	}
}
