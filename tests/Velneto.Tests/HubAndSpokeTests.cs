using System.IO;
using System.Linq;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.TaskEndManagement;
using Velneto.PM.Views.HubAndSpoke;
using Velneto.PM.Views.Setup;
using Velneto.RetailPlatform.Config;
using Xunit;

namespace Velneto.Tests
{
    // Hub and spoke (issue 17: 130/062): the setup screen that makes this kiosk a spoke of a hub store, over a copy of
    // the kiosk's shipped system base, as SetupTests runs setup.
    [Collection("SystemBase")]
    public class HubAndSpokeTests
    {
        static FormHubAndSpokeSetup OpenFromSetupMenu()
        {
            var menu = Assert.IsType<FormSetupMain>(SetupTests.ActiveView);
            var button = menu.Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "setupHubAndSpokeButton");
            Assert.True(button.CanLaunchUIP());
            ((ILaunchUIP)button.Controller).LaunchUIP();
            var screen = Assert.IsType<FormHubAndSpokeSetup>(SetupTests.ActiveView);
            GuiControlsTests.AssertScreenKeysResolve(screen);
            return screen;
        }

        // The setup menu's hub and spoke button opens the screen (no hub set, hub printing off); Previous returns to the
        // menu. The IDs typed are checked against the hub directory: a store the directory lacks or an empty retailer is
        // refused; a known store is accepted, and saving keeps its IDs and address in the HubSettings set.
        static void HubIdentity()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            TaskEndMonitor.TopLevelAction("MainMenuSetup");
            var screen = OpenFromSetupMenu();
            var controller = (FormHubAndSpokeSetup.IController)screen.Controller;
            Assert.Equal("", controller.GetHUBRetailerID());
            Assert.Equal("", controller.LoadAddress());
            Assert.False(controller.GetSpokeState());
            screen.HandlePrevious();
            Assert.IsType<FormSetupMain>(SetupTests.ActiveView);

            Cfg.SetString(@"HubSettings\Directory\R100", "Name", "Hub retailer");
            Cfg.SetString(@"HubSettings\Directory\R100\S7", "AddressLine1", "1 Hub Street");
            Cfg.SetString(@"HubSettings\Directory\R100\S7", "City", "Springfield");
            screen = OpenFromSetupMenu();
            controller = (FormHubAndSpokeSetup.IController)screen.Controller;
            Assert.Equal("Setup.HubAndSpoke.UNRECOGNIZED_STORE_ID", controller.FetchHubInfoSuccess("R100", "S8"));
            Assert.Equal("Setup.HubAndSpoke.INVALID_RETAILER_ID", controller.FetchHubInfoSuccess("", "S7"));
            Assert.Equal("SUCCESS", controller.FetchHubInfoSuccess("R100", "S7"));
            Assert.Contains("1 Hub Street", controller.GetHubStoreData("R100"));
            controller.SaveHUBStoreData("R100", "S7");

            Assert.Equal("S7", controller.GetHUBStoreID());
            Assert.Contains("Springfield", controller.LoadAddress());
            var file = File.ReadAllText(Path.Combine(PathAccessor.Qualify("{config}"), "sets", "HubSettings.xml"));
            Assert.Contains("R100", file);
            Assert.Contains("1 Hub Street", file);
        }

        [Fact]
        public void SetupMenuOpensTheHubAndSpokeScreenWhichKeepsAHubStoreOfTheDirectory()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(HubIdentity));
        }
    }
}
