/*
 * These tests cover the shopping cart, its order model and its pricing. Some run in process:
 * session objects are converted, saved as XML and read back so that references resolve by label,
 * and attribute values and discount configuration are checked. The receipt-block and pricing tests
 * each use an InFreshDomain helper. It copies the shipped system base to a unique temporary
 * folder, points SYSTEMBASE at it, runs the body in a new AppDomain and reports any failure that
 * Run stored as domain data. Both classes join the "SystemBase" collection, so xUnit runs them one
 * after another rather than in parallel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Velneto.PM.AppObjects;
using Velneto.PM.ReceiptBlockBuilders;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Pricing;
using Velneto.RetailPlatform.ReceiptPrinting;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Xunit;

namespace Velneto.Tests
{
    // ROX order model, shopping cart and pricing.
    public class ShoppingCartTests
    {
        // A session written as XML and read back files its objects by label: a reference made during the
        // conversion resolves to the loaded object, which loads the same values back.
        [Fact]
        public void SavedSessionLoadsBackAndResolvesReferences()
        {
            // Collects the objects made during conversion; its Session is what gets serialized
            // below.
            ROX.SessionData written = new ROX.SessionData();
            ConversionErrorType err;
            // Only two of the four sides are given values. The object returned is the reference
            // that is resolved later against the reloaded data.
            ROX.TextBoxMargin reference = (ROX.TextBoxMargin)new TextBoxMargin(1.0, null, 0.25, null)
                .ConvertToROXObject(new ROX.Order(), null, written, new NullCheckConversionCancellation(), out err);

            // Serializing to a string and parsing it again means the resolved object comes from
            // the XML, not from the instance built above.
            ROX.Session session = ROX.SessionLoader.LoadXmlString(ROX.SessionSaver.Serialize(written.Session));
            ROX.SessionData loaded = new ROX.SessionData();
            // Filling a fresh SessionData files the loaded definitions by label. Resolve looks
            // there, so this must run before it.
            session.UpdateSessionData(loaded);

            ROX.TextBoxMargin resolved = reference.Resolve(loaded);
            Assert.Same(Assert.Single(session.TextBoxMarginDefinitions), resolved);
            // Starting every side at 9.0 makes the checks meaningful: any side the load left alone
            // would still read 9.0, including the one expected to come back null.
            TextBoxMargin margin = new TextBoxMargin(9.0, 9.0, 9.0, 9.0);
            margin.LoadFromROXObject(resolved, null, loaded, null);
            Assert.Equal(1.0, margin.TopInInches);
            Assert.Null(margin.BottomInInches);
            Assert.Equal(0.25, margin.LeftInInches);
        }

        // A reference to a label the session does not hold is a badly formed order.
        [Fact]
        public void ReferenceToAnUnknownLabelIsRefused()
        {
            // Only a Reference label is set, and the empty SessionData it is resolved against
            // holds nothing under that label.
            ROX.Product reference = new ROX.Product { Reference = "Product7" };

            Assert.Throws<ROXFormatException>(() => reference.Resolve(new ROX.SessionData()));
        }

        // Attribute values load back as the type they were written with.
        [Fact]
        public void AttributeValuesKeepTheirType()
        {
            // Both arguments compare as object, and a boxed int equals only another boxed int. A
            // value loaded back as a long or a string would therefore fail, and the same holds for
            // the decimal, bool and string cases.
            Assert.Equal(3, ROX.Attribute.MakeAttribute("Copies", 3).GetValue());
            Assert.Equal(1.25m, ROX.Attribute.MakeAttribute("Price", 1.25m).GetValue());
            Assert.Equal(true, ROX.Attribute.MakeAttribute("Yellable", true).GetValue());
            Assert.Equal("4x6", ROX.Attribute.MakeAttribute("Size", "4x6").GetValue());
        }

        // A discount item qualifying on a product set its discount does not list adds no charge to the cart.
        [Fact]
        public void DiscountQualifyingOnAnUnlistedProductSetAddsNoCharge()
        {
            // The discount's product list names only Prints. Its single item qualifies on Books,
            // applies to the order and has value 1.
            var discount = new Velneto.RetailPlatform.ShoppingCart.Discount.Discount("Spring", "<Configuration>" +
                "<Key Name=\"ProductList\"><Key Name=\"Prints\" /></Key><Key Name=\"DiscountItemList\"><Key Name=\"Item\">" +
                "<Value Name=\"QualificationProductList\">Books</Value><Value Name=\"ApplyToOrder\">true</Value>" +
                "<Value Name=\"DiscountValue\">1</Value></Key></Key></Configuration>", "Prefix");
            var cart = new ShoppingCart();

            // The cart is new and holds no products.
            discount.AddCharges(cart);

            Assert.Equal(0, cart.NumberOfCharges);
        }
    }

    // Receipt blocks: a block builder makes its lines with the handlers of their names, each line looking as
    // its definition in the receipt layout's settings says; run over a copy of the kiosk's shipped system base in a
    // fresh AppDomain (Cfg keeps its configuration for the life of a domain).
    [Collection("SystemBase")]
    public class ReceiptBlockBuilderTests
    {
        /// <summary>
        /// Settings key of the receipt layout that every test here initializes from. The first test
        /// writes a font size under its LineDefinitions subkey.
        /// </summary>
        const string Layout = @"ReceiptPrinterDevicePrivate\TestLayout\AdditionalInfo";

        /// <summary>
        /// Walks up from the test base directory to the first folder that holds
        /// apps\PMKiosk\systembase. The assertion fails the test if the root is reached without
        /// finding one.
        /// </summary>
        static void InFreshDomain(CrossAppDomainDelegate body)
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "apps", "PMKiosk", "systembase")))
                dir = dir.Parent;
            Assert.NotNull(dir);
            var source = Path.Combine(dir.FullName, "apps", "PMKiosk", "systembase");
            // A GUID-named folder, so each run works on its own copy and leftovers from an earlier
            // run cannot clash.
            var systemBase = Path.Combine(Path.GetTempPath(), "receipt-" + Guid.NewGuid().ToString("N"));
            foreach (var file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                // Skipping source.Length + 1 characters drops the source path and its separator.
                // For example, source C:\r\systembase and file C:\r\systembase\cfg\a.xml give
                // cfg\a.xml under the new root.
                var copy = Path.Combine(systemBase, file.Substring(source.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            var old = Environment.GetEnvironmentVariable("SYSTEMBASE");
            // Set before the domain is created so that code in the domain reads the copy. The
            // process value is saved first and restored in finally.
            Environment.SetEnvironmentVariable("SYSTEMBASE", systemBase);
            // Reuses the current domain's setup, so the new domain loads assemblies from the same
            // base directory.
            var domain = AppDomain.CreateDomain("receipt-" + Guid.NewGuid().ToString("N"), null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                // Run catches any exception inside the domain and stores its text as "failure".
                // This assertion turns that text into a test failure here, with the stack trace as
                // the message.
                domain.DoCallBack(body);
                var failure = domain.GetData("failure") as string;
                Assert.True(failure == null, failure);
            }
            finally
            {
                // Cleanup runs whether the body passed or failed. An IOException while deleting
                // the copy is swallowed so it cannot replace the test's own result.
                FreshDomain.Unload(domain);
                Environment.SetEnvironmentVariable("SYSTEMBASE", old);
                try { Directory.Delete(systemBase, true); } catch (IOException) { }
            }
        }

        /// <summary>
        /// Runs inside the new domain and records any exception as a string, which InFreshDomain
        /// reads back with GetData after DoCallBack returns.
        /// </summary>
        static void Run(Action body)
        {
            try { body(); }
            catch (Exception e) { AppDomain.CurrentDomain.SetData("failure", e.ToString()); }
        }

        /// <summary>
        /// Init, BeginComposeReceipt and ProcessBlock run in that order. Of the four line names
        /// asked for, NoSuchLine has no handler and is expected to give no node.
        /// </summary>
        static IReceiptLineNode[] Block(Hashtable receiptData)
        {
            var builder = new AdditionalInfoBlockBuilder();
            builder.Init(Layout);
            builder.BeginComposeReceipt(receiptData, null, 1);
            return builder.ProcessBlock(new[] { "AdditionalInfo1", "AdditionalInfo2", "Blank", "NoSuchLine" }, 0, 1, 0);
        }

        // The additional information the checkout gave is printed, one line each, with the font its line definition
        // names; the blank line after it follows, and a line no handler knows gives nothing.
        [Fact]
        public void AdditionalInfoLinesArePrintedAsTheirDefinitionsSay()
        {
            InFreshDomain(() => Run(() =>
            {
                // Written inside the fresh domain before Block runs, so that Init reads font size
                // 14 for the first line definition.
                Cfg.SetString(Layout + @"\LineDefinitions\AdditionalInfo1", "FontSize", "14");
                // AdditionalInfo2 is present but empty. Four names give two nodes: the information
                // line and the blank line after it, with nothing for the empty entry or
                // NoSuchLine.
                var lines = Block(new Hashtable { { "AdditionalInfo1", "Bring your ID" }, { "AdditionalInfo2", "" } });

                Assert.Equal(2, lines.Length);
                var info = Assert.IsType<TextLineNode>(lines[0]);
                Assert.Equal("Bring your ID", info._text);
                Assert.Equal(14f, info._textLineAttributes._fontSize);
                Assert.Equal("", Assert.IsType<TextLineNode>(lines[1])._text);
            }));
        }

        // Without additional information the block prints nothing, not even its blank line.
        [Fact]
        public void AdditionalInfoBlockWithoutInformationIsEmpty()
        {
            // The hashtable has no additional-information keys at all, and even the Blank line is
            // expected to be dropped.
            InFreshDomain(() => Run(() => Assert.Empty(Block(new Hashtable()))));
        }
    }

    // Pricing: the pricing calculator prices what an order accessor says was ordered from the prices the
    // kiosk ships in its DLX database (a copy of its system base, in a fresh AppDomain: the business-object factory
    // keeps its schema and connection for the life of a domain).
    [Collection("SystemBase")]
    public class PricingTests
    {
        static void InFreshDomain(CrossAppDomainDelegate body)
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "apps", "PMKiosk", "systembase")))
                dir = dir.Parent;
            Assert.NotNull(dir);
            var source = Path.Combine(dir.FullName, "apps", "PMKiosk", "systembase");
            var systemBase = Path.Combine(Path.GetTempPath(), "pricing-" + Guid.NewGuid().ToString("N"));
            foreach (var file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                var copy = Path.Combine(systemBase, file.Substring(source.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            var old = Environment.GetEnvironmentVariable("SYSTEMBASE");
            Environment.SetEnvironmentVariable("SYSTEMBASE", systemBase);
            var domain = AppDomain.CreateDomain("pricing-" + Guid.NewGuid().ToString("N"), null, AppDomain.CurrentDomain.SetupInformation);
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
                try { Directory.Delete(systemBase, true); } catch (IOException) { }
            }
        }

        static void Run(Action body)
        {
            try { body(); }
            catch (Exception e) { AppDomain.CurrentDomain.SetData("failure", e.ToString()); }
        }

        // What an order of prints holds: each product (identifier, destination, copies), priced from the database.
        class PrintOrder : IOrderPricingAccessor, IOrderPricingMechanism, IEmbeddedOrderPricingAccessor
        {
            /// <summary>
            /// Parallel arrays: product mProducts[i] is ordered mCopies[i] times, so both must be
            /// the same length.
            /// </summary>
            readonly string[] mProducts;
            readonly int[] mCopies;

            public PrintOrder(string[] products, int[] copies)
            {
                mProducts = products;
                mCopies = copies;
            }

            /// <summary>
            /// Paired with no overridden price for any product, this setting leaves the calculator
            /// to look prices up.
            /// </summary>
            public tagOrderPricingMechanism OrderPricingMechanism { get { return tagOrderPricingMechanism.PRICESCOMEFrom_DBORPOS; } }
            public string[] InvoiceComments { get { return null; } }
            /// <summary>
            /// Charges and virtual creatives count zero, so their getters, which throw
            /// IndexOutOfRangeException, should never be asked for an index.
            /// </summary>
            public int NumUniqueProducts { get { return mProducts.Length; } }
            public int NumUniqueCharges { get { return 0; } }
            public int NumUniqueVirtualCreatives { get { return 0; } }

            /// <summary>
            /// Every product is Local, with no tier, price group or override and bundle group -1.
            /// It gets a one-element id array numbered from 1 and a usage array holding its copies,
            /// and the return value is the copy count. For example, index 0 of {4x6, 5x7} and {2,
            /// 1} gives 4x6, ids {1}, usage {2} and a return of 2.
            /// </summary>
            public int GetProductInfo(int nIndex, out string sProductId, out string sDestination, out string sTier, out string sCreativePriceGroup,
                out string sOverriddenPrice, out int nBundleGroupId, out object oUniqueIds, out object oUsageData, out int serviceLevel)
            {
                sProductId = mProducts[nIndex];
                sDestination = "Local";
                sTier = null;
                sCreativePriceGroup = null;
                sOverriddenPrice = null;
                nBundleGroupId = -1;
                oUniqueIds = new[] { nIndex + 1 };
                oUsageData = new[] { mCopies[nIndex] };
                serviceLevel = 0;
                return mCopies[nIndex];
            }

            public int GetProductInfo(int nIndex, out string sProductId, out string sDestination, out string sTier, out string sCreativePriceGroup,
                out string sOverriddenPrice, out int nBundleGroupId, out object oUniqueIds, out object oUsageData, out int serviceLevel, out int nNumProductCharges)
            {
                // This overload also reports a product-charge count, always zero, and takes
                // everything else from the overload above.
                nNumProductCharges = 0;
                return GetProductInfo(nIndex, out sProductId, out sDestination, out sTier, out sCreativePriceGroup, out sOverriddenPrice, out nBundleGroupId,
                    out oUniqueIds, out oUsageData, out serviceLevel);
            }

            public object GetBundleObj(int nIndex) { return null; }

            public int GetVirtualCreativeInfo(int nIndex, out string sProductId, out string sCreativePriceGroup) { throw new IndexOutOfRangeException(); }

            public int GetChargeInfo(int nIndex, out string sChargeId, out string sDestination, out string sService, out string sFinishingDestination) { throw new IndexOutOfRangeException(); }

            public int GetChargeInfo(int nIndex, out string sChargeId, out string sDestination, out string sDescription, out string sOverriddenPrice,
                out string sUPC, out decimal value, out decimal rate, out OrderPricingChargeType chargeType, out string sName) { throw new IndexOutOfRangeException(); }

            public int GetProductChargeInfo(int nProductIndex, int nChargeIndex, out string sChargeId, out string sDestination, out string sDescription,
                out string sOverriddenPrice, out string sUPC, out decimal value, out decimal rate, out OrderPricingChargeType chargeType, out string sName) { throw new IndexOutOfRangeException(); }

            /// <summary>
            /// Every embedded amount and count is zero, so no embedded pricing enters the
            /// calculation.
            /// </summary>
            public decimal EmbeddedNetAmount { get { return 0; } }
            public decimal EmbeddedAmountDue { get { return 0; } }
            public int NumEmbeddedProducts { get { return 0; } }
            public int NumEmbeddedCharges { get { return 0; } }
            public int NumEmbeddedOrderLevelPromotions { get { return 0; } }
            public int NumEmbeddedTaxes { get { return 0; } }

            public decimal GetEmbeddedProduct(int nIndex, out int nUniqueId, out string sName, out decimal solePrice, out int quantity, out string sUPC,
                out int nNumPromotions, out int nNumCharges, out int serviceLevel) { throw new IndexOutOfRangeException(); }

            public decimal GetEmbeddedProductCharge(int nProductIndex, int nChargeIndex, out int nUniqueId, out string sName, out decimal solePrice,
                out int quantity, out string sUPC) { throw new IndexOutOfRangeException(); }

            public decimal GetEmbeddedProductPromotion(int nProductIndex, int nPromotionIndex, out int nUniqueId, out string sName, out decimal solePrice,
                out int quantity, out string sUPC) { throw new IndexOutOfRangeException(); }

            public decimal GetEmbeddedServiceCharge(int nIndex, out int nUniqueId, out string sName, out decimal solePrice, out int quantity, out string sUPC) { throw new IndexOutOfRangeException(); }

            public decimal GetEmbeddedOrderLinePromotion(int nIndex, out int nUniqueId, out string sName, out decimal solePrice, out int quantity, out string sUPC) { throw new IndexOutOfRangeException(); }

            public decimal GetEmbeddedTax(int nIndex, out int nUniqueId, out string sName, out decimal rate) { throw new IndexOutOfRangeException(); }
        }

        // Two 4x6 prints and a 5x7 print are priced from the shipped prices: a line each, and the amount due is their sum.
        [Fact]
        public void PrintsArePricedFromTheShippedPrices()
        {
            InFreshDomain(() => Run(() =>
            {
                var calculator = new PricingCalculator();
                // Two copies of 4x6 and one of 5x7.
                calculator.InitFromOrder(new PrintOrder(new[] { "4x6", "5x7" }, new[] { 2, 1 }));

                Assert.Equal(2, calculator.GetNumLineItems(eLineType.LINE_ITEM_PRODUCT));
                string id, name, upc;
                int quantity;
                decimal solePrice, bandPrice, amount;
                calculator.GetLineItem(eLineType.LINE_ITEM_PRODUCT, 0, out id, out name, out upc, out quantity, out solePrice, out bandPrice, out amount);
                Assert.Equal("4x6 Print", name);
                Assert.Equal(2, quantity);
                // 0.78 for two copies means 0.39 per 4x6 print. The amount due of 2.77 minus 0.78
                // leaves 1.99 for the single 5x7.
                Assert.Equal(0.78m, amount);
                calculator.GetLineItem(eLineType.LINE_ITEM_AMT_DUE, 0, out id, out name, out upc, out quantity, out solePrice, out bandPrice, out amount);
                Assert.Equal(2.77m, amount);
            }));
        }

        /// <summary>
        /// Reads the first amount-due line and keeps only its amount; the other out values are
        /// discarded.
        /// </summary>
        static decimal AmountDue(PricingCalculator calculator)
        {
            string id, name, upc;
            int quantity;
            decimal solePrice, bandPrice, amount;
            calculator.GetLineItem(eLineType.LINE_ITEM_AMT_DUE, 0, out id, out name, out upc, out quantity, out solePrice, out bandPrice, out amount);
            return amount;
        }

        /// <summary>
        /// Prices a real cart by wrapping it in ShoppingCartOrderAccessor, which the calculator
        /// takes the same way as PrintOrder above. Used on both the original and the reloaded cart,
        /// so both go through identical pricing.
        /// </summary>
        static decimal PriceOf(IShoppingCart cart)
        {
            var accessor = new ShoppingCartOrderAccessor();
            accessor.InitFromOrder(cart);
            var calculator = new PricingCalculator();
            calculator.InitFromOrder(accessor);
            return AmountDue(calculator);
        }

        // A print of a picture file, as the kiosk makes one: the file's image source, its edits, the product's input.
        static ProductInfo Print(string product, int copies)
        {
            // Writes a real 60x40 PNG under a unique temporary name, so that the image source
            // points at a readable file.
            var path = Path.Combine(Path.GetTempPath(), "print-" + Guid.NewGuid().ToString("N") + ".png");
            using (var bitmap = new System.Drawing.Bitmap(60, 40))
                bitmap.Save(path, System.Drawing.Imaging.ImageFormat.Png);
            var print = new ProductInfo(product, "Local");
            print.NumberOfCopies = copies;
            // AddInput reports success as a bool, and the print must accept its one input.
            Assert.True(print.AddInput(new ProductEdits(new ImageEdits(new FileImageSource(path)))));
            return print;
        }

        // The whole job: a cart of two prints (two 4x6 and a 5x7) is priced from the shipped prices, converted to a
        // ROX order that is saved and read back, and the cart loaded from it holds the same prints at the same price.
        [Fact]
        public void CartOfTwoPrintsIsPricedAndLoadsBackFromItsROXOrder()
        {
            InFreshDomain(() => Run(() =>
            {
                var cart = new ShoppingCart();
                Assert.True(cart.AddProduct(Print("4x6", 2)));
                Assert.True(cart.AddProduct(Print("5x7", 1)));
                Assert.Equal(2.77m, PriceOf(cart));

                var written = new ROX.SessionData();
                ConversionErrorType err;
                // Both null and an error code could mark a failed conversion, so both are checked.
                Assert.NotNull(cart.ConvertToROXObject(null, null, written, new NullCheckConversionCancellation(), out err));
                Assert.Equal(ConversionErrorType.Success, err);
                ROX.Session session = ROX.SessionLoader.LoadXmlString(ROX.SessionSaver.Serialize(written.Session));
                var loaded = new ROX.SessionData();
                session.UpdateSessionData(loaded);

                var back = new ShoppingCart();
                // The session must hold exactly one order definition, and the new cart loads from
                // it.
                back.LoadFromROXObject(Assert.Single(session.OrderDefinitions), null, loaded, null);
                Assert.Equal(2, back.NumberOfProducts);
                Assert.Equal("4x6", back[0].ProductTag);
                Assert.Equal(2, back[0].NumberOfCopies);
                // The reloaded 4x6 keeps its single image input as well as its copy count.
                Assert.Equal(1, back[0].CurrentNumberOfInputs);
                Assert.Equal("5x7", back[1].ProductTag);
                Assert.Equal(1, back[1].NumberOfCopies);
                // The same 2.77 as before the round trip shows that nothing priced was lost or
                // added.
                Assert.Equal(2.77m, PriceOf(back));
            }));
        }

        // The pricing helper writes the revenue of an order's fulfilled copies into the order (PopulateDatabaseProductRevenue,
        // after MIKE's conversion, through the database order accessor): one of two 4x6 prints fulfilled gets one print's
        // price, the 5x7 not yet fulfilled gets none.
        [Fact]
        public void OrderProductsGetTheRevenueOfTheirFulfilledCopies()
        {
            InFreshDomain(() => Run(() =>
            {
                object key;
                // A new order object from the database factory, with rows added to its
                // ProductCollection child below.
                IBusinessObj order = new BOFactory().CreateBO("Order", out key);
                var products = (IRowCollection)((IRow)order).GetChild("ProductCollection");
                // Each triple is product, copies and copies fulfilled: the 4x6 has 2 copies with 1
                // fulfilled, and the 5x7 has 1 copy with 0 fulfilled.
                foreach (var print in new[] { new object[] { "4x6", 2, 1 }, new object[] { "5x7", 1, 0 } })
                {
                    IRow product = products.AddRow("Product");
                    product["productIdentifier"] = print[0];
                    product["destination"] = "Local";
                    product["numberOfCopies"] = print[1];
                    product["numberFulfilled"] = print[2];
                }
                // Saved before its Id is read, because the helper receives only the id and works
                // from the stored order.
                order.Update(true);
                int orderId = Convert.ToInt32(order.Id);

                new PricingHelper().PopulateDatabaseProductRevenue(orderId);

                // Read through a new factory instance, so the asserted values are those the helper
                // wrote to the stored order.
                IRow[] written = ((IRowCollection)((IRow)new BOFactory().GetBO("Order", orderId, true)).GetChild("ProductCollection", false)).FindRows("", "productId");
                // One fulfilled copy at 0.39 each gives 0.39, not the 0.78 of both copies.
                Assert.Equal(0.39m, Convert.ToDecimal(written[0]["revenue"]));
                // Either null or DBNull counts as no revenue for a product with nothing fulfilled.
                Assert.True(written[1]["revenue"] == null || written[1]["revenue"] is DBNull);
            }));
        }

        // A conversion into an order that is cancelled when it begins adds nothing and completes as cancelled.
        [Fact]
        public void CancelledConversionToAnOrderCompletesAsCancelled()
        {
            InFreshDomain(() => Run(() =>
            {
                var cart = new ShoppingCart();
                cart.AddProduct(Print("4x6", 1));
                object key;
                var order = new BOFactory().CreateBO("Order", out key);
                var events = new List<ConvertToOrderEventArgs>();
                // Records every event and cancels as soon as the Begin event arrives, before any
                // product is converted.
                cart.OnConvertToOrderEvent += (sender, args) =>
                {
                    events.Add(args);
                    if (args.EventType == ConvertToOrderEventArgs.ConvertToOrderEventType.Begin)
                        cart.CancelConversion();
                };

                cart.ConvertToOrder(order);

                // Exactly two events, Begin and Completed, show that no further work was reported
                // after the cancel.
                Assert.Equal(2, events.Count);
                Assert.Equal(ConvertToOrderEventArgs.ConvertToOrderEventType.Completed, events[1].EventType);
                Assert.Equal(ConvertToOrderEventArgs.ConvertToOrderCompletionStatus.CompletedByCancel, events[1].CompletionStatus);
                // -1 shows the cart was not tied to the order after the cancelled conversion.
                Assert.Equal(-1, cart.OrderID);
            }));
        }
    }
}
