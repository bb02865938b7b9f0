using System.IO;
using System.Linq;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.TaskEndManagement;
using Velneto.PM.Views.Network;
using Velneto.PM.Views.Setup;
using Velneto.RetailPlatform.Config;
using Xunit;

namespace Velneto.Tests
{
    // The kiosk's network setup screens (197) over a copy of its shipped system base.
    [Collection("SystemBase")]
    public class NetworkSetupTests
    {
        // The setup menu's network report button opens FormSetupNetworkViewConfig, whose report is ipconfig.exe /all:
        // no ipconfig.exe here, so the report stays empty; Previous returns to the setup menu. The Wi-Fi button shows
        // only with the Wifi device enabler, which the shipped kiosk lacks.
        static void NetworkViewConfig()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            TaskEndMonitor.TopLevelAction("MainMenuSetup");
            var menu = Assert.IsType<FormSetupMain>(SetupTests.ActiveView);
            var buttons = menu.Controls.OfType<WorkflowButtonCtrl>().ToList();
            Assert.False(buttons.Single(b => b.Name == "setupWifiButton").CanLaunchUIP());

            var reportButton = buttons.Single(b => b.Name == "setupNetworkViewConfigButton");
            Assert.True(reportButton.CanLaunchUIP());
            ((ILaunchUIP)reportButton.Controller).LaunchUIP();

            var report = Assert.IsType<FormSetupNetworkViewConfig>(SetupTests.ActiveView);
            Assert.IsType<FormSetupNetworkViewConfigController>(report.Controller);
            var list = (System.Windows.Forms.ListBox)report.Controls.Find("LogFilelistBox", true).Single();
            Assert.Empty(list.Items);

            report.HandlePrevious();
            Assert.IsType<FormSetupMain>(SetupTests.ActiveView);
        }

        [Fact]
        public void SetupMenuOpensTheNetworkReportAndPreviousReturns()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(NetworkViewConfig));
        }
    }
}
