/*
 * Describes the medium and capture device a set of sources came from, and carries it between an
 * order's business objects, the ROX order model and a serializable object. Load chooses the class
 * to build from configuration by business-object name; LoadFromBusinessObject then reads the row,
 * registers the object in LoadedData.inputMediaObjs and loads the source rows of its child
 * collections through Source.Load. AddObjectToOrder inserts it into an order as a source row,
 * caching the order, the new row and the result so a repeat call for the same order returns the
 * same row until DumpCachedBOReferences clears the cache. ConvertToROXObject adds the media to the
 * ROX session once and returns references by label until DumpROXLabels clears it.
 */
using System;
using System.Collections;
using System.Text;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using ROX;
using ConversionErrorType=Velneto.RetailPlatform.ShoppingCart.Conversion.ConversionErrorType;

namespace Velneto.RetailPlatform.Input
{
    // This class implements IInputMedia so that the business objects can read the input media's public properties.
    // This could be handled at runtime by building a dictionary of public properties for each input media class and
    // use reflection to determine the set and get method corresponding to each property and then cache those methods.
    // This would be relatively painful.  Simply having InputMedia implement IInputMedia is much simpler.
    [Serializable]
    public class InputMedia : IInputMedia, IConvertObject, ILoadFromBusinessObject, ISummarize, IConvertToROXObject, ILoadFromROXObject<ROX.InputMedia>
    {
        #region Member Variables

        /// <summary>
        /// What the string getters return for a null field, so they never return null; the ROX
        /// conversion and the constructor fields themselves still hold null.
        /// </summary>
        protected const string mUnknown = "Unknown";

        // properties
        protected string mCaptureDeviceManufacturer;
        protected string mCaptureDeviceModel;
        protected string mMediaFormat;
        protected string mMediaManufacturer;
        protected string mMediaModel;
        protected string mMediaType;
        protected int mTotalImages;
        protected int mTotalInputs;
        /// <summary>
        /// Conversion caches; none are serialized, so after deserialization mOrder and mBO are null
        /// and mLastErr holds the enum's default.
        /// </summary>
        [NonSerialized]
        protected BusinessObjects.IBusinessObj mOrder; // The order the business object belongs to.
        [NonSerialized]
        protected BusinessObjects.IBusinessObj mBO;
        [NonSerialized]
        protected ConversionErrorType mLastErr;
        [NonSerialized]
        protected string mROXLabel;
        [NonSerialized]
        protected Logging.LoggingHelper mEventLogger;

        #endregion

        #region Constructors

        public InputMedia()
        {}

        /// <summary>
        /// Copies through the interface getters, so copying another InputMedia turns its null
        /// strings into "Unknown". A null orig gives an empty object.
        /// </summary>
        public InputMedia(IInputMedia orig)
        {
            if (null != orig)
            {
                mCaptureDeviceManufacturer = orig.CaptureDeviceManufacturer;
                mCaptureDeviceModel = orig.CaptureDeviceModel;
                mMediaFormat = orig.MediaFormat;
                mMediaManufacturer = orig.MediaManufacturer;
                mMediaModel = orig.MediaModel;
                mMediaType = orig.MediaType;
                mTotalImages = orig.TotalImages;
                mTotalInputs = orig.TotalInputs;
            }
        }

        #endregion

        #region Factory-like functions

        /// <summary>
        /// The configured type name under ShoppingCartConversion\LoadTypes for the business
        /// object's name picks the class; none or empty gives a plain InputMedia. A named type must
        /// implement ILoadFromBusinessObject, or the cast below throws InvalidCastException.
        /// </summary>
        public static object Load(object orderObj, object busObj, ITrackLoadProgress tracker, LoadedData ld)
        {
            string busObjName = ((BusinessObjects.IBusinessObj)busObj).Name;
            if (null == busObjName || 0 == busObjName.Length)
            {
                throw new Exception("Name function called against business object passed to InputMedia.Load returned null or empty string");
            }
            string typeName = Config.Cfg.GetString("ShoppingCartConversion\\LoadTypes", busObjName, null);
            ILoadFromBusinessObject ifrboObj = null;
            if (null == typeName || 0 == typeName.Length)
            {
                ifrboObj = new InputMedia();
            }
            else
            {
                // Type.GetType returns null for a name it cannot resolve, which is reported as an
                // exception here.
                Type objType = Type.GetType(typeName);
                if (null == objType)
                {
                    throw new Exception("While in InputMedia.Load, System.Type.GetType(\"" + typeName + "\") returned null (bus. obj. factory ID = \"" + busObjName + "\")");
                }
                object newObj = Activator.CreateInstance(objType);
                if (null == newObj)
                {
                    throw new Exception("While in InputMedia.Load, System.Activator.CreateInstance failed for \"" + typeName + "\" (bus. obj. factory ID = \"" + busObjName + "\")");
                }
                ifrboObj = (ILoadFromBusinessObject)newObj;
            }
            // Input media is loaded with no parent object.
            ifrboObj.LoadFromBusinessObject(orderObj, busObj, null, tracker, ld);
            return ifrboObj;
        }

