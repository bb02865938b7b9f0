using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.Views.MainScreen;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ShoppingCart;
using Xunit;

namespace Velneto.Tests
{
    // The discs: the main menu's MakeCD, RetailerCD, MakeDVD and MakeUSB items start their tasks of the
    // shipped uip.xml.
    [Collection("SystemBase")]
    public class MakeCDTests
    {
        static IView ActiveView()
        {
            return KioskFormViewManager.FrontmostContainer.GetActiveView();
        }

        static void Pump(Func<bool> until)
        {
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!until())
            {
                Assert.True(DateTime.Now < end, "still at view " + ActiveView().ViewName);
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        static void Click(Control control)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        // The picture CD on (UM_WPCD_PICTURE_CD_OUTPUT_ENABLED): the main menu's MakeCD item shows the CD options, whose
        // button (ArchiveBtn or CustomBtn) leads to the input select screen; its memory card/USB item looks for the pictures.
        static ISession ChooseCD(string button, string inputView,
            string userMode = "UM_WPCD_PICTURE_CD_OUTPUT_ENABLED", string itemLabel = "MainMenu.MakeCD")
        {
            Application.DoEvents();
            Cfg.SetBool(@"UserModeRuntime\Settings\Modeless", userMode, true);
            var menu = StartAtMainMenu();
            GuiControlsTests.AssertScreenKeysResolve((Control)ActiveView());   // its CD item's button
            Assert.Equal(2, menu.TopMenuItemCount);
            Assert.Equal(itemLabel, menu.LabelDatabaseKey(1));
            menu.MenuButtonPressed(menu.ButtonTag(1));

            Pump(() => ActiveView().ViewName != "mainMenu");
            Assert.Equal("makeCDOptions", ActiveView().ViewName);
            GuiControlsTests.AssertScreenKeysResolve((Control)ActiveView());   // its descriptions show their sizes
            Assert.True(((Control)ActiveView()).Controls.Find("CustomBtn", true)[0].Visible);   // the CD's settings allow chosen pictures
            Click(((Control)ActiveView()).Controls.Find(button, true)[0]);
            Pump(() => ActiveView().ViewName != "makeCDOptions");
            Assert.Equal(inputView, ActiveView().ViewName);
            var inputs = (FormKioskMainMenuController)ActiveView().Controller;
            inputs.MenuButtonPressed(inputs.ButtonTag(0));
            return SessionManager.Instance.GetTaskSession(ActiveView().Controller.State.TaskId);
        }

        // The kiosk started with two pictures on its input, at its main menu.
        static FormKioskMainMenuController StartAtMainMenu()
        {
            var input = Path.Combine(Environment.GetEnvironmentVariable("SYSTEMBASE"), "input");
            Directory.CreateDirectory(input);
            foreach (var name in new[] { "beach", "garden" })
                using (var picture = new System.Drawing.Bitmap(60, 40))
                    picture.Save(Path.Combine(input, name + ".jpg"), System.Drawing.Imaging.ImageFormat.Jpeg);
            Velneto.PM.Kiosk.Program.Start();
            Pump(() => ActiveView().ViewName != "startupServices" || ActiveView().Controller.State.Contains("StartupServicesLaunchDone"));
            if (ActiveView().ViewName == "startupServices")
                ((KioskFormBase)ActiveView()).HandleStartOver();
            Pump(() =>
            {
                if (ActiveView().ViewName == "attractLoop" && AttractLoopMonitor.AttractLoopRunning)
                    Click((Control)ActiveView());
                return ActiveView().ViewName == "mainMenu";
            });
            return (FormKioskMainMenuController)ActiveView().Controller;
        }

        // All pictures leads to the CD of every picture (DumpNRunProgressController), then to the order summary with that
        // CD in the cart.
        static void AllPicturesPutsACDOfTheInputIntoTheCart()
        {
            ISession session = ChooseCD("ArchiveBtn", "makeCDArchiveInput");
            Pump(() => ActiveView().ViewName == "orderSummary");
            var cart = (IShoppingCart)session.GetBusinessObject("shopping-cart");
            Assert.Equal(1, cart.NumberOfProducts);
            Assert.Equal("PictureCDArchive", cart[0].ProductTag);
            Assert.Equal("LocalCD", cart[0].ProductDestinationTag);
        }

        // Choose pictures leads to the CD thumbnail screen: each picture selected goes onto one picture CD; its Continue
        // leads to the order summary with that CD.
        static void ChosenPicturesGoOntoAPictureCD()
        {
            ISession session = ChooseCD("CustomBtn", "makeCDCustomInput");
            Pump(() => ActiveView().ViewName == "makeCDSelectTN6");
            var thumbnails = Assert.IsType<Velneto.PM.Views.Preview.FormCDSelectTN6Controller>(ActiveView().Controller);
            Assert.Equal(0, thumbnails.TotalImages);
            thumbnails.SelectAll();
            Assert.Equal(2, thumbnails.TotalImages);
            Assert.Equal(1, thumbnails.PrintsOrdered);
            // the screen takes back a selection beyond its maximum, MaxCDs CDs; its instructions show
            Assert.InRange(thumbnails.PrintsOrdered, 0, thumbnails.MaximumPrintCount);
            GuiControlsTests.AssertScreenKeysResolve((Control)ActiveView());
            thumbnails.HandleAction();
            Pump(() => ActiveView().ViewName == "orderSummary");
            var cart = (IShoppingCart)session.GetBusinessObject("shopping-cart");
            Assert.Equal(1, cart.NumberOfProducts);
            Assert.Equal("PictureCD", cart[0].ProductTag);
        }

        [Fact]
        public void MainMenuPictureCDAllPicturesPutsACDOfTheInputIntoTheCart()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(AllPicturesPutsACDOfTheInputIntoTheCart));
        }

