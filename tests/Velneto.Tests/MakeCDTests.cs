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
    // The picture CD (issues 15, 18): the main menu's MakeCD item starts the MakeCD task of the shipped uip.xml.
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

        // The kiosk started with two pictures on its input and the picture CD on (UM_WPCD_PICTURE_CD_OUTPUT_ENABLED): the
        // main menu's MakeCD item shows the CD options, whose button (ArchiveBtn or CustomBtn) leads to the input select
        // screen; its memory card/USB item looks for the pictures.
        static ISession ChooseCD(string button, string inputView)
        {
            Application.DoEvents();
            Cfg.SetBool(@"UserModeRuntime\Settings\Modeless", "UM_WPCD_PICTURE_CD_OUTPUT_ENABLED", true);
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
            var menu = (FormKioskMainMenuController)ActiveView().Controller;
            Assert.Equal(2, menu.TopMenuItemCount);
            Assert.Equal("MainMenu.MakeCD", menu.LabelDatabaseKey(1));
            menu.MenuButtonPressed(menu.ButtonTag(1));

            Pump(() => ActiveView().ViewName != "mainMenu");
            Assert.Equal("makeCDOptions", ActiveView().ViewName);
            Click(((Control)ActiveView()).Controls.Find(button, true)[0]);
            Pump(() => ActiveView().ViewName != "makeCDOptions");
            Assert.Equal(inputView, ActiveView().ViewName);
            var inputs = (FormKioskMainMenuController)ActiveView().Controller;
            inputs.MenuButtonPressed(inputs.ButtonTag(0));
            return SessionManager.Instance.GetTaskSession(ActiveView().Controller.State.TaskId);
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
    }
}
