/*
 * Drives the module install screen. EnteringForm restores the media drive from the session, loads
 * the list of installables from that drive and seeds one not-installed ModuleStatus per entry,
 * keyed by name. LetsInstallModules runs InstallHelper.DoTheInstall on a new thread. Its begin and
 * completed callbacks update the current index and the stored status, and they are raised again as
 * this controller's events. InstallCompleted then reports overall success and whether a reboot is
 * needed. The view reads names, versions, statuses and error-message keys by list index, and
 * ModuleStatus and InstallableObj carry the data for each entry.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Threading;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ModuleMgmt;
using Velneto.RetailPlatform.SoftwareManifest;
using Velneto.RetailPlatform.Media;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.Views.InstallModules
{
	public class FormInstallModulesController :ControllerInstallModuleBase, FormInstallModules.IController
	{
		/// <summary>
		/// Joined with CFG_ERROR_MSG_TAG as "ModuleInstallErrorMap\ErrorMsgTag" to form the config
		/// section that DetermineErrorMsgForModule reads error messages from.
		/// </summary>
		public static readonly String CFG_ROOT_KEY_MODULE_INSTALL_ERROR_MAP = "ModuleInstallErrorMap";
		public static readonly String CFG_ERROR_MSG_TAG = "ErrorMsgTag";

		private InstallHelper _installer = new InstallHelper();
		private LoggingHelper _logger;
		/// <summary>
		/// Index of the installable being installed now; -1 means none has begun since
		/// EnteringForm.
		/// </summary>
		private int _currentInstallableNum = -1;
		/// <summary>
		/// Written through the out argument of DoTheInstall on the install thread and read through
		/// RebootNeeded.
		/// </summary>
		private bool _rebootNeeded;
		private List< InstallableObj > _installableList;
		/// <summary>
		/// Latest status for each installable, keyed by InstallableObj.Name. InitModuleStatus seeds
		/// it, and each entry is replaced as its module completes.
		/// </summary>
		private Dictionary<string,ModuleStatus> _moduleStatus = new Dictionary<string, ModuleStatus>();
		/// <summary>
		/// Cache of display names already resolved for module entries, keyed by Name and emptied on
		/// each EnteringForm.
		/// </summary>
		private Dictionary<string, string> _installableListTextNames;
		private Thread thread;

		public FormInstallModulesController( Navigator navigator )
			: base( navigator )
		{
			this._logger = new LoggingHelper("FormInstallModulesController");
		}

		#region FormInstallModules.IController Members
		public void NavigateContinue()
		{
			// The media is cleaned up before the screen is left.
			InstallMedia.Media.CleanupAfterInstall();
			Navigate( "continue" );
		}

		public void LetsInstallModules()
		{
            this._rebootNeeded = false;
			// LetsInstallModules returns as soon as the thread starts, and results arrive only
			// through the events. InstallCompleted is raised on this worker thread, so handlers
			// that touch Windows Forms controls must marshal back to the UI thread.
			thread = new Thread( this.InstallThreadProc );
			thread.Start();
		}

		private void InstallThreadProc()
		{
            this._logger.LogInfo("Start module installation.");
            // Handlers stay attached only while DoTheInstall runs. Removing them with new delegate
            // instances works because delegates compare equal when their target and method match.
            this._installer.ModuleCompleted += new ModuleEventHandler( OnModuleCompleted );
            this._installer.ModuleBegin += new ModuleEventHandler(OnModuleBegin);
            // The install uses the drive set by EnteringForm and writes the reboot flag directly
            // into _rebootNeeded.
            bool install_successful = this._installer.DoTheInstall(InstallMedia.Media.ModuleMediaDrive
                , out this._rebootNeeded, InstallMechanism.Startup
            );
            this._installer.ModuleCompleted -= new ModuleEventHandler(OnModuleCompleted);
            this._installer.ModuleBegin -= new ModuleEventHandler(OnModuleBegin);

            // Raised whether or not the install succeeded, after the installer handlers have been
            // detached.
            this.RaiseInstallCompleted(install_successful, this._rebootNeeded);
		}

        private void OnModuleCompleted(ModuleStatus status)
        {
            RaiseModuleInstallCompletedChanged(status);           
        }

        private void OnModuleBegin(ModuleStatus status)
        {
            // The index is set here as well as in RaiseModuleInstallBegin, so
            // CurrentInstallingIndex follows the installer even when no view subscribes.
            _currentInstallableNum = status.InstallableIndex;
            RaiseModuleInstallBegin(status);           
        }

		public void EnteringForm()
		{
		    // Restores the drive that the media screen saved in SessionModuleInstallDir when it
		    // found valid media.
		    InstallMedia.Media.ModuleMediaDrive = SessionModuleInstallDir;
            this._logger.LogInfo("Installing module from location=" + InstallMedia.Media.ModuleMediaDrive );
            
            // Assumed the media has been checked already in the previous screen, and that the list of modules are valid
			if (InstallMedia.Media.ValidInstallMedia(InstallMedia.Media.ModuleMediaDrive))
            {
                this._installableList = this._installer.GetInstallableList(InstallMedia.Media.ModuleMediaDrive);                
                this.InitModuleStatus();
            }
            this._currentInstallableNum = -1;

		    // The name cache is created on first use and cleared on each entry, so names resolved
		    // for earlier media are not reused.
		    if (this._installableListTextNames == null)
		    {
		        this._installableListTextNames = new Dictionary<string, string>();
		    }
            this._installableListTextNames.Clear();
        }

	    public string GetInstallableName(int index)
	    {
            // A missing list or an out-of-range index gives null instead of an exception.
            if (null == this._installableList) 
            {
                return null;
            }

	        if (index < 0 || index >= this._installableList.Count)
            {
                return null;
            }

            InstallableObj installable = this._installableList[ index ];
	        // Non-module names are looked up on every call and are never cached.
	        if (null == installable.ModData)
            {
                //
                // Non modules - find by media installation directory
                //
                return MediaSupport.Instance.GetTextString( installable.Name );
            }

            //
            // Modules - find by module installation directory
            //
            if (this._installableListTextNames != null)
            {
                // A cached name is returned without repeating the lookups below.
                if (this._installableListTextNames.ContainsKey(installable.Name))
                {
                    return this._installableListTextNames[installable.Name];
                } 
            }
			
            // Lookup order is the module's own text data for the current language, then the media
            // text table when that gives null or just echoes the name, and finally the raw name,
            // so a module entry never gets null. For example, a module named Foo with no text
            // entries anywhere comes back as Foo.
            string tmpTextName = InstallTextDataSupport.Instance.GetTextString(
					installable.ModData.QualifiedFolderIAmIn, installable.Name, Languages.Current);
			if( tmpTextName == null || tmpTextName.Equals( installable.Name ) )
            {
                tmpTextName = MediaSupport.Instance.GetTextString( installable.Name );
            }
            if (tmpTextName == null) 
            {
                tmpTextName = installable.Name;
            }
            // Caching here depends on EnteringForm having created _installableListTextNames.
            this._installableListTextNames.Add(installable.Name, tmpTextName);
            return tmpTextName;
		}

        public string GetInstallableVersion(int index)
        {
            if (index < 0 || index >= this._installableList.Count)
            {
                return null;
            }
            // Version text comes from InstallableObj.Version, which is "-" when no version is
            // known.
            return this._installableList[index].Version;
        }
		
	    private void InitModuleStatus()
        {
            if (null == this._installableList) 
            {
                return;
            }

            // A fresh dictionary replaces any statuses left over from earlier media.
            this._moduleStatus = new Dictionary<string, ModuleStatus>();
            for( int i = 0; i < this._installableList.Count; i++ ) 
            {
                // Each entry starts at its list index, not installed and not needing a reboot.
                // Names must be unique, because Dictionary.Add throws ArgumentException on a
                // repeated key.
                this._moduleStatus.Add( this._installableList[ i ].Name, new ModuleStatus( this._installableList[ i ],i, false, false ) );
            }
        }
        public string DetermineErrorMsg(ModuleStatus status)
        {
            // When the status reports no error, the result is an empty key, so callers can treat
            // "" as no message.
            string errMsg = "";
            if (null == status)
            {
                this._logger.LogWarn("Cannot determine error message as ModuleStatus object is null.");
                errMsg = "FormInstallModules.UndefinedInstallError";
                return errMsg;
            }

            if (status.ErrorOccured)
            {               
                // Module failures are mapped through the config error map. Other install types use
                // the key they set themselves, or the generic undefined-error key when none was
                // set.
                if (status.Installable.InstallObjType.Equals(InstallableObj.InstallType.MODULE))
                {
                    errMsg = this.DetermineErrorMsgForModule(status);
                }
                else if (String.IsNullOrEmpty(status.ErrorMsgKey))
                {
                    errMsg = "FormInstallModules.UndefinedInstallError";
                }
                else
                {
                    errMsg = status.ErrorMsgKey;
                }
            }
            return errMsg;
        }
		
        private string DetermineErrorMsgForModule(ModuleStatus status)
        {
            string errMsg = "";
            // The name of the exception reason is the fallback lookup key into the error map.
            string tag = status.ModStatus.ToString();
            string ERROR_MAP = CFG_ROOT_KEY_MODULE_INSTALL_ERROR_MAP + @"\" + CFG_ERROR_MSG_TAG;

            // A module that failed with reason Unknown but supplied its own key containing the
            // module-app prefix has that key looked up first. If the map has no entry for it, the
            // lookup falls through to the reason name below.
            if (status.ModStatus.Equals(SharedModuleStatics.ModuleExceptionReason.Unknown) &&
				status.ErrorMsgKey != null && 
				status.ErrorMsgKey.Contains(ModuleSupport.ModuleHelper.MODULE_APP_ERROR_PREFIX))
            {
                errMsg = status.ErrorMsgKey; // Set the error message key to what the module has returned to us
                if (Cfg.ValueExists(ERROR_MAP, errMsg))
                {
                    errMsg = Cfg.GetString(ERROR_MAP, status.ErrorMsgKey);
                    return errMsg; // found the error msg in the installer error map => return it
                }
                // Error msg not found in installer error map => use the default error msg below
            }

            // A reason with no entry in the map logs a warning and falls back to the map's entry
            // for Unknown.
            errMsg = Cfg.GetString(ERROR_MAP, tag);
			if (errMsg == null)
			{
				this._logger.LogWarn("Module exception not defined in module install error map file: " + tag);
				errMsg = Cfg.GetString(ERROR_MAP, SharedModuleStatics.ModuleExceptionReason.Unknown.ToString());
			}

            return errMsg;
        }
		
        public ModuleData GetModuleInfo(int index)
        {
            if (index < 0 || index >= this._installableList.Count)
            {
                return null;
            }
            return this._installableList[index].ModData;
        }
		
	   public int GetInstallableIndex(ModuleStatus status)
        {
            if (null == status) 
            {
                // A null status maps to index 0, the same index as the first installable.
                return 0;
            }
            return status.InstallableIndex;
        }

        public ModuleStatus GetModuleStatus(int index)
        {
            // Gives null for a bad index, or when no entry is stored under that installable's
            // name; the second case is logged.
            if (index < 0 || null == this._installableList || index >= this._installableList.Count) 
            {
                return null;
            }
            string installName = this._installableList[ index ].Name;
            if( this._moduleStatus.ContainsKey( installName ) ) 
            {
                return this._moduleStatus[ installName ];
            }
            else 
            {
                this._logger.LogErr("GetModuleStatus: Could not retireve the status for given index for (" + installName + ").");
                this._logger.LogErr("GetModuleStatus: Status contains " + (null == this._moduleStatus ? "0" : this._moduleStatus.Count.ToString()));
                return null;
            }
        }

        public int NumOfInstallables 
        {
            get
            {
                // Zero until valid media has been loaded.
                return (null == this._installableList ? 0 : this._installableList.Count);
            }
        }

        public int CurrentInstallingIndex
        {
            get
            {
                return this._currentInstallableNum;
            }
        }

        public bool RebootNeeded
        {
            get { return _rebootNeeded; }
        }

        #endregion

        public void
			PrepareToNavigateAway()
		{
			// Leaving forward keeps the installed source.
			this.PrepareToNavigateAway(false);
		}

		public void
			PrepareToNavigateAway(bool viaPrevious)
		{
			// Going back keeps no source files and sets NeedToEjectCD, the flag that NavigateAway
			// in FormInsertModuleMediaController checks before it ejects the media.
			bool preserveSource = !viaPrevious;

			//we'll need eject the CD if the user wants to go back to the CD installation step.
			if (viaPrevious)
			{
				NeedToEjectCD = true;
			}

            InstallMedia.Media.CleanupAfterInstall(preserveSource);
		}

        #region Events
		// Register with this event to get the install events.
        public event FormInstallModules.ModuleInstallEventHandler ModuleInstallCompletedChanged;
        // Register with this event to get the install events.
        public event FormInstallModules.ModuleInstallEventHandler ModuleInstallBegin;
        
        public event FormInstallModules.InstallEventHandler InstallCompleted;

        private void RaiseModuleInstallCompletedChanged(ModuleStatus status)
        {
            // The status is stored only while a handler is attached. Any entry with the same name
            // is removed first, because Dictionary.Add throws on a duplicate key.
            if (this.ModuleInstallCompletedChanged != null)
            {
                if (this._moduleStatus.ContainsKey(status.Installable.Name))
                {
                    this._moduleStatus.Remove(status.Installable.Name);
                }
                this._moduleStatus.Add(status.Installable.Name,status);
                this.ModuleInstallCompletedChanged(status);
            }
        }

        private void RaiseModuleInstallBegin(ModuleStatus status)
        {
            if (this.ModuleInstallBegin != null)
            {
                this._currentInstallableNum = status.InstallableIndex;
                this.ModuleInstallBegin(status);
            }
        }

        private void RaiseInstallCompleted(bool successful, bool requiresReboot)
        {
            // The null check skips raising the event when no view has subscribed.
            if (this.InstallCompleted != null)
            {
                this.InstallCompleted(successful, requiresReboot);
            }
        }
        #endregion
    }//End of Class FormInstallModulesController

    /// <summary>
    /// Signature of the installer's ModuleBegin and ModuleCompleted events, which feed
    /// OnModuleBegin and OnModuleCompleted.
    /// </summary>
    public delegate void ModuleEventHandler(ModuleStatus status);

	#region Module Status
	/// <summary>
	/// Describes the installation status for a module.
	/// </summary>
	/// 
	public class ModuleStatus 
	{
		public enum TheStatus
		{
			UNDEFINED,
			INSTALL_SUCCESS,
			INSTALL_FAILED
		}
        private InstallableObj _obj;        
        private bool _rebootNeeded;
        private bool _installedSuccessfully;
        private TheStatus _status;
        private int _index;
        private SharedModuleStatics.ModuleExceptionReason _moduleStatus;
        private bool _errorOccured;
        private string _errorMsgKey;
        
        public ModuleStatus(InstallableObj obj, int index,bool needsReboot,bool installed)
		{
			this._obj= obj;
			this._index = index;
            this._rebootNeeded = needsReboot;
            this._installedSuccessfully = installed;
            // A new status starts UNDEFINED, with no error and reason Unknown, so
            // DetermineErrorMsg returns an empty key until ErrorOccured is set.
            this._status = TheStatus.UNDEFINED;
            this._errorOccured = false;
            this._moduleStatus = SharedModuleStatics.ModuleExceptionReason.Unknown;
            
        }

        public InstallableObj Installable
        {
            get
            {
                return this._obj;
            }
        }

        public int InstallableIndex
        {
            get
            {
                return this._index;
            }
        }
        
        public ModuleData ModData
        {
            get
            {
                // Passes through InstallableObj.ModData, which is null for entries built with the
                // type-only constructor.
                return this._obj.ModData;
            }
        }

        public bool RebootNeeded
        {
            get
            {
                return this._rebootNeeded; 
            }

            set
            {
                this._rebootNeeded = value;
            }
        }
        
        public bool Installed
        {
            get
            {
               return this._installedSuccessfully; 
            }
            set
            {
                this._installedSuccessfully = value;
            }
        }

        public TheStatus Status
        {
            get
            {
                return this._status;
            }
            set
            {
                this._status = value;
            }
        }

        public bool ErrorOccured
        {
            get
            {
                return this._errorOccured;
            }
            set
            {
                this._errorOccured = value;
            }
        }

        public SharedModuleStatics.ModuleExceptionReason ModStatus
        {
            get
            {
                return this._moduleStatus;
            }
            set
            {
                this._moduleStatus = value;
            }
        }
 
        public string ErrorMsgKey
        {
            get
            {
                return this._errorMsgKey;
            }
            set
            {
                this._errorMsgKey = value;
            }
        }        	
	}//End of Class ModuleStatus
	#endregion//Module Status

	#region Installable Object
    public class InstallableObj
    {
        public enum InstallType
        {
            MODULE = 0, // Modules will have ModData set.
            DVDMusic = 1,
			PROMOTION = 2,
			GIFTING = 3,
        }

        private InstallType _type;
        private ModuleData _mod; // Only set if it's a module
        private int _modIndex; // Only set if it's a module
        private string _version;
        /// <summary>
        /// Placeholder that Version returns when no version is known.
        /// </summary>
        private String VERSION_NA = "-";
        private string _subName = "";

        private String InstallMusicEXE = @"{kiosk-dlls}\InstallDVDmusic.exe";
        private String InstallMusicParms = "replace ";

        public InstallableObj(InstallType type)
        {
            this._type = type;
        }

        public InstallableObj(InstallType type, int modIndex, ModuleData mod)
        {
            this._type = type;
            this._mod = mod;
            this._modIndex = modIndex;
        }

        public String Name
        {
            get
            {
                
                // Name is the key for the status dictionary and the name cache. For example, a
                // DVDMusic entry with no SubName is named "InstallType.DVDMusic", and a module
                // without ModuleData gets "".
                if( this._type.Equals( InstallType.MODULE ) )
                {
                    return this._mod == null ? "" : this._mod.UIName;
                }
                else
                {
                    return String.IsNullOrEmpty(_subName) ? "InstallType." + _type.ToString() : _subName;
                }
            }
        }

        public Velneto.RetailPlatform.ModuleMgmt.ModuleData ModData
        {
            get
            {
                return this._mod;
            }
        }

        public int ModIndex
        {
            get { return this._modIndex; }
        }

        public InstallType InstallObjType
        {
            get { return this._type; }
        }

        public string GetInstallMusicExe()
        {
            // Only DVDMusic entries have an executable; every other type gets null.
            if  (this._type.Equals( InstallType.DVDMusic))
                return this.InstallMusicEXE;
            else
                return null;
        }

        public string SubName
        {
            get { return this._subName;}
            set { this._subName = value;}
        }

        public string Version
        {
						get
						{
								// A module's version is built from its module data, so
								// VersionNumber 3 and SequenceID 17 give "3 / 17". Other types use
								// the value given to the setter, or "-" when that value is null or
								// empty.
								if (_type.Equals(InstallType.MODULE))
								{
										if (_mod != null)
										{
										    return _mod.VersionNumber.ToString() + " / " + _mod.SequenceID.ToString();
										}
										else
										{
												return VERSION_NA;
										}
								}
								else
								{
										if (String.IsNullOrEmpty(_version))
										{
												return VERSION_NA;
										}
										else
										{
												if (_version.Length > 0)
												{
														return _version;
												}
												else
												{
														return VERSION_NA;
												}
										}
								}
						}

            set { this._version = value; }
        }

        public string GetInstallMusicExeParams()
        {
            // The parameters are the fixed "replace " prefix followed by the current module media
            // drive, so drive E:\ gives "replace E:\". Non-music entries get null.
            if (_type.Equals(InstallType.DVDMusic))
                return this.InstallMusicParms + InstallMedia.Media.ModuleMediaDrive;
            else
                return null;
        }
    } // End of Class InstallableObj
	#endregion // Installable Object
}
