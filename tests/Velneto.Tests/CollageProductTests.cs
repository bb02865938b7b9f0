/*
 * Checks that a collage product made through the session's mike object lays out added pictures in
 * the holes of its rendered page. It also checks that a replacement swaps a picture's input in
 * place, that the quantity puts the collage into the session's shopping cart and takes it out, and
 * that removing the last picture drops the page. Each scenario is a static method that its [Fact]
 * runs through SetupTests.Run inside SetupTests.InFreshDomain, and each builds its own session.
 * Pictures supplies the product items by writing blank JPEG files under the SYSTEMBASE input
 * folder and registering each one as an input source.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Collage;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.ShoppingCart;
using Xunit;

namespace Velneto.Tests
{
    // MIKE's collage (107 CollageProductInstance over Velneto.RetailPlatform.Collage.Collage, 261): the shipped
    // product Collage (sets/AppObjectsSettings.xml, database/DLX.sql) is one page that the NGLU layout selector lays out.
    [Collection("SystemBase")]
    public class CollageProductTests
    {
        /// <summary>
        /// Returns one product item per name, in the order given, each backed by a blank 120 by 80
        /// JPEG named after it; the pixels are never checked.
        /// </summary>
        static IProductItem[] Pictures(MIKE mike, params string[] names)
        {
            // Path.Combine throws if SYSTEMBASE is unset, so the test setup must have set it; the
            // folder is created if it is missing.
            var input = Path.Combine(Environment.GetEnvironmentVariable("SYSTEMBASE"), "input");
            Directory.CreateDirectory(input);
            // The Pictures collection is created first, so that each source below can be added to
            // it by name.
            mike.CreateInputSourceCollection("Pictures", true, true, null);
            var items = new List<IProductItem>();
            foreach (var name in names)
            {
                string file = Path.Combine(input, name + ".jpg");
                using (var picture = new Bitmap(120, 80))
                    picture.Save(file, ImageFormat.Jpeg);
                IInputSource source = mike.AddSource(SourceCreator.CreateInputSource(@"FileCaptureDatastorePrivate\FileExtensionMappings", file), "Pictures", "Collage");
                items.Add(mike.CreateItem((IProductItem)null, source, "Collage", "Local", "Collage", null));
            }
            return items.ToArray();
        }

        // Made by MIKE, the collage takes the product's 20 pictures; the pictures added are laid out in the holes of its
        // page, a replacement takes the replaced picture's place, and the quantity puts the collage itself into the
        // session's cart and takes it out again.
        static void PicturesAddedToTheCollageAreLaidOutOnItsPage()
        {
            ISession session = SessionDAL.CreateSession(Guid.NewGuid());
            var mike = (MIKE)session.GetBusinessObject("mike");
            var collage = Assert.IsType<CollageProductInstance>(mike.CreateProduct("Collage", "Local", "Thermal", "Collage"));
            mike.AddProduct(collage);
            Assert.Equal(20, collage.MaxItems);
            IProductItem[] items = Pictures(mike, "first", "second", "third");

            collage.AddProductItem(items[0]);
            collage.AddProductItem(items[1]);
            // The page rendered here is kept and queried again after the replacement without
            // rendering again, so the replacement has to change the holes of this same page
            // object.
            var page = Assert.IsType<CollageNGLUPage>(collage.RenderProduct());
            // Empty holes have a null Input and are left out, so the count covers filled holes
            // only.
            var inputs = page.Holes.Where(h => h.Input != null).Select(h => h.Input).ToList();
            Assert.Equal(2, inputs.Count);
            // The item's data supplier is what sits in the hole; a failed cast would give null,
            // which the filtered list never contains.
            Assert.Contains(items[0].ItemDataSupplier as IProductCompoundInput, inputs);

            collage.ReplaceProductItem(items[0], items[2]);
            inputs = page.Holes.Where(h => h.Input != null).Select(h => h.Input).ToList();
            // The count stays at two because the new picture takes the old one's hole rather than
            // adding a hole.
            Assert.Equal(2, inputs.Count);
            Assert.Contains(items[2].ItemDataSupplier as IProductCompoundInput, inputs);
            Assert.DoesNotContain(items[0].ItemDataSupplier as IProductCompoundInput, inputs);

            var cart = (IShoppingCart3)session.GetBusinessObject("shopping-cart");
            collage.Quantity = 1;
            // FindItem gives a non-negative index while the collage is in the cart and a negative
            // one once it is gone, so setting the quantity back to 0 removes it.
            Assert.True(cart.FindItem(collage.Collage) >= 0);
            collage.Quantity = 0;
            Assert.True(cart.FindItem(collage.Collage) < 0);
        }

        [Fact]
        public void PicturesAddedToTheCollageAreLaidOutOnItsPageAndTheCollageGoesIntoTheCart()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(PicturesAddedToTheCollageAreLaidOutOnItsPage));
        }

        // The collage's last picture taken out takes its page with it; a picture added after that is laid out alone on
        // a new page.
        static void LastPictureRemovedTakesThePage()
        {
            ISession session = SessionDAL.CreateSession(Guid.NewGuid());
            var mike = (MIKE)session.GetBusinessObject("mike");
            var collage = Assert.IsType<CollageProductInstance>(mike.CreateProduct("Collage", "Local", "Thermal", "Collage"));
            mike.AddProduct(collage);
            IProductItem[] items = Pictures(mike, "first", "second");

            collage.AddProductItem(items[0]);
            collage.RemoveProductItem(items[0]);
            // Removing the only picture clears the page itself, not just its hole.
            Assert.Null(collage.Collage.CollagePage);

            collage.AddProductItem(items[1]);
            var page = Assert.IsType<CollageNGLUPage>(collage.RenderProduct());
            var inputs = page.Holes.Where(h => h.Input != null).Select(h => h.Input).ToList();
            // The exact sequence match means one filled hole, holding only the second picture,
            // with nothing kept from the first page.
            Assert.Equal(new[] { items[1].ItemDataSupplier as IProductCompoundInput }, inputs);
        }

        [Fact]
        public void LastPictureTakenOutOfTheCollageTakesItsPage()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(LastPictureRemovedTakesThePage));
        }
    }
}