        [Fact]
        public void MainMenuPictureCDChosenPicturesGoOntoAPictureCD()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(ChosenPicturesGoOntoAPictureCD));
        }

        // More shopping: the order summary's More Shopping keeps the cart and goes back to the main menu,
        // which asks its items' availability again: with a CD in the cart the picture CD is no longer offered. The input
        // select screen's Previous then goes back to the main menu without cancelling the cart (MoreShoppingMainPrevious).
        static void MoreShoppingOffersNoSecondCDAndPreviousKeepsTheCart()
        {
            ISession session = ChooseCD("ArchiveBtn", "makeCDArchiveInput");
            Pump(() => ActiveView().ViewName == "orderSummary");
            ((Velneto.PM.Views.OrderSummary.FormOrderSummaryController)ActiveView().Controller).MoreShoppingPressed();
            Pump(() => ActiveView().ViewName == "mainMenu");
            var menu = (FormKioskMainMenuController)ActiveView().Controller;
            string labels = null;
            DateTime shown = DateTime.Now.AddSeconds(10);
            Pump(() => (labels = string.Join(",", System.Linq.Enumerable.Select(System.Linq.Enumerable.Range(0, menu.TopMenuItemCount), menu.LabelDatabaseKey))) == "MainMenu.Prints" || DateTime.Now > shown);
            Assert.Equal("MainMenu.Prints", labels);
            Assert.True(menu.IsMoreShopping());
            menu.MenuButtonPressed(menu.ButtonTag(0));
            Pump(() => ActiveView().ViewName == "printsInput");
            ((FormKioskMainMenuController)ActiveView().Controller).HandlePrevious();
            Pump(() => ActiveView().ViewName == "mainMenu");
            var cart = (IShoppingCart)session.GetBusinessObject("shopping-cart");
            Assert.Equal(1, cart.NumberOfProducts);
            Assert.True(((FormKioskMainMenuController)ActiveView().Controller).IsMoreShopping());
        }

        [Fact]
        public void MainMenuMoreShoppingOffersNoSecondCDAndPreviousKeepsTheCart()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(MoreShoppingOffersNoSecondCDAndPreviousKeepsTheCart));
        }

        // The USB drive: with the USB output destination enabled (DLX LocalUSB 'enabled'), the main menu's
        // MakeUSB item starts the MakeUSB task at its input select screen; the pictures found all go onto one USB drive
        // (DumpNRunUSBProgressController), which the order summary shows in the cart.
        static void AllPicturesGoOntoAUSBDrive()
        {
            Application.DoEvents();
            using (var db = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + Path.Combine(Environment.GetEnvironmentVariable("SYSTEMBASE"), "database", "DLX.db")))
            {
                db.Open();
                var enable = db.CreateCommand();
                enable.CommandText = "UPDATE ProductDestinationProperty SET PropertyValue='True' WHERE Destination='LocalUSB' AND PropertyName='enabled'";
                Assert.Equal(1, enable.ExecuteNonQuery());
            }
            ISession session = ChooseDisc("MainMenu.MakeUSB", "makeUSBInput");
            var cart = (IShoppingCart)session.GetBusinessObject("shopping-cart");
            Assert.Equal(1, cart.NumberOfProducts);
            Assert.Equal("ArchiveUSB", cart[0].ProductTag);
            Assert.Equal("LocalUSB", cart[0].ProductDestinationTag);
        }

        // The main menu's second item (the disc of the test) starts its task at its input select screen, whose memory
        // card/USB item leads through the pictures found to the order summary.
        static ISession ChooseDisc(string itemLabel, string inputView)
        {
            var menu = StartAtMainMenu();
            Assert.Equal(2, menu.TopMenuItemCount);
            Assert.Equal(itemLabel, menu.LabelDatabaseKey(1));
            menu.MenuButtonPressed(menu.ButtonTag(1));
            Pump(() => ActiveView().ViewName != "mainMenu");
            Assert.Equal(inputView, ActiveView().ViewName);
            var inputs = (FormKioskMainMenuController)ActiveView().Controller;
            inputs.MenuButtonPressed(inputs.ButtonTag(0));
            ISession session = SessionManager.Instance.GetTaskSession(ActiveView().Controller.State.TaskId);
            Pump(() => ActiveView().ViewName == "orderSummary");
            return session;
        }

        // The picture DVD: with UM_VELNETO_ARCHIVE_DVD_APP_ENABLED on, the main menu's MakeDVD item starts
        // the MakeDVD task; the pictures found all go onto one DVD (DumpNRunDVDProgressController), in the cart.
        static void AllPicturesGoOntoAPictureDVD()
        {
            Application.DoEvents();
            Cfg.SetBool(@"UserModeRuntime\Settings\Modeless", "UM_VELNETO_ARCHIVE_DVD_APP_ENABLED", true);
            ISession session = ChooseDisc("MainMenu.MakeDVD", "makeDVDInput");
            var cart = (IShoppingCart)session.GetBusinessObject("shopping-cart");
            Assert.Equal(1, cart.NumberOfProducts);
            Assert.Equal("PictureDVDArchive", cart[0].ProductTag);
            Assert.Equal("LocalDVD", cart[0].ProductDestinationTag);
        }

        [Fact]
        public void MainMenuPictureDVDAllPicturesGoOntoOneDVD()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(AllPicturesGoOntoAPictureDVD));
        }

        [Fact]
        public void MainMenuUSBDriveAllPicturesGoOntoOneDrive()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(AllPicturesGoOntoAUSBDrive));
        }

        // The retailer's CD: with UM_RETAILER_CD_OUTPUT_ENABLED on, the main menu's RetailerCD item starts the
        // MakeCD task for the retailer's CD: all pictures go onto a RetailerCDArchive.
        static void RetailerCDAllPicturesGoOntoTheStoreCD()
        {
            ISession session = ChooseCD("ArchiveBtn", "makeCDArchiveInput", "UM_RETAILER_CD_OUTPUT_ENABLED", "RetailerCD.AppButtonLabel");
            Pump(() => ActiveView().ViewName == "orderSummary");
            var cart = (IShoppingCart)session.GetBusinessObject("shopping-cart");
            Assert.Equal(1, cart.NumberOfProducts);
            Assert.Equal("RetailerCDArchive", cart[0].ProductTag);
        }

        [Fact]
        public void MainMenuRetailerCDAllPicturesGoOntoTheStoreCD()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(RetailerCDAllPicturesGoOntoTheStoreCD));
        }

        // Its chosen pictures lead to the CD thumbnail screen with the store CD's instructions (its key
        // FormCDSelectTN_RetailerCD.Instructions was shown raw); the pictures selected go onto a RetailerCD.
        static void RetailerCDChosenPicturesGoOntoTheStoreCD()
        {
            ISession session = ChooseCD("CustomBtn", "makeCDCustomInput", "UM_RETAILER_CD_OUTPUT_ENABLED", "RetailerCD.AppButtonLabel");
            Pump(() => ActiveView().ViewName == "makeCDSelectTN6");
            GuiControlsTests.AssertScreenKeysResolve((Control)ActiveView());
            var thumbnails = (Velneto.PM.Views.Preview.FormCDSelectTN6Controller)ActiveView().Controller;
            thumbnails.SelectAll();
            thumbnails.HandleAction();
            Pump(() => ActiveView().ViewName == "orderSummary");
            Assert.Equal("RetailerCD", ((IShoppingCart)session.GetBusinessObject("shopping-cart"))[0].ProductTag);
        }

        [Fact]
        public void MainMenuRetailerCDChosenPicturesGoOntoTheStoreCD()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(RetailerCDChosenPicturesGoOntoTheStoreCD));
        }
    }
}
