/*
 * Drives a review screen that pages through a photo book's page sets one at a time and lets the
 * customer choose how many copies to order. On entry it takes the page sets stored in the task
 * state, or builds them from the product instance when none are stored. It then shows the first
 * set and takes the quantity from the product instance. Previous/next and increment/decrement are
 * guarded by their Can properties, and each change raises notifications so bound buttons
 * re-evaluate. Screen-resolution rendering is stopped on leaving, on action and on previous. The
 * action writes the chosen quantity back to the product instance before handing over to the base
 * class.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// Controller of the photo book's review screen (FormPhotoBookReviewXL): the book's page sets, as the
    /// composition left them in the task state, one at a time (previous/next), and the number of copies of the
    /// book (one up to the photo book setting MaximumPhotoBooksInOrder). Action goes on with that quantity.
    /// </summary>
    public class FormPhotoBookReviewXLController : PhotoBookControllerBase, FormPhotoBookReviewXL.IController
    {
        /// <summary>
        /// Lower bound for the quantity, and its value before EnteringForm reads the product
        /// instance.
        /// </summary>
        private const int MINIMUM_QUANTITY = 1;

        private int _quantity = MINIMUM_QUANTITY;

        public FormPhotoBookReviewXLController(Navigator navigator)
            : base(navigator)
        {
            hq = new LoggingHelper("FormPhotoBookReviewXLController");
        }

        #region Entering and leaving

        public override void EnteringForm()
        {
            base.EnteringForm();

            // If the state entry is not a List of page set view models, the as cast yields null
            // and the sets are rebuilt below.
            List<PhotoBookPageSetViewModel> pageSets = State["photobook-page-sets"] as List<PhotoBookPageSetViewModel>;
            // Rebuilding needs a product instance; without one the screen falls back to an empty
            // collection.
            if (pageSets == null && _pbProdInstance != null)
            {
                pageSets = CreatePageSets();
            }
            // The empty fallback keeps PageSets non-null, so CanNext and the Count check below
            // work even when no page sets exist.
            PageSets = new ObservableCollection<PhotoBookPageSetViewModel>(pageSets ?? new List<PhotoBookPageSetViewModel>());

            // A stored quantity of zero or less is ignored and _quantity keeps its current value,
            // which is the minimum of 1 unless it was changed earlier.
            if (_pbProdInstance != null && _pbProdInstance.Quantity >= MINIMUM_QUANTITY)
            {
                _quantity = _pbProdInstance.Quantity;
            }
            // With no page sets the index becomes -1, which makes both CanPrev and CanNext false.
            ShowPageSet(PageSets.Count > 0 ? 0 : -1);
            // Raised unconditionally so the bindings pick up a quantity read from the product
            // instance.
            RaiseQuantityChanged();
        }

        public void LeavingForm()
        {
            StopRenderingPageSets(ImageSize.ScreenRes);
        }

        #endregion

        #region Page sets

        public bool CanPrev
        {
            // With 3 page sets, index 0 allows only next, index 2 only previous, and index 1 both.
            get { return CurrentPageSetIndex > 0; }
        }

        public bool CanNext
        {
            get { return PageSets != null && CurrentPageSetIndex < PageSets.Count - 1; }
        }

        public void PrevPageSet()
        {
            if (CanPrev)
            {
                ShowPageSet(CurrentPageSetIndex - 1);
            }
        }

        public void NextPageSet()
        {
            if (CanNext)
            {
                ShowPageSet(CurrentPageSetIndex + 1);
            }
        }

        /// <summary>Simplex books are coil-bound: the coil is drawn over the binding of the page set.</summary>
        public bool SpiralImageVisible
        {
            get { return !_isDuplex && !_isLayflat; }
        }

        /// <summary>
        /// Every page change goes through here, so the Can flags are re-raised after each move of
        /// the index.
        /// </summary>
        private void ShowPageSet(int pageSetIndex)
        {
            CurrentPageSetIndex = pageSetIndex;
            // Rendering uses screen resolution, the same size that every StopRenderingPageSets
            // call in this class stops.
            RenderPageSet(CurrentPageSet, ImageSize.ScreenRes);
            RaisePropertyChanged("CanPrev");
            RaisePropertyChanged("CanNext");
        }

        #endregion

        #region Quantity

        public int Quantity
        {
            get { return _quantity; }
        }

        protected int MaximumQuantity
        {
            // Read on every access, so the ceiling follows the helper's current setting rather
            // than a value captured on entry.
            get { return PhotoBookHelper.Instance.Current_MaxBooksPerOrder; }
        }

        public bool CanIncrementQuantity
        {
            // With a maximum of 5 and a quantity of 5, increment is disabled; a maximum below 1
            // disables it and leaves the quantity at 1.
            get { return _quantity < MaximumQuantity; }
        }

        public bool CanDecrementQuantity
        {
            get { return _quantity > MINIMUM_QUANTITY; }
        }

        public void IncrementQuantity()
        {
            if (CanIncrementQuantity)
            {
                _quantity++;
                RaiseQuantityChanged();
            }
        }

        public void DecrementQuantity()
        {
            if (CanDecrementQuantity)
            {
                _quantity--;
                RaiseQuantityChanged();
            }
        }

        /// <summary>
        /// All three are raised together because each of them depends on _quantity.
        /// </summary>
        private void RaiseQuantityChanged()
        {
            RaisePropertyChanged("Quantity");
            RaisePropertyChanged("CanIncrementQuantity");
            RaisePropertyChanged("CanDecrementQuantity");
        }

        #endregion

        #region Navigation

        public override string ActionTextKey
        {
            get { return "Common.Next"; }
        }

        /// <summary>The book is ordered in the chosen number of copies.</summary>
        public override void HandleAction()
        {
            StopRenderingPageSets(ImageSize.ScreenRes);
            if (_pbProdInstance != null)
            {
                // Without a product instance the chosen quantity is not stored anywhere before the
                // base action runs.
                _pbProdInstance.Quantity = _quantity;
            }
            base.HandleAction();
        }

        public override void HandlePrevious()
        {
            StopRenderingPageSets(ImageSize.ScreenRes);
            base.HandlePrevious();
        }

        #endregion
    }
}
