using System;
using System.Collections.Generic;
using IMXANSELOPERATIONCTRLLib;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Xunit;

namespace Velneto.Tests
{
    // Imaging render chain (issue 2): reference counting of transforms and their upstream sources; RDIP small-image rule.
    public class ImagingTests
    {
        static readonly string[] Srgb = { "sRGB" };

        // An externally referenced transform lets go of its upstream transform once only the outside
        // reference would be left, so the upstream transform is freed.
        [Fact]
        public void ExternallyReferencedTransformDropsItsSourceWhenOnlyTheOutsideReferenceRemains()
        {
            Transform upstream = new Transform(new object(), 1, Srgb, "sRGB");
            upstream.Pooled = false;
            ExternallyReferencedTransform xform = new ExternallyReferencedTransform(new object(), 1, Srgb, "sRGB");
            xform.AddRef();               // the outside reference
            xform.AddRef();               // ours
            xform.SetSource(upstream);
            Assert.Equal(1, upstream.ReferenceCount);

            Assert.Equal(1, xform.Release());

            Assert.Null(xform.Source_NoAddRef);
            Assert.Equal(0, upstream.ReferenceCount);
        }

        class RecordingAnselOperation : IImxAnselOperation
        {
            public readonly Dictionary<string, int> Values = new Dictionary<string, int>();
            public void removeAnselContextValue(string mName) { Values.Remove(mName); }
            public void setAnselContextValueBool(string p0, short p1) { Values[p0] = p1; }
            public void setAnselContextValueShort(string p0, int p1) { Values[p0] = p1; }
            public void setAnselContextValueString(string p0, string p1) { }
            public void setAnselDebugOutputDirectory(string p0) { }
            public void setCapabilityState(string p0, short p1) { }
        }

        // The RDIP (automatic picture fix) is told an image is small when its megapixels are at most the
        // configured small-image size, and large above it.
        [Fact]
        public void RdipTransformFlagsImagesUpToTheSmallImageSize()
        {
            RecordingAnselOperation ansel = new RecordingAnselOperation();
            RdipTransform rdip = new RdipTransform(ansel, 1, Srgb, "sRGB", 1.0);

            rdip.SetSmallImageParam(1024, 1024);
            Assert.Equal(1, ansel.Values["_PM_SmallImage_"]);

            rdip.SetSmallImageParam(1025, 1024);
            Assert.Equal(0, ansel.Values["_PM_SmallImage_"]);
        }

        // A node that is no ANSEL operation (nor a collection holding one) is refused when wrapped.
        [Fact]
        public void RdipTransformRefusesANodeWithoutAnselOperation()
        {
            Assert.Throws<Exception>(() => new RdipTransform(new object(), 1, Srgb, "sRGB", 1.0));
        }

        // A text box margin is written once into the order's session under a label, and the caller gets a
        // reference to that label; the sides that have no margin are written as unspecified and load back as none.
        [Fact]
        public void TextBoxMarginGoesIntoTheSessionOnceAndLoadsBack()
        {
            TextBoxMargin margin = new TextBoxMargin(1.0, null, 0.25, null);
            ROX.SessionData session = new ROX.SessionData();
            ConversionErrorType err;

            ROX.TextBoxMargin reference = (ROX.TextBoxMargin)margin.ConvertToROXObject(new ROX.Order(), null, session, new NullCheckConversionCancellation(), out err);

            ROX.TextBoxMargin written = Assert.Single(session.TextBoxMargins);
            Assert.Same(written, Assert.Single(session.Session.Items));
            Assert.Equal(written.Label, reference.Reference);
            Assert.True(written.TopInInchesSpecified);
            Assert.False(written.BottomInInchesSpecified);

            TextBoxMargin loaded = new TextBoxMargin(9.0, 9.0, 9.0, 9.0);
            loaded.LoadFromROXObject(written, null, session, null);
            Assert.Equal(1.0, loaded.TopInInches);
            Assert.Null(loaded.BottomInInches);
            Assert.Equal(0.25, loaded.LeftInInches);
            Assert.Null(loaded.RightInInches);
        }
    }
}
