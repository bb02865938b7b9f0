using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Licensing;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.SoftwareManifest;
using Velneto.RetailPlatform.DeviceHistoryLog;
using Velneto.RetailPlatform.RpCommonCode;

namespace Velneto.RetailPlatform.ModuleMgmt
{
    /// <summary>
    /// Derive from this base class to implement different kinds of modules.
    /// </summary>
    /// <remarks>
    /// Methods that can be overridden and supported in derived classes:
    ///     Load()              //optional,  base class has default behavior
    ///     Activate()              //required
    ///     Reload()            //optional,  base class has default behavior
    ///     Deactivate()        //optional,  base class has default behavior
    ///     Expire()            //optional,  base class has default behavior
    ///     Delete()            //optional,  base class has default behavior
    /// </remarks>
    public class ModuleBase : IModule
    {
        /// <summary>
        /// Instance of object that has the information about the module that the user
        /// and system cares about.
        /// </summary>
        /// <remarks>
        /// When this is set, it doesn't do anything but save the passed in reference.
        /// </remarks>
        protected ModuleData mModuleData;    //never null

        private IPathAccessor mPathAccessor;
        private string mQualifedPlatformVerFileName;
        private static int msInstanceID = 0;

        protected LoggingHelper Log { get; set; }

        /// <summary>
        /// Define MGR as software manifest manager. Default case... Practice is to assign this after instantiation 
        /// from the manager that instantiates the instance.
        /// Source is module mgr, which is a singleton
        /// </summary>
        protected ISoftwareManifestSupport mSWManifestMgr = new SoftwareManifestManager();

        /// <summary>
        /// Define the DeviceLogging as deviceloggingAccessor.
        /// Single Global instance across all modules. Instance ownership to  module base instances.
        /// </summary>
        protected internal static IDeviceHistoryLogSupport mDevHistoryLog = new DeviceHistoryLogger();

        /// <summary>
        /// Identification of an instance of this module
        /// </summary>
        public int InstanceID { get; private set; }

        //module base instances can get created for fixing versions and
        //until a module is loaded it doesn't have a unique guid to identify
        //the corresponding instance. so, just singlify the lifetime of an 
        //module instance
        private object mModuleStateLock = new object();

        /// <summary>
        /// Treat this as a protected/internal member.
        /// A derived class may set this to false in their constructors to indicate that state transitions
        /// from something to expired state is not supposed to also have something it transitions through 
        /// which is deactivate when that something is active
        /// This ease is intended to further opimise when this bit of deactivate before expire is not applicable. 
        /// Known cases are unmanaged modules such as branding modules that just content to the lcs folder
        /// and then expired immediately. 
        /// default value = true
        /// </summary>
        protected bool mDeactivateBeforeExpireItems = true;

        /// <summary>
        /// Define constructor which instantiates the logging helper and saves the ModuleData passed in
        /// </summary>
        /// <param name="loggingCatg">Logging category</param>
        /// <param name="modData">Module data</param>
        public ModuleBase(string loggingCatg, ModuleData modData)
        {
            this.InstanceID = Interlocked.Increment(ref msInstanceID);

            string LogCatg = string.IsNullOrEmpty(loggingCatg) ?
                SharedModuleStatics.LOGGING_CATG : loggingCatg;

            Log = new LoggingHelper(LogCatg);

            ModuleData = modData;
        }

        /// <summary>
        /// Saves the ModuleData sent in.  Throws an ArgumentException if null is passed in.
        /// </summary>
        public virtual ModuleData ModuleData
        {
            get
            {
                return mModuleData;
            }
            set
            {
                if (null == value)
                {
                    ArgumentException e = new ArgumentException("Null passed in to setter of ModuleData");
                    Log.LogErr(e.ToString());
                    throw e;
                }
                mModuleData = value;
            }
        }

        public string QualifiedLoadDestPath
        {
            get
            {
                string qualModulesFolder =
                    PathAccessor.Qualify(Cfg.CfgMgr.GetCfgSetLocation(SharedModuleStatics.CFG_ROOT_KEY_MODULES));
                string myModuleSubfolderName = this.ModuleData.UniqueID; //thus far guaranteed by module factory
                if (string.IsNullOrEmpty(myModuleSubfolderName))
                {
                    SharedModuleStatics.ModuleHelper.CreateAndLogAndThrowModuleException(Log,
                        SharedModuleStatics.ModuleExceptionReason.UNDEFINED,
                        "Empty or null ModuleData.UniqueID for module " + this.ModuleData.LogString);
                }
                string result = Path.Combine(qualModulesFolder, myModuleSubfolderName);
                return result;
            }

        }


        /// <summary>
        /// Loads a module.
        /// <para>State: anything --> INACTIVE</para>
        /// </summary>
        /// <remarks>
        /// Copies, ModuleData.ModuleType.ModuleInfo.FolderIAmIn --> modules\ModuleData.UniqueID,
        /// And then calls InternalLoad().
        /// Calls ModuleMgr.ModuleHasBeenLoaded().
        /// </remarks>
        public virtual void Load()
        {
            Load(InstallMechanism.UNDEFINED, null);
        }

