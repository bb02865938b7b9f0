/*
 * Wraps a PNG image source object and tracks the file it reads and the color space it reports, per
 * instance. The constructor rejects any object without the PNG source interface and turns off
 * keeping the file open. SetupSource points it at a file and records the color space,
 * OnReturnToPool clears both, and Release asks PngSourceTransformPool to drop the SourceID entry
 * when the count falls to one.
 */
using System;

using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Imaging.Transforms
{
    /// <summary>
    /// Transform implementation for the TALNORIO Png Source node
    /// </summary>
    public class PngSourceTransform : Transform
    {
        /// <summary>
        /// Unknown marks an instance with no file loaded, or a color space outside the three listed
        /// values.
        /// </summary>
        public enum PngColorSpace
        {
            Unknown,
            RGB,
            RGBA,
            LUM
        }

        /// <summary>
        /// The original .png file that this instance is processing
        /// </summary>
        public string SourceID { get; set; }

        /// <summary>
        /// Color space of the loaded file.
        /// </summary>
        public PngColorSpace ColorSpace { get; set; }

        [CLSCompliant(false)]
        protected IMXPNGIMAGESOURCECTRLLib.IImxPngImageSource mImxSrc;

        public PngSourceTransform(object xform, int precedence, string[] inColorSpaces, string outColorSpace)
            : base(xform, precedence, inColorSpaces, outColorSpace)
        {
            ColorSpace = PngColorSpace.Unknown;
            
            mImxSrc = xform as IMXPNGIMAGESOURCECTRLLib.IImxPngImageSource;
            if (null == mImxSrc)
            {
                throw new Exception("Object passed to constructor of Velneto.RetailPlatform.Imaging.Transforms.PngSourceTransform does not implement IImxPngImageSource");
            }

            // Disable the internal caching so pings and tints work.
            IMXPNGIMAGESOURCECTRLLib.IImxFileMgmt src = xform as IMXPNGIMAGESOURCECTRLLib.IImxFileMgmt;
            if (src != null)
            {
                src.KeepImageFileOpen = false;
            }
        }

        public override int Release()
        {
            int newCount = base.Release();
            // Removal is keyed by SourceID and happens only when the count reaches exactly one,
            // for example going from 2 to 1. Releases that end at zero or above one leave
            // PngSourceTransformPool alone.
            if (1 == newCount)
            {
                PngSourceTransformPool.RemoveTransform(this.SourceID);
            }
            return newCount;
        }

        protected override void OnReturnToPool()
        {
            IMXPNGIMAGESOURCECTRLLib.IImxPngImageSource png = mXform as IMXPNGIMAGESOURCECTRLLib.IImxPngImageSource;
            if (png != null)
            {
                png.Filename = "";
            }
            ColorSpace = PngColorSpace.Unknown;
        }

        /// <summary>
        /// RemoveAlpha is cleared so RGBA files keep their alpha. When StatusOK is false,
        /// ColorSpace keeps its previous value rather than being reset.
        /// </summary>
        public void SetupSource(String fileName)
        {
            // Use the work file we copied earlier
            mImxSrc.Filename = fileName;

            // Don't strip the alpha channel.
            mImxSrc.RemoveAlpha = false;

            // See what kind of file we have.
            if (mImxSrc.StatusOK())
            {
                IMXPNGIMAGESOURCECTRLLib.ImxColorSpace space = mImxSrc.GetColorSpace(0);

                switch (space)
                {
                    case IMXPNGIMAGESOURCECTRLLib.ImxColorSpace.ImxCSRGB:
                        ColorSpace = PngColorSpace.RGB;
                        break;
                    case IMXPNGIMAGESOURCECTRLLib.ImxColorSpace.ImxCSRGBA:
                        ColorSpace = PngColorSpace.RGBA;
                        break;
                    case IMXPNGIMAGESOURCECTRLLib.ImxColorSpace.ImxCSLum:
                        ColorSpace = PngColorSpace.LUM;
                        break;
                    default:
                        ColorSpace = PngColorSpace.Unknown;
                        break;
                }
            }
        }
    }
}
