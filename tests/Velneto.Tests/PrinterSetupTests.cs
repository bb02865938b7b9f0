using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.DPS.Admin.Printers;
using Velneto.PM.TaskEndManagement;
using Velneto.PM.Views.Printer;
using Velneto.PM.Views.Setup;
using Velneto.PM.Views.Setup2100;
using Velneto.RetailPlatform.Config;
using Xunit;

namespace Velneto.Tests
{
    // The kiosk's printer setup over a copy of its shipped system base, each test in a fresh AppDomain.
    [Collection("SystemBase")]
    public class PrinterSetupTests
    {
        // The setup menu's DL2100 printer button (offered with the application enabler 2100DeviceSetup, off in the
        // shipped kiosk) opens the DL2100 printer setup; its colour adjust opens the colour adjust screen, which returns
        // to it, and its Previous returns to the setup menu.
        static void DL2100PrinterSetup()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            TaskEndMonitor.TopLevelAction("MainMenuSetup");
            var menu = Assert.IsType<FormSetupMain>(SetupTests.ActiveView);
            var button = menu.Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "setupDL2100Button");
            Assert.False(button.CanLaunchUIP());
            ((ILaunchUIP)button.Controller).LaunchUIP();

            var printer = Assert.IsType<FormSetupDL2100Main>(SetupTests.ActiveView);
            var controller = Assert.IsType<FormSetupDL2100MainController>(printer.Controller);
            controller.doColorAdjust();
            var colour = Assert.IsType<FormSetupPrinterColorAdjust>(SetupTests.ActiveView);
            ((KioskFormController)colour.Controller).Navigator.Navigate("previous");
            Assert.IsType<FormSetupDL2100Main>(SetupTests.ActiveView);

