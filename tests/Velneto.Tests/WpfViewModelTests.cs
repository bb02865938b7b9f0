using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;
using Velneto.PM.WPF.Views.CompositionXL;
using System.Linq;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.PM.WPF.Views.ProductsXL;
using Xunit;

namespace Velneto.Tests
{
    // The PM kiosk's WPF XL screens run nowhere here: their controllers, which are their views' data contexts,
    // are driven without a window, over a copy of the shipped system base in a fresh AppDomain, in a task of a UIP graph
    // that names them as the kiosk's configuration would, with the task session holding MIKE.
    [Collection("SystemBase")]
    public class WpfViewModelTests
    {
        const string Graph = "WpfViewModelTest";

        // Runs the body with the navigator and state of a new task of the test's own graph, whose one view has the given
        // controller, in a task session that holds MIKE (as the kiosk's session settings give every customer session; stopped afterwards).
        static void InTask(string controllerType, Dictionary<string, object> stateValues, Action<Navigator> body)
        {
            string file = Path.Combine(Path.GetTempPath(), "wpf-uip-" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(file,
@"<uipConfiguration>
  <objectTypes>
    <controller name='Controller' type='" + controllerType + @", Velneto'/>
    <state name='PMState' type='Microsoft.ApplicationBlocks.UIProcess.VelnetoPMState'/>
  </objectTypes>
  <views>
    <view name='screen' type='Velneto.Tests.UipFirstView' controller='Controller'/>
  </views>
  <navigationGraph name='" + Graph + @"' startView='screen' state='PMState'>
    <node view='screen'/>
  </navigationGraph>
</uipConfiguration>");
            UIPConfiguration.Config = new UIPConfiguration(file);
            File.Delete(file);

            Guid taskId = Guid.NewGuid();
            State state = StateFactory.Load(Graph, taskId);
            foreach (KeyValuePair<string, object> value in stateValues)
            {
                state[value.Key] = value.Value;
            }
            ISession session = SessionDAL.CreateSession(taskId);
            MIKE mike = session.GetBusinessObject("mike") as MIKE;
            if (mike == null)
            {
                mike = new MIKE();
                mike.Init(session);
                session.AddBusinessObjectData("mike", mike);
            }
            Navigator navigator = new Navigator(Graph);
            navigator.CurrentState = state;
            try
            {
                body(navigator);
            }
            finally
            {
                mike.Dispose();
            }
        }

        // The photo book review screen shows the page sets that the composition left in the task state, the first one
        // first, and pages forward and back through them, never past either end. (The shipped system base has no photo
        // book product: the task's current product, a print, only sizes the pages.)
        [Fact]
        public void PhotoBookReviewPagesForwardAndBackThroughTheBook()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(() =>
            {
                var pageSets = new List<PhotoBookPageSetViewModel>
                {
                    new PhotoBookPageSetViewModel(), new PhotoBookPageSetViewModel(), new PhotoBookPageSetViewModel()
                };
                InTask(typeof(FormPhotoBookReviewXLController).FullName, new Dictionary<string, object>
                {
                    { "CURRENTPRODUCTID", "8x10" }, { "application-name", "PhotoBook" }, { "photobook-page-sets", pageSets }
                }, navigator =>
                {
                    var review = new FormPhotoBookReviewXLController(navigator);

                    review.EnteringForm();
                    Assert.Equal(3, review.PageSets.Count);
                    Assert.Same(pageSets[0], review.CurrentPageSet);
                    Assert.False(review.CanPrev);
                    Assert.True(review.CanNext);

                    review.NextPageSet();
                    review.NextPageSet();
                    Assert.Same(pageSets[2], review.CurrentPageSet);
                    Assert.False(review.CanNext);
                    review.NextPageSet();
                    Assert.Same(pageSets[2], review.CurrentPageSet);

                    review.PrevPageSet();
                    Assert.Same(pageSets[1], review.CurrentPageSet);
                    Assert.True(review.CanPrev);
                });
            }));
        }

