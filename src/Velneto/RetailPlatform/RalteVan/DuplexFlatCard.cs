/*
 * Defines a flat card product that initializes through MultiPageProduct, then accepts the order
 * only when exactly two pages were found.
 */
namespace Velneto.RetailPlatform.RalteVan
{
    class DuplexFlatCard : MultiPageProduct
    {
        public DuplexFlatCard()
        {
        }

        public DuplexFlatCard(string strProductID, string strDestination, int nPages)
            : base(strProductID, strDestination, nPages)
        {
        }

        public override bool Init(string strFolder)
        {
            if (!base.Init(strFolder))
                return false;

            try
            {
                // The count is checked only after base.Init has succeeded; one page or three pages
                // both fail here.
                if (2 != this.NumberOfPagesFound)
                {
                    _log.LogErr("Flat greeting cards must have two pages. The order file in folder \"{0}' contains {1} pages.", strFolder, this.NumberOfPagesFound.ToString());
                    return false;
                }
            }
            catch (System.Exception ex)
            {
                _log.LogErr("Exception while initializing the flat greeting card order from the zaldano files in folder \"{0}\". {1}", strFolder, ex.ToString());
                return false;
            }

            return true;
        }
    }
}
