using System.Collections.Generic;

namespace Velneto.RetailPlatform.ModuleMgmt
{
    public interface IModule
    {
        ModuleData ModuleData { get; set; }

        SharedModuleStatics.State State { get; }

        // call this when free form access control has already happened....otherwise uses type checks against install mechanism for access control
        void Load();

        void Load(SoftwareManifest.InstallMechanism installMechanism, string installMediaName);

        void Deactivate(out bool bReboot);

        void Expire(out bool bReboot);

        void Delete(out bool bReboot);

        bool DeactivateModuleItems(out bool bReboot, List<ModuleItem> moduleItemsToBeDeactivated);

        bool ExpireModuleItems(out bool bReboot, List<ModuleItem> moduleItemsToBeExpired);

        bool DeleteModuleItems(out bool bReboot, List<ModuleItem> moduleItemsToBeDeleted);
        
        // used by Update when checking for items to activate
        bool TryActivate(out bool bReboot);

        // used by Update when checking for items to deactivate
        bool TryDeactivate(out bool bReboot);

        // used by Update when checking for items to expire
        bool TryExpire(out bool bReboot);

        // used by Update when checking for items to delete
        bool TryDelete(out bool bReboot);

        // used by Update when checking for items to update
        void Reload();

        // used by second Reloads/Updates to get a module license for module
        void GetLicenseOnLoad(List<ModuleData> matchesOnMID);

        bool LicenseIsValid { get; }

        // A string that represents the destination directory that this module would be loaded to 
        // This is an interface so we can have flexibility in how modules decide how the module folder is actually named
        string QualifiedLoadDestPath { get; }

    }
}
