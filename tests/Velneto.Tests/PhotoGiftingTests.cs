/*
 * Starts the kiosk up to its main menu and checks that the PhotoGifts item depends on a catalog
 * file in the system base's content\PhotoGifting folder. With the catalog written first, the test
 * goes through the group screen, the product screen and one product's own choices, then walks back
 * with Previous. Without the catalog, only Prints is offered. MainMenu holds the shared start-up
 * path; moves are awaited with Pump on the active view's name, and taps are raised with Click.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Views.Products;
using Xunit;

namespace Velneto.Tests
{
    // Photo gifts: the main menu's PhotoGifts item starts the PhotoGifting task of the shipped uip.xml over
    // the gift catalog installed at {PhotoGiftingCatalog} (PhotoGiftingSupport).
    [Collection("SystemBase")]
    public class PhotoGiftingTests
    {
        /// <summary>
        /// The Mugs members have SortOrder 2 for MugWhite and 1 for MugColor, so MugColor has to
        /// come first on the product screen; MugColor carries its own ProductList of two colours,
        /// which is listed when it is chosen.
        /// </summary>
        const string Catalog = @"<?xml version=""1.0"" encoding=""utf-8""?>
<PhotoGiftingCatalog>
  <Catalog Name=""Gifts"" Version=""2.1"" DescriptionKey=""Gifts.Catalog"" />
  <Category Name=""Kitchen"" DescriptionKey=""Gifts.Kitchen"" SortOrder=""1"">
    <Member Name=""Mugs"" Type=""PRODUCTGROUP"" SortOrder=""1"" />
  </Category>
  <ProductGroup Name=""Mugs"" DescriptionKey=""Gifts.Mugs"" ShortDescriptionKey=""Gifts.Mugs.Short"" IconKey=""Gifts.Mugs.Icon"">
    <Member Name=""MugWhite"" Type=""PRODUCT"" SortOrder=""2"" />
    <Member Name=""MugColor"" Type=""PRODUCT"" SortOrder=""1"" />
  </ProductGroup>
  <Product Name=""MugColor"" IconKey=""Gifts.MugColor.Icon"" DescriptionKey=""Gifts.MugColor"">
    <ProductList>
      <Member Name=""MugColorRed"" Type=""PRODUCT"" SortOrder=""1"" />
      <Member Name=""MugColorBlue"" Type=""PRODUCT"" SortOrder=""2"" />
    </ProductList>
  </Product>
  <Product Name=""MugWhite""><Images><Image /></Images></Product>
  <Product Name=""MugColorRed""><Images><Image /></Images></Product>
  <Product Name=""MugColorBlue""><Images><Image /></Images></Product>
</PhotoGiftingCatalog>";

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

        /// <summary>
        /// Returns the main menu's controller once the main menu is active: it waits past the
        /// start-up services view, leaving it with HandleStartOver once its launch is done, and
        /// clicks away a running attract loop.
        /// </summary>
        static Velneto.PM.Views.MainScreen.FormKioskMainMenuController MainMenu()
        {
            Velneto.PM.Kiosk.Program.Start();
            Pump(() => ActiveView().ViewName != "startupServices" || ActiveView().Controller.State.Contains("StartupServicesLaunchDone"));
            if (ActiveView().ViewName == "startupServices")
                ((KioskFormBase)ActiveView()).HandleStartOver();
            Pump(() =>
            {
                if (ActiveView().ViewName == "attractLoop" && Velneto.PM.AppObjects.AttractLoopMonitor.AttractLoopRunning)
                    Click((Control)ActiveView());
                return ActiveView().ViewName == "mainMenu";
            });
            return (Velneto.PM.Views.MainScreen.FormKioskMainMenuController)ActiveView().Controller;
        }

        // With a gift catalog installed, the main menu offers PhotoGifts; it shows the catalog's product groups, a group
        // its products in their sort order; a product with further choices (MugColor) lists them on the same screen,
        // Previous goes back to the group's products, then to the product groups.
        static void GiftCatalogFromTheMainMenu()
        {
            Application.DoEvents();
            // Written before MainMenu starts the kiosk, so the menu is built while the catalog is
            // present.
            var folder = Path.Combine(Environment.GetEnvironmentVariable("SYSTEMBASE"), "content", "PhotoGifting");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "PhotoGiftingCatalog.xml"), Catalog);
            var menu = MainMenu();
            // With the catalog present, PhotoGifts is the second top item, after Prints.
            Assert.Equal("MainMenu.PhotoGifts", menu.LabelDatabaseKey(1));
            menu.MenuButtonPressed(menu.ButtonTag(1));

            Pump(() => ActiveView().ViewName != "mainMenu");
            Assert.Equal("photoGiftGroup", ActiveView().ViewName);
            var groups = (FormSelectPhotoGiftGroup.IController)ActiveView().Controller;
            // The catalog's single category, Kitchen, holds only Mugs, and the screen takes that
            // group's IconKey as its image key.
            Assert.Equal(1, groups.NumberOfCategories);
            Assert.Equal(new[] { "Mugs" }, groups.GetProductGroups(0, 0, 8));
            Assert.Equal("Gifts.Mugs.Icon", groups.GetProductGroupImageKey("Mugs"));

            Click(((Control)ActiveView()).Controls.Find("productGroup1", true)[0]);

            Pump(() => ActiveView().ViewName != "photoGiftGroup");
            Assert.Equal("photoGiftProduct", ActiveView().ViewName);
            var view = Assert.IsType<FormSelectPhotoGiftProduct>(ActiveView());
            var products = (FormSelectPhotoGiftProduct.IController)view.Controller;
            // Listed by SortOrder: MugColor (1) before MugWhite (2).
            Assert.Equal(new[] { "MugColor", "MugWhite" }, products.ProductsOnPage(0, 4));

            // photoGiftingProduct1 is MugColor; HandleAction keeps the same view and lists its
            // colours by their SortOrder, Red (1) then Blue (2).
            Click(view.Controls.Find("photoGiftingProduct1", true)[0]);
            view.HandleAction();
            // No Pump before this check: choosing a product that has its own list stays on the
            // current view.
            Assert.Equal("photoGiftProduct", ActiveView().ViewName);
            Assert.Equal(new[] { "MugColorRed", "MugColorBlue" }, products.ProductsOnPage(0, 4));

            // The first Previous steps back within the view to the group's products; the second
            // leaves the view, so it has to be pumped.
            view.HandlePrevious();
            Assert.Equal(new[] { "MugColor", "MugWhite" }, products.ProductsOnPage(0, 4));
            view.HandlePrevious();
            Pump(() => ActiveView().ViewName != "photoGiftProduct");
            Assert.Equal("photoGiftGroup", ActiveView().ViewName);
        }

        [Fact]
        public void MainMenuPhotoGiftsShowsTheCatalogsGroupsAndProducts()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(GiftCatalogFromTheMainMenu));
        }

        // With no gift catalog installed (none is shipped), the application controller finds no content: the main menu
        // offers Prints only.
        [Fact]
        public void WithoutACatalogTheMainMenuOffersNoPhotoGifts()
        {
            // No catalog is written here; the shipped system base holds none.
            SetupTests.InFreshDomain(() => SetupTests.Run(() =>
            {
                Application.DoEvents();
                var menu = MainMenu();
                // One top item only, with Prints at index 0.
                Assert.Equal(1, menu.TopMenuItemCount);
                Assert.Equal("MainMenu.Prints", menu.LabelDatabaseKey(0));
            }));
        }
    }
}
