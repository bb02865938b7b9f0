using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Collections.Generic;

using Velneto.RetailPlatform.BusinessObjects;
using static Velneto.RetailPlatform.ProductDefinitions.ProductDefinitions;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.RpCommonCode;

using ThoughtWorks.QRCode.Codec;


namespace Velneto.RetailPlatform.ShoppingCart
{
    /// <summary>
    /// a complex shopping cart item for QR code(s)
    /// </summary>
    [Serializable]
    public class QRCode : ComplexProductAttribute, IQRCode
    {
        internal static string NameOfComplexStr = "QRCode";

        private static List<string> msChildAttrDatumNamesForDatabase = new List<string>()
        {
            AttrName_PermanentFileName,
            AttrName_Text,
            AttrName_ErrorCorrection,
            AttrName_EncodeMode,
            AttrName_Version,
            AttrName_Scale
        };

        private static List<string> msChildAttrDatumNamesForROX = new List<string>()
        {
            AttrName_Text,
            AttrName_ErrorCorrection,
            AttrName_EncodeMode,
            AttrName_Version,
            AttrName_Scale
        };

        private static List<string> msChildAttrDatumNamesForSummarization = new List<string>()
        {
            AttrName_Text,
            AttrName_ErrorCorrection,
            AttrName_EncodeMode,
            AttrName_Version,
            AttrName_Scale
        };

        internal const string AttrName_PermanentFileName = "FileName";
        internal const string AttrName_Text = "Text";
        internal const string AttrName_ErrorCorrection = "ErrorCorrection";
        internal const string AttrName_EncodeMode = "Encoding";
        internal const string AttrName_Version = "Version";
        internal const string AttrName_Scale = "Scale";

        internal static string AttrName_QRCodeIndex = "QRCodeIndex";
        internal static string AttrName_QRCodeName = "QRCodeName";

        internal static List<string> msPotentialAttrNameList = new List<string>() 
        { AttrName_QRCodeIndex, AttrName_QRCodeName };

        [NonSerialized]
        private QRCodeEncoder mQRCodeEncoder;
        private int mScale;
        private int mVersion;
        private QRCODE_ERROR_CORRECTION mErrorCorrection;
        private QRCODE_ENCODE_MODE mEncodeMode;
        private static string msTempFolder = Config.PathAccessor.Qualify(
            Cfg.GetString("QRCode", "TempFolder", "{imaging-scratch}"), true);

        private object mIndexOrName = 0;  // This is defaulted, but must be overridden in a load or a call to one of the property setters (IndexOrName)
        private string mText;

