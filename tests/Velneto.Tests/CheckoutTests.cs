using System;
using System.IO;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Common.Session;
using Velneto.PM.Views.OrderSummary;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.ShoppingCart;
using Xunit;

namespace Velneto.Tests
{
    // The kiosk's checkout (issue 18) over a copy of its shipped system base, each test in a fresh AppDomain
    // (SetupTests.InFreshDomain).
    [Collection("SystemBase")]
    public class CheckoutTests
    {
        // A print of a picture file, as the kiosk puts one in the customer's cart.
        static ProductInfo Print(string product, int copies)
        {
            var path = Path.Combine(Path.GetTempPath(), "checkout-" + Guid.NewGuid().ToString("N") + ".png");
            using (var bitmap = new System.Drawing.Bitmap(60, 40))
                bitmap.Save(path, System.Drawing.Imaging.ImageFormat.Png);
            var print = new ProductInfo(product, "Local");
            print.NumberOfCopies = copies;
            Assert.True(print.AddInput(new ProductEdits(new ImageEdits(new FileImageSource(path)))));
            return print;
        }

        // The order summary of a customer's task lists the prints in the cart that the kiosk's customer session holds,
        // a line each with its copies and its price from the shipped prices (the cart's pricing helper).
        static void OrderSummaryListsTheCartsPrints()
        {
            // WinForms starts on this thread before the customer session (its MIKE) exists (see KioskStartTests)
            System.Windows.Forms.Application.DoEvents();
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            Guid taskId = Guid.NewGuid();
            State state = StateFactory.Load("Prints", taskId);
            ISession session = SessionDAL.CreateSession(taskId);
            var cart = (IShoppingCart)session.GetBusinessObject("shopping-cart");
            Assert.True(cart.AddProduct(Print("4x6", 2)));
            Assert.True(cart.AddProduct(Print("5x7", 1)));
            var navigator = new Navigator("Prints");
            navigator.CurrentState = state;

            var controller = new FormOrderSummaryController(navigator);
            controller.EnteringForm();

            Assert.Equal(2, controller.LineItemCount);
            Assert.Equal("4x6 Print", controller.GetLineItemName(0));
            Assert.Equal(2, controller.GetLineItemQuantity(0));
            Assert.Contains("0.78", controller.GetLineItemAmountFormatted(0));
            Assert.Equal("5x7 Print", controller.GetLineItemName(1));
            Assert.Equal(1, controller.GetLineItemQuantity(1));
            Assert.Contains("1.99", controller.GetLineItemAmountFormatted(1));
        }

        [Fact]
        public void OrderSummaryListsTheCartsPrintsWithTheirPrices()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(OrderSummaryListsTheCartsPrints));
        }
    }
}
