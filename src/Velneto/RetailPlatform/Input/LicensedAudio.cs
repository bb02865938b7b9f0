/*
 * Holds a licensed audio item identified by a string and builds input objects from business-object
 * rows. ArtifactInput.Load reads a row's "inputBOName", looks up a type name for it in config
 * under ShoppingCartConversion\LoadTypes, creates that type by reflection and hands it the row
 * through LoadFromBusinessObject. For LicensedAudio, that method checks the name, takes
 * "referenceIdentifier" as the identifier, copies metadata-on-image items when the row offers them
 * and registers itself in the LoadedData. A ROX content object of type "LicensedAudio" can also
 * fill the identifier from its vendor ID.
 */
using System;
using System.Data;
using System.Text;

using Velneto.RetailPlatform.RpCommonCode;
using ROX;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace Velneto.RetailPlatform.Input
{
    [Serializable]
    public class LicensedAudio : LicensedContent, ILicensedAudio, ILoadFromBusinessObject
    {
        #region Properties
        public string AudioIdentifier
        {
            get { return mIdentifier; }
            set { mIdentifier = value; }
        }

        #endregion

        #region Fields

        string mIdentifier = null;

        /// <summary>
        /// The logger is excluded from serialization, so after deserialization this field is null
        /// until the Log property next builds one.
        /// </summary>
        [NonSerialized]
        private LoggingHelper mLog = null;

        #endregion

        #region Constructors

        public LicensedAudio()
        {
        }

        public LicensedAudio(string audioIdentifier)
        {
            mIdentifier = audioIdentifier;
        }

        #endregion

        #region Base Class Overrides

        protected override LoggingHelper Log
        {
            get
            {
                // Lazy creation covers both a fresh object and one just deserialized, where the
                // field was not restored.
                if (mLog == null)
                {
                    mLog = new LoggingHelper("LicensedAudio");
                }
                return mLog;
            }
        }

        protected override String ContentIdentifier
        {
            get { return mIdentifier; }
        }

        protected override String ContentFactoryID
        {
            // The same constant serves as the expected "inputBOName" value and as the key prefix
            // in LoadFromBusinessObject.
            get { return "LicensedAudio"; }
        }

        /// <summary>
        /// Load from a LicensedContent object 
        /// </summary>
        /// <param name="licensedContent">LicensedContent object</param>
        /// <param name="sessionData">Current session data</param>
        /// <param name="tracker">Object to keep track of loading progress</param>
        protected override void LoadFromROXContentType(ROX.LicensedContent licensedContent, ROX.SessionData sessionData, ITrackLoadProgress tracker)
        {
            // A LicensedAudio has its vendor ID as its identifier
            if (licensedContent.Type == "LicensedAudio")
            {
                mIdentifier = licensedContent.VendorId;
            }
        }

        public void LoadFromBusinessObject(object orderObj, object busObj, object parentObj, ITrackLoadProgress tracker, LoadedData ld)
        {
            IRow row = (IRow)busObj;
            // The field is cast to string before comparing, so a non-string value such as DBNull
            // throws an InvalidCastException rather than the message below.
            if ((string)row["inputBOName"] != "LicensedAudio")
            {
                throw new Exception("Unexpected value for inputBOName (\"" + row["inputBOName"].ToString() + "\") in busObj passed to LicensedAudio.LoadFromBusinessObject");
            }
            mIdentifier = (string)row["referenceIdentifier"];

            // Metadata items are copied only when the row object also implements
            // IHaveMetadataOnImageChildren; otherwise MetadataOnImageItems keeps its current
            // value.
            if (busObj != null && busObj is IHaveMetadataOnImageChildren)
                this.MetadataOnImageItems = ((IHaveMetadataOnImageChildren)busObj).LoadMetadataOnImageItems();

            // For identifier "A123" the key is "LicensedAudio:A123"; a null identifier gives
            // "LicensedAudio:".
            string keyStr = "LicensedAudio" + ":" + (mIdentifier != null ? mIdentifier.ToString() : "");
            ld.licensedContentObjs.Add(keyStr, this);
        }

        #endregion
    }

    // =====================================================================

    public class ArtifactInput
    {
        /// <summary>
        /// Builds an input object of whatever type config maps the row's "inputBOName" to, and
        /// loads it with no parent object.
        /// </summary>
        public static object Load(object orderObj, object busObj, ITrackLoadProgress tracker, LoadedData ld)
        {
            // busObj is an IRow
            IRow rowObj = (IRow)busObj;

            // Determine the type of object from the "inputBOName" field of the object
            object objType = rowObj["inputBOName"];
            // Null and DBNull are rejected before the string cast, which DBNull would fail.
            if (objType == null || Convert.IsDBNull(objType)) throw new Exception("Value of field \"inputBOName\" of business object passed to ArtifactInput.Load is null");
            string objTypeString = (string)objType;
            if (objTypeString.Length == 0) throw new Exception("Value of field \"inputBOName\" of business object passed to ArtifactInput.Load is an empty string");

            // Use config to determine the type of object to create
            string typeName = Cfg.GetString("ShoppingCartConversion\\LoadTypes", objTypeString, (string)null);
            if (String.IsNullOrEmpty(typeName))
            {
                throw new Exception("During ArtifactInput.Load, config value \"ShoppingCartConversion\\LoadType\\" + objTypeString + "\" was null or empty");
            }

            // A type name that is not assembly-qualified is looked up only in the calling assembly
            // and mscorlib; an unknown name yields null.
            Type objectType = Type.GetType(typeName);
            if (objectType == null)
            {
                throw new Exception("While in ArtifactInput.Load, System.Type.GetType(\"" + typeName + "\") returned null (bus. obj. factory ID = \"" + objTypeString + "\")");
            }

            // The configured type needs a public parameterless constructor, or CreateInstance
            // throws MissingMethodException.
            object artifactInputObj = System.Activator.CreateInstance(objectType);
            if (artifactInputObj == null)
            {
                throw new Exception("While in ArtifactInput.Load, System.Activator.CreateInstance failed for \"" + typeName + "\" (bus. obj. factory ID = \"" + objTypeString + "\")");
            }
            // A configured type that does not implement ILoadFromBusinessObject makes this cast
            // throw InvalidCastException.
            ILoadFromBusinessObject loadFromBOinterface = (ILoadFromBusinessObject)artifactInputObj;

            // And have the object load now from the busObj
            loadFromBOinterface.LoadFromBusinessObject(orderObj, busObj, null, tracker, ld);

            // Return the object created
            return artifactInputObj;
        }
    }
}
