/*
 * Photo book variant of the creative views controller. On entry it points the shared cache name at
 * the border-set table and resets the skip count, then runs the base entry logic. It replaces the
 * base border pruning with a pass that cuts each inner selection list down to its enabled items
 * and drops any list left empty.
 */
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.PM.Views.Products
{
    public class FormCreativeViewsPhotoBookController : FormCreativeViewsController
    {
        public FormCreativeViewsPhotoBookController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("FormCreativeViewsPhotoBookController");
        }

        #region IKioskModelController Members

        /// <summary>
        /// Entering the form
        /// </summary>
        public override void EnteringForm()
        {
            // Both fields are set before base.EnteringForm so that the base entry logic runs with
            // this cache name and a zero skip count.
            _cacheName = "borderSets-cache-table";
            skipCount = 0;
            base.EnteringForm();
        }

        /// <summary>
        /// 	Pare down disabled products from the product list.
        /// </summary>
        protected override void PareDisabledBorders()
        {
            if (_currentProductList.Count == 0)
            {
                return;
            }
            int size = this._currentProductList.Count;
            int j = 0;
            ProductSelectionList outerSelectionList = (ProductSelectionList)_currentProductList[0];

            // j only advances when a list is kept; on removal the next list shifts into index j
            // and size shrinks, so no list is skipped. Example: [A with 2 enabled, B with 0, C
            // with 1] keeps A at j=0, removes B at j=1, then C moves to index 1 and is kept,
            // giving [A', C'].
            while (j < size)
            {
                outerSelectionList = (ProductSelectionList)_currentProductList[j];
                ProductSelectionList selectionList = new ProductSelectionList();
                foreach (ProductSelectionItem item in outerSelectionList)
                {
                    if (item.Enabled)
                    {
                        selectionList.Add(item);
                    }
                }
                // if any selections in the list, add it to the product
                if (selectionList.Count > 0)
                {
                    _currentProductList[j++] = selectionList;
                }
                else
                {
                    _currentProductList.RemoveAt(j);
                    size--;
                }
            }
        }
        #endregion
    }
}