        // The book is ordered in one copy up to the photo book setting MaximumPhotoBooksInOrder.
        [Fact]
        public void PhotoBookReviewQuantityStaysBetweenOneAndTheMaximumBooksOfAnOrder()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(() =>
            {
                InTask(typeof(FormPhotoBookReviewXLController).FullName, new Dictionary<string, object>
                {
                    { "CURRENTPRODUCTID", "8x10" }, { "application-name", "PhotoBook" },
                    { "photobook-page-sets", new List<PhotoBookPageSetViewModel>() }
                }, navigator =>
                {
                    var review = new FormPhotoBookReviewXLController(navigator);

                    review.EnteringForm();
                    Assert.Equal(1, review.Quantity);
                    Assert.False(review.CanDecrementQuantity);
                    review.DecrementQuantity();
                    Assert.Equal(1, review.Quantity);

                    int maximum = PhotoBookHelper.Instance.Current_MaxBooksPerOrder;
                    for (int i = 0; i < maximum; i++)
                    {
                        review.IncrementQuantity();
                    }
                    Assert.Equal(maximum, review.Quantity);
                    Assert.False(review.CanIncrementQuantity);
                    review.DecrementQuantity();
                    Assert.Equal(maximum - 1, review.Quantity);
                });
            }));
        }

        // The photo book's custom cover screen, for a product that has no custom covers (the print of the shipped system
        // base), shows none and has none chosen.
        [Fact]
        public void PhotoBookCustomCoverScreenOfAProductWithoutCustomCoversShowsNone()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(() =>
            {
                InTask(typeof(FormPhotoBookSelectCustomCoverXLController).FullName, new Dictionary<string, object>
                {
                    { "CURRENTPRODUCTID", "8x10" }, { "application-name", "PhotoBook" }
                }, navigator =>
                {
                    var covers = new FormPhotoBookSelectCustomCoverXLController(navigator);

                    covers.EnteringForm();
                    Assert.Empty(covers.Covers);
                    Assert.Null(covers.SelectedCustomCover);
                });
            }));
        }

        // The XL product selection screen lists the products of its categories that a destination of its media type
        // makes: on a kiosk with a lab beside its printers, the lab's prints (and not a print that only the kiosk's own
        // printer makes); choosing one makes it the task's current product.
        [Fact]
        public void ProductSelectionListsTheProductsOfALabDestination()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(() =>
            {
                var factory = new BOFactory();
                var properties = (IRowCollection)factory.GetBONoRows("ProductDestinationPropertyCollection");
                foreach (var destination in new[] { "Thermal", "Laser", "InkJet", "Lab" })
                {
                    foreach (var property in new[] { new[] { "enabled", "True" }, new[] { "MediaType", destination.ToLower() } })
                    {
                        var row = properties.AddRow();
                        row["Destination"] = destination;
                        row["PropertyName"] = property[0];
                        row["PropertyValue"] = property[1];
                    }
                }
                ((IBusinessObj)properties).Update(true);
                var products = (IRowCollection)factory.GetBONoRows("ProductDestinationCollection");
                foreach (var product in new[] { "4x6", "5x7" })
                {
                    var row = products.AddRow();
                    row["ProductId"] = product;
                    row["Destination"] = "Lab";
                    row["ServiceLevel"] = "Standard";
                    row["IsEnabled"] = true;
                }
                ((IBusinessObj)products).Update(true);

                InTask(typeof(FormProductSelectionXLController).FullName, new Dictionary<string, object>(), navigator =>
                {
                    var selection = new FormProductSelectionXLController(navigator) { Categories = "ProdCat_Prints", MediaTypes = "lab" };
                    var loaded = new System.Threading.ManualResetEvent(false);
                    selection.PropertyChanged += (sender, e) => { if (e.PropertyName == "ProductCollection") loaded.Set(); };

                    selection.EnteringForm();
                    Assert.True(loaded.WaitOne(30000));
                    Assert.Equal(new[] { "4x6", "5x7" }, selection.ProductCollection.Select(p => (string)p.ProductInfo).OrderBy(p => p));

                    selection.ProductCommand.Execute(selection.ProductCollection.First(p => (string)p.ProductInfo == "5x7"));
                    Assert.Equal("5x7", navigator.CurrentState["CURRENTPRODUCTID"]);
                });
            }));
        }

        // The creative content review orders the task's current product, the latest one MIKE made for the task's
        // application: entering the review fades its image in and the review's quantity is that product's; with no such
        // product there is nothing to fade in and nothing to order.
        [Fact]
        public void CreativeContentReviewOrdersTheTasksCurrentProduct()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(() =>
            {
                InTask(typeof(Velneto.PM.WPF.Views.Review.CreativeContentReviewController).FullName, new Dictionary<string, object>
                {
                    { "CURRENTPRODUCTID", "4x6" }, { "application-name", "Prints" }
                }, navigator =>
                {
                    var review = new Velneto.PM.WPF.Views.Review.CreativeContentReviewController(navigator);
                    int fadeIns = 0;
                    review.ReviewImageFadeIn += () => fadeIns++;

                    review.EnteringForm();
                    Assert.Equal(0, fadeIns);
                    Assert.Equal(0, review.Quantity);

                    MIKE mike = (MIKE)SessionManager.Instance.GetTaskSession(navigator.CurrentState.TaskId).GetBusinessObject("mike");
                    IProductInstance product = mike.CreateProduct("4x6", "Local", "Thermal", "Prints");
                    mike.AddProduct(product);
                    product.Quantity = 2;

                    review.EnteringForm();
                    Assert.Equal(1, fadeIns);
                    Assert.Equal(2, review.Quantity);
                    review.Quantity = 0;
                    Assert.Equal(0, product.Quantity);
                });
            }));
        }

        // The XL order summary (202) lists the lines of the order with their quantities; a line taken out leaves the
        // order (its products' quantity 0, out of the cart), which is priced anew and told (QuantityChanged).
        [Fact]
        public void OrderSummaryXLTakesALineOutOfTheOrder()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(() =>
            {
                InTask(typeof(Velneto.PM.Views.OrderSummary.FormOrderSummaryXLController).FullName, new Dictionary<string, object>
                {
                    { "application-name", "Prints" }
                }, navigator =>
                {
                    MIKE mike = (MIKE)SessionManager.Instance.GetTaskSession(navigator.CurrentState.TaskId).GetBusinessObject("mike");
                    foreach (string size in new[] { "4x6", "5x7" })
                    {
                        IProductInstance product = mike.CreateProduct(size, "Local", "Thermal", "Prints");
                        mike.AddProduct(product);
                        product.Quantity = 2;
                    }
                    var summary = new Velneto.PM.Views.OrderSummary.FormOrderSummaryXLController(navigator);
                    int changes = 0;
                    summary.QuantityChanged += () => changes++;

                    summary.EnteringForm();
                    Assert.Equal(new[] { "4x6", "5x7" }, summary.Products.Select(line => line.ProductId));
                    Assert.Equal(new[] { 2, 2 }, summary.Products.Select(line => line.Quantity));

                    summary.DeleteProduct(summary.Products[0]);
                    Assert.Equal(1, changes);
                    Assert.Equal(new[] { "5x7" }, summary.Products.Select(line => line.ProductId));
                    Assert.Equal(0, mike.GetProducts("4x6", null)[0].Quantity);
                });
            }));
        }
    }

    // The price bands of the XL selection screens: the shipped 4x6 print priced 0.39 a print up to 9 prints and
    // 0.29 from 10, saved as the pricing setup saves its bands.
    [Collection("SystemBase")]
    public class PriceBandTests
    {
        static void BandTheFourBySixPrint()
        {
            var item = new PriceableItem("4x6Print");
            item.SetPriceBandInfo(0, 9, 0.39m, 0m);
            item.AppendPriceBand(PriceableItem.MaxMaxQuantity, 0.29m, 0m);
            item.Save();
        }

        // A quantity is priced by its band; the paper selection shows the price of one print as a starting price.
        [Fact]
        public void BandedPriceIsThePriceOfTheBandOfItsQuantity()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(() =>
            {
                BandTheFourBySixPrint();
                string price;
                decimal value;
                bool banded;
                Assert.True(PricingHelper.GetUnitPriceWithValue("4x6", "Local", null, 10, out price, out value, out banded));
                Assert.Equal(2.90m, value);
                Assert.True(banded);

                string text;
                bool startingPrice;
                Velneto.MITETEC.Helpers.AdditionalAppOptionsHelper.Instance.GetPrice("4x6", "Local", 1, out text, out startingPrice);
                Assert.Equal(PricingHelper.FormatAmount(0.39m), text);
                Assert.True(startingPrice);
            }));
        }

        // A band inserted from 5 prints takes the prints from 5 to the next band: four prints stay at 0.39, seven
        // prints are priced by the inserted band.
        [Fact]
        public void InsertedBandPricesFromItsMinimumQuantity()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(() =>
            {
                var item = new PriceableItem("4x6Print");
                item.SetPriceBandInfo(0, 9, 0.39m, 0m);
                item.AppendPriceBand(PriceableItem.MaxMaxQuantity, 0.29m, 0m);
                item.InsertPriceBand(1, 5, 0.35m, 0m);
                item.Save();
                string price;
                decimal value;
                bool banded;
                Assert.True(PricingHelper.GetUnitPriceWithValue("4x6", "Local", null, 4, out price, out value, out banded));
                Assert.Equal(1.56m, value);
                Assert.True(PricingHelper.GetUnitPriceWithValue("4x6", "Local", null, 7, out price, out value, out banded));
                Assert.Equal(2.45m, value);
            }));
        }

        // Seven prints are three short of the cheaper band: the order is told so; three prints are too far from it, and
        // ten prints are in the last band.
        [Fact]
        public void NotificationTellsOfTheNextCheaperBandWithinReach()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(() =>
            {
                BandTheFourBySixPrint();
                var line = new PricingLineItem(PricingLineItem.LineType.Product) { identifier = "4x6", name = "4x6 prints", destination = "Local", quantity = 7 };
                string message;
                Assert.True(PriceBandsHelper.Instance.CheckOrderProductsForPriceBandsNotification(new List<PricingLineItem> { line }, out message));
                Assert.Equal("Add 3 more 4x6 prints to pay " + PricingHelper.FormatAmount(0.29m) + " each.", message);

                line.quantity = 3;
                Assert.False(PriceBandsHelper.Instance.CheckOrderProductsForPriceBandsNotification(new List<PricingLineItem> { line }, out message));
                line.quantity = 10;
                Assert.False(PriceBandsHelper.Instance.CheckOrderProductsForPriceBandsNotification(new List<PricingLineItem> { line }, out message));
            }));
        }
    }
}
