using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.RpCommonCode;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.IO;

namespace Velneto.RetailPlatform.ModuleMgmt
{
    public class ModuleMgr
        : IModuleMgr
    {
        #region Class Data Items

        private static IModuleMgr mInternalModuleMgr = MyInternalModuleMgrWhichIsReallyMe.Instance;
        private LoggingHelper mLog;
        private ReaderWriterLockSlim mLock;
        private bool mDeleteInterProcessTriggerIsEnabled;

        #endregion Class Data Items

        #region Class Methods

        /// <summary>
        /// Constructor for ModuleMgr
        /// </summary>
        ModuleMgr()
        {
            mLog = new LoggingHelper(SharedModuleStatics.LOGGING_CATG);
            string s_location =
                    PathAccessor.Qualify(
                    Cfg.CfgMgr.GetCfgSetLocation(SharedModuleStatics.CFG_ROOT_KEY_MODULES));

            mDeleteInterProcessTriggerIsEnabled = true;

            if (!(Directory.Exists(s_location)))
            {
                Directory.CreateDirectory(s_location);
                Cfg.ChangeConfigSetLocation(SharedModuleStatics.CFG_ROOT_KEY_MODULES, s_location);
            }

            Initialize();
        }

        public static IModuleMgr InternalModuleMgr
        {
            internal get { return mInternalModuleMgr; }
            set { mInternalModuleMgr = value ?? MyInternalModuleMgrWhichIsReallyMe.Instance; }
        }

        /// <summary>
        ///     I was really fucking annoyed that C# figured it was JUST FUCKING AMAZING how I didn't have to write
        ///     ModuleMgr.InternalModuleMgr.GetIModuleCollByState whenever I wanted to, y'know, GetIModuleCollByState
        ///     and now that I'm fucking around with a lot of statics I really don't want all the class stuff generated
        ///     in the Win32 DLLs.  So, now I can write ModuleMgr.GetIModuleCollByState without having to do a
        ///     damned lookup every time.  That's not the annoying part - what was annoying was having to add this
        ///     comment, but - hey - I don't want to be that guy all the time :)
        /// </summary>
        public static void ModuleHasBeenLoaded(ModuleData moduleData)
        {
            InternalModuleMgr.ModuleHasBeenLoaded(moduleData);
        }

        public static void ModuleHasBeenDeleted(string moduleUniqueID)
        {
            InternalModuleMgr.ModuleHasBeenDeleted(moduleUniqueID);
        }

        /// <summary>
        /// Returns the Module Handle(s) found in our collection that meet the matching criteria
        /// </summary>
        /// <param name="stateFilter">
        ///     SharedModuleStatics.State value that must be contained in any Modules returned
        ///     If you want Modules in a state that is the combination of states (e.g. ACTIVATED | UNLOCKED)
        ///     then we only return Modules that have those states (e.g., all bits are set) - any Modules
        ///     that have some, but not all, bits set is disregarded
        /// </param>
        /// <param name="moduleTypeFilter">
        ///     Only match Ids of the module type specified
        /// </param>
        /// <param name="matchingIModules">
        /// IModule collection that match the associated criteria
        /// </param>
        public static void GetIModuleCollByState(SharedModuleStatics.State stateFilter, string moduleTypeFilter, out List<IModule> matchingIModules)
        {
            InternalModuleMgr.GetIModuleCollByState(stateFilter, moduleTypeFilter, out matchingIModules);
        }

        /// <summary>
        /// Returns the Module Data Handle(s) found in our collection that meet the matching criteria
        /// </summary>
        /// <param name="stateFilter">
        ///     SharedModuleStatics.State value that must be contained in any Models returned
        ///     If you want Models in a state that is the combination of states (e.g. ACTIVATED | UNLOCKED)
        ///     then we only return Models that have those states (e.g., all bits are set) - any Models
        ///     that have some, but not all, bits set is disregarded
        /// </param>
        /// <param name="moduleTypeFilter">
        ///     Only match Ids of the module type specified
        /// </param>
        /// <param name="matchingModuleDatas">
        /// Module Data Handle collection that match the associated criteria
        /// </param>
        public static void GetModuleDataCollByState(SharedModuleStatics.State stateFilter, string moduleTypeFilter, out List<ModuleData> matchingModuleDatas)
        {
            InternalModuleMgr.GetModuleDataCollByState(stateFilter, moduleTypeFilter, out matchingModuleDatas);
        }

        /// <summary>
        /// Returns the Module Data Handle(s) found in our collection that meet the matching criteria
        /// </summary>
        /// <param name="moduleID">
        ///     MID string by which to filter
        /// </param>
        /// <param name="matchingModuleDatas">
        /// Module Data Handle collection that match the associated criteria
        /// </param>
        public static void GetModuleCollByMID(string moduleID, out List<ModuleData> matchingModuleDatas)
        {
            InternalModuleMgr.GetModuleCollByMID(moduleID, out matchingModuleDatas);

        }

        /// <summary>
        /// Returns the Module Data Handle found in our collection that matches the
        /// UniqueID supplied.  Or null if there isn't a match.
        /// </summary>
        /// <param name="uniqueID">
        /// Unique ID by which to filter
        /// </param>
        public static ModuleData GetModuleData(string uniqueID)
        {
            return InternalModuleMgr.GetModuleData(uniqueID);
        }

        /// <summary>
        /// Attempts to set a Module from the Locked state permanently into the Activated state.
        /// </summary>
        /// <param name="moduleUniqueID">
        ///     The ID of an expired module to Activate.
        ///     NOTE: You need to make sure no one else is going to use this module.
        ///     I.e. you need to stop all apps
        /// </param>
        /// <param name="bRebootNeeded">
        /// Whether or not a reboot is required after this has been called (it doesn't
        /// so you call, it it will be called for you)
        /// </param>
        /// <exception cref="ModuleException">ModuleMgr.TryActivate throws a Module Exception if you get crazy</exception>
        public static bool TryActivate(string moduleUniqueID, out bool bRebootNeeded)
        {
            return InternalModuleMgr.TryActivate(moduleUniqueID, out bRebootNeeded);
        }

        /// <summary>
        /// Deletes the module and anything that made it up, leaving the module object
        /// error laden.
        /// </summary>
        /// <param name="moduleUniqueID">
        /// UniqueIDs of the module(s) to delete - expecting this to be a 4280.zip,
        /// but you can do whatever you want with it I guess...
        /// </param>
        /// <param name="bReboot">
        /// If true, you should reboot your machine, because goddamn it that's a lot
        /// of cleanup work that needs to ahppen.
        /// </param>
        /// <exception cref="ModuleException">ModuleMgr.Delete throws a Module Exception if you get crazy</exception>
        public static void Delete(string moduleUniqueID, out bool bReboot)
        {
            InternalModuleMgr.Delete(moduleUniqueID, out bReboot);
        }

        /// <summary>
        /// Works through the different states of the Module Handles in our collection:
        /// Calling TryDeactivate on Activated Modules that are expired 
        /// Calling TryActivate on Locked Modules that are not expired
        /// Calling TryExpire on Locked Modules that are expired
        /// Calling TryDelete on Deactivated but Unlocked Modules that aren't expired and other stuff - go look deep in the SPEC to find out
        /// NOTE: Calling TryActivate is different than just having the License Tags go from time-limited to
        /// time-unlimited because licenses CAN, apparently, be both time-limited and time-unlimited.  So,
        /// just saying, "Oh, those tags changed, so I'll change things & unlock modules" - iffy.
        /// 
        /// We return true if any of the above functions we call returned true - which will
        /// probably make you want to reboot this device since all will only return true if
        /// a reboot is required.
        /// </summary>
        /// <param name="bReboot">
        /// True if a reboot is needed
        /// </param>
        /// <exception cref="ModuleException">ModuleMgr.Update throws a Module Exception if you get crazy</exception>
        public static void Update(out bool bReboot)
        {
            InternalModuleMgr.Update(out bReboot);
        }

        public static void Update(string moduleType, out bool bReboot)
        {
            InternalModuleMgr.Update(moduleType, out bReboot);
        }

        /// <summary>
        /// If no parameter or a null moduleType is passed in, the ModuleMgr's collection
        /// of ModuleDatas is totally refreshed, basically incrementally making it a true
        /// representation of what is on the device (e.g. if someone deleted a Module .zip
        /// file, then the corresponding ModuleMgr entry is deleted, if a new Module .zip file
        /// is found, a ModuleData is created for it, etc.).
        /// 
        /// If a valid moduleType is passed in (e.g. ACTIVATION-LICENSE-4810), the files comprising
        /// all ModuleDatas of the speicified type will be "reloaded".  So, if you add or delete a
        /// tag to/from an AL file, you should "reload" the Module in order for it to have those
        /// changes added to (or deleted from) the ModuleMgr's in-memory representation of the
        /// Module, but not refresh everything (which could have some significant performance
        /// implications).
        /// 
        /// IMPORTANT NOTE: You shouldn't NEED to use this - as long as you go through
        /// and use the methods in this class to make your modifications, you shouldn't
        /// have to Reload.  Of course, if some shady third party process just went ahead and
        /// deleted (or added) a module or(!!!!) a module file, then you'd want to Refresh
        /// (or Reload) so that the ModuleMgr catches up - but, you know, try not to do
        /// stuff like that.  That's it - Reload and Refresh are scary emergency measures and
        /// should probably be hidden in the shadows of your computer and only called by external
        /// utilities or security processes monitoring for third party shenanigans.
        /// 
        /// Returns true if we were able to refresh all modules - will return true if you didn't
        /// pass anything in.
        /// </summary>
        public static bool Reload(string moduleType = null)
        {
            return InternalModuleMgr.Reload(moduleType);
        }

        /// <summary>
        /// Just go ahead and reinitialize the ModuleMgr - means go through your drive and refresh the complete
        /// collection of how many Modules you have.
        ///
        /// NOTE: You shouldn't NEED to use this - as long as you go through
        /// and use the methods in this class to make your modifications, you shouldn't
        /// have to Refresh.  Of course, if some shady third party process just went ahead and
        /// deleted (or added) a module or(!!!!) a module file, then you'd want to Refresh
        /// (or Reload) so that the ModuleMgr catches up - but, you know, try not to do
        /// stuff like that.  That's it - Reload and Refresh are scary emergency measures and
        /// should probably be hidden in the shadows of your computer and only called by external
        /// utilities or security processes monitoring for third party shenanigans.
        /// </summary>
        public static void Refresh()
        {
            InternalModuleMgr.Refresh();
        }

        public static void SetDeleteInterProcessTriggerIsEnabled(bool value)
        {
            InternalModuleMgr.SetDeleteInterProcessTriggerIsEnabled(value);
        }

        private class MyInternalModuleMgrWhichIsReallyMe
        {
            public static readonly IModuleMgr Instance;

            static MyInternalModuleMgrWhichIsReallyMe()
            {
                Instance = new ModuleMgr();
            }
        }

        #endregion Class Methods

        #region Testable Methods

        void IModuleMgr.SetDeleteInterProcessTriggerIsEnabled(bool value) { mDeleteInterProcessTriggerIsEnabled = value; }

        /// <summary>
        /// This is generally called when some other process like DLS has downloaded an AL file
        /// (or something else?) that needs to have the ModuleMgr's ModuleDatas updated in response.
        /// But, realistically, if the AL file changed and you're calling this, you must FIRST
        /// do a "reload" before calling this method (see the following note).
        /// 
        /// Calling us is not "absolutely required" but not doing does put the ModuleMgr into an
        /// out of synch state with the device as far as Modules go.  So, you know...  It's a good idea.
        /// This method will save your butt.
        /// 
        /// At minimum, you have to do a Module.Refresh before calling this method - if you've added
        /// files to a module's folder or anything, you have to do a module.Refresh and THEN you 
        /// should call, using my uniqueID (or whatever), this method.
        /// 
        /// IMPORTANT NOTE: This method can be decorated in the future to do more stuff.  So, don't just
        /// think you're saving a few processor cycles by calling .Refresh on the Module and not us - in
        /// the future there may be some stuff you NEED to get done in here.  So, be a good developer...
        /// Call us.  Just call us everytime you call .Refresh on a module.
        /// </summary>
        void IModuleMgr.ModuleHasBeenLoaded(ModuleData moduleData)
        {
            try
            {
                mLock.EnterWriteLock();
                mModuleDataPluses[moduleData.UniqueID] = new ModuleDataPlus(moduleData, mLog);
                IPT.SendTrigger();
            }
            finally
            {
                mLock.ExitWriteLock();
            }
        }


        /// <summary>
        /// Similarly to the above, this is generally called to let us know something has been downloaded
        /// that we're aware of.  Instead of "loaded" though, this is so that we know ourselves about
        /// something has been deleted that we weren't otherwise aware of (you've deleted something by
        /// calling TryDelete, but - whatever - turns out someone else was deleting that particular folder
        /// and you've just gotten the bejesus of an exception that you didn't catch - which, when you
        /// think about, will be really common.  So, call us and make sure you cover your ass in regards
        /// to keeping the ModuleMgr in synch with what's on the device.
        /// 
        /// If moduleUniqueID was interpreted and figured out to be NULL, then you're dumb.  Blah
        /// The OTHER problem is if you're totally confident in your 4280.zip removal capabilities
        /// and you DON'T know for a fact there's a remaining mod - but you can't figure it out yet.
        /// </summary>
        void IModuleMgr.ModuleHasBeenDeleted(string moduleUniqueID)
        {
            try
            {
                mLock.EnterWriteLock();
                if (mModuleDataPluses.ContainsKey(moduleUniqueID))
                {
                    mModuleDataPluses.Remove(moduleUniqueID);
                }
            }
            finally
            {
                mLock.ExitWriteLock();
            }
            if(mDeleteInterProcessTriggerIsEnabled)
                IPT.SendTrigger();
        }

        /// <summary>
        /// Returns the Module(s) found in our collection that meet the matching criteria
        /// </summary>
        /// <param name="stateFilter">
        ///     SharedModuleStatics.State value that must be contained in any Modules returned
        ///     If you want Modules in a state that is the combination of states (e.g. ACTIVATED | UNLOCKED)
        ///     then we only return Modules that have those states (e.g., all bits are set) - any Modules
        ///     that have some, but not all, bits set is disregarded
        /// </param>
        /// <param name="moduleTypeFilter">
        ///     Only match Ids of the module type specified
        /// </param>
        /// <param name="matchingIModules">
        /// IModules that match the associated criteria
        /// </param>
        void IModuleMgr.GetIModuleCollByState(SharedModuleStatics.State stateFilter, string moduleTypeFilter, out List<IModule> matchingIModules)
        {
            matchingIModules = new List<IModule>();
            try
            {
                mLock.EnterReadLock();
                foreach (KeyValuePair<string, ModuleDataPlus> moduleKVP in mModuleDataPluses)
                {
                    if ((moduleKVP.Value.ModuleData.State & stateFilter) == moduleKVP.Value.ModuleData.State)
                    {
                        if (string.IsNullOrEmpty(moduleTypeFilter) || (string.Compare(moduleTypeFilter, moduleKVP.Value.ModuleData.ModuleType, true) == 0))
                        {
                            matchingIModules.Add(moduleKVP.Value.ModuleData.IModule);
                        }
                    }
                }
            }
            finally
            {
                mLock.ExitReadLock();
            }
        }

        /// <summary>
        /// Returns the Module Data Handle(s) found in our collection that meet the matching criteria
        /// </summary>
        /// <param name="stateFilter">
        ///     SharedModuleStatics.State value that must be contained in any Models returned
        ///     If you want Models in a state that is the combination of states (e.g. ACTIVATED | UNLOCKED)
        ///     then we only return Models that have those states (e.g., all bits are set) - any Models
        ///     that have some, but not all, bits set is disregarded
        /// </param>
        /// <param name="moduleTypeFilter">
        ///     Only match Ids of the module type specified
        /// </param>
        /// <param name="matchingModuleDatas">
        /// Module Data Handle collection that match the associated criteria
        /// </param>
        void IModuleMgr.GetModuleDataCollByState(SharedModuleStatics.State stateFilter, string moduleTypeFilter, out List<ModuleData> matchingModuleDatas)
        {
            matchingModuleDatas = new List<ModuleData>();
            try
            {
                mLock.EnterReadLock();
                foreach (KeyValuePair<string, ModuleDataPlus> moduleKVP in mModuleDataPluses)
                {
                    if ((moduleKVP.Value.ModuleData.State & stateFilter) == moduleKVP.Value.ModuleData.State)
                    {
                        if (string.IsNullOrEmpty(moduleTypeFilter) || (string.Compare(moduleTypeFilter, moduleKVP.Value.ModuleData.ModuleType, true) == 0))
                        {
                            matchingModuleDatas.Add(moduleKVP.Value.ModuleData);
                        }
                    }
                }
            }
            finally
            {
                mLock.ExitReadLock();
            }
        }

        /// <summary>
        /// Returns the Module Data Handle(s) found in our collection that meet the matching criteria
        /// </summary>
        /// <param name="moduleID">
        ///     MID string by which to filter
        /// </param>
        /// <param name="matchingModuleDatas">
        /// Module Data Handle collection that match the associated criteria
        /// </param>
        void IModuleMgr.GetModuleCollByMID(string moduleID, out List<ModuleData> matchingModuleDatas)  
        {
            matchingModuleDatas = new List<ModuleData>();
            try
            {
                mLock.EnterReadLock();
                foreach (KeyValuePair<string, ModuleDataPlus> moduleKVP in mModuleDataPluses)
                {
                    if (string.Compare(moduleID, moduleKVP.Value.ModuleData.MID, true) == 0)
                    {
                        matchingModuleDatas.Add(moduleKVP.Value.ModuleData);
                    }
                }
            }
            finally
            {
                mLock.ExitReadLock();
            }
        }

        /// <summary>
        /// Returns the Module Data Handle found in our collection that matches the
        /// UniqueID supplied.  Or null if there isn't a match.
        /// </summary>
        /// <param name="uniqueID">
        /// Unique ID by which to filter
        /// </param>
        ModuleData IModuleMgr.GetModuleData(string uniqueID)
        {
            try
            {
                mLock.EnterReadLock();
                if (mModuleDataPluses.ContainsKey(uniqueID))
                {
                    return mModuleDataPluses[uniqueID].ModuleData;
                }
                return null;
            }
            finally
            {
                mLock.ExitReadLock();
            }
        }


        /// <summary>
        /// Attempts to set a Module from the Locked state permanently into the Activated state.
        /// </summary>
        /// <param name="moduleUniqueID">The ID of an expired module to Activate</param>
        /// <param name="bRebootNeeded">
        /// Whether or not a reboot is required after this has been called (it doesn't
        /// so you call, it it will be called for you)
        /// </param>
        /// <exception cref="ModuleException">ModuleMgr.TryActivate throws a Module Exception if you get crazy</exception>
        bool IModuleMgr.TryActivate(string moduleUniqueID, out bool bRebootNeeded)
        {
            bRebootNeeded = false;

            ModuleData moduleData = GetModuleData(moduleUniqueID);
            if(moduleData == null)
            {
                SharedModuleStatics.ModuleHelper.CreateAndLogAndThrowModuleException(
                    mLog,
                    SharedModuleStatics.ModuleExceptionReason.UNDEFINED,
                    "TryActivate called, but module is MIA for module with uniqueID \"" + moduleUniqueID + "\"");
            }
            return moduleData.IModule.TryActivate(out bRebootNeeded);
        }

        /// <summary>
        /// Deletes the module and anything that made it up, leaving the module object
        /// error laden.  Also, remove the ModuleData from the object collection.
        /// </summary>
        /// <param name="moduleUniqueID">
        /// UniqueIDs of the module(s) to delete - expecting this to be a 4280.zip,
        /// but you can do whatever you want with it I guess...
        /// </param>
        /// <param name="bReboot">
        /// If true, you should reboot your machine, because goddamn it that's a lot
        /// of cleanup work that needs to ahppen.
        /// </param>
        /// <exception cref="ModuleException">ModuleMgr.Delete throws a Module Exception if you get crazy</exception>
        void IModuleMgr.Delete(string moduleUniqueID, out bool bReboot)
        {
            bReboot = false;
            ModuleData moduleData;
            try
            {
                mLock.EnterWriteLock();
                if (!(mModuleDataPluses.ContainsKey(moduleUniqueID)))
                {
                    mLog.LogInfo("Delete called, but module is MIA for module with uniqueID \"" + moduleUniqueID + "\"");
                    return;
                }
                moduleData = mModuleDataPluses[moduleUniqueID].ModuleData;
                mModuleDataPluses.Remove(moduleUniqueID);
            }
            finally
            {
                mLock.ExitWriteLock();
            }
            //notice the moduleData was moved out of the lock - this is so other threads can work with us again
            //this can be slow, because sometimes we're deleting lots of data and nested sub modules. 
            //also, we wouldn't get it do delete until the parent module tells us to do it,
            //hence we move it out of the lock.
            if (moduleData != null)
            {
                moduleData.IModule.Delete(out bReboot);
            }
        }

        /// <summary>
        /// Works through the different states of the Module Handles in our collection:
        /// Calling TryDeactivate on Activated Modules that are expired 
        /// Calling TryActivate on Locked Modules that are not expired
        /// Calling TryExpire on Locked Modules that are expired
        /// Calling TryDelete on Deactivated but Unlocked Modules that aren't expired and other stuff - go look deep in the SPEC to find out
        /// NOTE: Calling TryActivate is different than just having the License Tags go from time-limited to
        /// time-unlimited because licenses CAN, apparently, be both time-limited and time-unlimited.  So,
        /// just saying, "Oh, those tags changed, so I'll change things & unlock modules" - iffy.
        /// 
        /// We return true if any of the above functions we call returned true - which will
        /// probably make you want to reboot this device since all will only return true if
        /// a reboot is required.
        /// </summary>
        /// <param name="bReboot">
        /// True if a reboot is needed
        /// </param>
        /// <exception cref="ModuleException">ModuleMgr.Update throws a Module Exception if you get crazy</exception>
        void IModuleMgr.Update(out bool bReboot)
        {
            Update(null, out bReboot);
        }

        void IModuleMgr.Update(string moduleType, out bool bReboot)
        {
            bool bNeedsRebootByExpiration = false;
            bool bNeedsRebootByDeactivation = false;
            bool bNeedsRebootByActivation = false;
            bool bNeedsRebootByDeletion = false;

            List<IModule> matchingIModules = new List<IModule>();
            try
            {
                //loop through the collection to build up a list of created IModule wrappers
                mLock.EnterReadLock();
                foreach (KeyValuePair<string, ModuleDataPlus> moduleKVP in mModuleDataPluses)
                {
                    matchingIModules.Add(moduleKVP.Value.ModuleData.IModule);
                }
            }
            finally
            {
                mLock.ExitReadLock();
            }


            //we catch generic exceptions so one failing or throwing an exception doesn't disallow
            //the other guys to get a chance to Update, but we log the exceptions and throw them
            //back up after we've gone through all the different IModules
            bool moduleInvokedAnExceptionDuringUpdate = false;
            Exception moduleException = null;

            foreach (IModule iModule in matchingIModules)
            {
                bool bCurrentModuleNeedsReboot = false;
                try
                {
                    if ((moduleType == null) || (string.Compare(moduleType, iModule.ModuleData.ModuleType, true) == 0))
                    {
                        iModule.TryDeactivate(out bCurrentModuleNeedsReboot);
                    }
                }
                catch (Exception e)
                {
                    moduleInvokedAnExceptionDuringUpdate = true;
                    moduleException = e;
                    try
                    {
                        mLog.LogErr("Exception thrown by TryDeactive for " +
                            "module :" + iModule.ModuleData.LogString + " Exception : " + e.ToString());
                    }
                    catch (Exception loggingException)
                    {
                        mLog.LogErr("Exception thrown when logging an exception thrown by " +
                            "TryDeactive!  Initial Exception : " + e.ToString() + " Logging Exception : "
                            + loggingException.ToString());
                    }
                }
                bNeedsRebootByDeactivation = bNeedsRebootByDeactivation ? true : bCurrentModuleNeedsReboot;

            }

            foreach (IModule iModule in matchingIModules)
            {
                bool bCurrentModuleNeedsReboot = false;
                try
                {
                    if ((moduleType == null) || (string.Compare(moduleType, iModule.ModuleData.ModuleType, true) == 0))
                    {
                        iModule.TryActivate(out bCurrentModuleNeedsReboot);
                    }
                }
                catch (Exception e)
                {
                    moduleInvokedAnExceptionDuringUpdate = true;
                    moduleException = e;
                    try
                    {
                        mLog.LogErr("Exception thrown by TryActivate for " +
                            "module :" + iModule.ModuleData.LogString + " Exception : " + e.ToString());
                    }
                    catch (Exception loggingException)
                    {
                        mLog.LogErr("Exception thrown when logging an exception thrown by " +
                            "TryActivate!  Initial Exception : " + e.ToString() + " Logging Exception : "
                            + loggingException.ToString());
                    }
                }
                bNeedsRebootByActivation = bNeedsRebootByActivation ? true : bCurrentModuleNeedsReboot;
            }

            foreach (IModule iModule in matchingIModules)
            {
                bool bCurrentModuleNeedsReboot = false;
                try
                {
                    if ((moduleType == null) || (string.Compare(moduleType, iModule.ModuleData.ModuleType, true) == 0))
                    {
                        iModule.TryExpire(out bCurrentModuleNeedsReboot);
                    }
                }
                catch (Exception e)
                {
                    moduleInvokedAnExceptionDuringUpdate = true;
                    moduleException = e;
                    try
                    {
                        mLog.LogErr("Exception thrown by TryExpire for " +
                            "module :" + iModule.ModuleData.LogString + " Exception : " + e.ToString());
                    }
                    catch (Exception loggingException)
                    {
                        mLog.LogErr("Exception thrown when logging an exception thrown by " +
                            "TryExpire!  Initial Exception : " + e.ToString() + " Logging Exception : "
                            + loggingException.ToString());

                    }
                }
                bNeedsRebootByExpiration = bNeedsRebootByExpiration ? true : bCurrentModuleNeedsReboot;
            }

            foreach (IModule iModule in matchingIModules)
            {
                bool bCurrentModuleNeedsReboot = false;
                try
                {
                    if ((moduleType == null) || (string.Compare(moduleType, iModule.ModuleData.ModuleType, true) == 0))
                    {
                        iModule.TryDelete(out bCurrentModuleNeedsReboot);
                    }
                }
                catch (Exception e)
                {
                    moduleInvokedAnExceptionDuringUpdate = true;
                    moduleException = e;
                    try
                    {
                        mLog.LogErr("Exception thrown by TryDelete for " +
                            "module :" + iModule.ModuleData.LogString + " Exception : " + e.ToString());
                    }
                    catch (Exception loggingException)
                    {
                        mLog.LogErr("Exception thrown when logging an exception thrown by " +
                            "TryDelete!  Initial Exception : " + e.ToString() + " Logging Exception : "
                            + loggingException.ToString());
                    }
                }
                bNeedsRebootByDeletion = bNeedsRebootByDeletion ? true : bCurrentModuleNeedsReboot;
            }

            bReboot = (bNeedsRebootByDeletion | bNeedsRebootByExpiration | bNeedsRebootByDeactivation
                | bNeedsRebootByActivation);
            if (moduleInvokedAnExceptionDuringUpdate == true)
            {
                throw new ModuleException(SharedModuleStatics.ModuleExceptionReason.MODULE_ERR_DURING_UPDATE, "At least one module threw an exception. Last exception = " + moduleException.ToString());
            }
        }

        /// <summary>
        /// If no parameter or a null moduleType is passed in, the ModuleMgr's collection
        /// of ModuleDatas is totally refreshed, basically incrementally making it a true
        /// representation of what is on the device (e.g. if someone deleted a Module .zip
        /// file, then the corresponding ModuleMgr entry is deleted, if a new Module .zip file
        /// is found, a ModuleData is created for it, etc.).
        /// 
        /// If a valid moduleType is passed in (e.g. ACTIVATION-LICENSE-4810), the files comprising
        /// all ModuleDatas of the speicified type will be "reloaded".  So, if you add or delete a
        /// tag to/from an AL file, you should "reload" the Module in order for it to have those
        /// changes added to (or deleted from) the ModuleMgr's in-memory representation of the
        /// Module, but not refresh everything (which could have some significant performance
        /// implications).
        /// 
        /// IMPORTANT NOTE: You shouldn't NEED to use this - as long as you go through
        /// and use the methods in this class to make your modifications, you shouldn't
        /// have to Reload.  Of course, if some shady third party process just went ahead and
        /// deleted (or added) a module or(!!!!) a module file, then you'd want to Refresh
        /// (or Reload) so that the ModuleMgr catches up - but, you know, try not to do
        /// stuff like that.  That's it - Reload and Refresh are scary emergency measures and
        /// should probably be hidden in the shadows of your computer and only called by external
        /// utilities or security processes monitoring for third party shenanigans.
        /// 
        /// Returns true if we were able to refresh all modules - will return true if you didn't
        /// pass anything in.
        /// </summary>
        bool IModuleMgr.Reload(string moduleType)
        {
            bool retVal = true;
            try
            {
                mLock.EnterReadLock();
                foreach (KeyValuePair<string, ModuleDataPlus> moduleKVP in mModuleDataPluses)
                {
                    try
                    {
                        if ((moduleType == null) || (string.Compare(moduleKVP.Value.ModuleData.ModuleType, moduleType, true) == 0))
                        {
                            moduleKVP.Value.ModuleData.IModule.Reload();
                            moduleKVP.Value.ModuleData.Error = SharedModuleStatics.ModuleErrorStates.None;
                        }
                    }
                    catch (Exception)
                    {
                        retVal = false;
                        moduleKVP.Value.ModuleData.Error = SharedModuleStatics.ModuleErrorStates.ReloadAttemptFailed;
                    }
                }
            }
            finally
            {
                mLock.ExitReadLock();
            }
            return retVal;
        }

        /// <summary>
        /// Just go ahead and reinitialize the ModuleMgr - means go through your drive and refresh the complete
        /// collection of how many Modules you have.
        ///
        /// NOTE: You shouldn't NEED to use this - as long as you go through
        /// and use the methods in this class to make your modifications, you shouldn't
        /// have to Refresh.  Of course, if some shady third party process just went ahead and
        /// deleted (or added) a module or(!!!!) a module file, then you'd want to Refresh
        /// (or Reload) so that the ModuleMgr catches up - but, you know, try not to do
        /// stuff like that.  That's it - Reload and Refresh are scary emergency measures and
        /// should probably be hidden in the shadows of your computer and only called by external
        /// utilities or security processes monitoring for third party shenanigans.
        /// </summary>
        void IModuleMgr.Refresh()
        {
            Initialize();
        }

        #endregion Testable Methods

        #region Support Methods

        private void Initialize()
        {
            if(mLock == null)
            {
                mLock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
            }
            try
            {
                mLock.EnterWriteLock();
                mModuleDataPluses = new Dictionary<string, ModuleDataPlus>();

                string s_location =
                    PathAccessor.Qualify(
                    Cfg.CfgMgr.GetCfgSetLocation(SharedModuleStatics.CFG_ROOT_KEY_MODULES));

                List<string> keys =
                    SharedModuleStatics.ModuleHelper.FindModDataKeys(mLog, s_location);

                foreach (string key in keys)
                {
                    ModuleData md =
                        new ModuleData(SharedModuleStatics.CFG_ROOT_KEY_MODULES +
                            (key.StartsWith(@"\") ? "" : @"\") + key);
                    mModuleDataPluses.Add(md.UniqueID, new ModuleDataPlus(md, mLog));
                }
            }
            finally
            {
                mLock.ExitWriteLock();
            }
            IPT.ToString(); //doing this to force the creation of the IPT if not done already
        }


        Velneto.RetailPlatform.BusinessObjects.IInterProcessTrigger mIPT;
        internal Velneto.RetailPlatform.BusinessObjects.IInterProcessTrigger IPT
        {
            //only use this getter - this checks if the IPT is null and does the following tasks
            //in other words, it initializes mIPT
            get 
            {
                if(this.mIPT == null)
                {
                    this.mIPT = new Velneto.RetailPlatform.BusinessObjects.InterProcessTrigger("ModuleMgrIPT");
                    this.mIPT.IgnoreMyOwnTrigger = true;
                    this.mIPT.Start(IPTHandler);
                }
                return this.mIPT;
            }
            set
            {
                if (this.mIPT != null)
                {
                    this.mIPT.Stop();
                }
                this.mIPT = value;
            }
        }

        internal Dictionary<string, ModuleDataPlus> mModuleDataPluses;
                
        internal void IPTHandler()
        {
            if (mModuleDataPluses == null)
                return;
            try
            {
                mLock.EnterWriteLock();

                string s_location =
                    PathAccessor.Qualify(
                    Cfg.CfgMgr.GetCfgSetLocation(SharedModuleStatics.CFG_ROOT_KEY_MODULES));

                List<string> keys =
                    SharedModuleStatics.ModuleHelper.FindModDataKeys(mLog, s_location);
                
                foreach (string key in keys)
                {
                    ModuleData md =
                        new ModuleData(SharedModuleStatics.CFG_ROOT_KEY_MODULES +
                            (key.StartsWith(@"\") ? "" : @"\") + key);
                    if (!mModuleDataPluses.ContainsKey(md.UniqueID))
                    {
                        mModuleDataPluses.Add(md.UniqueID, new ModuleDataPlus(md, mLog));
                    }
                    else
                    {
                        //if the module is already in there and the new sequenceID is different than the older one we're going to REPLACE it
                        if (md.SequenceID != null)
                        {
                            if (mModuleDataPluses[md.UniqueID].ModuleData.SequenceID != null)
                            {
                                if (DateTimeExtensions.CompareDateTimeAsStrings((DateTime)md.SequenceID, (DateTime)mModuleDataPluses[md.UniqueID].ModuleData.SequenceID) != 0)
                                {
                                    mModuleDataPluses[md.UniqueID] = new ModuleDataPlus(md, mLog);
                                    
                                }
                            }
                        }
                    }
                }
                //we need to find any deleted modules and remove them.
                List<string> keystoRemove = new List<string>();
                foreach (KeyValuePair<string, ModuleDataPlus> module in mModuleDataPluses)
                {
                    string modCfgKey = module.Value.ModuleData.CfgKey;
                    string removedRootKey = modCfgKey.Replace(SharedModuleStatics.CFG_ROOT_KEY_MODULES,"");
                    string shortKey = "";
                    if (removedRootKey.StartsWith(@"\"))
                    {
                        shortKey= removedRootKey.Remove(0, 1);
                        
                    }
                    if ((!keys.Contains(removedRootKey)) && (!keys.Contains(shortKey)))
                    {
                        keystoRemove.Add(module.Key);
                    }
                }
                foreach (string key in keystoRemove)
                {
                    mModuleDataPluses.Remove(key);
                }
            }
            catch (Exception ex)
            {
                mLog.LogErr("ModuleMgr.IPTHandler: caught an exception - {0}", ex.Message);
            }
            finally
            {
                mLock.ExitWriteLock();
            }
        }
        #endregion Support Methods
    }
}