            controller.Navigator.Navigate("previous");
            Assert.IsType<FormSetupMain>(SetupTests.ActiveView);
        }

        [Fact]
        public void DL2100PrinterSetupIsReachedFromTheSetupMenuAndReturnsToIt()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(DL2100PrinterSetup));
        }

        // The setup menu's printer setup button (087 SetupPrintersButtonController) is offered only on a kiosk with a
        // base cabinet (none shipped); launched, it opens the printer setup, whose colour adjust returns to it and whose
        // Previous returns to the setup menu.
        static void PrinterSetupMain()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            TaskEndMonitor.TopLevelAction("MainMenuSetup");
            var button = Assert.IsType<FormSetupMain>(SetupTests.ActiveView).Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "setupPrintersButton");
            Assert.False(button.CanLaunchUIP());
            ((ILaunchUIP)button.Controller).LaunchUIP();

            var controller = Assert.IsType<FormSetupPrinterMainController>(Assert.IsType<FormSetupPrinterMain>(SetupTests.ActiveView).Controller);
            Assert.Equal("6800", controller.PrinterModel);
            controller.doColorAdjust();
            var colour = Assert.IsType<FormSetupPrinterColorAdjust>(SetupTests.ActiveView);
            ((KioskFormController)colour.Controller).Navigator.Navigate("previous");
            Assert.IsType<FormSetupPrinterMain>(SetupTests.ActiveView);
            controller.Navigator.Navigate("previous");
            Assert.IsType<FormSetupMain>(SetupTests.ActiveView);
        }

        [Fact]
        public void PrinterSetupIsReachedFromTheSetupMenuAndReturnsToIt()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(PrinterSetupMain));
        }

        // The printer setup's calibration (185) prints the calibration target first: with no printer here (its HOP printer
        // device) the print's order can't be made, the printer is reported not ready and the calibration returns to the
        // printer setup.
        static void PrinterCalibration()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            var seen = new System.Collections.Generic.List<string>();
            using (var answerer = new Timer { Interval = 200 })
            {
                answerer.Tick += (s, e) =>
                {
                    foreach (var box in Application.OpenForms.OfType<KioskMessageBox>().ToArray())
                    {
                        seen.Add(box.MessageDatabaseKey);
                        box.Close();
                    }
                };
                answerer.Start();

                TaskEndMonitor.TopLevelAction("MainMenuSetup");
                ((ILaunchUIP)((Control)SetupTests.ActiveView).Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "setupPrintersButton").Controller).LaunchUIP();
                ((FormSetupPrinterMainController)Assert.IsType<FormSetupPrinterMain>(SetupTests.ActiveView).Controller).doCalibration();
                Assert.IsType<FormSetupPrinterMain>(SetupTests.ActiveView);
                Assert.Contains("PrinterSetup.MessageCalPrinterNotReady", seen);
            }
        }

        [Fact]
        public void PrinterCalibrationWhosePrintDoesNotStartReturnsToThePrinterSetup()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(PrinterCalibration));
        }

        // The printer setup's test print (087 FormSetupTestPrint with FormSetupTestPrintController): the wait for the print
        // server to go idle ends (its work message's async-complete, from the order status collection); then the simple print
        // service makes the test print's order, which fails here (the printer's logical name and test target come from its
        // HOP printer device and its setup, none in the kiosk's devices), and the screen reports the failed print and returns
        // to the printer setup.
        static void PrinterTestPrint()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            var seen = new System.Collections.Generic.List<string>();
            using (var answerer = new Timer { Interval = 200 })
            {
                answerer.Tick += (s, e) =>
                {
                    foreach (var box in Application.OpenForms.OfType<KioskMessageBox>().ToArray())
                    {
                        seen.Add(box.MessageDatabaseKey);
                        box.Close();
                    }
                };
                answerer.Start();

                TaskEndMonitor.TopLevelAction("MainMenuSetup");
                ((ILaunchUIP)((Control)SetupTests.ActiveView).Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "setupPrintersButton").Controller).LaunchUIP();
                ((FormSetupPrinterMainController)Assert.IsType<FormSetupPrinterMain>(SetupTests.ActiveView).Controller).doTestPrint();
                CheckoutTests.Pump(() => seen.Count > 0 && SetupTests.ActiveView is FormSetupPrinterMain);
                Assert.Equal(new[] { "PrinterSetup.MessagePrintFail" }, seen);
            }
        }

        [Fact]
        public void PrinterTestPrintPassesThePrintServersWaitAndReportsItsResult()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(PrinterTestPrint));
        }

        // The DL2100 setup's network connection opens the network device screen (152) for the DL2100; its manual
        // configuration opens the typed-address screen; each one's Cancel returns to the screen before.
        static void DL2100NetworkDevice()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            TaskEndMonitor.TopLevelAction("MainMenuSetup");
            var menu = Assert.IsType<FormSetupMain>(SetupTests.ActiveView);
            ((ILaunchUIP)menu.Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "setupDL2100Button").Controller).LaunchUIP();
            var printer = Assert.IsType<FormSetupDL2100Main>(SetupTests.ActiveView);
            ((FormSetupDL2100MainController)printer.Controller).doNetworkConnection();

            var device = Assert.IsType<FormSetupNetworkDevice>(SetupTests.ActiveView);
            var controller = (FormSetupNetworkDevice.IController)device.Controller;
            Assert.Equal("KODAKDL2100PRINTER", controller.PrinterType);
            controller.ManualConfigBtnClicked();
            var manual = Assert.IsType<FormSetupManualNetworkDevice>(SetupTests.ActiveView);
            ((FormSetupManualNetworkDevice.IController)manual.Controller).CancelBtnClicked();
            device = Assert.IsType<FormSetupNetworkDevice>(SetupTests.ActiveView);
            ((FormSetupNetworkDevice.IController)device.Controller).CancelBtnClicked();
            Assert.IsType<FormSetupDL2100Main>(SetupTests.ActiveView);
        }

        [Fact]
        public void DL2100NetworkDeviceScreensAreReachedFromThePrinterSetupAndReturn()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(DL2100NetworkDevice));
        }

        // A physical printer of the HOP configuration made with its three default logical printers gives each a GUID of
        // its own, so that a lookup by GUID finds one of them.
        [Fact]
        public void PhysicalPrinterDefaultLogicalPrintersHaveGuidsOfTheirOwn()
        {
            var guids = new global::HopXML.PhysicalPrinter().logicalPrinters.Select(lp => lp.logicalPrinterGuid).ToArray();
            Assert.Equal(3, guids.Length);
            Assert.Equal(3, guids.Distinct().Count());
        }
    }
}
