using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.DeviceManager;
using Xunit;

namespace Velneto.Tests
{
    // Checkout's rerouting of local prints (188): the Prints task of the shipped uip.xml over a copy of the
    // shipped system base (sets/OrderRerouting.xml).
    [Collection("SystemBase")]
    public class OrderReroutingTests
    {
        // With rerouting on and the Local destination rerouting to Lab from 3 prints, the order summary's checkout of
        // 3 prints at Local and one at Kiosk goes through the check and the reroute on to the order and the thanks
        // screen: the Local prints now go to Lab, the Kiosk print stays.
        static void CheckoutReroutesTheLocalPrintsPastTheirThreshold()
        {
            Application.DoEvents();
            DeviceManager.Instance.InitDevices();
            Assert.True(Cfg.SetBool("OrderRerouting", "Enabled", true));
            Assert.True(Cfg.SetBool("OrderRerouting", "NotifyCustomerOnPrintThresholdReroute", false));
            Assert.True(Cfg.SetString(@"OrderRerouting\Destinations\Local", "RerouteTo", "Lab"));
            Assert.True(Cfg.SetInt(@"OrderRerouting\Destinations\Local", "PrintThreshold", 3));
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            Guid taskId = Guid.NewGuid();
            State state = StateFactory.Load("Prints", taskId);
            ISession session = SessionDAL.CreateSession(taskId);
            var mike = (MIKE)session.GetBusinessObject("mike");
            IProductInstance local = mike.CreateProduct("4x6", "Local", "Thermal", "Prints");
            mike.AddProduct(local);
            local.Quantity = 3;
            IProductInstance kiosk = mike.CreateProduct("5x7", "Kiosk", "Thermal", "Prints");
            mike.AddProduct(kiosk);
            kiosk.Quantity = 1;
            var navigator = new Navigator("Prints");
            navigator.CurrentState = state;
            state.CurrentView = "orderSummary";

            navigator.Navigate("checkout");
            var deadline = DateTime.Now.AddSeconds(60);
            while (state.CurrentView != "checkoutThanks" && DateTime.Now < deadline)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }

            Assert.Equal("Lab", local.ProductDestination);
            Assert.Equal("Kiosk", kiosk.ProductDestination);
            Assert.Equal(true, state["canReroutePrints"]);
            Assert.Equal("checkoutThanks", state.CurrentView);
        }

        [Fact]
        public void CheckoutReroutesTheLocalPrintsPastTheirThresholdToTheirRerouteDestination()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(CheckoutReroutesTheLocalPrintsPastTheirThreshold));
        }
    }
}