        public QRCode() :
            base(NameOfComplexStr)
        {
            // Code from QRCode which must be invoked when a new QRCode is created
            if (!Directory.Exists(msTempFolder))
            {
                Directory.CreateDirectory(msTempFolder);
            }
            ResetEncodingParamsToDefault();
        }
        private enum QRCODE_ERROR_CORRECTION
        {
            L = 0,
            M = 1,
            Q = 2,
            H = 3
        }
        private enum QRCODE_ENCODE_MODE
        {
            ALPHA_NUMERIC,
            NUMERIC,
            BYTE
        }
        private bool NeedToResetQRCodeEncoder { get; set; }
        private QRCodeEncoder QRCodeEncoder
        {
            get
            {
                if (mQRCodeEncoder == null)
                {
                    mQRCodeEncoder = new QRCodeEncoder();
                }
                if (NeedToResetQRCodeEncoder)
                {
                    mQRCodeEncoder.QRCodeScale = Scale;
                    mQRCodeEncoder.QRCodeVersion = Version;
                    mQRCodeEncoder.QRCodeErrorCorrect = (QRCodeEncoder.ERROR_CORRECTION)ErrorCorrection;
                    mQRCodeEncoder.QRCodeEncodeMode = (QRCodeEncoder.ENCODE_MODE)EncodeMode;
                    NeedToResetQRCodeEncoder = false;
                }
                return mQRCodeEncoder;
            }
        }
        private void Encode(string outFileName)
        {
            if (string.IsNullOrEmpty(Text) || string.IsNullOrWhiteSpace(Text))
            {
                return; // nothing to do here
            }
            Bitmap bitmap = null;
            FileStream stream = null;
            try
            {
                try
                {
                    bitmap = QRCodeEncoder.Encode(Text);
                    if (bitmap == null)
                    {
                        throw new Exception("QRCode.Encode returned a null bitmap");
                    }
                }
                catch (Exception ex)
                {
                    Log.LogErrAndThrow(ex, "Exception caught from QRCode toolkit's Encode of \"{0}\"", Text);
                }
                try
                {
                    stream = new FileStream(outFileName, FileMode.Create, FileAccess.ReadWrite);
                    bitmap.Save(stream, ImageFormat.Jpeg);
                }
                catch (Exception ex)
                {
                    Log.LogErrAndThrow(ex, "Exception caught writing QRCode bitmap to file \"{0}\"", outFileName);
                }
            }
            finally
            {
                try
                {
                    if (bitmap != null)
                    {
                        bitmap.Dispose();
                    }
                }
                catch (Exception ex)
                {
                    Log.LogErr("Exception caught from Dispose of QRCode bitmap: {0}", ex.ToString());
                }
                try
                {
                    if (stream != null)
                    {
                        stream.Dispose();
                    }
                }
                catch (Exception ex)
                {
                    Log.LogErr("Exception caught from Dispose of file stream use to write QRCode bitmap: {0}", ex.ToString());
                }
            }
        }
        private bool ScaleValueIsAllowed(int value) 
        {
            return value > 0 && value <= 15; 
        }
        private int Scale
        {
            get { return mScale; }
            set
            {
                if (!ScaleValueIsAllowed(value))
                {
                    throw new ArgumentOutOfRangeException(AttrName_Scale, "Invalid scale value " + value.ToString());
                }
                mScale = value;
                HandleQRCParamChange();
            }
        }
        private bool VersionValueIsAllowed(int value) { return value >= 0 && value <= 40; }
        private int Version
        {
            get { return mVersion; }
            set
            {
                if (!VersionValueIsAllowed(value))
                {
                    throw new ArgumentOutOfRangeException(AttrName_Version, "Invalid version value " + value.ToString());
                }
                mVersion = value;
                HandleQRCParamChange();
            }
        }
        private QRCODE_ERROR_CORRECTION ErrorCorrection
        {
            get { return mErrorCorrection; }
            set
            {
                mErrorCorrection = value;
                HandleQRCParamChange();
            }
        }
        private QRCODE_ENCODE_MODE EncodeMode
        {
            get { return mEncodeMode; }
            set
            {
                mEncodeMode = value;
                HandleQRCParamChange();
            }
        }
        private void ResetEncodingParamsToDefault()
        {
            // [0, 40]
            mVersion = Cfg.GetInt("QRCode", AttrName_Version, 7);
            mScale = Cfg.GetInt("QRCode", AttrName_Scale, 4);
            string stringVal = Cfg.GetString("QRCode", "EncodeMode", "BYTE");
            if (!Enum.TryParse<QRCODE_ENCODE_MODE>(stringVal, true, out mEncodeMode))
            {
                mEncodeMode = QRCODE_ENCODE_MODE.BYTE;
            }
            stringVal = Cfg.GetString("QRCode", AttrName_ErrorCorrection, "M");
            if (!Enum.TryParse<QRCODE_ERROR_CORRECTION>(stringVal, true, out mErrorCorrection))
            {
                mErrorCorrection = QRCODE_ERROR_CORRECTION.M;
            }
            HandleQRCParamChange();
        }
        private void HandleQRCParamChange()
        {
            NeedToResetQRCodeEncoder = true;
            if (TempFileName != null)
            {
                FileHelper.DeleteFile(TempFileName, Log);
                TempFileName = null;
            }
            if (PermanentFileName != null)
            {
                PermanentFileName = null;
            }
        }
        private string GetNewFileName(string folder)
        {
            return folder + Path.DirectorySeparatorChar +
                "QRCode_" + Guid.NewGuid().ToString() + ".jpg";
        }
        private string TempFileName { get; set; }
        private string PermanentFileName { get; set; }
        private void MakePermanentFile()
        {
            if (PermanentFileName == null)
            {
                string folder = Source.GetAssetStorageFolder(SuggestedOrderIdForPermanentFolder);
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                string outputFile;
                if (TempFileName != null)
                {
                    if (string.Compare(Path.GetDirectoryName(TempFileName).TrimEnd(Path.DirectorySeparatorChar), folder) == 0)
                    {
                        PermanentFileName = TempFileName;
                    }
                    else
                    {
                        outputFile = folder + Path.DirectorySeparatorChar + Path.GetFileName(TempFileName);
                        if (File.Exists(outputFile))
                        {
                            Log.LogWarn("The temporary QRCode file \"{0} \" has already been moved to the permanent file \"{1}\"", TempFileName, outputFile);
                        }
                        else
                        {
                            File.Move(TempFileName, outputFile);
                        }
                        PermanentFileName = outputFile;
                    }
                    TempFileName = null; // no longer trying to track this
                }
                else
                {
                    outputFile = GetNewFileName(folder);
                    Encode(outputFile);
                    PermanentFileName = outputFile;
                }
            }
        }
        /// <summary>
        /// Loader function
        /// </summary>
        /// <param name="orderObj"></param>
        /// <param name="busObj"></param>
        /// <param name="parentObj"></param>
        /// <param name="tracker"></param>
        /// <param name="ld"></param>
        /// <returns></returns>
        public static new object Load(object orderObj, object busObj, object parentObj, ITrackLoadProgress tracker, LoadedData ld)
        {
            return ComplexProductAttribute.Load(orderObj, busObj, parentObj, tracker, ld, delegate() { return new QRCode(); }, NameOfComplexStr);
        }
        public override List<string> PotentialAttrNameList
        {
            get { return msPotentialAttrNameList; }
        }

