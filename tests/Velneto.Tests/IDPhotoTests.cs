using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Views.ImageEdit;
using Velneto.PM.Views.Preview;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Gui.WinForm;
using Xunit;

namespace Velneto.Tests
{
    // ID photos in graph IDPhotos of the shipped uip.xml, with the menu item on (UM_PHOTO_ID_APP2_ENABLED) and
    // the Local destination enabled (the DLX names no enabled destination): the sheet of the shipped ID photo product (DLX
    // "PhotoID 6@2x2", six 2x2 holes in its CTS layout) takes a picture, whose edit button opens the ID photo zoom & crop
    // with the picture and the crop box of the sheet's hole; Done returns to the sheet; its Continue leads to checkout.
    [Collection("SystemBase")]
    public class IDPhotoTests
    {
        static IView ActiveView() { return KioskFormViewManager.FrontmostContainer.GetActiveView(); }

        // From the kiosk's start to the ID photo sheet, with one picture in the input folder.
        static FormIDPhotoSelectTN6Controller TheSheet()
        {
            Cfg.SetBool(@"UserModeRuntime\Settings\Modeless", "UM_PHOTO_ID_APP2_ENABLED", true);
            // the kiosk's own printer destination enabled, as a kiosk with its printer set up has it: the application's
            // content check looks for its default product at an enabled destination
            var systemBase = Environment.GetEnvironmentVariable("SYSTEMBASE");
            using (var db = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + Path.Combine(systemBase, "database", "DLX.db")))
            {
                db.Open();
                var enable = db.CreateCommand();
                enable.CommandText = "INSERT INTO ProductDestinationProperty (Destination, PropertyName, PropertyValue) VALUES ('Local', 'enabled', 'True')";
                Assert.Equal(1, enable.ExecuteNonQuery());
            }
            Directory.CreateDirectory(Path.Combine(systemBase, "input"));
            using (var picture = new Bitmap(600, 800))
                picture.Save(Path.Combine(systemBase, "input", "portrait.jpg"), System.Drawing.Imaging.ImageFormat.Jpeg);
            CheckoutTests.StartTheKioskToTheMainMenu();
            var menu = (Velneto.PM.Views.MainScreen.FormKioskMainMenuController)ActiveView().Controller;
            var labels = Enumerable.Range(0, menu.TopMenuItemCount).Select(i => menu.LabelDatabaseKey(i)).ToList();
            int item = labels.IndexOf("MainMenu.IDPhotos");
            Assert.True(item >= 0, string.Join(",", labels) + " " + Velneto.PM.KioskMenuManagement.KioskMenuManager.Mgr.GetMenuItemAvailability("IDPhotos"));
            menu.MenuButtonPressed(menu.ButtonTag(item));
            KioskScreensTests.Pump(() => ActiveView().ViewName != "mainMenu");
            Assert.Equal("idPhotoInput", ActiveView().ViewName);
            var inputs = (Velneto.PM.Views.MainScreen.FormKioskMainMenuController)ActiveView().Controller;
            inputs.MenuButtonPressed(inputs.ButtonTag(0));
            KioskScreensTests.Pump(() => ActiveView().ViewName != "idPhotoInput" && ActiveView().ViewName != "idPhotoCheckForImages");
            Assert.Equal("idPhotoSelect", ActiveView().ViewName);

            return Assert.IsType<FormIDPhotoSelectTN6Controller>(ActiveView().Controller);
        }

        static void PictureOnTheSheetOpensTheZoomAndCropOfItsHole()
        {
            var sheet = TheSheet();
            Assert.Equal("PhotoID 6@2x2", sheet.DefaultProductID);
            sheet.AddThumbnailToSheet(0);
            GuiControlsTests.AssertScreenKeysResolve((Control)ActiveView());
            sheet.EditThumbnailClicked(0);
            KioskScreensTests.Pump(() => ActiveView().ViewName != "idPhotoSelect");
            Assert.Equal("idPhotoZoomCrop", ActiveView().ViewName);
            var crop = Assert.IsType<FormPhotoIDZoomCropController>(ActiveView().Controller);
            Assert.Equal(new Size(200, 200), (Size)crop.State["crop-size"]);    // the 2x2 inch hole, in hundredths of an inch
            Assert.Equal(1.0, crop.HoleAspect);
            Assert.NotNull(((GuidelineImageViewer)((Control)ActiveView()).Controls.Find("axImxViewer", true)[0]).Image);
            GuiControlsTests.AssertScreenKeysResolve((Control)ActiveView());

            crop.HandleAction();
            KioskScreensTests.Pump(() => ActiveView().ViewName != "idPhotoZoomCrop");
            Assert.Equal("idPhotoSelect", ActiveView().ViewName);
        }

        [Fact]
        public void APictureOnTheIDPhotoSheetOpensTheZoomAndCropWithTheCropBoxOfItsHole()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(PictureOnTheSheetOpensTheZoomAndCropOfItsHole));
        }

        // The sheet shows its instructions; its Continue ("action") leads to the order summary with the sheet and its
        // price (DLX 7.99), whose Place Order goes through checkout to the thanks screen.
        static void SheetContinueLeadsToTheOrderSummaryAndCheckout()
        {
            var sheet = TheSheet();
            Assert.Equal("Touch a picture to put it on your ID photo sheet, then touch Continue.",
                Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString(((KioskFormBase)ActiveView()).MessageTextKey));
            sheet.AddThumbnailToSheet(0);

            sheet.HandleAction();

            KioskScreensTests.Pump(() => ActiveView().ViewName != "idPhotoSelect");
            Assert.Equal("orderSummary", ActiveView().ViewName);
            var summary = Assert.IsType<Velneto.PM.Views.OrderSummary.FormOrderSummaryController>(ActiveView().Controller);
            Assert.Equal(1, summary.LineItemCount);
            Assert.Contains("7.99", summary.GetLineItemAmountFormatted(0));
            summary.HandleAction();
            KioskScreensTests.Pump(() => ActiveView().ViewName == "checkoutThanks");
        }

        [Fact]
        public void TheIDPhotoSheetsContinueLeadsToTheOrderSummaryWithItsPriceAndToCheckout()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(SheetContinueLeadsToTheOrderSummaryAndCheckout));
        }
    }
}
