/*
 * Exposes a bitmap looked up in MediaSupport by key as an IRenderable that supplies no transform
 * chain, only a copy of the image.
 */
using System.Drawing;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;

using pd = System.Drawing;

namespace Velneto.DPS.Preview2
{
    public class RenderableThumbnailImage : IRenderable
    {
        private string _bitmapkey;

        public RenderableThumbnailImage(string value)
        {
            _bitmapkey = value;
        }

        /// <summary>
        /// Returns null for any arguments, matching SuppliesChain being false.
        /// </summary>
        public ITransform GetChain(string colorSpace, ImageSize res, string editExclusions)
        {
            return null;
        }
        /// <summary>
        /// maxSize is ignored, so the image keeps the size MediaSupport returns.
        /// </summary>
        public pd.Image GetImage(uint maxSize)
        {
            pd.Image bitmap = MediaSupport.Instance.GetBitmap(_bitmapkey);

            pd.Image returnImage = null;
            // If no bitmap comes back for the key, the result is null.
            if (bitmap != null)
            {
                // Cloning lets the caller dispose or alter the result without touching the stored
                // bitmap.
                returnImage = (pd.Image)bitmap.Clone();
            }
            return returnImage;
        }
        
        public bool SuppliesChain
        {
            get
            {
                return false;
            }
        }
    }
}