        /// <summary>
        /// Gets the current attribute name for this object, based on the object's current IndexOrName value    
        /// </summary>
        public override string AttrName
        {
            get
            {
                if (!(IndexOrName is int)) return AttrName_QRCodeName;
                return AttrName_QRCodeIndex;
            }
        }

        /// <summary>
        /// Gets the current attribute value for this object, which currently is always the object's current IndexOrName value
        /// </summary>
        /// <returns></returns>
        public override object GetAttrValue()
        {
            return IndexOrName;
        }

        /// <summary>
        /// Set the current attribute overriding the current AttrName/AttrValue 
        /// </summary>
        /// <param name="attrName">The attribute name to override with</param>
        /// <param name="attrValue">The value to override with (converted to appropriate type if possible)</param>
        public override void SetAttrValue(string attrName, object attrValue)
        {
            if (attrValue == null)
            {
                throw new ArgumentException("attrValue", NameOfComplex + ".SetAttrValue: attrValue cannot be null");
            }
            if (string.Compare(attrName, AttrName_QRCodeIndex, true) == 0)
            {
                IndexOrName = Convert.ToInt32(attrValue);
            }
            else if (string.Compare(attrName, AttrName_QRCodeName, true) == 0)
            {
                IndexOrName = attrValue.ToString();
            }
            else
            {
                Log.LogErr(NameOfComplex + ".SetAttrValue unknown attributeName {0}", attrName);
            }
        }

        /// <summary>
        /// Determine whether passed attribute value matches (has a case insensitive string compare with)
        /// the current attribute value for this object - should be called after the object has been loaded from the BO.
        /// </summary>
        /// <param name="complexProductAttributeAttrValueToFind"></param>
        /// <returns></returns>
        public override bool AttrValueMatches(object complexProductAttributeAttrValueToFind)
        {
            if (!(IndexOrName is string) && !(IndexOrName is int) || complexProductAttributeAttrValueToFind == null) return false;
            if (IndexOrName.GetType() != complexProductAttributeAttrValueToFind.GetType()) return false;
            if (IndexOrName is string)
            {
                return (string.Compare(IndexOrName.ToString(), complexProductAttributeAttrValueToFind.ToString(), true) == 0);
            }
            return (Convert.ToInt32(IndexOrName) == Convert.ToInt32(complexProductAttributeAttrValueToFind));
        }

        /// <summary>
        /// Returns the list of child attributes to save in the order instantiated database
        /// </summary>
        protected override List<string> AttrDatumNamesForDatabase
        {
            get { return msChildAttrDatumNamesForDatabase; }
        }

        /// <summary>
        /// Returns the list of child attributes to pass to ROX
        /// </summary>
        protected override List<string> AttrDatumNamesForROX
        {
            get { return msChildAttrDatumNamesForROX; }
        }

        /// <summary>
        /// Returns the list of child attributes to use in RPOS summarization
        /// </summary>
        protected override List<string> AttrDatumNamesForSummarization
        {
            get { return msChildAttrDatumNamesForSummarization; }
        }

        /// <summary>
        /// Property which should never be accessed, instead use one of the other properties 
        /// which returns the list of child attributes used for a context
        /// </summary>
        protected override List<string> AttrDatumNames
        {
            get { throw new Exception("AttrDatumNames property should never be accessed! Instead use AttrDatumNamesForDatabase, AttrDatumNamesForROX, or AttrDatumNamesForSummarization"); }
        }

