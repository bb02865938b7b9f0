using Velneto.RetailPlatform.Imaging.Transforms;
using Xunit;

namespace Velneto.Tests
{
    // Imaging render chain (issue 2): reference counting of transforms and their upstream sources.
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
    }
}
