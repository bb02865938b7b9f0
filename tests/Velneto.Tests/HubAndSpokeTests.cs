using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.TaskEndManagement;
using Velneto.PM.Views.HubAndSpoke;
using Velneto.PM.Views.Keyboards;
using Velneto.PM.Views.Setup;
using Velneto.RetailPlatform.Config;
using Xunit;

namespace Velneto.Tests
{
    // Hub and spoke (130/062): the setup screen that makes this kiosk a spoke of a hub store, over a copy of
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

        // The screen's retailer ID keyboard button opens the classic text entry dialog: it lies within the kiosk's
        // 1024x768 screen with no missing graphic or text; the keys of the given names or texts are tapped on it.
        static void TypeRetailerID(FormHubAndSpokeSetup screen, params string[] keys)
        {
            Exception failure = null;
            int ticks = 0;
            using (var typist = new Timer { Interval = 200 })
            {
                typist.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.OfType<DialogTextEntry>().FirstOrDefault(d => d.Visible);
                    if (dialog == null || dialog.Location.IsEmpty && ++ticks < 25)   // placed once activated
                        return;
                    typist.Stop();
                    try
                    {
                        var shown = dialog.Controls.OfType<KeyButton>().Where(key => key.Visible).ToArray();
                        Assert.All(shown, key => Assert.True(new Rectangle(0, 0, 1024, 768).Contains(new Rectangle(dialog.Location + (Size)key.Location, key.Size)), key.Name));
                        GuiControlsTests.AssertScreenKeysResolve(dialog);
                        foreach (var name in keys)
                            KioskScreensTests.Click(shown.First(key => key.Name == name || key.Text == name));
                    }
                    catch (Exception ex) { failure = ex; dialog.Close(); }
                };
                typist.Start();
                KioskScreensTests.Click(screen.Controls.Find("keyboardButton", true).Single());
            }
            Assert.Null(failure);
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
            // the retailer ID typed on the keyboard reaches the screen; Cancel leaves the keyboard, the ID kept
            TypeRetailerID(screen, "keyCapsLock", "R", "keyCapsLock", "1", "0", "0", "keyEnterButton");
            Assert.Equal("R100", screen.Controls.Find("hubRetailerID", true).Single().Text);
            TypeRetailerID(screen, "9", "keyCancelButton");
            Assert.Equal("R100", screen.Controls.Find("hubRetailerID", true).Single().Text);
            Assert.Equal("Setup.HubAndSpoke.UNRECOGNIZED_STORE_ID", controller.FetchHubInfoSuccess("R100", "S8"));
            Assert.Equal("Setup.HubAndSpoke.INVALID_RETAILER_ID", controller.FetchHubInfoSuccess("", "S7"));
            Assert.Equal("SUCCESS", controller.FetchHubInfoSuccess("R100", "S7"));
            Assert.Contains("1 Hub Street", controller.GetHubStoreData("R100"));
            controller.SaveHUBStoreData("R100", "S7");

            Assert.Equal("S7", controller.GetHUBStoreID());
            Assert.Contains("Springfield", controller.LoadAddress());
            // a failed fetch, then saving the same IDs, keeps the saved address
            Assert.Equal("Setup.HubAndSpoke.UNRECOGNIZED_STORE_ID", controller.FetchHubInfoSuccess("R100", "S8"));
            controller.SaveHUBStoreData("R100", "S7");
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
