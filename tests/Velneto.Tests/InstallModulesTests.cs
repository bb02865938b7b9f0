/*
 * Drives the setup menu's Install Modules workflow against a throwaway media folder. ModuleMedia
 * writes that folder. InstallFromMedia puts its path into the insert screen's task session under
 * module-install-dir before navigating, so the install screen lists from it. It then starts the
 * install and pumps messages until InstallCompleted fires. Last, it checks the failed row, the
 * result label and the way back to the setup menu.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Common.Session;
using Velneto.PM.TaskEndManagement;
using Velneto.PM.Views.InstallModules;
using Velneto.PM.Views.Setup;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.ModuleMgmt;
using Xunit;

namespace Velneto.Tests
{
    // Install modules (026): the setup menu's Install Modules button opens the insert media screen; Continue there, with
    // the module media found, leads to the install screen, which lists the modules of the media; Install loads them on
    // the controller's thread, and a module that breaks the load rules (module data without its SequenceID) is not
    // loaded: its row shows the text that sets/ModuleInstallErrorMap.xml gives its reason, and Continue returns to the
    // setup menu.
    [Collection("SystemBase")]
    public class InstallModulesTests
    {
        static string ModuleMedia()
        {
            // A new Guid per call keeps runs from sharing or overwriting a media folder.
            string media = Path.Combine(Path.GetTempPath(), "modmedia-" + Guid.NewGuid().ToString("N"));
            // The subfolder name matches the module's ContentFolder value, which is also the key
            // later asserted absent from ModuleMgr.
            string folder = Path.Combine(media, "GiftMID 1.0");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "ModuleData.xml"),
                "<Configuration><Value Name=\"ModuleID\">GiftMID</Value><Value Name=\"UIName\">Gift catalog</Value><Value Name=\"ModuleType\">GiftCatalogModuleType</Value>" +
                "<Value Name=\"VersionNumber\">1.0</Value><Key Name=\"ModuleItems\"><Key Name=\"Item\">" +
                "<Value Name=\"State\">INACTIVE</Value><Value Name=\"ContentFolder\">GiftMID 1.0</Value><Value Name=\"ActivationAction\">NOW</Value>" +
                "<Value Name=\"DeactivationAction\">NEVER</Value><Value Name=\"ExpirationAction\">NEVER</Value></Key></Key></Configuration>");
            File.WriteAllText(Path.Combine(folder, "PhotoGiftingCatalog.xml"), "<PhotoGiftingCatalog />");
            return media;
        }

        static void InstallFromMedia()
        {
            // UIP configuration is loaded from the config folder before any workflow button can
            // launch a UIP task.
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            TaskEndMonitor.TopLevelAction("MainMenuSetup");
            var menu = Assert.IsType<FormSetupMain>(SetupTests.ActiveView);
            var button = menu.Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "setupInstallModulesButton");
            ((ILaunchUIP)button.Controller).LaunchUIP();
            var insert = Assert.IsType<FormInsertModuleMediaController>(Assert.IsType<FormInsertModuleMedia>(SetupTests.ActiveView).Controller);

            // the media found (the drive search asks kernel32): the task session names its folder
            string media = ModuleMedia();
            // The manager may hold no session for this task yet, so one is created under the same
            // task id for the state write below.
            ISession session = SessionManager.Instance.GetTaskSession(insert.State.TaskId) ?? SessionDAL.CreateSession(insert.State.TaskId);
            ((Hashtable)session.GetBusinessObject("session-state"))["module-install-dir"] = media;
            insert.NavigateToInstall();

            var form = Assert.IsType<FormInstallModules>(SetupTests.ActiveView);
            var controller = (FormInstallModules.IController)form.Controller;
            // One installable is expected, because the media holds a single module folder.
            Assert.Equal(1, controller.NumOfInstallables);
            Assert.Equal("Gift catalog", ((TransparentLabel)form.Controls["name0"]).Text);
            Assert.Equal("FormInstallModules.Waiting", ((TransparentLabel)form.Controls["status0"]).DatabaseKey);

            bool done = false, successful = true;
            // The handler records the outcome flag; the reboot flag is ignored here.
            controller.InstallCompleted += (ok, reboot) => { done = true; successful = ok; };
            controller.LetsInstallModules();
            // Waits at most 500 × 20 ms, about 10 s, and DoEvents lets the completion reach this
            // thread.
            for (int i = 0; i < 500 && !done; i++)
            {
                System.Windows.Forms.Application.DoEvents();
                Thread.Sleep(20);
            }
            // One more pass handles messages still queued after the event, so the labels read next
            // are up to date.
            System.Windows.Forms.Application.DoEvents();
            Assert.True(done);
            Assert.False(successful);
            Assert.Equal(SharedModuleStatics.ModuleExceptionReason.INVALID_MODULE_DATA, controller.GetModuleStatus(0).ModStatus);
            Assert.Equal("FormInstallModules.INVALID_MODULE_DATA", ((TransparentLabel)form.Controls["status0"]).DatabaseKey);
            Assert.Equal("FormInstallModules.InstallFailed", ((TransparentLabel)form.Controls["resultLabel"]).DatabaseKey);
            // The module must be absent after the failed load, not half-registered.
            Assert.Null(ModuleMgr.GetModuleData("GiftMID 1.0"));
            Assert.True(form.Controls["ContinueBtn"].Visible);

            controller.NavigateContinue();
            Assert.IsType<FormSetupMain>(SetupTests.ActiveView);
            // Cleanup runs only if every assertion passed, and an IOException from files still in
            // use is ignored.
            try { Directory.Delete(media, true); } catch (IOException) { }
        }

        [Fact]
        public void InstallModulesListsTheModulesOfTheMediaAndShowsWhyOneIsNotLoaded()
        {
            // A fresh AppDomain isolates the static setup and session state that the workflow
            // changes.
            SetupTests.InFreshDomain(() => SetupTests.Run(InstallFromMedia));
        }
    }
}
