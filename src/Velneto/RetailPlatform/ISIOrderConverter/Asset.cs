using System.IO;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.ISIOrderConverter
{
    /// <summary>
    /// Describes an asset (of an ISI order)
    /// </summary>
    public partial class Asset
    {
        /// <summary>
        /// Is this a placeholder asset (i.e. there is no source)?
        /// </summary>
        private bool mPlaceholder;
        private string mPath;
        private bool mMissing;
        private ISIValidationErrors.ErrorType mMissingReason;
        private Velneto.RetailPlatform.Input.ISource mSource;
        private string mOnRampEnhanceMode;
        private string mInputTypeOverride;
        private bool? mIsImage = null; // whether or not the asset is an image

        /// <summary>
        /// Construct a new instance of Asset
        /// </summary>
        /// <param name="assetID">The asset ID of the asset</param>
        /// <param name="assetMap">The loaded asset map</param>
        /// <param name="onRampEnhanceMode">The name of the enhance mode to be used in order to instantiate an auto-enhanced instance of the file that represents
        ///  the asset</param>
        /// <param name="inputTypeOverride">The name of the input type to be used to open the asset</param>
        /// <param name="log">A LogHelper instance used for logging</param>
        public Asset(string assetID, AssetMap assetMap, string onRampEnhanceMode, string inputTypeOverride, LoggingHelper log)
        {
            mOnRampEnhanceMode = onRampEnhanceMode;
            mInputTypeOverride = inputTypeOverride;
            mPath = "*** missing asset path ***";
            mMissing = false;
            mMissingReason = ISIValidationErrors.ErrorType.UNKNOWN;
            mPlaceholder = false;
            if (assetMap != null)
            {
                if (assetID == null || assetID.Length == 0)
                {
                    log.LogErr("Null or empty asset ID in ISI.AssetType element");
                    mPath = "*** null or empty asset ID ***";
                    mMissing = true;
                    mMissingReason = ISIValidationErrors.ErrorType.ASSET_ID_NULL_OR_EMPTY;
                }
                else
                {
                    try
                    {
                        mPath = assetMap.Lookup(assetID);
                    }
                    catch (System.Exception e)
                    {
                        log.LogErr("Exception looking up asset ID \"{0}\" in asset map: {1}", assetID, e.ToString());
                        mMissing = true;
                        mMissingReason = ISIValidationErrors.ErrorType.ASSET_ID_NOT_IN_MAP;
                    }
                }
                if (!mMissing)
                {
                    mMissing = !File.Exists(mPath);
                    if (mMissing)
                    {
                        mMissingReason = ISIValidationErrors.ErrorType.ASSET_FILE_FILE_MISSING;
                    }
                }
            }
            else // a null asset map means construct a placeholder for a blank page
            {
                mPath = "*** placeholder asset ***";
                mPlaceholder = true;
            }
        }

        /// <summary>
        /// Get any input type override, i.e. whether to use the input converter
        /// or PDF converter (based on order file data and config-based look-up)
        /// </summary>
        /// <param name="order"></param>
        public static string GetInputTypeOverride(Velneto.RetailPlatform.ISIXML.Order order)
        {
            string ret = null;
            if (Cfg.KeyExists("ISIOrderConverter\\InputTypeOverrides"))
            {
                string[] keys = Cfg.GetValueNames("ISIOrderConverter\\InputTypeOverrides");

                if (order != null && order.ApplicationName != null && order.ApplicationName.Length > 0)
                {
                    foreach (string k in keys)
                    {
                        if (order.ApplicationName.ToUpper() == k.ToUpper())
                        {
                            if (order.Body != null && order.Body.OrderProperties != null && order.Body.OrderProperties.FulfillmentOptions != null
                                && (order.Body.OrderProperties.FulfillmentOptions.ImageEnhancement == false))
                            {
                                ret = Cfg.GetString("ISIOrderConverter\\InputTypeOverrides", k);
                            }
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// The local path (name) of the file associated with this instance
        /// </summary>
        public string Path
        {
            get { return mPath; }
        }

        /// <summary>
        /// Whether or not the file associated with this instance actually exists
        /// in the local file system
        /// </summary>
        public bool Missing
        {
            get { return mMissing; }
        }

        /// <summary>
        /// If the asset is missing, the reason for its absence
        /// </summary>
        public ISIValidationErrors.ErrorType MissingReason
        {
            get { return mMissingReason; }
        }

        /// <summary>
        /// Whether or not the asset is an image
        /// </summary>
        public bool IsImage
        {
            get
            {
                if (mPlaceholder)
                {
                    return true;
                }
                if (!mIsImage.HasValue)
                {
                    GetSource(null, null);
                    if (!mIsImage.HasValue)
                    {
                        return false;
                    }
                }
                return mIsImage.Value;
            }
        }

        /// <summary>
        /// Whether or not the asset is a placeholder
        /// </summary>
        public bool IsPlaceHolder
        {
            get { return mPlaceholder; }
        }

        /// <summary>
        /// Throw away the memory associated with the IO source obj returned by GetSource
        /// </summary>
        public void DumpSourceObj()
        {
            mSource = null;
        }

        internal string OnRampEnhanceMode
        {
            get { return mOnRampEnhanceMode; }
        }

        /// <summary>
        /// The input source of the asset's file (made once, until DumpSourceObj): the class the input type override
        /// names, else the one the file extension mappings give; null for a placeholder or a missing file.
        /// </summary>
        public ISource GetSource(InputMedia mediaObj, LoggingHelper log)
        {
            if (mPlaceholder || mMissing)
                return null;
            if (mSource == null)
            {
                if (!string.IsNullOrEmpty(mInputTypeOverride))
                {
                    System.Type t = System.Type.GetType(mInputTypeOverride, true);
                    mSource = (ISource)System.Activator.CreateInstance(t, mPath);
                }
                else
                {
                    mSource = SourceCreator.CreateInputSource("FileCaptureDatastorePrivate\\FileExtensionMappings", mPath);
                }
                mIsImage = mSource is Velneto.RetailPlatform.Imaging.ImageObjects.ImageSource;
                Velneto.RetailPlatform.Imaging.ImageObjects.IImageSource3 imageSource = mSource as Velneto.RetailPlatform.Imaging.ImageObjects.IImageSource3;
                if (imageSource != null && mOnRampEnhanceMode != null)
                    imageSource.OnRampEnhanceModeOverride = mOnRampEnhanceMode;
                if (log != null)
                    log.LogDebug("Asset \"{0}\" opened as {1}", mPath, mSource.GetType().Name);
            }
            if (mSource.MediaObj == null && mediaObj != null)
                mSource.MediaObj = mediaObj;
            return mSource;
        }
    }
}