        /// <summary>
        /// Loads a module.
        /// <para>State: anything --> INACTIVE</para>
        /// </summary>
        /// <remarks>
        /// Copies, ModuleData.ModuleType.ModuleInfo.FolderIAmIn --> modules\ModuleData.UniqueID,
        /// And then calls InternalLoad().
        /// Calls ModuleMgr.ModuleHasBeenLoaded().
        /// </remarks>
        /// <param name="installMechanism">The InstallMechanism value to associate with this event.</param>
        /// <param name="installMediaName">The name of the install media to associate with this event.</param>
        public void Load(InstallMechanism installMechanism, string installMediaName)
        {
            lock (mModuleStateLock){
                InternalLoad();

                //Ensure the moduledata.cc2 instance that will be eventually saved thru ModuleMgr has the correct module state
                //also, ensure the item state is inactive, when it is also includes license timed items waiting for activation
                //otherwise it it set to DELETED being the default value of an enum when defined
                //forced to announce the member variable to make a change to its value
                //note the manner in which loaded on date member is set. we report hh:mm:ss by the indidual time for each module instance
                //and ensure all the module items that are to be worked on too get that time recorded. This is by design

                string moduleDataCfgKeyOnSystem = Path.Combine(
                    Path.Combine(SharedModuleStatics.CFG_ROOT_KEY_MODULES, this.ModuleData.UniqueID),
                    SharedModuleStatics.CFG_NAME_MODULE_DATA);
                //mod data used below, to get the item wtity state. the one downside is that it has a lot of empty 
                //timed licensed items that are waiting to be actually timed
                ModuleData mod_data = new ModuleData(moduleDataCfgKeyOnSystem);

                try
                {
                    SharedModuleStatics.ModuleHelper.CfgSendCommand(mod_data.CfgKey, "SuspendAutoSave");

                    mod_data.LoadedOnDate = DateTime.Now;

                    mod_data.InstallMechanism = installMechanism;
                    mod_data.InstallMediaName = installMediaName;

                    foreach (ModuleItem mi in mod_data.ModuleItems)
                    {
                        mi.State = SharedModuleStatics.State.INACTIVE;
                    }
                }
                finally
                {
                    SharedModuleStatics.ModuleHelper.CfgSendCommand(mod_data.CfgKey, "ResumeAutoSave");
                }

                //make sure ModuleMgr knows about it
                ModuleMgr.ModuleHasBeenLoaded(mod_data); //Note that a copy of this mod_data is made for ModMgr's collection

                RecordModuleLoadEvent(installMechanism, installMediaName);
            }     
        }

        /// <summary>
        /// Deactivates a module.
        /// <para>State: ACTIVE --> INACTIVE</para>
        /// </summary>
        /// <param name="bReboot">
        /// A return value indicating issues.
        /// </param>
        /// <remarks>
        /// Deactivates all items that are ACTIVE.
        /// </remarks>
        public virtual void Deactivate(out bool bReboot)
        {
            lock (mModuleStateLock){
                DeactivateModuleItems(out bReboot,
                    SharedModuleStatics.ModuleHelper.GetModuleItemsByState(this.ModuleData, SharedModuleStatics.State.ACTIVE));
            }
        }

        /// <summary>
        /// TryDeactivate schedules outstanding module items and then calls DeactivateModuleItems().  It returns true
        /// if it made a module item transition, otherwise false.  bReboot and return value should be ANDed if
        /// DeactivateModuleItems() is called multiple times.
        /// </summary>
        /// <remarks>
        /// Deactivates all items that should be ACTIVE but are not.
        /// <para>State: ACTIVE --> INACTIVE</para>
        /// <para>DeactivateModuleItems() calls InternalDeactivate() on each item, 
        /// which calls a module specific deactivation method that may set bReboot to true.</para>
        /// <para>
        /// If there are active items that are scheduled for deactivation, those items are deactvated.
        /// If no active items were affected by this call (i.e., zero active items to be deactivated), an exception
        /// is thrown.
        /// </para>
        /// </remarks>
        /// <returns>True indicates that one or more module items were successfully deactivated.</returns>
        /// <see cref="DeactivateModuleItems"/>
        public virtual bool TryDeactivate(out bool bReboot)
        {
            lock (mModuleStateLock)
            {
                return DeactivateModuleItems(out bReboot, this.ModuleItemsToBeDeactivated());
            }
        }


        public virtual bool DeactivateModuleItems(out bool bReboot, List<ModuleItem> moduleItemsToBeDeactivated)
        {
            lock (mModuleStateLock)
            {
                bReboot = false;
                //since bReboot is an out parameter, can't OR the value set in a repeated call in a derived class
                //between a base class check on it and a derived class initialize.  Instead, the calling function
                //must set it after they're done calling with it.
                //example:
                //      bReboot = false;       //initialize it before passing it to call(s) to this
                //      void this(out bReboot);//This calls this base's version, which sets it true, but only if deactivation(s) occurred.

                if (this.ModuleData.State != SharedModuleStatics.State.ACTIVE)
                {
                    return false; //could have been active before, but is no current state has been changed by current call
                }

                if (0 == moduleItemsToBeDeactivated.Count)
                {
                    return false; //could have been active before, but is no current state has been changed by current call
                }

                bool bAnyItemChangedState = false;
                try
                {
                    SharedModuleStatics.ModuleHelper.CfgSendCommand(this.mModuleData.CfgKey, "SuspendAutoSave");

                    foreach (ModuleItem mi in moduleItemsToBeDeactivated)
                    {
                        if (SharedModuleStatics.State.ACTIVE == mi.State)
                        {
                            bool bTempReboot = false;  //if other item changes it to true, don't want it becoming false
                            InternalDeactivate(mi, out bTempReboot);

                            if (!bReboot)
                            {
                                if (bTempReboot)
                                {
                                    bReboot = true;
                                }
                            }
                            //finally change state of the item becasue internal deactivate is done
                            mi.State = SharedModuleStatics.State.INACTIVE;
                            if (!bAnyItemChangedState)
                            {
                                bAnyItemChangedState = true;
                            }
                        }
                    }
                }
                finally
                {
                    SharedModuleStatics.ModuleHelper.CfgSendCommand(this.mModuleData.CfgKey, "ResumeAutoSave");
                }

                // Check to see if all module items are inactive and do a sweep to record deactivated event
                // also covers the case where any of the module items where in PENDING ACTIVATION state 
                // when the overall module is still active
                // note that we only do this to record deactivated event if the module right now is active
                // in other words while processing one request to deactivate a module we do not take into consideration
                // past deactivation requests leading the module to a INACTIVE state
                // by the above design logic, when this does execute always records the module deactivation event

                if (this.ModuleData.State == SharedModuleStatics.State.INACTIVE)
                {
                    DoDeactivationTransitionWork();
                }
                
                return bAnyItemChangedState;
            }
        }

        /// <summary>
        /// Expires a module.
        /// <para>State: INACTIVE --> EXPIRED  or  ACTIVE --> EXPIRED</para>
        /// </summary>
        /// <param name="bReboot">
        /// A return value indicating issues.
        /// </param>
        /// <remarks>
        /// After deactivating all module item that are currently ACTIVE, this expires all items that are not EXPIRED, 
        /// regardless of what their previous state was.
        /// </remarks>
        public virtual void Expire(out bool bReboot)
        {
            lock (mModuleStateLock)
            {
                ExpireModuleItems(out bReboot,
                    SharedModuleStatics.ModuleHelper.GetModuleItemsByState(this.ModuleData,
                        SharedModuleStatics.State.INACTIVE | SharedModuleStatics.State.ACTIVE));
            }
        }


