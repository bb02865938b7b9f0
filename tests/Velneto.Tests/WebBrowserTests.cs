using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.TaskEndManagement;
using Velneto.PM.Views.OrderManagement;
using Velneto.PM.Views.Setup;
using Velneto.PM.WebBrowser;
using Velneto.RetailPlatform.Chromium.Winform;
using Velneto.RetailPlatform.Config;
using Xunit;

namespace Velneto.Tests
{
    // The kiosk's web pages (221 web browser controller, 200 host order tracker) over a copy of the shipped system base.
    [Collection("SystemBase")]
    public class WebBrowserTests
    {
        // On a kiosk registered with Net2Retail (the shipped one is not), the setup menu shows the Order Tracker button,
        // which opens the host order tracker; its browser gets the tracker's address (sets/OrderTrackerPrivate.xml) with
        // the store in its query (retailer, country, the kiosk number without its K and dashes, store), and its Done
        // (Action) goes back to the setup menu.
        static void HostOrderTrackerFromSetup()
        {
            var config = Path.Combine(Environment.GetEnvironmentVariable("SYSTEMBASE"), "config");
            File.WriteAllText(Path.Combine(config, "sets", "Net2RetailDynamic.xml"),
                "<Configuration>\n  <Value Name=\"IsRegistered\">true</Value>\n" +
                "  <Key Name=\"Identity\"><Value Name=\"RetailerID\">R1</Value><Value Name=\"StoreID\">S9</Value></Key>\n</Configuration>\n");
            var master = Path.Combine(config, "master.xml");
            File.WriteAllText(master, File.ReadAllText(master).Replace("</MasterConfig>",
                "  <ConfigSetDef Name=\"Net2RetailDynamic\" SetType=\"Xml\" Location=\"{config}\\sets\\Net2RetailDynamic.xml\" Access=\"Full\" />\n</MasterConfig>"));

            Assert.True(Cfg.SetString(@"RetailerSettingsValues\Kiosk", "Knumber", "K-123-45"));

            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(config, "uip.xml"));
            TaskEndMonitor.TopLevelAction("MainMenuSetup");
            var menu = Assert.IsType<FormSetupMain>(SetupTests.ActiveView);
            var button = menu.Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "setupHostOrderTrackerButton");
            Assert.True(button.CanLaunchUIP());
            ((ILaunchUIP)button.Controller).LaunchUIP();

            var tracker = Assert.IsType<FormHostOrderTracker>(SetupTests.ActiveView);
            var browser = Assert.IsType<BrowserPanel>(((IWebBrowserForm)tracker).WebControl);
            for (int i = 0; i < 400 && browser.Address == null; i++)
            {
                Application.DoEvents();
                Thread.Sleep(25);
            }
            Assert.Equal("http://localhost:8783/ordertracker?retailer=R1&country=USA&device_id=12345&retailer_store_id=S9", browser.Address);

            tracker.HandleAction();
            Assert.IsType<FormSetupMain>(SetupTests.ActiveView);
        }

        [Fact]
        public void SetupMenuOpensTheHostOrderTrackerOfARegisteredKiosk()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(HostOrderTrackerFromSetup));
        }
    }
}
