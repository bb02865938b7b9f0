using System;
using System.Collections.Generic;
using System.Diagnostics;

using Velneto.RetailPlatform.Logging;

using Velneto.RetailPlatform.ModuleMgmt;
using Velneto.RetailPlatform.SoftwareManifest;
using Velneto.RetailPlatform.Config;
using Velneto.PM.EnablerManagement;
using System.Xml;
using System.Threading;

namespace Velneto.PM.ModuleSupport
{
    public class ModuleHelper
    {
        public static readonly string MODULE_APP_ERROR_PREFIX = "APP_MODULE_ERROR_";
        private static string InstallMediaFilename = "InstallMediaName.txt";
        public static String MyContentDirConst = "{MY_CONTENT_DIR}";
        public static String MyContentDirDEFAULT = "{MY_CONTENT_DIR}";
        /// <summary>The folder, under the kiosk's program folder, of the module schedule that expires old-style DVD music (026 InstallHelper).</summary>
        public static readonly String PATH_TO_OLD_MUSIC_MODULE = "\\OldMusicModule";
        private static ModuleHelper _helper = null;
        private LoggingHelper _logger;

        private ModuleHelper()
        {
            _logger = new LoggingHelper( "ModuleHelper" );
        }

        public static ModuleHelper Instance
        {
            get
            {
                if ( _helper == null )
                {
                    _helper = new ModuleHelper();
                }
                return _helper;
            }
        }

        /// <summary>
        /// Return true if there is at least one module with moduleType that has a state of State.active
        /// </summary>
        /// <param name="moduleType">type of module to look for</param>
        public bool ModuleIsActive( string moduleType )
        {
            List<IModule> coll;
            ModuleMgr.GetIModuleCollByState( SharedModuleStatics.State.active, moduleType, out coll );
            return ( coll != null && coll.Count > 0 );
        }