        /// <summary>
        /// Get the value of the single attribute objected named by the parameter.  This is called when building a list of attribute
        /// name/value pairs for use in generating a summary listing for RPOS.  The default implemention in ComplexProductAttribute
        /// returns the value for the attribute name and otherwise logs an error.
        /// </summary>
        /// <param name="attrDatumName">The name of the single attribute datum we are trying to find the value of</param>
        protected override object AttrDatumValue(string attrDatumName)
        {
            switch (attrDatumName)
            {
                case AttrName_PermanentFileName:
                    if (PermanentFileName == null)
                    {
                        MakePermanentFile();
                    }
                    return PermanentFileName;
                case AttrName_Text:
                    return Text;
                case AttrName_ErrorCorrection:
                    return ErrorCorrection;
                case AttrName_EncodeMode:
                    return EncodeMode;
                case AttrName_Version:
                    return Version;
                case AttrName_Scale:
                    return Scale;
                default:
                    Log.LogErr(NameOfComplex + ".AttrDatumValue unknown attrDatumName {0}", attrDatumName);
                    return null;
            }
        }

        /// <summary>
        /// This overload is called while saving to the database, immediately after adding the row and setting the
        /// value of the child attribute clearing the IsNew flag.  This allows the derived object to readily grab and associate external data to
        /// the just created attribute, such as for the QRCode attrControl which makes this function's functionality public.
        /// NOTE: A base class may have already performed behavior for a still non-new child attribute context, but an overriding
        /// class should likely maintain this behavior and just add on important functionality for the now added dominant context.
        /// </summary>
        /// <param name="attrDatumName">The attribute datum name</param>
        /// <param name="productAttrRowForDatum">The productAttr business object the attribute datum was just saved into</param>
        protected override void OnProdAttrRowAddedForAttrDatum(string attrDatumName, IRow productAttrRowForDatum)
        {
            if (attrDatumName == AttrName_PermanentFileName)
            {
                // This is what connects the attrControl to the ExternalFileRef BO
                IExternalFileRefCollection externalFileRefBOC = null;
                try
                {
                    externalFileRefBOC = Factory.GetBO("ExternalFileRefRootCollection") as IExternalFileRefCollection;
                }
                catch (Exception ex)
                {
                    throw new Exception("Exception caught when getting ExternalFileRefRootCollection - attribute name = \"" + attrDatumName + "\": " + ex.ToString());
                }
                try
                {
                    IRow row = externalFileRefBOC.AddExternalFileRef(productAttrRowForDatum.Id, "ProductAttribute");
                    row["FullFileName"] = PermanentFileName;
                    externalFileRefBOC.Update(true);
                }
                catch (Exception ex)
                {
                    throw new Exception("Exception caught when updating ExternalFileRefCollection for product attribute object for attribute with name = \"" + attrDatumName + "\": " + ex.ToString());
                }
            }
        }
        /// <summary>
        /// Method to load the named attribute from the value obtained from the BO
        /// </summary>
        /// <param name="attributeName">The name of the attribute to load</param>
        /// <param name="attributeValueObj">The value of the attribute - must be non-null</param>
        protected override void LoadAttribute(string attributeName, object attributeValueObj)
        {
            if (string.IsNullOrEmpty(attributeName))
            {
                throw new ArgumentException("attributeName", NameOfComplex + ".LoadAttribute: attributeName cannot be null for attribute named " + attributeName);
            }
            if (attributeValueObj == null)
            {
                throw new ArgumentException("attributeValueObj", NameOfComplex + ".LoadAttribute: attributeValueObj cannot be null for attribute named " + attributeName);
            }
            if (string.Compare(attributeName, AttrName_QRCodeIndex, true) == 0)
            {
                IndexOrName = Convert.ToInt32(attributeValueObj);
            }
            else if (string.Compare(attributeName, AttrName_QRCodeName, true) == 0)
            {
                IndexOrName = attributeValueObj.ToString();
            }
            else if (string.Compare(attributeName, AttrName_PermanentFileName, true) == 0 && File.Exists(attributeValueObj.ToString()))
            {
                PermanentFileName = attributeValueObj.ToString();
            }
            else if (string.Compare(attributeName, AttrName_Text, true) == 0)
            {
                mText = (string)attributeValueObj;
            }
            else if (string.Compare(attributeName, AttrName_Scale, true) == 0)
            {
                mScale = Convert.ToInt32(attributeValueObj);
            }
            else if (string.Compare(attributeName, AttrName_Version, true) == 0)
            {
                mVersion = Convert.ToInt32(attributeValueObj);
            }
            else if (string.Compare(attributeName, AttrName_ErrorCorrection, true) == 0)
            {
                if (!Enum.TryParse<QRCODE_ERROR_CORRECTION>(attributeValueObj.ToString(), true, out mErrorCorrection))
                {
                    throw new ArgumentException("QRCodeInfoFmCTS",
                        string.Format("LoadAttribute has invalid error correction of \"{0}\")", attributeValueObj.ToString()));
                }
            }
            else if (string.Compare(attributeName, AttrName_EncodeMode, true) == 0)
            {
                if (!Enum.TryParse<QRCODE_ENCODE_MODE>(attributeValueObj.ToString(), out mEncodeMode))
                {
                    throw new ArgumentException("QRCodeInfoFmCTS",
                        string.Format("LoadAttribute has invalid encode mode of \"{0}\")", attributeValueObj.ToString()));
                }
            }
            else
            {
                Log.LogErr(NameOfComplex + ".LoadAttribute unknown attributeName {0}", attributeName);
            }
            NeedToResetQRCodeEncoder = true;
        }
        public IQRCodeInfo QRCodeInfoFmCTS
        {
            set
            {
                // Reversion back to defaults so that only items in the value
                // represent any data which matters
                ResetEncodingParamsToDefault();

                if (value != null)
                {
                    if (!string.IsNullOrEmpty(value.EncodeMode) && !Enum.TryParse<QRCODE_ENCODE_MODE>(value.EncodeMode, true, out mEncodeMode))
                    {
                        throw new ArgumentException("QRCodeInfoFmCTS", string.Format("QRCodeInfoFmCTS given to property setter has invalid encode mode of \"{0}\")", value.EncodeMode));
                    }
                    if (!string.IsNullOrEmpty(value.ErrorCorrection) && !Enum.TryParse<QRCODE_ERROR_CORRECTION>(value.ErrorCorrection, true, out mErrorCorrection))
                    {
                        throw new ArgumentException("QRCodeInfoFmCTS", string.Format("QRCodeInfoFmCTS given to property setter has invalid error correction of \"{0}\")", value.ErrorCorrection));
                    }
                    if (!string.IsNullOrEmpty(value.Scale))
                    {
                        int scaleVal = 0;
                        if (!int.TryParse(value.Scale, out scaleVal))
                        {
                            throw new ArgumentException(
                                string.Format("QRCodeInfoFmCTS given to property setter has invalid scale of \"{0}\" instead of an int)", value.Scale));
                        }
                        if (!ScaleValueIsAllowed(scaleVal))
                        {
                            throw new ArgumentException(string.Format("QRCodeInfoFmCTS given to property setter has invalid scale of \"{0}\")", value.Scale));
                        }
                        mScale = scaleVal;
                    }
                    if (!string.IsNullOrEmpty(value.Version))
                    {
                        int versionVal = 0;
                        if (!int.TryParse(value.Version, out versionVal))
                        {
                            throw new ArgumentException(
                                string.Format("QRCodeInfoFmCTS given to property setter has invalid version of \"{0}\" instead of an int)", value.Version));
                        }
                        if (!VersionValueIsAllowed(versionVal))
                        {
                            throw new ArgumentException(string.Format("QRCodeInfoFmCTS given to property setter has invalid version of \"{0}\")", value.Version));
                        }
                        mVersion = versionVal;
                    }
                }
            }
        }
        /// <summary>
        /// Gets/sets the index or name of this qr code - must be either an integer index or a string name
        /// </summary>
        public object IndexOrName
        {
            get { return mIndexOrName; }
            set
            {
                if (value == null || (!(value is string) && !(value is int)))
                {
                    throw new ArgumentException("IndexOrName", NameOfComplex + ".IndexOrName must be an int or string");
                }
                if (value is int && (int)value < 0)
                {
                    throw new ArgumentOutOfRangeException("IndexOrName", "Index must be >= 0");
                }
                mIndexOrName = value;
            }
        }
        /// <summary>
        /// Gets/sets the text used to create the QRCode - will delete the transient QRCode file when a new one is set,
        /// if one exists
        /// </summary>
        public string Text
        {
            get { return mText; }
            set
            {
                mText = value;
                HandleQRCParamChange();
            }
        }
        /// <summary>
        /// Gets a file name of an image for the current QRCode
        /// </summary>
        public string QRCodeFileName
        {
            get
            {
                if (string.IsNullOrEmpty(Text) || string.IsNullOrWhiteSpace(Text))
                {
                    return null;
                }
                // Use permanent if we've gotten there
                if (PermanentFileName != null) return PermanentFileName;
                if (TempFileName != null)
                {
                    return TempFileName;
                }
                string outputFile = GetNewFileName(msTempFolder);
                Encode(outputFile);
                TempFileName = outputFile;
                return TempFileName;
            }
        }
        /// <summary>
        /// Property can be set to an order id to be used to calculate the permanent storage folder if
        /// this instance requires its contents to be persisted.
        /// </summary>
        public int SuggestedOrderIdForPermanentFolder
        {
            private get;
            set;
        }
    }
}