        #endregion

        #region IInputMedia

        public virtual string CaptureDeviceManufacturer
        {
            get
            {
                // E.g. after LoadFromBusinessObject finds DBNull in capturedevicemanufacturer,
                // this returns "Unknown".
                return null == mCaptureDeviceManufacturer ? mUnknown : mCaptureDeviceManufacturer;
            }
            set
            {
                mCaptureDeviceManufacturer = value;
            }
        }

        public virtual string CaptureDeviceModel
        {
            get
            {
                return null == mCaptureDeviceModel ? mUnknown : mCaptureDeviceModel;
            }
            set
            {
                mCaptureDeviceModel = value;
            }
        }

        public virtual string MediaFormat
        {
            get
            {
                return null == mMediaFormat ? mUnknown : mMediaFormat;
            }
            set
            {
                mMediaFormat = value;
            }
        }

        public virtual string MediaManufacturer
        {
            get
            {
                return null == mMediaManufacturer ? mUnknown : mMediaManufacturer;
            }
            set
            {
                mMediaManufacturer = value;
            }
        }

        public virtual string MediaModel
        {
            get
            {
                return null == mMediaModel ? mUnknown : mMediaModel;
            }
            set
            {
                mMediaModel = value;
            }
        }

        public virtual string MediaType
        {
            get
            {
                return null == mMediaType ? mUnknown : mMediaType;
            }
            set
            {
                mMediaType = value;
            }
        }

        public virtual int TotalImages
        {
            get
            {
                return mTotalImages;
            }
            set
            {
                mTotalImages = value;
            }
        }

        public virtual int TotalInputs
        {
            get
            {
                return mTotalInputs;
            }
            set
            {
                mTotalInputs = value;
            }
        }

        /// <summary>
        /// Created on first use, since the field is not serialized.
        /// </summary>
        protected Logging.LoggingHelper Log
        {
            get
            {
                Logging.LoggingHelper log = mEventLogger;
                if (null == log)
                {
                    log = new Velneto.RetailPlatform.Logging.LoggingHelper("ProductInfo");
                    mEventLogger = log;
                }

                return log;
            }
        }

        #endregion

        #region IConvertObject

        /// <summary>
        /// Add object to order business object
        /// </summary>
        /// <param name="order">The order to add to</param>
        /// <param name="relatedObject">Doesn't apply</param>
        /// <param name="check">Tests if the conversion has been cancelled</param>
        /// <param name="err">The outcome of the conversion</param>
        public virtual BusinessObjects.IBusinessObj AddObjectToOrder(
            BusinessObjects.IBusinessObj order,
            BusinessObjects.IBusinessObj relatedObject,
            ICheckConversionCancellation check,
            out ConversionErrorType err)
        {
            // On cancellation mLastErr becomes ConversionAborted only when it was NoConversion, so
            // a result recorded by an earlier attempt is kept.
            if (check.ConversionCancelled)
            {
                if (ConversionErrorType.NoConversion == mLastErr) // catch the case where a subobject aborted the conversion and transmitted that to us
                {
                    mLastErr = ConversionErrorType.ConversionAborted;
                }
                err = ConversionErrorType.ConversionAborted;
                return null;
            }

            // we check if they pass the same order, as they should, but we'll still return a new product object if they don't...
            // some error handling: by setting mLastErr, we can be sure to return an accurate value to LastConversionError
            if (null != mOrder && Object.ReferenceEquals(mOrder, order))
            {
                // The same order object (by reference) returns the cached row and result without
                // inserting again; after a failed attempt that is null with the failure code.
                err = mLastErr;
                return mBO;
            }

            // The cache is pointed at the new order and marked CouldNotConvert before any work, so
            // every early return below leaves LastConversionError and repeat calls reporting
            // failure.
            mOrder = order;
            mBO = null;
            mLastErr = ConversionErrorType.CouldNotConvert;
            err = mLastErr;

            Hashtable attributes = null;
            try
            {
                attributes = new Hashtable();
                AddAttributes(attributes);
            }
            catch (Exception e)
            {
                Log.LogErr("Exception caught in InputMedia.AddObjectToOrder when setting up attribute collection: {0}", e.ToString());
                return null;
            }

            //Note: if you add a new sub-object to this method, be sure to check that none of the
            //Note: subsidiary functions might set mLastErr to ConversionErrorType.CouldNotConvert:
            //Note: if there's the same possibility, upgrade mLastErr before you call the subsidiary
            //Note: function.

            BusinessObjects.Inserters.IInsertSource inserter = null;
            try
            {
                inserter = new BusinessObjects.Inserters.SourceInserter();
            }
            catch (Exception e)
            {
                Log.LogErr("Exception caught in InputMedia.AddObjectToOrder when creating SourceInserter: {0}", e.ToString());
                return null;
            }
            try
            {
                // FactoryID picks the kind of row created, so a subclass changes both the row kind
                // and, through AddAttributes, its values.
                mBO = (BusinessObjects.IBusinessObj) inserter.AddSourceToOrder (order, FactoryID, attributes);
            }
            catch (Exception e)
            {
                Log.LogErr("Exception caught in InputMedia.AddObjectToOrder when calling AddSourceToOrder: {0}", e.ToString());
                return null;
            }

            // Only a successful insert records Success.
            err = ConversionErrorType.Success;
            mLastErr = ConversionErrorType.Success;
            return mBO;
        }

