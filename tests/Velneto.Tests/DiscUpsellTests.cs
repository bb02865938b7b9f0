/*
 * Exercises pieces of the Prints task's order summary without starting the kiosk, with uip.xml
 * loaded directly. In the DVD test, a Prints state and a session share one task id, and the
 * session's cart holds one 4x6 print of a temporary PNG. An order summary controller is built on a
 * navigator carrying that state, and UM_INLINE_DVD_UPSELL_ENABLED is toggled between two
 * EnteringForm calls. The test then follows Add DVD and No thanks, and a second state marked
 * ruckzuck checks that no DVD is offered. The collage test reads a private product size through
 * reflection.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Common.Session;
using Velneto.PM.Views.OrderSummary;
using Velneto.PM.Views.Output;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.ShoppingCart;
using Xunit;

namespace Velneto.Tests
{
    // The order summary's disc upsells: the CD and DVD screens of the Prints task of the shipped uip.xml.
    [Collection("SystemBase")]
    public class DiscUpsellTests
    {
        // The order summary offers the DVD only while UM_INLINE_DVD_UPSELL_ENABLED is on; its Add a DVD leads to the
        // DVD screen (upsell application AddDVDToOrder), whose No thanks adds no disc and goes back to the order summary.
        static void AddDVDLeadsToTheDVDScreenAndNoThanksBack()
        {
            Application.DoEvents();
            // StateFactory, Navigator and the controller read their graph from this configuration,
            // so it is loaded first.
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            Guid taskId = Guid.NewGuid();
            // The shared task id ties the session, and so its cart, to the state the navigator
            // carries.
            State state = StateFactory.Load("Prints", taskId);
            ISession session = SessionDAL.CreateSession(taskId);
            var cart = (IShoppingCart)session.GetBusinessObject("shopping-cart");
            // A unique name keeps repeated runs from overwriting each other's picture.
            var path = Path.Combine(Path.GetTempPath(), "dvd-" + Guid.NewGuid().ToString("N") + ".png");
            using (var bitmap = new System.Drawing.Bitmap(60, 40))
                bitmap.Save(path, System.Drawing.Imaging.ImageFormat.Png);
            var source = new FileImageSource(path);
            source.MediaObj = new Velneto.RetailPlatform.Input.InputMedia();
            var print = new ProductInfo("4x6", "Local");
            print.NumberOfCopies = 1;
            Assert.True(print.AddInput(new ProductEdits(new ImageEdits(source))));
            // One product in the cart; the No thanks path must leave exactly this one.
            Assert.True(cart.AddProduct(print));
            var navigator = new Navigator("Prints");
            navigator.CurrentState = state;
            // The navigator's graph node is orderSummary, so the controller's navigation resolves
            // from there.
            state.CurrentView = "orderSummary";
            var summary = new FormOrderSummaryController(navigator);
            summary.EnteringForm();
            Assert.False(summary.IsDVDUpsellEnabled);

            Cfg.SetBool(@"UserModeRuntime\Settings\Modeless", "UM_INLINE_DVD_UPSELL_ENABLED", true);
            // EnteringForm is called again after the flag changes, so the controller evaluates the
            // offer anew.
            summary.EnteringForm();
            Assert.True(summary.IsDVDUpsellEnabled);
            summary.AddDVDPressed();

            Assert.Equal("orderSummaryAddDVD", state.CurrentView);
            Assert.Equal("AddDVDToOrder", state["upsell-application-name"]);
            var form = Assert.IsType<FormAddDVDToOrder>(KioskFormViewManager.FrontmostContainer.GetActiveView());
            Assert.IsType<FormAddDVDToOrderController>(form.Controller);
            // The No thanks button is named cancelButton; OnClick is invoked through reflection as
            // a touch would.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form.Controls["cancelButton"], new object[] { EventArgs.Empty });

            Assert.Equal("orderSummary", state.CurrentView);
            Assert.Equal(1, cart.NumberOfProducts);

            // a same-day (ruckzuck) order is offered no disc, the inline DVD upsell on or not
            Guid sameDayTaskId = Guid.NewGuid();
            State sameDay = StateFactory.Load("Prints", sameDayTaskId);
            SessionDAL.CreateSession(sameDayTaskId);
            // The inline DVD flag is still on from above, so the false result below comes from the
            // ruckzuck immediacy alone.
            sameDay["output-immediacy"] = "ruckzuck";
            var sameDayNavigator = new Navigator("Prints");
            sameDayNavigator.CurrentState = sameDay;
            var sameDaySummary = new FormOrderSummaryController(sameDayNavigator);
            sameDaySummary.EnteringForm();
            Assert.False(sameDaySummary.IsDVDUpsellEnabled);
        }

        [Fact]
        public void AddDVDLeadsToTheDVDScreenAndItsNoThanksBackToTheOrderSummary()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(AddDVDLeadsToTheDVDScreenAndNoThanksBack));
        }

        // The order summary's auto-populated collage is laid out on its product's own size: the white mug, 8 by 3.5 inches
        // (database/DLX.sql), lying down.
        static void AutoPopCollageTakesTheProductsFractionalSize()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            Guid taskId = Guid.NewGuid();
            State state = StateFactory.Load("Prints", taskId);
            SessionDAL.CreateSession(taskId);
            var helper = new AutoPopAutocollageControllerHelper(state);
            // The private upsell product id is set directly, in place of whatever normally picks
            // the product.
            typeof(AutoPopAutocollageControllerHelper).GetField("_upsellProductID", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(helper, "MugWhite");
            // With a landscape orientation the 8 by 3.5 inch mug is laid out wider than tall,
            // width 8 and height 3.5.
            state["AutoCollageOrientation"] = "landscape";

            // GetProductSize is private and takes no arguments; its boxed SizeF compares by value
            // with the expected size.
            object size = typeof(AutoPopAutocollageControllerHelper).GetMethod("GetProductSize", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(helper, null);
            Assert.Equal(new System.Drawing.SizeF(8f, 3.5f), size);
        }

        [Fact]
        public void AutoPopCollageIsLaidOutOnTheProductsFractionalSize()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(AutoPopCollageTakesTheProductsFractionalSize));
        }
    }
}