        /// <summary>
        /// TryExpire schedules outstanding module items and then calls ExpireModuleItems().  It returns true
        /// if it made a module item transition, otherwise false.  bReboot and return value should be ANDed if 
        /// ExpireModuleItems() is called multiple times.
        /// </summary>
        /// <remarks>
        /// After deactivating all module item that are currently ACTIVE that should be, this expires all items 
        /// that are not EXPIRED, that should be.
        /// <para>State: INACTIVE --> EXPIRED  or  ACTIVE --> EXPIRED</para>
        /// <para>DeactivateModuleItems() calls InternalDeactivate() on each item, 
        /// which calls a module specific deactivation method that may set bReboot to true.</para>
        /// <para>Finally ExpireModuleItems() calls InternalExpire() on each item,
        /// which calls a module specific expiration method that may set bReboot to true.</para>
        /// <para>Once an item is expired, if the module data has an expiration action by date, it is removed.</para>
        /// </remarks>
        /// <returns>True indicates that one or more module items were successfully expired.</returns>
        /// <see cref="ExpireModuleItems"/>
        public virtual bool TryExpire(out bool bReboot)
        {
            lock (mModuleStateLock)
            {
                return ExpireModuleItems(out bReboot, this.ModuleItemsToBeExpired());
            }
        }

        /// <summary>
        /// Expires that are submitted as a list. It is expected the list is prevalidated to ensure there
        /// are no issues with the list.
        /// </summary>
        /// <remarks>
        /// Note: As of now, this is used by rp builder when a batch of moduleitems for a given module is being expired.
        /// all further preprocessing is skipped based on the Rp Builder logic which does a final verification of the conditions
        /// </remarks>
        /// <param name="bReboot"></param>
        /// <param name="moduleItemsToBeExpired"></param>
        /// <returns></returns>
        public virtual bool ExpireModuleItems(out bool bReboot, List<ModuleItem> moduleItemsToBeExpired)
        {
            lock (mModuleStateLock)
            {
                bReboot = false;

                if (this.ModuleData.ExpiredOnDate != null || this.ModuleData.DeletedOnDate != null)
                {
                    return false; /*no action was taken*/
                }

                if (0 == moduleItemsToBeExpired.Count)
                {
                    return false; /*no action was taken*/
                }


                bool bAnyItemChangedState = false;

                try
                {
                    SharedModuleStatics.ModuleHelper.CfgSendCommand(this.mModuleData.CfgKey, "SuspendAutoSave");

                    if (mDeactivateBeforeExpireItems)
                    {
                        DeactivateModuleItems(out bReboot, moduleItemsToBeExpired);
                    }

                    foreach (ModuleItem mi in moduleItemsToBeExpired)
                    {
                        if (SharedModuleStatics.State.EXPIRED != mi.State &&
                            SharedModuleStatics.State.DELETED != mi.State)
                        {
                            bool bTempReboot = false;  //explained in module base Load(), bReboot are being OR'ed
                            InternalExpire(mi, out bTempReboot);


                            if (!bReboot)
                            {
                                if (bTempReboot)
                                {
                                    bReboot = true;
                                }
                            }
                            //finally change state of the item becasue internal deactivate is done
                            mi.State = SharedModuleStatics.State.EXPIRED;
                            if (!bAnyItemChangedState)
                            {
                                bAnyItemChangedState = true;
                            }

                            //Ensure the module content folder is made empty of files for saving space
                            if (Directory.Exists(mi.FullPathOfMyContentFolder))
                            {
                                FileHelper.DeleteDirectory(mi.FullPathOfMyContentFolder, this.Log);   
                            }
                        }
                    }
                }
                finally
                {
                    SharedModuleStatics.ModuleHelper.CfgSendCommand(this.mModuleData.CfgKey, "ResumeAutoSave");
                }

                // Check to see if all module items are expired and do a sweep to record deactivated event

                if (this.ModuleData.State == SharedModuleStatics.State.EXPIRED)
                {
                    DoExpirationTransitionWork();
                }

                return bAnyItemChangedState;
            }
        }

        /// <summary>
        /// Deletes a module.  The ModuleData object will transition to deleted state and
        /// will have a value for DeletedOnDate.  Such a module must thereafter be removed
        /// by a call to ModuleMgr.RemoveDeletedItems().
        /// </summary>
        /// <param name="bReboot">
        /// A return value indicating issues.
        /// </param>
        /// <remarks>
        /// <para>State: INACTIVE --> DELETED,  ACTIVE --> DELETED,  EXPIRED --> DELETED</para>
        /// <para>Item state does not mean a lot when all modules are deleted but
        /// for all intents and purposes we log the module as deleted. </para>
        /// </remarks>
        /// <remarks>
        /// After expiring all module items that are not currently in expired or deleting in progress, 
        /// moves the content folder to [content folder]\ToBeDeletedByRpCore\[folderiamin subfolder name].
        /// </remarks>
        public virtual void Delete(out bool bReboot)
        {
            lock (mModuleStateLock)
            {
                DeleteModuleItems(out bReboot,
                    SharedModuleStatics.ModuleHelper.GetModuleItemsByState(this.ModuleData,
                        SharedModuleStatics.State.INACTIVE
                        | SharedModuleStatics.State.ACTIVE
                        | SharedModuleStatics.State.EXPIRED));
            }
        }


        /// <summary>
        /// TryDelete schedules outstanding module items and then calls DeleteModuleItems().  It returns true
        /// if it made a module item transition, otherwise false.  bReboot and return value should be ANDed if 
        /// ExpireModuleItems() is called multiple times.
        /// </summary>
        /// <remarks>
        /// After expiring all module items that are not currently in expired or deleting in progress, 
        /// moves the content folder to [content folder]\ToBeDeletedByRpCore\[folderiamin subfolder name].
        /// <para>State: INACTIVE --> DELETED,  ACTIVE --> DELETED,  EXPIRED --> DELETED</para>
        /// <para>ExpireModuleItems() calls DeactivateModuleItems() calls InternalDeactivate() on each item, 
        /// which calls a module specific deactivation method.</para>
        /// <para>Then ExpireModuleItems() calls InternalExpire() on each item,
        /// which calls a module specific expiration method.</para>
        /// <para>Then DeleteModuleItems() calls InternalDelete() on each item,
        /// which calls a module specific deletion method.</para>
        /// <para>Item state does not mean a lot when all modules are deleted but
        /// for all intents and purposes we log the module as deleted. </para>
        /// </remarks>
        /// <returns>True indicates that one or more module items were successfully deleted.</returns>
        /// <see cref="ExpireModuleItems"/>
        /// <see cref="DeleteModuleItems"/>
        public virtual bool TryDelete(out bool bReboot)
        {
            lock (mModuleStateLock)
            {

                return DeleteModuleItems(out bReboot, this.ModuleItemsToBeDeleted());

            }
        }

