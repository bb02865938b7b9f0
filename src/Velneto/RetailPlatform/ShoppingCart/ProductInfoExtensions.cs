using System;
using System.Drawing;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;

namespace Velneto.RetailPlatform.ShoppingCart
{
    /// <summary>
    /// The pictures a composition screen lays out for one image hole of a product: the product's preview with
    /// the hole cut out (the border) and the picture that goes into the hole.
    /// </summary>
    public static class ProductInfoExtensions
    {
        /// <summary>
        /// The product's preview, its long side <paramref name="longSideSize"/>, with image hole
        /// <paramref name="holeIndex"/> left open.
        /// </summary>
        public static Image GetBorderImage(this ProductInfo productInfo, int holeIndex, int longSideSize)
        {
            return productInfo.GetPreviewImageWithHole(holeIndex, longSideSize);
        }

        /// <summary>
        /// The picture of image hole <paramref name="holeIndex"/>, at most <paramref name="maxDimension"/> on its long
        /// side, uncropped (the screen crops it to the hole itself); null where the hole holds no picture.
        /// </summary>
        public static Image GetHoleContentImage(this ProductInfo productInfo, int holeIndex, uint maxDimension, ImageSize inputRes = ImageSize.Default)
        {
            IRenderable renderable = productInfo[holeIndex] as IRenderable;
            if (renderable == null)
            {
                return null;
            }
            Image img;
            RenderRequest req = new RenderRequest("ProductInfoExtensions+holecontent", renderable, null, maxDimension);
            req.InputRes = inputRes;
            req.Priority = 0;
            req.EditExclusions = EditNames.CropName + "," + EditNames.ProductInputCropName;
            RenderThread.Queue.AddAndWait(req, out img);
            return img;
        }
    }
}
