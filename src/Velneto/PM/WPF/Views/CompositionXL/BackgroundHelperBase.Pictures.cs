using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.MITETEC.Helpers;
using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.SpecialtyProduct.Common;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// The picture backgrounds of the helpers (the page helpers' IBackgroundPicture): a tapped picture of the selected
    /// set becomes the chosen one, its colour treatment applied to a product item of it, the set's product items
    /// deleted from the task's MIKE when the helper is done.
    /// </summary>
    public partial class BackgroundHelperBase
    {
        /// <summary>The task's destination (State "Destination") that the pictures' product items are made for.</summary>
        protected string _currentProductDestination
        {
            get { return _state != null && _state.Contains("Destination") ? _state["Destination"] as string : null; }
        }

        public event PicturesLoadedHandler PicturesLoaded;

        /// <summary>A picture of the selected set was tapped: it becomes the chosen picture background.</summary>
        public virtual void ImageTapped(SelectionSetImageViewModel imageViewModel)
        {
            if (imageViewModel == null)
            {
                return;
            }
            _currentPictureSelection = imageViewModel;
            foreach (SelectionSetImageViewModel model in SelectedSet)
            {
                model.Selected = model == imageViewModel;
            }
        }

        /// <summary>Black and white or sepia, the chosen colour treatment, on a product item of the picture.</summary>
        protected void ApplyPictureColorEffectToItem(IProductItem item)
        {
            ColorEffectType effect = GetPictureSelectedColorEffectType();
            if (item != null && (effect == ColorEffectType.BW || effect == ColorEffectType.Sepia))
            {
                ImageProcessingHelper.ApplyBWSepiaEdit(item.ItemDataSupplier as ProductEdits, effect == ColorEffectType.Sepia);
            }
        }

        /// <summary>Deletes the product items of the selected set's pictures from the task's MIKE.</summary>
        public void CleanupPictureProductItems()
        {
            if (_state == null)
            {
                return;
            }
            MIKE mike = SessionManager.Instance.GetTaskSession(_state.TaskId).GetBusinessObject("mike") as MIKE;
            if (mike == null)
            {
                return;
            }
            foreach (SelectionSetImageViewModel model in SelectedSet)
            {
                if (model.ProductItem != null)
                {
                    mike.DeleteItem(model.ProductItem);
                }
            }
        }
    }
}