        /// <summary>
        /// Delete items that are submitted as a list . It is expected the list is prevalidated to ensure there
        /// are no issues with the list.
        /// </summary>
        /// <remarks>
        /// Note: This internally calls ExpireModuleItems which would take a probram path 
        /// further preprocessing is skipped based on the Rp Builder logic which does a final verification of the conditions
        /// </remarks>
        /// <param name="bReboot">
        /// A return value indicating issues.
        /// </param>
        /// <remarks>
        /// After expiring all module items that are not currently in expired or deleting in progress, 
        /// moves the content folder to [content folder]\ToBeDeletedByRpCore\[folderiamin subfolder name].
        /// <para>State: INACTIVE --> DELETED,  ACTIVE --> DELETED,  EXPIRED --> DELETED</para>
        /// <para>ExpireModuleItems() calls DeactivateModuleItems() calls InternalDeactivate() on each item, 
        /// which calls a module specific deactivation method.</para>
        /// <para>Then ExpireModuleItems() calls InternalExpire() on each item,
        /// which calls a module specific expiration method.</para>
        /// <para>Then DeleteModuleItems() calls InternalDelete() on each item,
        /// which calls a module specific deletion method.</para>
        /// <para>Item state does not mean a lot when all modules are deleted but
        /// for all intents and purposes we log the module as deleted. </para>
        /// </remarks>
        /// <returns>True indicates that one or more module items were successfully deleted.</returns>
        /// <see cref="ExpireModuleItems"/>
        /// <see cref="DeleteModuleItems"/>
        public virtual bool DeleteModuleItems(out bool bReboot, List<ModuleItem> moduleItemsToBeDeleted)
        {
            lock (mModuleStateLock)
            {
                bReboot = false;


                if (this.ModuleData.DeletedOnDate != null)
                {
                    return false; /*no action was taken*/
                }

                if (0 == moduleItemsToBeDeleted.Count)
                {
                    return false; /*no action was taken*/
                }

                bool bAnyItemChangedState = false;
                try
                {
                    SharedModuleStatics.ModuleHelper.CfgSendCommand(this.mModuleData.CfgKey, "SuspendAutoSave");

                    ExpireModuleItems(out bReboot, moduleItemsToBeDeleted);

                    foreach (ModuleItem mi in moduleItemsToBeDeleted)
                    {
                        if (SharedModuleStatics.State.DELETED != mi.State)
                        {
                            bool bTempReboot = false;  //explained in module base Load(), bReboot are being OR'ed
                            InternalDelete(mi, out bTempReboot);

                            if (!bReboot)
                            {
                                if (bTempReboot)
                                {
                                    bReboot = true;
                                }
                            }
                            //finally change state of the item becasue internal delete is done
                            mi.State = SharedModuleStatics.State.DELETED;
                            if (!bAnyItemChangedState)
                            {
                                bAnyItemChangedState = true;
                            }
                        }
                    }
                }
                finally
                {
                    SharedModuleStatics.ModuleHelper.CfgSendCommand(this.mModuleData.CfgKey, "ResumeAutoSave");
                }

                // Sweep for all items deleted and then do module deletion work
                // which includes copying the content folder to the content folder

                if (SharedModuleStatics.ModuleHelper.
                    GetNumModuleItemsByState(this.ModuleData, SharedModuleStatics.State.DELETED) == this.ModuleData.ModuleItems.Count)
                {
                    DoDeletionTransitionWork();
                }
                
                return bAnyItemChangedState;
            }
        }

        /// <summary>
        /// Activates a module item.  Sets ModuleData.State to ACTIVE.
        /// <para>State: INACTIVE--> ACTIVE</para>
        /// </summary>
        /// <param name="bReboot">
        /// A return value indicating issues.
        /// </param>
        /// <remarks>
        /// Activates all module item that are not currently in active state and should be.
        /// <para>InternalActivate() is called on each item that is INACTIVE,
        /// which calls a module specific activation method that may set bReboot to true.</para>
        /// </remarks>
        public virtual bool TryActivate(out bool bReboot)
        {
            lock (mModuleStateLock)
            {
                bReboot = false;

                List<ModuleItem> moduleItemsToBeActivated = this.ModuleItemsToBeActivated();
                if (0 == moduleItemsToBeActivated.Count)
                {
                    return false;   //no action is taken
                }

                bool bWasActiveAtTheStart = (this.ModuleData.State == SharedModuleStatics.State.ACTIVE);

                //to support replace and add first activation action behaviors
                //for now issue delete on other versions that are active for add
                //for now it is delete, and later on we need more granular support available
                if (!bWasActiveAtTheStart)
                {
                    if (this.ModuleData.FirstActivationAction == SharedModuleStatics.FirstActivationAction.REPLACE)
                    {
                        List<ModuleData> moduleOfSelfTypeActive = this.GetModulesWithMyTypeThatsActive();
                        foreach (ModuleData mid in moduleOfSelfTypeActive)
                        {
                            if (mid.UniqueID != this.ModuleData.UniqueID)
                            {
                                bool tmpbReboot = false;
                                ModuleMgr.Delete(mid.UniqueID, out tmpbReboot);

                                //update the return value based on the execting bReboot or tmpReboot.
                                if (!bReboot)
                                {
                                    if (tmpbReboot)
                                    {
                                        bReboot = true;
                                    }
                                }
                            }
                        }
                    }
                    else if (this.ModuleData.FirstActivationAction == SharedModuleStatics.FirstActivationAction.ADD)
                    {
                        List<ModuleData> mList = this.GetModuleWithMyMID();
                        foreach (ModuleData d in mList)
                        {
                            if ((d.UniqueID != this.ModuleData.UniqueID)
                                && (d.State == SharedModuleStatics.State.ACTIVE)
                                && (d.VersionNumber < this.ModuleData.VersionNumber))
                            {
                                bool tmpbReboot = false;
                                ModuleMgr.Delete(d.UniqueID, out tmpbReboot);
                                //update the return value based on the execting bReboot or tmpReboot.
                                if (!bReboot)
                                {
                                    if (tmpbReboot)
                                    {
                                        bReboot = true;
                                    }
                                }
                            }
                        }
                    }
                }

                // active the module item (else case = replace or ADD can get activated to make the active item get activated)

                try
                {
                    SharedModuleStatics.ModuleHelper.CfgSendCommand(this.ModuleData.CfgKey, "SuspendAutoSave");

                    foreach (ModuleItem mi in moduleItemsToBeActivated)
                    {
                        bool bTempReboot = false;  //explained in module base Load(), bReboot are being OR'ed
                        InternalActivate(mi, out bTempReboot);

                        if (!bReboot)
                        {
                            if (bTempReboot)
                            {
                                bReboot = true;
                            }
                        }

                        mi.State = SharedModuleStatics.State.ACTIVE;
                    }

                    // If we upgrade a module, we reset the error to None.
                    // It is assumed someone called this method to clear the error.
                    mModuleData.Error = SharedModuleStatics.ModuleErrorStates.None;

                    //do transition work only if the module has changed states from inactive to active
                    if (!bWasActiveAtTheStart && this.ModuleData.State == SharedModuleStatics.State.ACTIVE)
                    {
                        DoActivationTransitionWork(false);
                    }
                }
                finally
                {
                    SharedModuleStatics.ModuleHelper.CfgSendCommand(this.ModuleData.CfgKey, "ResumeAutoSave");
                }

                return true;    //a module item was made active
            }
        }

