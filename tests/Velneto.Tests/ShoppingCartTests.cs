using System;
using System.Collections;
using System.IO;
using Velneto.PM.ReceiptBlockBuilders;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.ReceiptPrinting;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Xunit;

namespace Velneto.Tests
{
    // ROX order model, shopping cart and pricing (issue 13).
    public class ShoppingCartTests
    {
        // A session written as XML and read back files its objects by label: a reference made during the
        // conversion resolves to the loaded object, which loads the same values back.
        [Fact]
        public void SavedSessionLoadsBackAndResolvesReferences()
        {
            ROX.SessionData written = new ROX.SessionData();
            ConversionErrorType err;
            ROX.TextBoxMargin reference = (ROX.TextBoxMargin)new TextBoxMargin(1.0, null, 0.25, null)
                .ConvertToROXObject(new ROX.Order(), null, written, new NullCheckConversionCancellation(), out err);

            ROX.Session session = ROX.SessionLoader.LoadXmlString(ROX.SessionSaver.Serialize(written.Session));
            ROX.SessionData loaded = new ROX.SessionData();
            session.UpdateSessionData(loaded);

            ROX.TextBoxMargin resolved = reference.Resolve(loaded);
            Assert.Same(Assert.Single(session.TextBoxMarginDefinitions), resolved);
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
            ROX.Product reference = new ROX.Product { Reference = "Product7" };

            Assert.Throws<ROXFormatException>(() => reference.Resolve(new ROX.SessionData()));
        }

        // Attribute values load back as the type they were written with.
        [Fact]
        public void AttributeValuesKeepTheirType()
        {
            Assert.Equal(3, ROX.Attribute.MakeAttribute("Copies", 3).GetValue());
            Assert.Equal(1.25m, ROX.Attribute.MakeAttribute("Price", 1.25m).GetValue());
            Assert.Equal(true, ROX.Attribute.MakeAttribute("Yellable", true).GetValue());
            Assert.Equal("4x6", ROX.Attribute.MakeAttribute("Size", "4x6").GetValue());
        }
    }

    // Receipt blocks (issue 13): a block builder makes its lines with the handlers of their names, each line looking as
    // its definition in the receipt layout's settings says; run over a copy of the kiosk's shipped system base in a
    // fresh AppDomain (Cfg keeps its configuration for the life of a domain).
    [Collection("SystemBase")]
    public class ReceiptBlockBuilderTests
    {
        const string Layout = @"ReceiptPrinterDevicePrivate\TestLayout\AdditionalInfo";

        static void InFreshDomain(CrossAppDomainDelegate body)
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "apps", "PMKiosk", "systembase")))
                dir = dir.Parent;
            Assert.NotNull(dir);
            var source = Path.Combine(dir.FullName, "apps", "PMKiosk", "systembase");
            var systemBase = Path.Combine(Path.GetTempPath(), "receipt-" + Guid.NewGuid().ToString("N"));
            foreach (var file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                var copy = Path.Combine(systemBase, file.Substring(source.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            var old = Environment.GetEnvironmentVariable("SYSTEMBASE");
            Environment.SetEnvironmentVariable("SYSTEMBASE", systemBase);
            var domain = AppDomain.CreateDomain("receipt-" + Guid.NewGuid().ToString("N"), null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.DoCallBack(body);
                var failure = domain.GetData("failure") as string;
                Assert.True(failure == null, failure);
            }
            finally
            {
                AppDomain.Unload(domain);
                Environment.SetEnvironmentVariable("SYSTEMBASE", old);
                try { Directory.Delete(systemBase, true); } catch (IOException) { }
            }
        }

        static void Run(Action body)
        {
            try { body(); }
            catch (Exception e) { AppDomain.CurrentDomain.SetData("failure", e.ToString()); }
        }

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
                Cfg.SetString(Layout + @"\LineDefinitions\AdditionalInfo1", "FontSize", "14");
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
            InFreshDomain(() => Run(() => Assert.Empty(Block(new Hashtable()))));
        }
    }
}
