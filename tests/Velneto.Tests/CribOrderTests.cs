using System;
using System.IO;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Common.Session;
using Velneto.PM.Views.Input;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Media;
using Xunit;

namespace Velneto.Tests
{
    // The CRIB order check (189) over a copy of the shipped system base, in a fresh AppDomain.
    [Collection("SystemBase")]
    public class CribOrderTests
    {
        // A customer's session holds its CRIB order helper (crib-orders); the kiosk has no CRIB device, so the check of a
        // customer's order ID says online orders can't be claimed here and offers only the button that starts over.
        static void CheckWithoutCribDeviceSaysTheServiceIsNotAvailable()
        {
            System.Windows.Forms.Application.DoEvents();
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            Guid taskId = Guid.NewGuid();
            State state = StateFactory.Load("Prints", taskId);
            ISession session = SessionDAL.CreateSession(taskId);
            Assert.IsType<CRIBHelper>(session.GetBusinessObject("crib-orders"));
            state["claim-online-orderid"] = "C-1";
            var navigator = new Navigator("Prints");
            navigator.CurrentState = state;

            var controller = new FormCheckCRIBOrderController(navigator);

            Assert.Equal(ViewChange.Refresh, controller.InitializeKioskFormView());
            Assert.Equal(MediaSupport.Instance.GetTextString("Crib.ErrServiceNotAvail"), controller.GetMessageArgs()[0]);
            Assert.Contains("cannot be claimed", controller.GetMessageArgs()[0]);
            Assert.False(controller.ShouldShowButton(0, "Dialog.Button.OK"));
        }

        [Fact]
        public void CheckWithoutCribDeviceSaysOnlineOrdersCannotBeClaimed()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(CheckWithoutCribDeviceSaysTheServiceIsNotAvailable));
        }
    }
}