        public virtual void RemoveObjectFromOrder()
        {
            throw new NotImplementedException("Velneto.RetailPlatform.Inputs.InputMedia does not implement IConvertObject.RemoveObjectFromOrder()");
        }

        /// <summary>
        /// Clears the cache so the next AddObjectToOrder inserts a new row.
        /// </summary>
        public virtual void DumpCachedBOReferences(bool bForwardCallToUpstreamObjects)
        {
            mOrder = null;
            mBO = null;
            mLastErr = ConversionErrorType.NoConversion;
        }

        public ConversionErrorType LastConversionError
        {
            get
            {
                return mLastErr;
            }
        }

        /// <summary>
        /// Values go through the getters, so a null field is stored as "Unknown" and
        /// LoadFromBusinessObject reads back "Unknown", not null. TotalInputs has no attribute
        /// here.
        /// </summary>
        protected virtual void AddAttributes(Hashtable attributes)
        {
            attributes["capturedevicemanufacturer"] = CaptureDeviceManufacturer;
            attributes["capturedevicemodel"] = CaptureDeviceModel;
            attributes["inputformat"] = MediaFormat;
            attributes["inputtypemanufacturer"] = MediaManufacturer;
            attributes["inputtypemodel"] = MediaModel;
            attributes["inputdevice"] = MediaType;
            attributes["imagesonmedia"] = TotalImages;
        }

        /// <summary>
        /// "DigitalSource" rows also make LoadSources read the audio, video and generic-file
        /// collections.
        /// </summary>
        protected virtual string FactoryID
        {
            get
            {
                return "DigitalSource";
            }
        }

        #endregion

        #region ILoadFromBusinessObject

        public void LoadFromBusinessObject(
            object orderObj,
            object busObj,
            object parentObj,
            ITrackLoadProgress tracker,
            LoadedData ld)
        {
            int id = (int)((BusinessObjects.IBusinessObj)busObj).Id;
            string name = ((BusinessObjects.IBusinessObj)busObj).Name;

            BusinessObjects.IRow row = (BusinessObjects.IRow)busObj;
            // Missing fields stay null here; the getters supply "Unknown" when read.
            mCaptureDeviceManufacturer = GetRowString(row, "capturedevicemanufacturer", null);
            mCaptureDeviceModel = GetRowString(row, "capturedevicemodel", null);
            mMediaFormat = GetRowString(row, "inputformat", null);
            mMediaManufacturer = GetRowString(row, "inputtypemanufacturer", null);
            mMediaModel = GetRowString(row, "inputtypemodel", null);
            mMediaType = GetRowString(row, "inputdevice", null);
            mTotalImages = GetRowInt(row,"imagesonmedia", 0);

        
            // The cache is set as though this object had been converted into that order, so
            // AddObjectToOrder with the same order returns this row with Success instead of
            // inserting again.
            mOrder = (BusinessObjects.IBusinessObj) orderObj;
            mBO = (BusinessObjects.IBusinessObj) busObj;
            mLastErr = ConversionErrorType.Success;

            // Registered and counted under the row's id and factory name before any of its sources
            // are loaded.
            ld.inputMediaObjs[Velneto.RetailPlatform.ShoppingCart.Conversion.BOKey.Key(id, name)] = this;
            if (null != tracker)
            {
                tracker.ObjectLoaded();
            }

            LoadSources(orderObj, busObj, parentObj, tracker, ld);
        }


