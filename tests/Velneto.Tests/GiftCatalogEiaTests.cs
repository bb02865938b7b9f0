/*
 * Checks that the EIA routing changes only the installed gift catalog's products. It writes a
 * catalog file listing one product, GiftMug, and stores an Offsite destination row both for that
 * product and for OtherPrint, which the catalog does not list. It then runs the update and rereads
 * the rows. The body runs in a fresh domain through SetupTests.
 */
using System.IO;
using System.Linq;
using Velneto.PM.CatalogSupport;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Xunit;

namespace Velneto.Tests
{
    // Once the kiosk is registered with the EIA (021 routing tier setup), the installed gift catalog's products go to the
    // EIA destination (CatalogManager.UpdateEiaGiftingDestination); other products keep theirs.
    [Collection("SystemBase")]
    public class GiftCatalogEiaTests
    {
        static void UpdateEiaGiftingDestination()
        {
            // The qualified path may hold backslashes, so they become the platform's separator
            // before the folder and file are written.
            string catalog = PathAccessor.Qualify("{PhotoGiftingCatalog}").Replace('\\', Path.DirectorySeparatorChar);
            Directory.CreateDirectory(Path.GetDirectoryName(catalog));
            File.WriteAllText(catalog, "<PhotoGiftingCatalog><Product Name=\"GiftMug\" /></PhotoGiftingCatalog>");

            var destinations = (IRowCollection)new BOFactory().GetBO("ProductDestinationCollection", true);
            foreach (string product in new[] { "GiftMug", "OtherPrint" })
            {
                IRow row = destinations.AddRow();
                row["ProductId"] = product;
                // Both rows start at Offsite, so the assertions can tell a changed destination
                // from an untouched one.
                row["Destination"] = "Offsite";
                row.Update();
            }

            CatalogManager.UpdateEiaGiftingDestination();

            // A new collection is fetched instead of reusing destinations, so the checks read the
            // rows as the factory gives them after the update.
            var after = (IRowCollection)new BOFactory().GetBO("ProductDestinationCollection", true);
            // Single also fails if the update left two GiftMug rows, or none.
            Assert.Equal("EIA", (string)after.GetRows(false, "ProductId='GiftMug'").Single()["Destination"]);
            Assert.Equal("Offsite", (string)after.GetRows(false, "ProductId='OtherPrint'").Single()["Destination"]);
        }

        [Fact]
        public void TheInstalledCatalogsGiftsGoToTheEiaDestination()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(UpdateEiaGiftingDestination));
        }
    }
}
