using System.Collections.Generic;


namespace Velneto.RetailPlatform.ModuleMgmt
{
    public interface IModuleMgr
    {
        void ModuleHasBeenLoaded(ModuleData moduleData); // use when module is loaded outside of module mgmt subsystem

        void ModuleHasBeenDeleted(string moduleUniqueID); // use when module is deleted outside of module mgmt subsystem

        // use when you do your own settings update and need associated internal data....don't use when locking multiple mgrs with multiple getters and multiple setters to retrieve and subsequently update....use update function for that
        void GetIModuleCollByState(SharedModuleStatics.State stateFilter, string moduleTypeFilter, out List<IModule> matchingIModules);

        // same as above but returns module data instead of IModules...don't use to modify then update without locking Mgrs for multiple retrieve and update operations
        void GetModuleDataCollByState(SharedModuleStatics.State stateFilter, string moduleTypeFilter, out List<ModuleData> matchingModuleDatas);

        // $ used for cleaning pre module mgmt modules, imports and ...
        void GetModuleCollByMID(string moduleID, out List<ModuleData> matchingModuleDatas);

        // used by some plugin modules that the base module works with
        ModuleData GetModuleData(string uniqueID);

        bool TryActivate(string moduleUniqueID, out bool bRebootNeeded);

        // an additional flag on the update gets set that Delete needs to be called....the supports what is essentially a mark for delete
        // thus, when update is called, Deletes performed...then Loads, in core.
        
        void Delete(string moduleUniqueID, out bool bReboot);

        // bulk steps...update all by type since you can't ever update only one module, you always have to update all of the modules
        // this will do loads and all the lifecycle bits
        void Update(out bool bReboot);
        
        // $ related to Cleaning and other special purpose operations...not member of get/set procedural implementation when passu2 or passu2' style restructuring imminent
        // helper that should be used to find modules of that type and those of that type only
        void Update(string moduleType, out bool bReboot);

        // $ related to Cleaning and other special purpose operations...not member of get/set procedural implementation when passu2 or passu2' style restructuring imminent
        // method to cause mgr to load - in case some module got deleted and you need to get it....or if you just want to call reload...will reload for given module type, or if module type not given, will load all manageable/managed modules
        bool Reload(string moduleType = null );

        // an alternative to Reload, this method just lets the module Mgr know that something has changed
        // and should be read again, so it can be dispatched (see method ConfigCallbackRefresh in code).
        void Refresh();
        
        void SetDeleteInterProcessTriggerIsEnabled(bool value);
    }
}