        /// <summary>
        /// Reloads the active items.
        /// <para>State: ACTIVE--> ACTIVE</para>
        /// </summary>
        /// <remarks>
        /// InternalReload() is called on each item that is ACTIVE,
        /// which calls a module specific reload method.
        /// </remarks>
        public virtual void Reload()
        {
            lock (mModuleStateLock){
                List<ModuleItem> moduleItemsToBeReloaded = SharedModuleStatics.ModuleHelper.GetModuleItemsByState(this.ModuleData, SharedModuleStatics.State.ACTIVE);

                foreach (ModuleItem mi in moduleItemsToBeReloaded)
                {
                    InternalReload(mi);
                }

                RecordModuleLoadEvent(this.ModuleData.InstallMechanism, this.ModuleData.InstallMediaName);

                //do transition work only if the module has changed states from inactive to active
                if (this.ModuleData.State == SharedModuleStatics.State.ACTIVE)
                {
                    DoActivationTransitionWork(true); //we need to log a first activation event on reload too
                }
            }
        }

        /// <summary>
        /// Get the current ModuleData.State
        /// </summary>
        /// <returns></returns>
        public virtual SharedModuleStatics.State State
        {
            get
            {
                return this.ModuleData.State;
            }
        }

        /// <summary>
        /// Calls ModuleData.GetLicenseOnLoad
        /// </summary>
        /// <param name="matchesOnMID"></param>
        public void GetLicenseOnLoad(List<ModuleData> matchesOnMID)
        {
            this.ModuleData.GetLicenseOnLoad(matchesOnMID);
        }

        /// <summary>
        /// Calls ModuleData.LicenseIsValid
        /// </summary>
        public bool LicenseIsValid
        {
            get { return this.ModuleData.LicenseIsValid; }
        }

        /// <summary>
        /// ModuleBase does not do anything; however, derived classes MAY override
        /// this method.  The virtual means this method may be overriden.
        /// </summary>
        /// <para>State: anything --> INACTIVE</para>
        /// <remarks>
        /// OVERRIDE:  Call the base class method early in your method to be sure it is loaded. 0
        /// verride any time there is something additional you want done at Load timet.
        /// </remarks>
        protected virtual void InternalLoad()
        {
            string fromLoc = this.ModuleData.QualifiedFolderIAmIn;
            if (string.IsNullOrEmpty(fromLoc))
            {
                SharedModuleStatics.ModuleHelper.CreateAndLogAndThrowModuleException(Log,
                    SharedModuleStatics.ModuleExceptionReason.UNDEFINED,
                    "Load called, but empty or null ModuleData.QualifiedFolderIAmIn for module " +
                    this.ModuleData.LogString);
            }

            FileHelper.CopyDirectory(fromLoc, QualifiedLoadDestPath, this.Log);
        }


        /// <summary>
        /// ModuleBase does not do anything.  Derive to implement module-specific behavior.
        /// </summary>
        /// <para>State: <i>new state</i>--> ACTIVE</para>
        /// <remarks>
        /// Called by Activate() do to module- specific activation.
        ///<para>By default, this performs activation based on the ActivationType, ActivationDate, and the device's
        /// device history log's activation count.  Override to implement module-specific behavior
        /// (after calling this version to handle the activation-type-specific behavior) or to
        /// replace this behavior.  If bThisVersionHasBeenLoadedBefore is true, the activation type is always respected.</para>
        ///<para>Must set bReboot when reboot is required and when !bThisVersionHasBeenLoadedBefore or mi.FirstInstallAction== Replace.</para>
        /// </remarks>
        protected virtual void InternalActivate(ModuleItem mi, out bool bReboot)
        {
            bReboot = false;
        }

        /// <summary>
        /// ModuleBase calls InternalActivate() Override to implement module-specific behavior.
        /// </summary>
        /// <remarks>
        /// Called by Reload() do to module- specific reloadation.
        /// </remarks>
        protected virtual void InternalReload(ModuleItem mi)
        {
            bool bReboot; //don't use it, internalactivate override gets passed it
            this.InternalActivate(mi, out bReboot);
        }


        /// <summary>
        /// ModuleBase does not do anything.  Derive to implement module-specific behavior.
        /// </summary>
        /// <remarks>
        /// Called by Deactivate() do to module- specific reloadation.
        /// </remarks>
        protected virtual /*override sets bReboot if necessary*/ void InternalDeactivate(ModuleItem mi, out bool bReboot)
        {
            bReboot = false;
        }

