using System.IO;
using System.Linq;
using System.Xml;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.TaskEndManagement;
using Velneto.PM.Views.Setup;
using Velneto.RetailPlatform.Config;
using Xunit;

namespace Velneto.Tests
{
    // The retailer info setup screen, over a copy of the shipped system base as in SetupTests.
    [Collection("SystemBase")]
    public class SetupRetailerInfoTests
    {
        // The setup menu's retailer info button opens the retailer info screen with the fields of the shipped
        // RetailerSettings set; a new store name typed into its first field and saved is written to the
        // RetailerSettingsValues set's file, and the screen returns to the setup menu.
        static void RetailerInfoSetup()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            TaskEndMonitor.TopLevelAction("MainMenuSetup");
            var menu = Assert.IsType<FormSetupMain>(SetupTests.ActiveView);
            var button = menu.Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "setupRetailerInfoButton");
            ((ILaunchUIP)button.Controller).LaunchUIP();

            var screen = Assert.IsType<FormSetupRetailerInfo>(SetupTests.ActiveView);
            GuiControlsTests.AssertScreenKeysResolve(screen);
            var storeName = FindControl<System.Windows.Forms.TextBox>(screen, "data0");
            Assert.Equal("Velneto Photo Store", storeName.Text);
            storeName.Text = "Corner Photo";
            screen.HandleAction();

            Assert.IsType<FormSetupMain>(SetupTests.ActiveView);
            var file = new XmlDocument();
            file.Load(Path.Combine(PathAccessor.Qualify("{config}"), "sets", "RetailerSettingsValues.xml"));
            Assert.Equal("Corner Photo", file.SelectSingleNode("//Key[@Name='RetailerInfo']/Value[@Name='StoreName']").InnerText);
        }

        static T FindControl<T>(System.Windows.Forms.Control parent, string name) where T : System.Windows.Forms.Control
        {
            return parent.Controls.Find(name, true).OfType<T>().Single();
        }

        [Fact]
        public void RetailerInfoScreenSavesTheNewStoreName()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(RetailerInfoSetup));
        }
    }
}
