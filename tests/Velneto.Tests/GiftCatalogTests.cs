/*
 * Lays out a module folder by hand and then drives the module through activation and deactivation.
 * Its ModuleData.xml names the module ID, the gift catalog type and one inactive item whose
 * content folder holds a catalog file and one image. The module is found through ModuleMgr. After
 * activation the test checks that the catalog text reached the kiosk's catalog file, that the
 * images folder came along, and that an installed marker file was written. After deactivation the
 * catalog folder must hold no entries at all. The body runs in a fresh domain through SetupTests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Velneto.PM.ModuleSupport.GiftCatalogModule;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ModuleMgmt;
using Xunit;

namespace Velneto.Tests
{
    // The gift catalog module (060): a module of type GiftCatalogModuleType (ModuleDictionary) installs the photo-gifting
    // catalog of its content folder (CatalogManager) into the kiosk's catalog folder when it is activated, and removes it
    // when it is deactivated.
    [Collection("SystemBase")]
    public class GiftCatalogTests
    {
        // (the module's content folder is named from the folder of the Modules set, ModuleData.QualifiedFolderIAmIn)
        static void ActivateAndDeactivate()
        {
            // The folder's name, GiftMID 1.0, is the one the item's ContentFolder value below
            // starts with.
            string folder = Path.Combine(Environment.GetEnvironmentVariable("SYSTEMBASE"), "config", "modules", "GiftMID 1.0");
            Directory.CreateDirectory(Path.Combine(folder, "content", "images"));
            File.WriteAllText(Path.Combine(folder, "ModuleData.xml"),
                "<Configuration><Value Name=\"ModuleID\">GiftMID</Value><Value Name=\"ModuleType\">GiftCatalogModuleType</Value>" +
                "<Value Name=\"VersionNumber\">1.0</Value><Key Name=\"ModuleItems\"><Key Name=\"Item\">" +
                "<Value Name=\"State\">INACTIVE</Value><Value Name=\"ContentFolder\">GiftMID 1.0\\content</Value><Value Name=\"ActivationAction\">NOW</Value>" +
                "<Value Name=\"DeactivationAction\">NEVER</Value><Value Name=\"ExpirationAction\">NEVER</Value></Key></Key></Configuration>");
            File.WriteAllText(Path.Combine(folder, "content", "PhotoGiftingCatalog.xml"), "<PhotoGiftingCatalog />");
            File.WriteAllText(Path.Combine(folder, "content", "images", "mug.jpg"), "jpg");

            List<ModuleData> modules;
            // ALL_STATES lets the INACTIVE item be found; the Single that follows fails if any
            // other module of this type is present.
            ModuleMgr.GetModuleDataCollByState(SharedModuleStatics.ALL_STATES, GiftCatalogModule.MY_TYPE, out modules);
            IModule module = Assert.IsType<GiftCatalogModule>(Assert.Single(modules).IModule);

            bool reboot;
            // Activation must both succeed and ask for a reboot.
            Assert.True(module.TryActivate(out reboot));
            Assert.True(reboot);
            string catalog = PathAccessor.Qualify("{PhotoGiftingCatalogPath}");
            // The installed catalog must match the module's catalog text exactly.
            Assert.Equal("<PhotoGiftingCatalog />", File.ReadAllText(PathAccessor.Qualify("{PhotoGiftingCatalog}")));
            Assert.True(File.Exists(Path.Combine(catalog, "images", "mug.jpg")));
            Assert.True(File.Exists(Path.Combine(catalog, GiftCatalogModule.MODULE_INSTALLED_FILENAME)));

            // The reboot flag from deactivation is not checked; only the emptied folder is.
            module.Deactivate(out reboot);
            // Empty covers the copied images and the installed marker file as well as the catalog.
            Assert.Empty(Directory.GetFileSystemEntries(catalog));
        }

        [Fact]
        public void AnActivatedGiftCatalogModuleInstallsItsCatalogAndDeactivatingRemovesIt()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(ActivateAndDeactivate));
        }
    }
}
