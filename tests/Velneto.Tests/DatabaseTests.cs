using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Xunit;

namespace Velneto.Tests
{
    // The DLX database: the business-object factory over the kiosk's shipped BO schema and database, on a copy
    // of its system base (the SQL Server stand-in keeps the database in {sql-server-data}). The factory keeps its schema
    // and connection for the life of an AppDomain, so each test runs in a fresh one.
    [Collection("SystemBase")]
    public class DatabaseTests
    {
        static void InFreshDomain(bool withDatabase, CrossAppDomainDelegate body)
        {
            var source = KioskSystemBase();
            var target = Path.Combine(Path.GetTempPath(), "dlx-" + Guid.NewGuid().ToString("N"));
            foreach (var file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                var copy = Path.Combine(target, file.Substring(source.Length + 1));
                if (!withDatabase && Path.GetFileName(copy) == "DLX.db")
                    continue;
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            var old = Environment.GetEnvironmentVariable("SYSTEMBASE");
            Environment.SetEnvironmentVariable("SYSTEMBASE", target);
            var domain = AppDomain.CreateDomain("dlx-" + Guid.NewGuid().ToString("N"), null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.DoCallBack(body);
                var failure = domain.GetData("failure") as string;
                Assert.True(failure == null, failure);
            }
            finally
            {
                FreshDomain.Unload(domain);
                Environment.SetEnvironmentVariable("SYSTEMBASE", old);
                try { Directory.Delete(target, true); } catch (IOException) { }
            }
        }

        static string KioskSystemBase()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "apps", "PMKiosk", "systembase")))
                dir = dir.Parent;
            Assert.NotNull(dir);
            return Path.Combine(dir.FullName, "apps", "PMKiosk", "systembase");
        }

        static void Run(Action body)
        {
            try { body(); }
            catch (Exception e) { AppDomain.CurrentDomain.SetData("failure", e.ToString()); }
        }

        // DatabaseStartup's check: ProductInfoCollection record 1 is found, and its Main returns 1 (success).
        [Fact]
        public void DatabaseStartupFindsProductInfoRecordOne()
        {
            InFreshDomain(true, () => Run(() =>
            {
                var main = Assembly.Load("DatabaseStartup").GetType("DatabaseStartup.DatabaseStartup", true)
                    .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
                Assert.Equal(1, main.Invoke(null, new object[] { new string[0] }));
            }));
        }

        // An order with two images is saved, read back by its id with its images (the order's tree, mined as XML),
        // a product of it is cloned, and the order is deleted with what it holds.
        [Fact]
        public void OrderWithTwoImagesIsSavedReadBackClonedAndDeleted()
        {
            InFreshDomain(true, () => Run(() =>
            {
                var factory = new BOFactory();
                object orderId;
                var order = (IRow)factory.CreateBO("Order", out orderId);
                order["orderNumber"] = "T-1";
                var source = ((IRowCollection)order.GetChild("SourceCollection")).AddRow("DigitalSource");
                var frame = ((IRowCollection)source.GetChild("FrameCollection")).AddRow("Frame");
                var images = (IRowCollection)frame.GetChild("ImageCollection");
                images.AddRow()["imageFile"] = "a.jpg";
                images.AddRow()["imageFile"] = "b.jpg";
                var products = (IProductCollection)order.GetChild("ProductCollection");
                var product = products.AddRow();
                product["productIdentifier"] = "4x6";
                order.Update(true);
                object frameId = frame.Id;
                order.Dispose();

                var saved = (IRow)new BOFactory().GetBO("Order", orderId);
                Assert.Equal("T-1", saved["orderNumber"]);

                var config = Path.Combine(Path.GetTempPath(), "mining-" + Guid.NewGuid().ToString("N") + ".xml");
                File.WriteAllText(config,
                    "<MiningConfig><Collection Name='OrderCollection' WriteElement='Y' xmlName='Orders' />" +
                    "<Row Name='Order' WriteElement='Y'><Field Name='orderNumber' /></Row>" +
                    "<Collection Name='SourceCollection' /><Row Name='DigitalSource' /><Collection Name='FrameCollection' /><Row Name='Frame' />" +
                    "<Collection Name='ImageCollection' /><Row Name='Image' WriteElement='Y'><Field Name='imageFile' /></Row></MiningConfig>");
                var xml = new StringWriter();
                using (var writer = new XmlTextWriter(xml))
                    factory.MineData(config, new[] { "OrderCollection" }, new[] { "orderId = " + orderId }, writer);
                Assert.Equal("<Orders><Order><orderNumber>T-1</orderNumber><Image><imageFile>a.jpg</imageFile></Image>" +
                    "<Image><imageFile>b.jpg</imageFile></Image></Order></Orders>", xml.ToString());

                var savedProducts = (IProductCollection)saved.GetChild("ProductCollection");
                var clone = savedProducts.CloneProduct(savedProducts[0]);
                Assert.NotEqual(savedProducts[0].Id, clone.Id);
                Assert.Equal("4x6", clone["productIdentifier"]);
                Assert.Equal(2, ((IRowCollection)((IRow)new BOFactory().GetBO("Order", orderId)).GetChild("ProductCollection")).RowCount);

                ((IOrderCollection)factory.GetBO("OrderCollection")).CleanupOrders(new[] { orderId });
                Assert.Null(factory.GetBO("Order", orderId, false));
                Assert.Null(factory.GetBO("Frame", frameId, false));
            }));
        }

        // The kiosk's cart of two prints (two 4x6 and a 5x7) is converted into a database order: the products go in
        // through the product inserter (ProductInfoCollection, slot 0 of a single-slot database), the order is saved,
        // and read back by its id it holds both prints with their copies.
        [Fact]
        public void CartOfTwoPrintsIsConvertedIntoAnOrderInTheDatabase()
        {
            InFreshDomain(true, () => Run(() =>
            {
                var cart = new ShoppingCart();
                var prints = new[] { new ProductInfo("4x6", "Local"), new ProductInfo("5x7", "Local") };
                prints[0].NumberOfCopies = 2;
                prints[1].NumberOfCopies = 1;
                foreach (var print in prints)
                    Assert.True(cart.AddProduct(print));
                object key;
                var completion = ConvertToOrderEventArgs.ConvertToOrderCompletionStatus.Failed;
                cart.OnConvertToOrderEvent += (sender, args) =>
                {
                    if (args.EventType == ConvertToOrderEventArgs.ConvertToOrderEventType.Completed)
                        completion = args.CompletionStatus;
                };

                cart.ConvertToOrder(new BOFactory().CreateBO("Order", out key));

                Assert.Equal(ConvertToOrderEventArgs.ConvertToOrderCompletionStatus.Success, completion);
                var saved = (IRow)new BOFactory().GetBO("Order", cart.OrderID);
                var products = ((IRowCollection)saved.GetChild("ProductCollection")).FindRows("", "productId");
                Assert.Equal(2, products.Length);
                Assert.Equal("4x6", products[0]["productIdentifier"]);
                Assert.Equal(2, products[0]["numberOfCopies"]);
                Assert.Equal("5x7", products[1]["productIdentifier"]);
                Assert.Equal(1, products[1]["numberOfCopies"]);
            }));
        }

        // A print of a picture (a file of the kiosk's media, its edits, the product's input) goes into the order: the
        // picture is copied into the order's asset folder, its image row names the copy, and the frame's rendition holds the
        // picture's render chain (made from the shipped transform pool).
        [Fact]
        public void CartPrintOfAPictureGoesIntoTheOrderWithItsCopyAndRenderChain()
        {
            InFreshDomain(true, () => Run(() =>
            {
                var path = Path.Combine(Path.GetTempPath(), "picture-" + Guid.NewGuid().ToString("N") + ".png");
                using (var bitmap = new System.Drawing.Bitmap(60, 40))
                    bitmap.Save(path, System.Drawing.Imaging.ImageFormat.Png);
                var source = new Velneto.RetailPlatform.Imaging.ImageObjects.FileImageSource(path);
                source.MediaObj = new Velneto.RetailPlatform.Input.InputMedia();
                var print = new ProductInfo("4x6", "Local");
                Assert.True(print.AddInput(new Velneto.RetailPlatform.Imaging.ImageObjects.ProductEdits(new Velneto.RetailPlatform.Imaging.ImageObjects.ImageEdits(source))));
                var cart = new ShoppingCart();
                Assert.True(cart.AddProduct(print));
                var completion = ConvertToOrderEventArgs.ConvertToOrderCompletionStatus.Failed;
                cart.OnConvertToOrderEvent += (sender, args) =>
                {
                    if (args.EventType == ConvertToOrderEventArgs.ConvertToOrderEventType.Completed)
                        completion = args.CompletionStatus;
                };
                object key;

                cart.ConvertToOrder(new BOFactory().CreateBO("Order", out key));

                Assert.Equal(ConvertToOrderEventArgs.ConvertToOrderCompletionStatus.Success, completion);
                var saved = (IRow)new BOFactory().GetBO("Order", cart.OrderID);
                var digitalSource = Assert.Single(((IRowCollection)saved.GetChild("SourceCollection")).FindRows("", ""));
                var frame = Assert.Single(((IRowCollection)digitalSource.GetChild("FrameCollection")).FindRows("", ""));
                var image = Assert.Single(((IRowCollection)frame.GetChild("ImageCollection")).FindRows("", ""));
                var copy = (string)image["imageFile"];
                Assert.Equal(Velneto.RetailPlatform.Input.Source.GetAssetStorageFolder(cart.OrderID), Path.GetDirectoryName(copy));
                Assert.True(File.Exists(copy), copy);
                var rendition = Assert.Single(((IRowCollection)frame.GetChild("ImageRenditionCollection")).FindRows("", ""));
                Assert.NotNull(rendition["imageChain"]);
            }));
        }

        // A cart loads back from the database order it was converted into (the CRIB receipt's fallback when the COS
        // file can't be converted): both prints with their copies and destinations, and the order's id; an order id
        // that is not in the database loads nothing.
        [Fact]
        public void CartLoadsBackFromItsDatabaseOrder()
        {
            InFreshDomain(true, () => Run(() =>
            {
                var cart = new ShoppingCart();
                var prints = new[] { new ProductInfo("4x6", "Local"), new ProductInfo("5x7", "Local") };
                prints[0].NumberOfCopies = 3;
                prints[1].NumberOfCopies = 1;
                foreach (var print in prints)
                    Assert.True(cart.AddProduct(print));
                object key;
                int orderId = cart.ConvertToOrderSynchronously(new BOFactory().CreateBO("Order", out key));
                Assert.True(orderId > 0);

                var loaded = new ShoppingCart();
                Assert.True(loaded.LoadFromOrderSynchronously(orderId));
                Assert.Equal(orderId, loaded.OrderID);
                Assert.Equal(2, loaded.NumberOfProducts);
                var first = (ProductInfo)loaded.GetItemAt(0);
                Assert.Equal("4x6", first.ProductTag);
                Assert.Equal("Local", first.ProductDestinationTag);
                Assert.Equal(3, first.NumberOfCopies);
                Assert.Equal("5x7", ((ProductInfo)loaded.GetItemAt(1)).ProductTag);

                Assert.False(new ShoppingCart().LoadFromOrderSynchronously(orderId + 1000));
            }));
        }

        // A picture ordered in two sizes loads back with the products (the preview's pictures): each print has its input,
        // the picture's copy the order keeps, and both share the picture's edits (one frame of the order).
        [Fact]
        public void CartLoadsAPictureOrderedInTwoSizesBackWithOnePicturesEdits()
        {
            InFreshDomain(true, () => Run(() =>
            {
                var path = Path.Combine(Path.GetTempPath(), "picture-" + Guid.NewGuid().ToString("N") + ".png");
                using (var bitmap = new System.Drawing.Bitmap(60, 40))
                    bitmap.Save(path, System.Drawing.Imaging.ImageFormat.Png);
                var source = new Velneto.RetailPlatform.Imaging.ImageObjects.FileImageSource(path);
                source.MediaObj = new Velneto.RetailPlatform.Input.InputMedia();
                var edits = new Velneto.RetailPlatform.Imaging.ImageObjects.ImageEdits(source);
                var cart = new ShoppingCart();
                foreach (var size in new[] { "4x6", "5x7" })
                {
                    var print = new ProductInfo(size, "Local");
                    Assert.True(print.AddInput(new Velneto.RetailPlatform.Imaging.ImageObjects.ProductEdits(edits)));
                    Assert.True(cart.AddProduct(print));
                }
                object key;
                int orderId = cart.ConvertToOrderSynchronously(new BOFactory().CreateBO("Order", out key));

                var loaded = new ShoppingCart();
                Assert.True(loaded.LoadFromOrderSynchronously(orderId));
                var pictures = new[] { 0, 1 }.Select(i => (Velneto.RetailPlatform.Imaging.ImageObjects.ProductEdits)((ProductInfo)loaded.GetItemAt(i))[0]).ToArray();
                Assert.Same(pictures[0].Source, pictures[1].Source);
                var copy = ((Velneto.RetailPlatform.Imaging.ImageObjects.FileImageSource)pictures[0].Source.Source).OriginalFileName;
                Assert.Equal(Velneto.RetailPlatform.Input.Source.GetAssetStorageFolder(orderId), Path.GetDirectoryName(copy));
            }));
        }

        // Without the database file the stand-in server refuses the login, and the factory fails with that error.
        [Fact]
        public void FactoryFailsWithTheServersErrorWithoutTheDatabaseFile()
        {
            InFreshDomain(false, () => Run(() =>
            {
                var e = Assert.ThrowsAny<Exception>(() => new BOFactory());
                Assert.Contains("Cannot open database \"DLX\"", e.ToString());
            }));
        }
    }
}
