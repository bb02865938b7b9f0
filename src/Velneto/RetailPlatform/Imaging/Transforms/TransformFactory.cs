using System;
using Velneto.RetailPlatform.Logging;
using EPXPERSISTERLib;
using IMXCOLORADJUSTOPERATIONCTRLLib;
using IMXEBPOPERATIONCTRLLib;
using IMXPRODUCTHOLEFILLERCTRLLib;
using IMXFACEENHANCEMENTOPERATIONCTRLLib;
using IMXIMAGECHAINHOLDERLib;
using IMXFILESOURCECTRLLib;
using IMXNOPOPERATIONCTRLLib;
using IMXANSELOPERATIONCTRLLib;
using IMXREDEYEREMOVALOPERATIONCTRLLib;
using IMXCHANNELSELECTOPERATIONCTRLLib;
using Velneto.RetailPlatform.Config;
using System.Text;
using IMXTRANSFORMCOLLECTIONCTRLLib;
using IMXUNDERWATERPHOTOCORRECTIONOPERATIONCTRLLib;
using Velneto.RetailPlatform.ProductDefinitions;
using IMXPREFILTEREDRESAMPLEOPERATIONCTRLLib;

namespace Velneto.RetailPlatform.Imaging.Transforms
{
    /// <summary>
    /// Implement ITransformFactory for an Optiva transform
    /// </summary>
    public class TransformFactory : ITransformFactory
    {
        #region protected members

        /// <summary>
        /// The label value associated with this transform
        /// </summary>
        protected string mLabel;

        /// <summary>
        /// The progid associated with this transform
        /// </summary>
        protected string mImxType;

        /// <summary>
        /// The input color spaces this transform will operate on
        /// </summary>
        protected string[] mInputColorSpaces;

        /// <summary>
        /// The output color space this transform will generate
        /// </summary>
        protected string mOutputColorSpace;

        /// <summary>
        /// The default precedence value of this transform
        /// </summary>
        protected int mPrecedence;
        /// <summary>
        /// The EPX Persister object (if this transform type requires it)
        /// </summary>
        [CLSCompliant(false)]
        protected EPXPERSISTERLib.IEpxPersister mPersister;
        #endregion

        #region construction

        /// <summary>
        /// Create an instance of this type of transform factory
        /// </summary>
        public TransformFactory()
        {
            mLabel = "";
            mImxType = "";
            mInputColorSpaces = null;
            mOutputColorSpace = "";
            mPrecedence = 0;
            mPersister = null;
        }
        #endregion

        #region ITransformFactory Members

        /// <summary>
        /// Initialize this factory object
        /// </summary>
        /// <param name="label">Configuration / Registry label</param>
        public virtual void Init(string label)
        {
            string key = @"Transforms\" + label;

            string inputColorSpacesString = Cfg.GetString(key, "InputColorSpaces", "Any");
            mLabel = label;
            mImxType = Velneto.RetailPlatform.Config.Cfg.GetString(key, "ImxType", "[missing IMX progid]");
            mInputColorSpaces = inputColorSpacesString.Split(',');
            mOutputColorSpace = Cfg.GetString(key, "OutputColorSpace", "SameAsInput");
            mPrecedence = Cfg.GetInt(key, "Precedence", 0);
        }

        /// <summary>
        /// Returns new instance of this type of transform
        /// </summary>
        /// <returns>New transform instance</returns>
        public virtual ITransform New()
        {
            object xform = CreateNewTransform();
            if (xform == null)
                return null;
            SetLabelOnTransform(xform);
            if (!PersistTransform(xform))
                return null;
            ITransform returnval = WrapTransform(xform);
            return returnval;
        }


        /// <summary>
        /// Called to allow the transform factory to operate on the transform before it is
        /// returned to a ProcessChain instance
        /// This should be called before the transform has been passed to any other process 
        /// or thread
        /// </summary>
        /// <param name="xform"></param>
        public virtual void PreCheckOut(ITransform xform)
        {
            if (mPersister != null)
            {
                object o = xform.Xform;
                mPersister.LoadInto(o);
            }
        }
        /// <summary>
        /// Called after a transform is checked in (i.e. released) by a ProcessChain instance
        /// </summary>
        /// <param name="xform"></param>
        public virtual void PostCheckIn(ITransform xform)
        {
        }
        /// <summary>
        /// Called just before the transform is actually destroyed (i.e. just before
        /// it is deleted)
        /// This is called by the ProcessChain instance managing the transform.
        /// </summary>
        /// <param name="xform"></param>
        public virtual void PreDelete(ITransform xform)
        {
        }

