using System.Collections.Generic;
using Velneto.RetailPlatform.SoftwareManifest;
using Xunit;

namespace Velneto.Tests
{
    // SoftwareManifestManager over ManifestBase: a disabled manager leaves the manifests alone.
    public class SoftwareManifestTests
    {
        [Fact]
        public void DisabledManagerAnswersNothingAndChecksNothing()
        {
            ISoftwareManifestSupport manager = new SoftwareManifestManager();
            manager.Enabled = false;

            Assert.Null(manager.GetEntriesByCategory(ManifestType.Current, new List<Category>()));
            // Export would throw on an empty file name if the manager were enabled.
            manager.Export(ManifestType.Current, "");
            List<IManifestEntry> aOnly, bOnly;
            Assert.Null(manager.GetDifferences(ManifestType.Current, ManifestType.Safe, out aOnly, out bOnly));
            Assert.Null(aOnly);
            Assert.Null(bOnly);
        }
    }
}
