/*
 * Builds image-source transforms that read their images from files, configured per label. Init
 * reads the label's settings under "Transforms\<label>\Setup", so they take effect only if it runs
 * before transforms are created. CreateNewTransform takes the base factory's object, attaches a
 * new file reader as its input and applies strip mode where supported. WrapTransform then wraps
 * that object with the format override. Failing before the reader is attached yields null, while a
 * strip-mode failure only logs a warning.
 */
using System;

using FileReaderLib;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;


namespace Velneto.RetailPlatform.Imaging.Transforms
{
    /// <summary>
    /// Transform factory for file reader image sources.
    /// </summary>
    public class FileReaderTransformFactory : SimpleTransformFactory
    {
        protected bool mOverrideImageFormat;
        protected int mImageFormat;
        protected bool mUseStripMode;

        public FileReaderTransformFactory()
            : base()
        {
        }

        override public void Init(string label)
        {
            base.Init(label);
            string key = "Transforms\\" + label + "\\Setup";

            // A missing FormatOverride gives -1, meaning no override; a value of 3 sets the flag
            // true and passes 3 on.
            mImageFormat = Cfg.GetInt(key, "FormatOverride", -1);
            mOverrideImageFormat = (-1 == mImageFormat) ? false : true;

            // The current field value is the fallback, so the flag stays false unless configured.
            mUseStripMode = Cfg.GetBool(key, "UseStripMode", mUseStripMode);
        }

        override protected object CreateNewTransform()
        {
            object objectXform = base.CreateNewTransform();
            if (null == objectXform)
            {
                return null;
            }

            // Cast to the proper image control
            IMXCOMIMAGESOURCECTRLLib.IImxComImageSource control = objectXform as IMXCOMIMAGESOURCECTRLLib.IImxComImageSource;
            if (null == control)
            {
                LoggingHelper logger = new LoggingHelper("TransformFactory");
                logger.LogErr("FileReaderTransformFactory.CreateNewTransform: base.CreateNewTransform returned an object that does not implement IImxComImageSource");
                return null;
            }

            FileReaderLib.IFileReaderActiveX reader = (FileReaderLib.IFileReaderActiveX)TransformHostThread.New("FileReader.FileReader");
            try
            {
                // If attaching the reader throws, null is returned rather than a source without
                // input.
                control.AddInputObject(reader);
            }
            catch (Exception e)
            {
                LoggingHelper logger = new LoggingHelper("TransformFactory");
                logger.LogErr("FileReaderTransformFactory.CreateNewTransform: Exception caught when adding TALNORIO file reader to IMX source: {0}", e.ToString());
                return null;
            }

            try
            {
                // Only controls implementing the second interface get the setting; others keep
                // their own mode.
                IMXCOMIMAGESOURCECTRLLib.IImxComImageSource2 control2 = control as IMXCOMIMAGESOURCECTRLLib.IImxComImageSource2;
                if (control2 != null)
                {
                    control2.UseStripMode = mUseStripMode;
                }
            }
            catch (Exception e)
            {
                LoggingHelper logger = new LoggingHelper("TransformFactory");
                logger.LogWarn("FileReaderTransformFactory.CreateNewTransform: IImxComImageSource2::UseStripMode({0}) threw an exception: {1}", mUseStripMode, e.ToString());
            }

            // return the new created and initialized transform
            return objectXform;
        }

        override protected ITransform WrapTransform(object xform)
        {
            ITransform transform = new FileReaderTransform(xform, mPrecedence, mInputColorSpaces, mOutputColorSpace, mOverrideImageFormat, mImageFormat);
            // The wrapper's reference is added before it is returned to the caller.
            transform.AddRef();

            return transform;
        }
    }
}