        /// <summary>
        /// ModuleBase does not do anything.  Derive to implement module-specific behavior.
        /// <para>State: <i><i>newer state</i></i>--> EXPIRED</para>
        /// </summary>
        /// <remarks>
        /// Called by Expire() do to module- specific expiration.
        /// </remarks>
        protected virtual /*override sets bReboot if necessary*/ void InternalExpire(ModuleItem mi, out bool bReboot)
        {
            bReboot = false;
        }

        /// <summary>
        /// ModuleBase does not do anything.  Derive to implement module-specific behavior.
        /// </summary>
        /// <para>State: <i><i>newer state</i></i>--> DELETED</para>
        /// <remarks>
        /// Called by Delete() do to module- specific expiration.
        /// </remarks>
        protected virtual /*override sets bReboot if necessary*/ void InternalDelete(ModuleItem mi, out bool bReboot)
        {
            bReboot = false;
        }

        /// <summary>
        /// At each state transition, these methods are called to allow the derived classes to do some action
        /// 
        /// Derived classes may override these methods to do module specific transition work
        /// 
        /// Pass in current/valid module/module item local state information
        /// </summary>
        protected virtual string GetExtraDeviceHistoryLogInfoForStateTransition(string newState)
        {
            return null;
        }

        // Module specific work when all item states become DELETED

        protected virtual void DoDeletionTransitionWork()
        {
           
            this.ModuleData.DeletedOnDate = DateTime.Now;

            // Remove the Licensing entry for this module from configuration
            if (this.ModuleData.IsLicensable && Cfg.KeyExists(this.ModuleData.MyLicenseCfgKeyName))
            {
                Cfg.DeleteKey(this.ModuleData.MyLicenseCfgKeyName);
            }

            // Software Manifest - Remove ManifestEntry
            mSWManifestMgr.RemoveEntry(this.mModuleData.SWManifestTitle);

            string modUniqueID = this.ModuleData.UniqueID;

            //Otherwise, delete it
            // This should really be caught in this.Delete(), when it checks the return val from this.InternalDelete().
            // But this is currently a void method, so...hopefully this shouldn't ever fail.
            // Let the logs catch it if it does fail.
            if (Directory.Exists(this.ModuleData.QualifiedFolderIAmIn))
            {
                FileHelper.DeleteDirectory(this.ModuleData.QualifiedFolderIAmIn, this.Log);
            }

            ModuleMgr.ModuleHasBeenDeleted(modUniqueID);
        }

        /// <summary>
        /// Called when all items states are either EXPIRED or DELETED
        /// Derived classes may override these methods to do module specific transition work
        /// </summary>
        protected virtual void DoExpirationTransitionWork()
        {
            this.ModuleData.ExpiredOnDate = DateTime.Now;
            RecordModuleStateTransition("Expired");

        }

        protected virtual void DoDeactivationTransitionWork()
        {
            RecordModuleStateTransition("Deactivated");
        }

        protected virtual void DoActivationTransitionWork(bool bRecordFirstActivatedOnDateIfItHasValueAlready)
        {
            if (null == this.ModuleData.FirstActivatedOnDate)
            {
                this.ModuleData.FirstActivatedOnDate = DateTime.Now;
                bRecordFirstActivatedOnDateIfItHasValueAlready = true; //always in this one case
            }
            //else do nothing because it is already activated.

            if (bRecordFirstActivatedOnDateIfItHasValueAlready)
            {
                RecordModuleFirstActivationEvent();
            }

            RecordModuleStateTransition("Activated");
        } 
        

        // Software Manifest and device history logging helpesr

