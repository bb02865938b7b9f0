using System;
using Velneto.RetailPlatform.Imaging.ImageObjects;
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
}
