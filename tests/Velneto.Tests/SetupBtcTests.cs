using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.TaskEndManagement;
using Velneto.PM.Views.Setup;
using Velneto.RetailPlatform.Config;
using Xunit;

namespace Velneto.Tests
{
    // The behind-the-counter thermal print products setup (184) of the kiosk's setup menu, over a copy of the
    // shipped system base.
    [Collection("SystemBase")]
    public class SetupBtcTests
    {
        // The setup menu's BTC thermal print products button is offered only while a thermal destination is enabled (none
        // in the shipped database); launched, it opens FormSetupPrintProductsXL with the BTC controller, whose Save writes
        // the BTC thermal settings (the panoramic default size it shows) and returns to the setup menu.
        static void BtcThermalPrintProductsSetup()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            using (var answerer = new Timer { Interval = 200 })
            {
                answerer.Tick += (s, e) =>
                {
                    foreach (var box in Application.OpenForms.OfType<KioskMessageBox>().ToArray())
                        box.Close();
                };
                answerer.Start();

                TaskEndMonitor.TopLevelAction("MainMenuSetup");
                var menu = Assert.IsType<FormSetupMain>(SetupTests.ActiveView);
                var button = menu.Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "setupBtcThermalPrintProductsButton");
                Assert.False(button.CanLaunchUIP());
                ((ILaunchUIP)button.Controller).LaunchUIP();

                var screen = Assert.IsType<FormSetupPrintProductsXL>(SetupTests.ActiveView);
                Assert.IsType<Velneto.PM.Views.Btc.FormSetupBtcThermalPrintProductsController>(screen.Controller);
                Assert.Null(Cfg.GetString(@"BtcSettingsValues\Thermal", "PanoramicPrintProductsSizeDefault", null));
                screen.HandleAction();
                Assert.IsType<FormSetupMain>(SetupTests.ActiveView);
                Assert.Equal("None", Cfg.GetString(@"BtcSettingsValues\Thermal", "PanoramicPrintProductsSizeDefault", null));
            }
        }

        [Fact]
        public void SetupMenuOpensTheBtcThermalPrintProductsScreenWhoseSaveWritesTheBtcSettings()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(BtcThermalPrintProductsSetup));
        }
    }
}