        /// <summary>
        /// Return true if there is at least one module with moduleType that has a state of State.active and
        /// a MID that matches moduleID
        /// </summary>
        /// <param name="moduleType">type of module to look for</param>
        /// <param name="moduleID">MID to match</param>
        public bool ModuleIDIsActive( string moduleType, string moduleID )
        {
            List<IModule> coll;
            ModuleMgr.GetIModuleCollByState( SharedModuleStatics.State.active, moduleType, out coll );
            if ( coll == null || coll.Count <= 0 )
            {
                return false;
            }

            IModule tm;
            ModuleData md;

            for ( int i = 0; i < coll.Count; i++ )
            {
                tm = coll[i];
                md = tm.ModuleData;
                if ( tm != null && md != null && tm.ModuleData.MID.Equals( moduleID ) )
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Return true if there is at least one active module with moduleType and uniqueID 
        /// </summary>
        /// <param name="moduleType">type of module to look for</param>
        /// <param name="uniqueID">unique ID to match</param>
        public bool ModuleUniqueIDIsActive( string moduleType, string uniqueID )
        {
            List<IModule> coll;
            ModuleMgr.GetIModuleCollByState( SharedModuleStatics.State.active, moduleType, out coll );
            if ( coll == null || coll.Count <= 0 )
            {
                return false;
            }

            IModule tm;
            ModuleData md;

            for ( int i = 0; i < coll.Count; i++ )
            {
                tm = coll[i];
                md = tm.ModuleData;
                if ( tm != null && md != null && tm.ModuleData.UniqueID.Equals( uniqueID ) )
                {
                    return true;
                }
            }

            return false;
        }



        /// <summary>
        /// Return true if there is at least one module with moduleType that has a state of State.unpackComplete and MID that matches the ID parameter
        /// </summary>
        /// <param name="moduleType">type of module to look for</param>
        /// <param name="MID">MID to match</param>
        public bool ModuleIDExists(string moduleType, string MID)
        {
            if (String.IsNullOrEmpty(moduleType) || String.IsNullOrEmpty(MID))
            {
                return false;
            }

            List<IModule> coll;
            ModuleMgr.GetIModuleCollByState(SharedModuleStatics.State.unpackComplete, moduleType, out coll);
            if (coll == null || coll.Count <= 0)
            {
                return false;
            }

            IModule tm;
            ModuleData md;

            for (int i = 0; i < coll.Count; i++)
            {
                tm = coll[i];
                md = tm.ModuleData;
                if (tm != null && md != null && tm.ModuleData.MID.Equals(MID))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// look and see if the enabler has already been run (IsDeviceEnabled)
        /// </summary>
        public bool EnablerAlreadyRun( String enabler )
        {
            String[] enablers = { enabler };
            return this.EnablerAlreadyRun( enablers );
        }

        /// <summary>
        /// look and see if the enablers have already been run (IsDeviceEnabled)
        /// </summary>
        public bool EnablerAlreadyRun( String[] enablers )
        {
            bool allAlreadyRun = true;

            for ( int i = 0; i < enablers.Length; i++ )
            {
                String enabler = enablers[i];
                if ( !EnablerManager.IsDeviceEnabled( enabler ) )
                {
                    allAlreadyRun = false;
                }
            }

            return allAlreadyRun;
        }

        /// <summary>
        /// Run the enabler (IsDeviceEnabled) and upon success, update the Software Manifest for the module.
        /// </summary>
        /// <param name="enablersToRun">enabler to run; also the title used to find the software manifest entry to update</param>
        /// <param name="md">module data whose InstallMediaName is written to the manifest entry</param>
        public bool RunEnabler( String enablersToRun, ModuleData md )
        {
            String[] enablers = { enablersToRun };
            return this.RunEnabler( enablers, md );
        }

        /// <summary>
        /// Run the enabler (IsDeviceEnabled) and upon success, update the Software Manifest for the module.
        /// </summary>
        /// <param name="enablersToRun">enablers to run; each is also the title used to find the software manifest entry to update</param>
        /// <param name="md">module data whose InstallMediaName is written to the manifest entries</param>
        public bool RunEnabler( String[] enablersToRun, ModuleData md )
        {
            bool success = true;

            for ( int i = 0; i < enablersToRun.Length; i++ )
            {
                String enabler = enablersToRun[i];
                if ( !EnablerManager.IsDeviceEnabled( enabler ) )
                {
                    _logger.LogInfo( "About to run enabler " + enablersToRun[i] );
                    try
                    {
                        XmlDocument toDelete = EnablerManager.EnableThis( enabler );
                        if ( toDelete != null )
                        {
                            _logger.LogErr( "Exception running enabler " + enabler + ":" + toDelete.InnerText );
                            success = false;
                        }
                    }
                    catch ( System.Exception enablerException )
                    {
                        _logger.LogErr( "Exception trying to run enabler " + enabler + " : " + enablerException.ToString() );
                        success = false;
                    }

                    //upon success, update software manifest
                    if ( success )
                    {
                        this.UpdateManifestForModule( enabler, md.InstallMediaName );
                    }
                }
            }

            return success;
        }


        /// <summary>
        /// Update entry in for a module schedule installer.
        /// </summary>
        /// <param name="title">title to use in filtering the software manifest and updating the proper entry so enabler will be able to get the MediaName when applying the enabler</param>
        /// <param name="mediaName">String MediaName to update the manifest entry's item of same name  - so enabler will be able to get the MediaName when applying the enabler</param>
        public void UpdateManifestForModule( String title, String mediaName )
        {
            _logger.LogInfo( "UpdateManifest for " + title + "." );
            try
            {
                if ( String.IsNullOrEmpty( mediaName ) )
                {
                    _logger.LogWarn( "Cannot UpdateManifest InstallMediaName.  Either mediaName is null or empty." );
                    //the line below is to ensure that the entry gets for a value...when null is saved, the software
                    //manifest default, "unset" gets set. "unset" does not make any sense semantically!
                    mediaName = "";
                }

                ISoftwareManifestSupport softManSupport = new SoftwareManifestManager();

                IManifestEntry softManEntry = softManSupport.GetEntry( ManifestType.installable, title );
                if ( softManEntry != null )
                {
                    softManEntry.InstallMechanism = InstallMechanism.scheduleinstaller;
                    softManEntry.InstallMediaName = mediaName;
                    softManSupport.UpdateEntry( softManEntry );

                    _logger.LogEvent( EventSeverity.Informational, "UpdateManifest successfully updated manifest entry for " + title + ". (" + mediaName + ")" );
                }
            }
            catch ( Exception err )
            {
                _logger.LogErr( "UpdateManifest: Exception updating manifest entry. " + err.ToString() );
            }
        }

        /// <summary>
        /// Update entry in installation.Software manifest for the module with the specified VersionStr.
        /// </summary>
        /// <param name="title">title to use in filtering the software manifest and updating the proper entry</param>
        /// <param name="VersionStr">version string to set on the manifest entry's software ID</param>
        public void UpdateManifestVersionStrForModule( String title, String VersionStr )
        {
            _logger.LogInfo( "UpdateManifest for " + title + " with VersionStr " + VersionStr + "." );

            try
            {
                if ( String.IsNullOrEmpty( VersionStr ) )
                {
                    _logger.LogWarn( "Cannot UpdateManifest VersionStr.  Either VersionStr is null or empty." );
                    return;
                }

                ISoftwareManifestSupport softManSupport = new SoftwareManifestManager();

                IManifestEntry softManEntry = softManSupport.GetEntry( ManifestType.installable, title );

                if ( softManEntry != null && softManEntry.ISoftwareID != null )
                {
                    softManEntry.ISoftwareID.VersionStr = VersionStr;
                    softManSupport.UpdateEntry( softManEntry );
                    _logger.LogEvent( EventSeverity.Informational, "UpdateManifest successfully updated manifest entry for " + title + ". (" + VersionStr + ")" );
                }
            }
            catch ( Exception err )
            {
                _logger.LogErr( "UpdateManifestVersionStrForModule: Exception  " + err.ToString() );
            }
        }

        /// <summary>
        /// Parse the batch file parameters passed in for the scheduled event being run.  Instead of calculating the content folder, we will use
        /// the one calculated and assigned to the install media name for the package.  A string constant will be sent from the batch file
        /// as a parameter representing the path and the String function .Replace() finds and replaces all instances of the constant specified
        /// with the encapsulated String value passed to it, in this case our PackageContentFolderConst with FullPathOfMyContentFolder the content
        /// folder should be replaced with valid path.
        /// </summary>
        /// <param name="strParams"></param>
        /// <returns>new string based on strParams but with constants (if found) replaced </returns>
        public String ParseBatchfileParameters( ModuleItem mi, String strParams )
        {
            String newstr = strParams;
            if ( newstr.Contains( MyContentDirDEFAULT ) )
            {
                newstr = newstr.Replace( MyContentDirDEFAULT, mi.FullPathOfMyContentFolder );
            }
            return newstr;
        }

        /// <summary>
        /// Basic helper utility to run an executable with parameters, wait for the exit, then return a success or failure code
        /// </summary>
        public bool execute( String exe, String parameters )
        {
            bool ret;

            if ( ( exe == null ) || exe.Equals( "" ) )
            {
                _logger.LogInfo( "execute attempted with nothing specified to execute. " );
                return false;
            }

            try
            {
                exe = PathAccessor.Qualify( exe.Trim() );

                if ( System.IO.File.Exists( exe ) )
                {
                    ProcessStartInfo psi = new ProcessStartInfo( exe );
                    psi.WindowStyle = ProcessWindowStyle.Minimized;

                    if ( ( parameters == null ) || ( parameters == "" ) )
                    {
                        _logger.LogInfo( "Running " + exe );
                    }
                    else
                    {
                        psi.Arguments = parameters;
                        _logger.LogInfo( "Running " + exe + " " + parameters );
                    }

                    Process p = Process.Start( psi );

                    // psi is starting another process, which we will wait for, however we will wait up to one second before
                    // asking if the process has exited.
                    System.Threading.Thread.Sleep( 1000 );

                    // there is a race condition here, the process may be exited by now (a process started listed as .Exited)
                    if ( !p.HasExited )
                    {
                        _logger.LogInfo( "Waiting! " );
                        p.WaitForExit();
                    }

                    _logger.LogInfo( "Done " + exe + " " + parameters + " Exit=" + p.ExitCode );

                    ret = ( p.ExitCode == 0 );
                }
                else
                {
                    _logger.LogWarn( "Could not find executable " + exe );
                    ret = false;

                }

            }
            catch ( Exception e )
            {
                _logger.LogErr( "Exception caught while running " + exe + " " + parameters + " Message=" + e.Message );
                ret = false;
            }

            return ret;
        }
        /// <summary>
        /// Basic utility function to create a module schedule installer for the rootfolder (where schedule.xml and all content is).
        /// </summary>
        /// <param name="installFromFolder"></param>
        public void InstallASchedule( String installFromFolder )
        {
            installFromFolder = PathAccessor.Qualify( installFromFolder.Trim() );
            InstallASchedule( installFromFolder, DetermineInstallMediaName( installFromFolder ) );
        }
        /// <summary>
        /// Basic utitlity function to create and install a module schedule installer
        /// </summary>
        /// <param name="installFromFolder"></param>
        /// <param name="installMediaName"></param>
        public void InstallASchedule( String installFromFolder, String installMediaName )
        {
            if ( ( installFromFolder == null ) || installFromFolder.Equals( "" ) )
            {
                _logger.LogInfo( "execute attempted with nothing specified to execute. " );
                return;
            }

            installFromFolder = PathAccessor.Qualify( installFromFolder.Trim() );

            ModuleInstaller mi = new ModuleInstaller();
            IList<ModuleData> coll;
            bool rebootNeeded;
            try
            {
                mi.SetInstallFromInfo( installFromFolder, installMediaName, InstallMechanism.scheduleinstaller );
                coll = mi.Modules;
                if ( coll != null && coll.Count == 1 )
                {
                    for ( int j = 0; j < coll.Count; j++ )
                    {
                        try
                        {
                            mi.Load( j, true, out rebootNeeded );
                        }
                        catch ( Exception exc5 )
                        {
                            _logger.LogErr( "Exception trying to install just the module schedule file. " + exc5.ToString() );
                        }
                    }
                }
            }
            catch ( Exception exc )
            {
                _logger.LogErr( "Exception InstallABorderSchedule: " + exc.ToString() );
            }
        }

        /// <summary>The kiosk's program folder, where the installers and module schedules it ships are (026 InstallHelper).</summary>
        public String get_velneto_conn_dir()
        {
            return PathAccessor.Qualify( "{kiosk-dlls}" );
        }

        public String DetermineInstallMediaName( String rootDir )
        {
            String str = null;
            
            // this file is put in the root of the media when this module is created
            String path = rootDir + "\\" + ModuleHelper.InstallMediaFilename;
            System.IO.StreamReader file = null;
            str = null;
            try
            {
                file = new System.IO.StreamReader( path );
                if ( file.Peek() > -1 )
                {
                    str = file.ReadLine();
                }
            }
            catch ( Exception )
            {

            }
            finally
            {
                if ( file != null )
                {
                    file.Close();
                }
            }

            return str;
        }
    }
}
