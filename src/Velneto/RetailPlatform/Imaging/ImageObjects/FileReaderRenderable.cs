using System;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    public class FileReaderRenderable : IRenderable
    {
        public string Filename { get; set; }
        public string ColorSpace { get; set; }

        public FileReaderRenderable(string filename)
         {
           Filename = filename;
         }
        
        public FileReaderRenderable(string filename, string colorspace)
        {
            Filename = filename;
            ColorSpace = colorspace;
        }

        public System.Drawing.Image GetImage(uint maxSize)
        {
            throw new NotImplementedException("FileReaderRenderable implements IRenderable.GetChain instead of IRenderable.GetImage");
        }

        public ITransform GetChain(string colorSpace, ImageSize res, string editExclusions)
        {
            ITransform prevXform = null;
            ITransform result = null;
            try
            {
                string actualColorSpace = (ColorSpace == null) ? ColorSpaceNames.Srgb8 : ColorSpace;
                result = TransformPool.CheckOut("FileSource_" + actualColorSpace);
                FileReaderTransform fileSource = (FileReaderTransform)result;
                fileSource.SetupSource(PathAccessor.Qualify(Filename, true), false);

                // Do we need a color space conversion
                if (colorSpace != null && colorSpace != actualColorSpace)
                {
                    prevXform = result;
                    result = null;
                    result = TransformPool.CheckOut(actualColorSpace + "-to-" + colorSpace);
                    result.SetSource(prevXform);
                }
            }
            catch
            {
                if(result!=null)
                {
                    result.Release();
                    result = null;
                }
                throw;
            }
            finally
            {
                if (prevXform != null)
                {
                    prevXform.Release();
                    prevXform = null;
                }
            }
            return result;
        }

        public bool SuppliesChain { get { return true; } }

        public void GetDimensions(out int width, out int height)
        {
            width = 0;
            height = 0;
            ITransform first = null;
            try
            {
                first = this.GetChain(null /*colorSpace*/, ImageSize.Default, null /*editExclusions*/);

                // Note that the actual IMXSOURCE to query is ultimately dependent upon the specific file, file format, and reader plug-in used
                // (for example, when working with a TIF file, the source IMXSOURCE may actually be a "source within a source", representing
                // an embedded IFD within the overall file, or perhaps a stored EXIF thumbnail.)
                // We don't actually need to know those details in this method, however, as we only need the resolution data from the QI interface.
                // Note that we don't work with the plug-ins directly in this method. Instead, we must work with the IMXSOURCE interface, which, as
                // the reference details, we can dynamically obtain from the root/top source node; "fileReader.Xform.QueryInterface(ref IID_IMXSOURCE mySource);"
                IMXCOMIMAGESOURCECTRLLib.IImxSource sourceInterface = (IMXCOMIMAGESOURCECTRLLib.IImxSource)first.Xform;
                int firstLevel = 0;

                for (int levelIndex = firstLevel; levelIndex < sourceInterface.GetNumResolutions(firstLevel); ++levelIndex)
                {
                    width = Math.Max(width, sourceInterface.GetHorzResolution(firstLevel, levelIndex));
                    height = Math.Max(height, sourceInterface.GetVertResolution(firstLevel, levelIndex));
                }
            }
            finally
            {
                if (first != null)
                {
                    first.Release();
                    first = null;
                }
            }
        }

        public int Width
        {
            get
            {
                int width, height;
                this.GetDimensions(out width, out height);
                return width;
            }
        }

        public int Height
        {
            get
            {
                int width, height;
                this.GetDimensions(out width, out height);
                return height;
            }
        }

    } // class FileReaderRenderable
} // namespace ImageObjects