        /// <summary>
        /// Only "DigitalSource" rows load the audio, video and generic-file collections, in that
        /// order; every row loads FrameCollection last.
        /// </summary>
        protected virtual void LoadSources(object orderObj, object busObj, object parentObj, ITrackLoadProgress tracker, LoadedData ld)
        {
            string busObjName = ((BusinessObjects.IBusinessObj)busObj).Name;
            if( (busObjName != null) && (busObjName == "DigitalSource") )
            {
                LoadSources(orderObj, busObj, parentObj, tracker, ld, "AudioSourceCollection");
                LoadSources(orderObj, busObj, parentObj, tracker, ld, "VideoSourceCollection");
                LoadSources(orderObj, busObj, parentObj, tracker, ld, "GenericFileSourceCollection");
            }
            LoadSources(orderObj, busObj, parentObj, tracker, ld, "FrameCollection");

        }

        protected virtual void LoadSources(object orderObj, object busObj, object parentObj, ITrackLoadProgress tracker, LoadedData ld, string collectionName)
        {
            // Cancellation is seen only when the tracker also implements ICheckLoadCancellation;
            // it is checked before the collection and after each source, so later calls for the
            // remaining collections return at once.
            ICheckLoadCancellation cancel = tracker as ICheckLoadCancellation;
            if ((null != cancel) && (cancel.LoadCancelled))
            {
                return;
            }

            BusinessObjects.IRowCollectionBase rowCollection = (BusinessObjects.IRowCollectionBase)((BusinessObjects.IRow)busObj).GetChild(collectionName, true);

            // There are two different kinds of collections, ones that contain ALL their
            // subrows, and some that contain a REFERENCED list of rows. The former are read with
            // FindRows, the referenced ones with GetRows(false).
            BusinessObjects.IRow[] rows = null;
            // All-rows collections are read with FindRows, referenced ones with GetRows(false).
            if( rowCollection.IsGetAllRowsCollection )
            {
                rows = rowCollection.FindRows();
            }
            else
            {
                rows = rowCollection.GetRows(false);
            }

            for (int i = 0; i < rows.Length; i++)
            {
                // Each source is loaded with this media as its parent object.
                Input.Source.Load(orderObj, rows[i], this, tracker, ld);
                if ((null != cancel) && (cancel.LoadCancelled))
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Null and DBNull give the default; a value of another type makes the cast throw
        /// InvalidCastException.
        /// </summary>
        protected string GetRowString(BusinessObjects.IRow row, string fieldName, string defaultVal)
        {
            object fieldVal = row[fieldName];
            if (null == fieldVal || Convert.IsDBNull(fieldVal))
            {
                return defaultVal;
            }
            else
            {
                return (string)fieldVal;
            }
        }

        protected int GetRowInt(BusinessObjects.IRow row, string fieldName, int defaultVal)
        {
            object fieldVal = row[fieldName];
            if (null == fieldVal || Convert.IsDBNull(fieldVal))
            {
                return defaultVal;
            }
            else
            {
                // Unboxing needs a boxed int exactly: a long or decimal in the field throws
                // InvalidCastException.
                return (int)fieldVal;
            }
        }

        #endregion

        #region ISummarize

        /// <summary>
        /// Builds an indent of indentCount spaces by padding "" with the format "{0,N}": 4 gives
        /// "{0,4}" and four spaces; zero or a negative count gives no indent.
        /// </summary>
        public virtual string GetSummary(int indentCount)
        {
            // first: indent the string
            string indent = "";
            if (indentCount > 0)
            {
                indent = String.Format ("{0," + indentCount.ToString() + "}","");
            }

            StringBuilder sbRet = new StringBuilder();
            sbRet.Append(indent);
            sbRet.Append("InputMedia\n");
            sbRet.Append(indent);
            sbRet.Append("{\n");
            // Members are indented four spaces more than the braces.
            DumpMembers(sbRet, indent + "    ");
            sbRet.Append(indent);
            sbRet.Append("}\n");
            return sbRet.ToString();
        }

        /// <summary>
        /// The strings go through the virtual getters, so in this class they print "Unknown" rather
        /// than null.
        /// </summary>
        protected void DumpMembers(StringBuilder sb, string indent)
        {
            AppendString(sb, indent, "CaptureDeviceManufacturer", CaptureDeviceManufacturer);
            AppendString(sb, indent, "CaptureDeviceModel", CaptureDeviceModel);
            AppendString(sb, indent, "MediaFormat", MediaFormat);
            AppendString(sb, indent, "MediaManufacturer", MediaManufacturer);
            AppendString(sb, indent, "MediaModel", MediaModel);
            AppendString(sb, indent, "MediaType", MediaType);
            AppendSimple(sb, indent, "TotalImages", TotalImages);
            AppendSimple(sb, indent, "TotalInputs", TotalInputs);
            AppendBusObj(sb, indent, "BO Order", mOrder);
            AppendBusObj(sb, indent, "BO", mBO);
            AppendSimple(sb, indent, "LastErr", mLastErr);

        }
        protected void AppendString(StringBuilder sb, string indent, string name, string val)
        {
            sb.Append(indent);
            sb.Append(name);
            if (null != val)
            {
                sb.Append(" = \"");
                sb.Append(val);
                sb.Append("\"\n");
            }
            else
            {
                sb.Append(" = null\n");
            }

        }

        /// <summary>
        /// The calls in DumpMembers pass boxed ints and an enum, so val is not null there.
        /// </summary>
        protected void AppendSimple(StringBuilder sb, string indent, string name, object val)
        {
            sb.Append(indent);
            sb.Append(name);
            sb.Append(" = ");
            sb.Append(val.ToString());
            sb.Append("\n");
        }

        protected void AppendBusObj(StringBuilder sb, string indent, string name, BusinessObjects.IBusinessObj obj)
        {
            sb.Append(indent);
            sb.Append(name);
            if (null != obj)
            {
                sb.Append(" = {name=");
                sb.Append(obj.Name);
                sb.Append(",id=");
                sb.Append(obj.Id.ToString());
                sb.Append("}\n");
            }
            else
            {
                sb.Append(" = null\n");
            }

        }
        #endregion

        #region IConvertToROXObject

        public object ConvertToROXObject(ROX.Order order, object relatedObj, ROX.SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err)
        {
            err = ConversionErrorType.Success;

            try
            {
                // Once this media has a label in the session, each call returns a new
                // ROX.InputMedia carrying only Reference, so the session holds one full copy
                // however many objects convert it.
                if (null != mROXLabel)
                {
                    ROX.InputMedia reference = new ROX.InputMedia();
                    reference.Reference = mROXLabel;
                    return reference;
                }
                
                // add the InputMedia to the ROX session list
                ROX.InputMedia media = new ROX.InputMedia();
                // The raw fields are copied, so null values stay null here, unlike in the getters.
                media.CaptureDeviceManufacturer = mCaptureDeviceManufacturer;
                media.CaptureDeviceModel = mCaptureDeviceModel;
                media.MediaFormat = mMediaFormat;
                media.MediaManufacturer = mMediaManufacturer;
                media.MediaModel = mMediaModel;
                media.MediaType = mMediaType;
                media.TotalImages = mTotalImages;
                media.TotalInputs = mTotalInputs;
                media.Label = sessionData.InputMedia.GenerateLabel();
                // Setting the label before the recursive call at the end makes that call take the
                // reference branch, so even the first conversion returns a reference rather than
                // the full media.
                mROXLabel = media.Label;
                sessionData.InputMedia.Add(media);
                sessionData.Session.Add(media);
                
                // return a reference to the media just added to the session
                return ConvertToROXObject(order, relatedObj, sessionData, check, out err);

            }
            catch (Exception e)
            {
                // Any exception returns null with CouldNotConvert.
                this.Log.LogErr("Unexpected exception in InputMedia.ConvertToROXObject: {0}", e.ToString());
                err = ConversionErrorType.CouldNotConvert;
            }

            return null;
        }

        /// <summary>
        /// The next ConvertToROXObject then adds a new full copy under a new label.
        /// </summary>
        public void DumpROXLabels()
        {
            mROXLabel = null;
        }
        #endregion

        #region ILoadFromROXObject<InputMedia>

        /// <summary>
        /// All eight values are copied, TotalInputs included, and the ROX media is linked back to
        /// this object; mROXLabel is left as it was.
        /// </summary>
        public void LoadFromROXObject(ROX.InputMedia media, ROX.Order order, ROX.SessionData sessionData, ITrackLoadProgress tracker)
        {
            mCaptureDeviceManufacturer = media.CaptureDeviceManufacturer;
            mCaptureDeviceModel = media.CaptureDeviceModel;
            mMediaFormat = media.MediaFormat;
            mMediaManufacturer = media.MediaManufacturer;
            mMediaModel = media.MediaModel;
            mMediaType = media.MediaType;
            mTotalImages = media.TotalImages;
            mTotalInputs = media.TotalInputs;
            media.RetailObject = this;
        }
        #endregion
    }





}