        /// <summary>
        /// This method records the module install event, including the module Type
        /// Category, FolderIAmIn, version number, unique ID in the manifest software config setting, 
        /// and also logs the associated entries in the platform ver file.
        /// </summary>
        protected internal void RecordModuleLoadEvent(InstallMechanism installMechanism,
                                                                            string installMediaName)
        {
#region module Software Manifest recording section
            try
            {
                mSWManifestMgr.UpdateEntry(
                        new ManifestEntry(new SoftwareID(mModuleData.SWManifestTitle) { Version = mModuleData.SequenceID })
                    {
                        Category = Category.MODULE, //per algo design to work off RPBuilder main menu
                        InstallMechanism = installMechanism,
                        InstallMediaName = installMediaName,
                        //note we do not pass an assoicated data in because a loaded, but not active module should still
                        //come up in RP Core/Builder as installed. This way we can mimic both happy and sad paths wit 
                        //this debug feature. Software manifest is just the place where we record all information including the faulty.
                        //situations. clean up is seperate and it is not done here
                        RetainOnUpgrade = true
                    }
                    );
            }
            catch (Exception ex)
            {
                Log.LogErr("Failed to record the module Load event due to software manifest UpdateEntry throwing an error " +
                    " for module " + mModuleData.LogString +
                    " exception : " + ex.ToString());
            }
#endregion

#region module platform ver file recording section
            try
            {
                if (!string.IsNullOrEmpty(QualifedPlatformVerFileName) && File.Exists(QualifedPlatformVerFileName))
                {
                    File.SetAttributes(QualifedPlatformVerFileName, FileAttributes.Normal);
                    using (StreamWriter sw = File.AppendText(QualifedPlatformVerFileName))
                    {
                        sw.WriteLine(this.ModuleData.PlatformVerLogString);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.LogErr("Failed to record the module Load event in platform ver due to an exception being thrown" +
                    " for module " + mModuleData.LogString +
                    " exception : " + ex.ToString());
            }
#endregion
        }

        /// <summary>
        /// Records the module's first activation date to the software manifest manager
        /// </summary>
        protected internal void RecordModuleFirstActivationEvent()
        {
            try
            {
                IManifestEntry rpct = mSWManifestMgr.GetEntry(ManifestType.Current, mModuleData.SWManifestTitle);

                if (null == rpct)
                {
                    rpct = new ManifestEntry(new SoftwareID(mModuleData.UniqueID) { Version = mModuleData.SequenceID })
                    {
                        Category = Category.MODULE, //per algo design to work off RPBuilder main menu
                        InstallMechanism = mModuleData.InstallMechanism,
                        InstallMediaName = mModuleData.InstallMediaName,
                        //note we do not pass an assoicated data in because a loaded, but not active module should still
                        //come up in RP Core/Builder as installed. This way we can mimic both happy and sad paths wit 
                        //this debug feature. Software manifest is just the place where we record all information including the faulty.
                        //situations. clean up is seperate and it is not done here
                        RetainOnUpgrade = true
                    };
                }

                //add/update the FirstActivatedOnDate (only record once really for the first time when the module version activates
                if (null == rpct.AssociatedData)
                {
                    rpct.AssociatedData = new Dictionary<string, string>();
                }

                rpct.AssociatedData[SharedModuleStatics.ASSOC_DATA_FIRST_ACTIVATED_ON_DATE]
                    = mModuleData.FirstActivatedOnDate.ToString();

                mSWManifestMgr.UpdateEntry(rpct);
            }
            catch (Exception ex)
            {
                Log.LogErr("Failed to record the module first activation event due to software manifest UpdateEntry throwing an error " +
                    " for module " + mModuleData.LogString +
                    " exception : " + ex.ToString());
            }
        }

        /// <summary>
        /// Called at each module data state transition
        /// </summary>
        /// <param name="newState"></param>
        protected internal void RecordModuleStateTransition(string newState)
        {
            try
            {
                string extraInfo = GetExtraDeviceHistoryLogInfoForStateTransition(newState);
                mDevHistoryLog.AddEntry(new DeviceHistoryLogEntry()
                {
                    Source = SharedModuleStatics.DEVICE_LOGGING_SOURCE_NAME,
                    Message = newState + "," + mModuleData.DeviceHistoryLogString +
                        (string.IsNullOrEmpty(extraInfo) ? null : ", " + extraInfo)
                });
            }
            catch (Exception ex)
            {
                Log.LogErr("Failed to record the module transition event due to device history log's AddEntry throwing an error " +
                           " for newState = " + newState +
                           " for module " + mModuleData.LogString +
                           " exception : " + ex.ToString()
                          );
            }
        }

        /// <summary>
        /// Typically we should expect the modulebase interface has been passed in with a cfgkey name as our input
        /// </summary>
        /// <returns></returns>
        protected string GetModuleDataCfgKeyOnSystem()
        {
            string modUniqueID = this.ModuleData.UniqueID;
            if (string.IsNullOrEmpty(modUniqueID))
            {
                SharedModuleStatics.ModuleHelper.CreateAndLogAndThrowModuleException(Log,
                    SharedModuleStatics.ModuleExceptionReason.UNDEFINED,
                    "Empty or null ModuleData.UniqueID for module " + this.ModuleData.LogString);
            }

            string retVal = Path.Combine(Path.Combine(SharedModuleStatics.CFG_ROOT_KEY_MODULES, modUniqueID),
                                                            SharedModuleStatics.CFG_NAME_MODULE_DATA);

            return retVal;
        }

        protected internal List<ModuleItem> ModuleItemsToBeActivated()
        {
            List<ModuleItem> itemsToBeActivated = new List<ModuleItem>();

            //Check for module level activation criteria

            if (this.ModuleData.ExpiredOnDate != null || this.ModuleData.DeletedOnDate != null)
            {
                return itemsToBeActivated; //no items pass; can't schedule anything for an expired module
            }
            if (this.ModuleData.ActivationDate != null && this.ModuleData.ActivationDate.Value.CompareTo(DateTime.Now) > 0)
            {
                return itemsToBeActivated; //no items pass; this module can't be scheduled until after this date
            }
            if (!LicenseIsValid)
            {
                return itemsToBeActivated; //no items pass; no license means no schedule.
            }

            // Finally check for item level activation criteria 

            //To work, module must be activated by date >= activation by date (if one exists)
            //  and expiration date < expiration by date (if one exists)
            //if a module's item set has gotten to his point, it is activatable by default

            DateTime now = DateTime.Now;
            for (int i = 0; i < this.ModuleData.ModuleItems.Count; i++)
            {
                if (SharedModuleStatics.State.INACTIVE == this.ModuleData.ModuleItems[i].State)
                {
                    if( (this.ModuleData.ModuleItems[i].ScheduleItem.ActivationAction != SharedModuleStatics.ModuleActionType.NOW) 
                        && 
                        (this.ModuleData.ModuleItems[i].ScheduleItem.ActivationAction != SharedModuleStatics.ModuleActionType.BY_DATE || string.IsNullOrEmpty(this.ModuleData.ModuleItems[i].ScheduleItem.ActivationDateStr) || this.ModuleData.ModuleItems[i].ScheduleItem.ActivationDate.Value > now))
                    {
                        continue;
                    }

                    if( (this.ModuleData.ModuleItems[i].ScheduleItem.DeactivationAction != SharedModuleStatics.ModuleActionType.NEVER) 
                        && 
                        (this.ModuleData.ModuleItems[i].ScheduleItem.DeactivationAction != SharedModuleStatics.ModuleActionType.BY_DATE || string.IsNullOrEmpty(this.ModuleData.ModuleItems[i].ScheduleItem.DeactivationDateStr) || this.ModuleData.ModuleItems[i].ScheduleItem.DeactivationDate.Value <= now))
                    {
                        continue;
                    }

                    if( (this.ModuleData.ModuleItems[i].ScheduleItem.ExpirationAction != SharedModuleStatics.ModuleActionType.NEVER) 
                        && 
                        (this.ModuleData.ModuleItems[i].ScheduleItem.ExpirationAction != SharedModuleStatics.ModuleActionType.BY_DATE || string.IsNullOrEmpty(this.ModuleData.ModuleItems[i].ScheduleItem.ExpirationDateStr) || this.ModuleData.ModuleItems[i].ScheduleItem.ExpirationDate.Value <= now))
                    {
                        continue;
                    }

                    //This is a new activatable article
                    itemsToBeActivated.Add(this.ModuleData.ModuleItems[i]);
                }
            }

            return itemsToBeActivated;
        }

        protected List<ModuleItem> ModuleItemsToBeDeactivated()
        {
            List<ModuleItem> itemsToBeDeactivated = new List<ModuleItem>();

            //Check for module level deactivation criteria

            if (this.ModuleData.ExpiredOnDate != null || this.ModuleData.DeletedOnDate != null)
            {
                return itemsToBeDeactivated; //no items pass
            }

            //To work, module must meet deactivation action
            //   and it must be active

            DateTime now = DateTime.Now;
            for (int i = 0; i < this.ModuleData.ModuleItems.Count; i++)
            {
                if (SharedModuleStatics.State.ACTIVE == this.ModuleData.ModuleItems[i].State)
                {
                    if(    this.ModuleData.ModuleItems[i].ScheduleItem.DeactivationAction != SharedModuleStatics.ModuleActionType.NOW 
                       &&  (this.ModuleData.ModuleItems[i].ScheduleItem.DeactivationAction != SharedModuleStatics.ModuleActionType.BY_DATE || string.IsNullOrEmpty(this.ModuleData.ModuleItems[i].ScheduleItem.DeactivationDateStr) || ((DateTime)this.ModuleData.ModuleItems[i].ScheduleItem.DeactivationDate) >= now))
                    {
                        continue;
                    }

                    //This is a new deactivatable article; not yet UHR
                    itemsToBeDeactivated.Add(this.ModuleData.ModuleItems[i]);
                }
            }

            return itemsToBeDeactivated;
        }

        /// <summary>
        /// Using module item data, create a list of items that need expirating now.
        /// Note: for now, the expiration of modules is the list of valid modules with valid license is expired.
        /// </summary>
        /// <returns></returns>
        protected internal virtual List<ModuleItem> ModuleItemsToBeExpired()
        {
            List<ModuleItem> itemsToBeExpired = new List<ModuleItem>();

            //Check for module level expiration criteria

            if (this.ModuleData.ExpiredOnDate != null || this.ModuleData.DeletedOnDate != null)
            {
                return itemsToBeExpired; //no items pass
            }

            //To work, module must meet expiration action
            //   and it must not be in expired or terminal state (like Error)

            DateTime now = DateTime.Now;
            for (int i = 0; i < this.ModuleData.ModuleItems.Count; i++)
            {
                //Criteria for this state: Nothing.  All items are unconditionally expired at this point.

                //Criteria for other states
                if (SharedModuleStatics.State.EXPIRED != this.ModuleData.ModuleItems[i].State)
                {
                    if( LicenseIsValid           // don't consider expiration attributes of the schedule item
                        &&
                        ( this.ModuleData.ModuleItems[i].ScheduleItem.ExpirationAction != SharedModuleStatics.ModuleActionType.NOW
                        &&  (this.ModuleData.ModuleItems[i].ScheduleItem.ExpirationAction != SharedModuleStatics.ModuleActionType.BY_DATE || string.IsNullOrEmpty(this.ModuleData.ModuleItems[i].ScheduleItem.ExpirationDateStr) || ((DateTime)this.ModuleData.ModuleItems[i].ScheduleItem.ExpirationDate) >= now)
                        )
                      )
                    {
                        continue;
                    }

                    //This is a new expirable article; not yet UHR
                    itemsToBeExpired.Add(this.ModuleData.ModuleItems[i]);
                }

            }

            return itemsToBeExpired;
        }

        /// <summary>
        /// Using module item data, create a list of items that need deleting in their current state.  The caller will handle whether
        /// all module items are deleted at the end of this partial deletion and promote the module state to deleted.
        /// </summary>
        /// <returns></returns>
        protected List<ModuleItem> ModuleItemsToBeDeleted()
        {
            List<ModuleItem> itemsToBeDeleted = new List<ModuleItem>();

            //Check for module level expiration criteria

            if (this.ModuleData.DeletedOnDate != null)
            {
                return itemsToBeDeleted; //no items pass
            }

            for (int i = 0; i < this.ModuleData.ModuleItems.Count; i++)
            {
                //Criteria for other states
                //note: right now we are conservative... only expired can do, while in inactive/active states we expire them
                //only when explicitly update.  Basically, we want to have the old version of the module to be expired
                //and a new version of the module to be updated to deleted status
                if (SharedModuleStatics.State.EXPIRED == this.ModuleData.ModuleItems[i].State)
                {
                    itemsToBeDeleted.Add(this.ModuleData.ModuleItems[i]);
                }
            }

            return itemsToBeDeleted;
        }

        protected List<ModuleData> GetModulesWithMyTypeThatsActive()
        {
            List<ModuleData> mList;
            ModuleMgr.GetModuleDataCollByState(SharedModuleStatics.State.ACTIVE, this.ModuleData.ModuleType, out mList);
            return mList;
        }

        protected List<ModuleData> GetModuleWithMyMID()
        {
            List<ModuleData> mList;
            ModuleMgr.GetModuleCollByMID(this.ModuleData.MID, out mList);
            return mList;
        }

        /// <summary>
        /// This accessor that can be used to set a custom IPathAccessor within the module base;
        /// details module's context or getter method can be used to get it.
        /// </summary>
        protected internal IPathAccessor PathAccessor
        {
            get
            {
                if (null == mPathAccessor)
                {
                    mPathAccessor = new PathAccessorProxy();
                }

                return mPathAccessor;
            }
            set
            {
                mPathAccessor = value;
            }
        }

        internal ISoftwareManifestSupport SWManifestMgr
        {
            set { if (null != value) mSWManifestMgr = value; }
        }

        /// <summary>
        /// This accessor does a just-in-time initialize for module base to save time.
        /// Internal for testing
        /// </summary>
        internal string QualifedPlatformVerFileName
        {
            get
            {
                try
                {
                    if (null == mQualifedPlatformVerFileName)
                    {
                        if (Cfg.ValueExists(SharedModuleStatics.CFG_ROOT_KEY_MODULE_SETTINGS,
                            SharedModuleStatics.CFG_NAME_PLATFORM_VER_TOKEN_NAME))
                        {
                            mQualifedPlatformVerFileName = Cfg.GetString(
                                SharedModuleStatics.CFG_ROOT_KEY_MODULE_SETTINGS,
                                SharedModuleStatics.CFG_NAME_PLATFORM_VER_TOKEN_NAME,
                                "");

                            if (mQualifedPlatformVerFileName.Length > 0)
                            {
                                mQualifedPlatformVerFileName = PathAccessor.Qualify(mQualifedPlatformVerFileName);
                            }
                        }
                        else
                        {
                            mQualifedPlatformVerFileName = "";
                        }
                    }

                    return mQualifedPlatformVerFileName;
                }
                finally
                {
                    if (null == mQualifedPlatformVerFileName)
                    {
                        Log.LogErr("Failed to figure out the full path to platform ver file " +
                                    "is, or even if the module needs to update it.");
                        mQualifedPlatformVerFileName = "";
                    }
                }
            }
        }
    }
}
