/*
 * Adapts the product item edit helper for collage items by hiding the rotate crop box button and
 * cropping against a fresh rendering of the current product item.
 */
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.Common.Enumerations;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.Core.Extensions;
using Velneto.PM.Views.Effects;

namespace Velneto.PM.WPF.Views.SelectionXL 
{
    public class CollageEditHelper : ProductItemEditHelper 
    {
        public CollageEditHelper()
            : base()
        {
        }

        /// <summary>
        /// Returns false for every collage item.
        /// </summary>
        public override bool ShowRotateCropBoxButton
        {
            get
            {
                return false;
            }
        }
        
        protected override IRenderable CropRenderable
        {
            get
            {
                IRenderable renderable = null;

                // With no current product item, this yields null and nothing is rendered.
                if (CurrentProductItem != null)
                {
                    renderable = CurrentProductItem.RenderProductItem();
                }

                return renderable;
            }
        }
    }
}
