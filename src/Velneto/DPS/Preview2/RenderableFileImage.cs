/*
 * Presents an image file on disk as an IRenderable that supplies pixels only; SuppliesChain is
 * false and GetChain throws.
 */
using System;
using System.Drawing;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;

using pd = System.Drawing;

namespace Velneto.DPS.Preview2
{
    public class RenderableFileImage : IRenderable
    {
        private string _filename;

        public RenderableFileImage(string filename)
        {
            _filename = filename;
        }

        public ITransform GetChain(string colorSpace, ImageSize res, string editExclusions)
        {
            throw new System.NotImplementedException();
        }
        /// <summary>
        /// Loads the file, returns a clone and disposes the loaded image. The caller owns the
        /// returned copy, and GDI+ no longer holds the file open.
        /// </summary>
        public pd.Image GetImage(uint maxSize)
        {
            System.Drawing.Image img = pd.Image.FromFile(_filename);

            pd.Image returnImage = null;
            if (img != null)
            {
                returnImage = (pd.Image)img.Clone();
                img.Dispose();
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
