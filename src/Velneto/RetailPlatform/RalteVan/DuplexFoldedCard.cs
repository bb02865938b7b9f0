/*
 * Adapts a multi-page order for a folded greeting card. The import reports two pages, which are
 * relabelled as the card's four. The shared multi-page initialization then loads and checks them.
 * Finally the page list is reordered so the second and fourth images trade places, and landscape
 * cards get a 90-degree turn.
 */
namespace Velneto.RetailPlatform.RalteVan
{
	using Velneto.RetailPlatform.Imaging.Common;
	using Velneto.RetailPlatform.ShoppingCart;
	using System;

	class DuplexFoldedCard : MultiPageProduct
    {
        const int _nNumberOfPagesInFoldedCard = 4;
        const int _nNumberOfPagesInCardsFromZaldano = 2;

        public DuplexFoldedCard()
        {
        }

        public DuplexFoldedCard(string strProductID, string strDestination, int nPages)
            : base(strProductID, strDestination, nPages)
        {
        }

        public override bool Init(string strFolder)
        {
            // Only a count of 4 or 2 passes. A 2 is rewritten to 4 before base.Init, so base.Init
            // then needs exactly four numbered image files in the folder, not two.
            if (_nNumberOfPagesInFoldedCard != this.NumberOfPagesInOrder && _nNumberOfPagesInFoldedCard != NumberOfPagesInOrder)
            {
                if (_nNumberOfPagesInCardsFromZaldano == this.NumberOfPagesInOrder)
                    this.NumberOfPagesInOrder = _nNumberOfPagesInFoldedCard;
                else
                {
                _log.LogErr("Folded greeting cards must have two pages as reported by Zaldano import API. The order file in folder \"{0}' contains {1} pages.", strFolder, this.NumberOfPagesInOrder.ToString());
                return false;
            }
            }

            if (!base.Init(strFolder))
                return false;

            try
            {
                // Swap the front and back pages
                ProductPage PageBack = _listPages[1];
                ProductPage PageFront = _listPages[3];
                _listPages[1] = PageFront;
                _listPages[3] = PageBack;

                // Check orientation first
                if (this.Orientation == RalteVan.ProductOrientation.OrientationLandscape)
                {
                    // The rotation goes on the page now at index 1, which is the image loaded from
                    // 4.jpg.
                    _listPages[1].Rotation = Velneto.RetailPlatform.Imaging.Common.Orientation._90;
                }
            }
            catch (System.Exception ex)
            {
                _log.LogErr("Exception while initializing the folded greeting card order from the zaldano files in folder \"{0}\". {1}", strFolder, ex.ToString());
                return false;
            }

            return true;
        }
    }
}
