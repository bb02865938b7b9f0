/*
 * Wraps a native PNG writer in an open, write, close sequence; each step reports true only when
 * the wrapper answers "success", and Close drops the wrapper so the next Open starts a new one.
 */
using System;

namespace Velneto.RetailPlatform.NGLU
{
    using System.Windows.Media.Imaging;



    public class WPFGraphicsPngWriter
    {
        PngWriterWrapperLib.PngWriterWrapperLibClass _pngWrap; 

        public bool OpenPngFileForWriting(string filename, uint pixelWidth, uint pixelHeight, int bitsPerPixel, int nbands)
        {
            bool ok = false;
            // Only 8 bits per pixel with nonzero dimensions is accepted; any other input returns
            // false without creating the wrapper.
            if (!string.IsNullOrEmpty(filename) && 0 < pixelWidth && 0 < pixelHeight && 8 == bitsPerPixel)
            {
                if (null == _pngWrap)
                {
                    _pngWrap = new PngWriterWrapperLib.PngWriterWrapperLibClass();
                }

                if (0 == _pngWrap.OpenPngFileForWriting(filename, pixelWidth, pixelHeight, bitsPerPixel, (uint)nbands).CompareTo("success"))
                {
                    ok = true;
                }
            }

            return ok;
        }

        public bool WritePngImageData(BitmapSource bitmapSource)
        {
            bool ok = false;

            // Returns false unless an Open has created the wrapper and a Close has not yet cleared
            // it.
            if (null != bitmapSource && null != _pngWrap)
            {
                if (0 == _pngWrap.WritePngImageData(bitmapSource, 4).CompareTo("success"))
                {
                    ok = true;
                }
            }

            return ok;
        }



        public bool ClosePngFileForWriting()
        {
            bool ok = false;

            if (null != _pngWrap)
            {
                if (0 == _pngWrap.ClosePngFileForWriting().CompareTo("success"))
                {
                    ok = true;
                }
                // Cleared even when closing fails, so later writes return false until a file is
                // opened again.
                _pngWrap = null;
            }

            return ok;
        }
    }
}
