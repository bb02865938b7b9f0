/*
 * Drives the kiosk from its own start to the order summary and checks the picture CD upsell end to
 * end. Two config flags are turned on and two JPEGs are written to the system base's input folder
 * before Program.Start. The body then pumps the message loop past the start-up services and the
 * attract loop to the main menu, picks a source, selects every thumbnail and reaches the order
 * summary. There it presses Add CD, clicks All, and reads the task session's cart and pricing
 * helper. ActiveView and Pump are shared helpers that read the frontmost view on every call.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.Views.OrderSummary;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ShoppingCart;
using Xunit;

namespace Velneto.Tests
{
    // The order summary's picture CD: the Prints task of the shipped uip.xml from the kiosk's start.
    [Collection("SystemBase")]
    public class DiscOrderTests
    {
        /// <summary>
        /// The view is read anew on each call, so callers get whatever screen is in front after the
        /// last navigation and must not keep an older view.
        /// </summary>
        static IView ActiveView()
        {
            return KioskFormViewManager.FrontmostContainer.GetActiveView();
        }

        /// <summary>
        /// Polls the condition, pumping the message loop every 10 ms; after 60 seconds it fails
        /// with the name of the view the flow stopped at.
        /// </summary>
        static void Pump(Func<bool> until)
        {
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!until())
            {
                Assert.True(DateTime.Now < end, "still at view " + ActiveView().ViewName);
                // Navigation and timers only run when the loop is pumped, so without this the
                // condition would never change.
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        // With the picture CD offered (UM_INLINE_CD_UPSELL_ENABLED, UM_WPCD_PICTURE_CD_OUTPUT_ENABLED), the order summary
        // of two prints leads to the CD screen, whose All pictures puts a CD of the input's pictures into the cart and goes
        // back to the order summary; the cart's pricing gives the CD its shipped price.
        static void AddCDPutsAPricedCDOfTheInputIntoTheCart()
        {
            Application.DoEvents();
            // Set before the kiosk starts, so the order summary later reports IsCDUpsellEnabled.
            Cfg.SetBool(@"UserModeRuntime\Settings\Modeless", "UM_INLINE_CD_UPSELL_ENABLED", true);
            Cfg.SetBool(@"UserModeRuntime\Settings\Modeless", "UM_WPCD_PICTURE_CD_OUTPUT_ENABLED", true);
            // Two 60x40 pictures in the system base's input folder are what the Prints task finds,
            // so the cart later holds two prints.
            var input = Path.Combine(Environment.GetEnvironmentVariable("SYSTEMBASE"), "input");
            Directory.CreateDirectory(input);
            foreach (var name in new[] { "beach", "garden" })
                using (var picture = new System.Drawing.Bitmap(60, 40))
                    picture.Save(Path.Combine(input, name + ".jpg"), System.Drawing.Imaging.ImageFormat.Jpeg);
            Velneto.PM.Kiosk.Program.Start();
            // Stops waiting once the start-up view is gone or its services report done; in the
            // second case Start Over is sent to move on.
            Pump(() => ActiveView().ViewName != "startupServices" || ActiveView().Controller.State.Contains("StartupServicesLaunchDone"));
            if (ActiveView().ViewName == "startupServices")
                ((KioskFormBase)ActiveView()).HandleStartOver();
            Pump(() =>
            {
                // OnClick is protected, so reflection stands in for a touch; it is retried on
                // every poll while the attract loop runs.
                if (ActiveView().ViewName == "attractLoop" && AttractLoopMonitor.AttractLoopRunning)
                    typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(ActiveView(), new object[] { EventArgs.Empty });
                return ActiveView().ViewName == "mainMenu";
            });
            var menu = (Velneto.PM.Views.MainScreen.FormKioskMainMenuController)ActiveView().Controller;
            menu.MenuButtonPressed(menu.ButtonTag(0));
            // The first press navigated to a new menu, so its controller is read again before its
            // first button is pressed.
            var inputs = (Velneto.PM.Views.MainScreen.FormKioskMainMenuController)ActiveView().Controller;
            inputs.MenuButtonPressed(inputs.ButtonTag(0));
            // printsCheckForImages only passes through to the thumbnail screen.
            Pump(() => ActiveView().ViewName != "printsCheckForImages");
            var thumbnails = (Velneto.PM.Views.Preview.FormBatchSelectTN6Controller)ActiveView().Controller;
            thumbnails.SelectAll();
            // With both pictures selected, Action leads through printsSelectTN6 to the order
            // summary.
            thumbnails.HandleAction();
            Pump(() => ActiveView().ViewName != "printsSelectTN6");
            var summary = Assert.IsType<FormOrderSummaryController>(ActiveView().Controller);
            Assert.True(summary.IsCDUpsellEnabled);

            summary.AddCDPressed();

            Assert.Equal("orderSummaryAddCD", ActiveView().ViewName);
            GuiControlsTests.AssertScreenKeysResolve((Control)ActiveView());   // its buttons have a graphic, so their labels show
            Assert.Equal("FormAddCDtoOrder.ChoiceButton", ((Velneto.RetailPlatform.Gui.WinForm.ImageButton)((Control)ActiveView()).Controls["allButton"]).DatabaseKey);
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(((Control)ActiveView()).Controls["allButton"], new object[] { EventArgs.Empty });

            Pump(() => ActiveView().ViewName == "orderSummary");
            // The session is looked up by the current state's task id, so it is the one whose cart
            // the order summary filled.
            ISession session = SessionManager.Instance.GetTaskSession(ActiveView().Controller.State.TaskId);
            var cart = (IShoppingCart)session.GetBusinessObject("shopping-cart");
            // Two prints plus the CD; the CD is last, at index 2.
            Assert.Equal(3, cart.NumberOfProducts);
            Assert.Equal("PictureCDArchive", cart[2].ProductTag);
            Assert.Equal("LocalCD", cart[2].ProductDestinationTag);
            var pricing = (PricingHelper)session.GetBusinessObject("pricing-helper");
            // Refresh makes the helper recompute its lines from the cart before they are counted;
            // the CD is the second of two.
            pricing.Refresh();
            Assert.Equal(2, pricing.Count);
            Assert.Equal("Picture CD (all pictures)", pricing[1].name);
            Assert.Equal(5.99m, pricing[1].amount);
        }

        [Fact]
        public void AddCDPutsAPricedCDOfTheInputsPicturesIntoTheCart()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(AddCDPutsAPricedCDOfTheInputIntoTheCart));
        }
    }
}
