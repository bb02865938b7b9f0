/*
 * Drives the kiosk from its start through the photo gift screens to a mug's composition, and
 * checks that the mug takes a picture and ends up in the customer's cart. Before Program.Start the
 * test writes a one-product gift catalog and a blank JPEG into the system base, so the kiosk finds
 * both. From then on it moves forward only by waiting on the active view's name with Pump and by
 * raising taps through Click. Each step depends on the previous view change having finished, so
 * every action is followed by a Pump on the view name.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Views.ImageEdit;
using Xunit;

namespace Velneto.Tests
{
    // The photo gift composition in graph PhotoGifting of the shipped uip.xml: after the gift's product, the
    // pictures are looked for as in Prints, then the gift's composition shows them; the gift is MIKE product
    // PhotoGiftingProduct (sets/AppObjectsSettings.xml) given the chosen product's id, whose page (database/DLX.sql
    // ProductInfo MugWhite) the preview takes.
    [Collection("SystemBase")]
    public class PhotoGiftCompositionTests
    {
        /// <summary>
        /// One category, one product group and one product, MugWhite, with a single image element:
        /// the clicks on productGroup1 and photoGiftingProduct1 count on this single path.
        /// </summary>
        const string Catalog = @"<?xml version=""1.0"" encoding=""utf-8""?>
<PhotoGiftingCatalog>
  <Catalog Name=""Gifts"" Version=""2.1"" DescriptionKey=""Gifts.Catalog"" />
  <Category Name=""Kitchen"" DescriptionKey=""Gifts.Kitchen"" SortOrder=""1"">
    <Member Name=""Mugs"" Type=""PRODUCTGROUP"" SortOrder=""1"" />
  </Category>
  <ProductGroup Name=""Mugs"" DescriptionKey=""Gifts.Mugs"" IconKey=""Gifts.Mugs.Icon"">
    <Member Name=""MugWhite"" Type=""PRODUCT"" SortOrder=""1"" />
  </ProductGroup>
  <Product Name=""MugWhite"" IconKey=""Gifts.MugWhite.Icon"" DescriptionKey=""Gifts.MugWhite""><Images><Image /></Images></Product>
</PhotoGiftingCatalog>";

        /// <summary>
        /// Read again on every call from the frontmost container, so callers see the view that is
        /// current after any navigation rather than a reference they kept.
        /// </summary>
        static IView ActiveView()
        {
            return KioskFormViewManager.FrontmostContainer.GetActiveView();
        }

        /// <summary>
        /// Navigation completes through queued window messages, so the loop keeps pumping them
        /// until the condition holds.
        /// </summary>
        static void Pump(Func<bool> until)
        {
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!until())
            {
                // Checked before each pump, so a condition that never comes true fails the test
                // after 60 seconds, naming the view it was stuck at, instead of looping forever.
                Assert.True(DateTime.Now < end, "still at view " + ActiveView().ViewName);
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Raises the control's Click as a tap would, by invoking the protected Control.OnClick
        /// through reflection, with no window needing to be shown.
        /// </summary>
        static void Click(Control control)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        // The mug's composition shows the card's picture among its thumbnails, the mug empty; touching the thumbnail
        // puts the picture on the mug, and Done ("continue") ends the task keeping the mug in the customer's cart.
        static void MugComposedOfAPicture()
        {
            Application.DoEvents();
            // The files have to be in place before Program.Start, or the kiosk starts without the
            // catalog and the picture.
            var systemBase = Environment.GetEnvironmentVariable("SYSTEMBASE");
            Directory.CreateDirectory(Path.Combine(systemBase, "content", "PhotoGifting"));
            File.WriteAllText(Path.Combine(systemBase, "content", "PhotoGifting", "PhotoGiftingCatalog.xml"), Catalog);
            Directory.CreateDirectory(Path.Combine(systemBase, "input"));
            // A blank 1600 by 700 bitmap saved as a JPEG into the input folder is the only picture
            // the gift's image search can find; the using block disposes the bitmap once it is
            // saved.
            using (var picture = new Bitmap(1600, 700))
                picture.Save(Path.Combine(systemBase, "input", "beach.jpg"), ImageFormat.Jpeg);
            Velneto.PM.Kiosk.Program.Start();
            // Waits until the start-up services view is left or its state holds
            // StartupServicesLaunchDone; in the second case HandleStartOver moves on from it.
            Pump(() => ActiveView().ViewName != "startupServices" || ActiveView().Controller.State.Contains("StartupServicesLaunchDone"));
            if (ActiveView().ViewName == "startupServices")
                ((KioskFormBase)ActiveView()).HandleStartOver();
            Pump(() =>
            {
                // A running attract loop is clicked away; the loop repeats until the main menu is
                // the active view.
                if (ActiveView().ViewName == "attractLoop" && Velneto.PM.AppObjects.AttractLoopMonitor.AttractLoopRunning)
                    Click((Control)ActiveView());
                return ActiveView().ViewName == "mainMenu";
            });
            var menu = (Velneto.PM.Views.MainScreen.FormKioskMainMenuController)ActiveView().Controller;
            menu.MenuButtonPressed(menu.ButtonTag(1));
            Pump(() => ActiveView().ViewName != "mainMenu");
            // productGroup1 is the first group button, here Mugs, the catalog's only group.
            Click(((Control)ActiveView()).Controls.Find("productGroup1", true)[0]);
            Pump(() => ActiveView().ViewName != "photoGiftGroup");
            var product = (KioskFormBase)ActiveView();
            Click(product.Controls.Find("photoGiftingProduct1", true)[0]);
            product.HandleAction();
            Pump(() => ActiveView().ViewName != "photoGiftProduct");
            Assert.Equal("photoGiftInput", ActiveView().ViewName);
            var inputs = (Velneto.PM.Views.MainScreen.FormKioskMainMenuController)ActiveView().Controller;
            // Button tag 0 picks the first input item; the Pump also waits past the
            // check-for-images view, and the assert after it expects that path to end at the
            // composition.
            inputs.MenuButtonPressed(inputs.ButtonTag(0));
            Pump(() => ActiveView().ViewName != "photoGiftInput" && ActiveView().ViewName != "photoGiftCheckForImages");

            Assert.Equal("photoGiftComposition", ActiveView().ViewName);
            var view = Assert.IsType<FormPhotoGiftComposition>(ActiveView());
            var controller = (FormBorderCompositionController2)view.Controller;
            // The task's session is looked up by the state's TaskId and its mike object kept, so
            // the cart can still be read after the task ends.
            var mike = (MIKE)Velneto.PM.Common.Session.SessionManager.Instance.GetTaskSession(controller.State.TaskId).GetBusinessObject("mike");
            var mug = Assert.IsType<PhotoGiftingProductInstance>(controller.State["current-product-instance"]);
            Assert.Equal("MugWhite", mug.ProductID);
            Assert.Equal(0, mug.NumberOfItemsInProduct);
            Assert.True(controller.ActiveImageHoleEmpty);

            // imaViewer inside imageCell0 is the first thumbnail; the picture's placement on the
            // mug is waited for rather than assumed to be immediate.
            Click(view.Controls.Find("imageCell0", true)[0].Controls.Find("imaViewer", true)[0]);
            Pump(() => mug.NumberOfItemsInProduct == 1);
            Assert.False(controller.ActiveImageHoleEmpty);
            Assert.False(controller.ShowResolutionWarning());

            // saveButton is the Done button; the task ends and the kiosk goes back to its main
            // menu.
            Click(view.Controls.Find("saveButton", true)[0]);
            Pump(() => ActiveView().ViewName == "mainMenu");
            // Exactly one MugWhite under PhotoGifting, holding one item, shows that the composed
            // mug was kept in the cart.
            var mugs = mike.GetProducts("MugWhite", "PhotoGifting");
            Assert.Single(mugs);
            Assert.Equal(1, mugs[0].NumberOfItemsInProduct);
        }

        [Fact]
        public void GiftProductLeadsThroughItsPicturesToItsCompositionAndIntoTheCart()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(MugComposedOfAPicture));
        }
    }
}
