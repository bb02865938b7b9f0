/*
 * Wraps a COM image-source control whose input object is a file reader, so an image file can serve
 * as a transform's source. The constructor checks that the passed object and its input object
 * expose the needed interfaces, and throws on any mismatch. SetupSource then points the reader at
 * a file, optionally forces a format, sets the reader flag and refreshes the source. Dispose
 * releases the reader's runtime COM references.
 */
using System;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

using FileReaderLib;

namespace Velneto.RetailPlatform.Imaging.Transforms
{
	public class FileReaderTransform : Velneto.RetailPlatform.Imaging.Transforms.Transform
	{
        [System.CLSCompliant(false)]
        protected IMXCOMIMAGESOURCECTRLLib.IImxComImageSource mImxSrc;
        [System.CLSCompliant(false)]
        protected IFileReaderActiveX mTalnorioReader;
        [System.CLSCompliant(false)]
        protected IEKCAttributesEx mTalnorioAttr;

        protected bool mOverrideImageFormat;
        protected int mImageFormat;

        public FileReaderTransform(object xform, int precedence, string[] inColorSpaces, string outColorSpace, bool overrideFormat, int formatVal)
            : base(xform, precedence, inColorSpaces, outColorSpace)
        {
            mOverrideImageFormat = overrideFormat;
            mImageFormat = formatVal;

            mImxSrc = xform as IMXCOMIMAGESOURCECTRLLib.IImxComImageSource;
            if (mImxSrc == null)
            {
                throw new System.Exception("Object passed to constructor of Velneto.RetailPlatform.Imaging.Transforms.FileReaderTransform does not implement IImxComImageSource");
            }

            // The same input object is cast to both the reader and the attributes interfaces, so
            // both fields refer to one COM object.
            object o = mImxSrc.GetInputObject();
			mTalnorioReader = o as IFileReaderActiveX;
            if (mTalnorioReader == null)
            {
                throw new System.Exception("File reader contained in ImxComImageSource passed to constructor of Velneto.RetailPlatform.Imaging.Transforms.FileReaderTransform does not implement IFileReaderActiveX");
            }

            mTalnorioAttr = o as IEKCAttributesEx;
            if (mTalnorioAttr == null)
            {
                throw new System.Exception("File reader contained in ImxComImageSource passed to constructor of Velneto.RetailPlatform.Imaging.Transforms.FileReaderTransform does not implement IEKCAttributesEx");
            }
        }

        public void SetupSource(string fileName, bool includeThumbnailRes)
        {
            try
            {
                // The flag is set to true on every call before the file is assigned; any failure
                // while setting it is ignored.
                object flagVal = true;
                mTalnorioAttr.SetAttributeEx(COM_ATTRIBUTE_TAG.COM_ATTRIBUTE___READEREXECUTIONENTIRE_FLAG, ref flagVal);
            }
            catch { }
            mTalnorioReader.CurrentImage = fileName;
            if (mOverrideImageFormat)
            {
                // The stored integer is cast to the enum unchecked, so it must be a value the
                // reader accepts.
                mTalnorioReader.CurImageFormat = (ValidGARTELIOFormat)mImageFormat;
            }

            try
            {
                // The flag is cleared only when thumbnail resolution is not wanted.
                if (!includeThumbnailRes)
                {
                    object flagVal = false;
                    mTalnorioAttr.SetAttributeEx(COM_ATTRIBUTE_TAG.COM_ATTRIBUTE___READEREXECUTIONENTIRE_FLAG, ref flagVal);
                }
            }
            catch { }

            // Runs last so the source picks up the file, format and flag set above.
            mImxSrc.update();
        }

        protected override void Dispose(bool disposing)
        {
            if (!mDisposed)
            {
                if (disposing)
                {
                    try
                    {
                        // Only nulled, not released, because it shares the COM object released
                        // below.
                        mTalnorioAttr = null;
                        if (mTalnorioReader != null)
                        {
                            // Keeps releasing until the runtime wrapper's reference count reaches
                            // zero.
                            do { }
                            while (System.Runtime.InteropServices.Marshal.ReleaseComObject(mTalnorioReader) > 0);
                            mTalnorioReader = null;
                        }
                    }
                    catch { }
                }
            }

            base.Dispose(disposing);
        }
	}
}
