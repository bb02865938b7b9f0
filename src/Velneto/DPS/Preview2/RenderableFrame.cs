/*
 * Presents a transform object as an IRenderable that supplies only a chain, never a bitmap. The
 * constructor wraps it in an OmTransform taking sRGB 8-bit input and keeping the input colour
 * space for output, and holds one reference. GetChain adds another reference for each caller to
 * release. If wrapping fails, the transform stays null and SuppliesChain reports false.
 */
using System;
using System.Drawing;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;

using IMXDIWUSERIMAGEAGGLib;

namespace Velneto.DPS.Preview2
{
    public class RenderableFrame : IRenderable
    {
        private ITransform _transform;

        public RenderableFrame(object transform)
        {
            try
            {
                _transform = new OmTransform(transform, -1, new string[] { ColorSpaceNames.Srgb8 }, ColorSpaceNames.SameAsInput);
                if (_transform != null)
                {
                    _transform.AddRef();
                }
            }
            catch (System.Exception e)
            {
                // keep move from reoccuring later
                _transform = null;
            }
        }
        public ITransform GetChain(string colorSpace, ImageSize res, string editExclusions)
        {
            _transform.AddRef();
            return _transform;
        }

        public System.Drawing.Image GetImage(uint maxSize)
        {
            throw new System.Exception("Not Implemented");
        }
        public bool SuppliesChain
        {
            get
            {
                return _transform != null;
            }
        }
    }
}