        #endregion

        #region protected methods


        /// <summary>
        /// Really low level operations for creating
        /// the IMX transform
        /// Called within the apartment for later
        /// or during wrap up to return to the caller
        /// </summary>
        /// <returns></returns>
        protected virtual object CreateNewTransform()
        {
            object obj = null;
            try
            {
                obj = TransformHostThread.New(mImxType);
                if (obj == null)
                {
                    throw new Exception("TransformHostThread.New returned NULL");
                }
            }
            catch (Exception ex)
            {
                LoggingHelper logHelper = new LoggingHelper("TransformFactory");
                logHelper.LogErr("Exception caught while creating new IMX transform of type \"{0}\" for label \"{1}\": {2}", mImxType, mLabel, ex.ToString());
                return null;
            }
            return obj;
        }
        /// <summary>
        /// Make the object stateful
        /// </summary>
        /// <param name="xform"></param>
        /// <returns></returns>
        protected virtual bool PersistTransform(object xform)
        {
            if (mPersister != null)
                return true;

            try
            {
                mPersister = new EpxPersisterClass();
            }
            catch (Exception ex)
            {
                LoggingHelper logHelper = new LoggingHelper("TransformFactory");
                logHelper.LogErr("Could not create instance of EpxPersister: {0}", ex.ToString());
                return false;
            }

            try
            {
                mPersister.Save(xform, true /* CFC-enabled */);
            }
            catch (Exception ex)
            {
                LoggingHelper logHelper = new LoggingHelper("TransformFactory");
                logHelper.LogErr("Exception caught while calling IEpxPersister.Save passing in a transform of type \"{0}\" for label \"{1}\": {2}", mImxType, mLabel, ex.ToString());
                return false;
            }
            return true;
        }
        /// <summary>
        /// Set mLabel on to the IMX object passed.  Assumes the caller uses this appropriately
        /// </summary>
        /// <param name="xform"></param>
        protected virtual void SetLabelOnTransform(object xform)
        {
            try
            {
                if (mLabel == null)
                    throw new Exception("TransformFactory.SetLabelOnTransform called when label is null");
                IMXTRANSFORMCOLLECTIONCTRLLib.IImxTransform imxTransform = xform as IMXTRANSFORMCOLLECTIONCTRLLib.IImxTransform;
                if (imxTransform == null)
                {
                    IMXMEMORYSOURCECTRLLib.IImxSource imxSource = xform as IMXMEMORYSOURCECTRLLib.IImxSource;
                    if (imxSource == null)
                    {
                        IMXMEMORYSINKCTRLLib.IImxSink imxSink = xform as IMXMEMORYSINKCTRLLib.IImxSink;
                        if (imxSink == null)
                        {
                            string msg = "Object with progid = \"" + this.mImxType + "\" does not appear to be an IMX transform, source, or sink";
                            throw new Exception(msg);
                        }
                        imxSink.Label = mLabel;
                    }
                    else
                        imxSource.Label = mLabel;
                }
                else
                    imxTransform.Label = mLabel;
            }
            catch (System.Exception ex)
            {
                LoggingHelper logHelper = new LoggingHelper("TransformFactory");
                logHelper.LogErr("Exception caught while setting label \"{0}\" on transform: {1}", mLabel, ex.ToString());
            }

        }
        /// <summary>
        /// Create a Transform object to encapsulate the IMX object passed
        /// </summary>
        /// <param name="xform"></param>
        /// <returns></returns>
        protected virtual ITransform WrapTransform(object xform)
        {
            ITransform returnVal = new Transform(xform, mPrecedence, mInputColorSpaces, mOutputColorSpace);
            returnVal.AddRef();
            return returnVal;
        }

        #endregion
    }
}
