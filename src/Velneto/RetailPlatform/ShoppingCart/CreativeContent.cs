// using declarations
using System;
using System.Text;

using Velneto.RetailPlatform;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;

using ROX;
using Attribute = ROX.Attribute;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace Velneto.RetailPlatform.ShoppingCart
{
    [Serializable]
    public class CreativeContent : ICreativeContent
                                 , IConvertObject
                                 , ILoadFromBusinessObject
                                 , IConvertToROXObject
                                 , ILoadFromROXObject<AttributeList>
                                 , ISummarize
    {
        // Attribute field names [make it internal to export to extenders/replacement DLLs]
        internal static string AttrFieldName_CreativeIdentifier           = "CreativeIdentifier";                 // string
        internal static string AttrFieldName_CreativeOwnerBOName          = "CreativeOwnerBOName";                // string
        internal static string AttrFieldName_CreativeCategory             = "CreativeCategory";                   // string
        internal static string AttrFieldName_Description                  = "Description";                        // string
        internal static string AttrFieldName_Quantity                     = "Quantity";                           // int
        internal static string AttrFieldName_ProductId                    = "ProductId";                          // string
        internal static string AttrFieldName_CreativeContentType = "CreativeContentType";                         // string
        internal static string AttrFieldName_Artist = "Artist";                                                   // string
        internal static string AttrFieldName_Vendor = "Vendor";                                                   // string


        #region Public Interface


        public CreativeContent()
        {
            
        }

        /// <summary>
        /// Identifier for this CreativeContent.  Must be unique within the
        /// CreativeContentCollection or there that feeds the ShoppingCart.Load().
        /// </summary>
        public string CreativeIdentifier
        {
            get { return mCreativeIdentifier; }
            set {
                if (value == null)
                {
                    throw new ArgumentException ("CreativeIdentifier", "CreativeContent.CreativeIdentifier cannot be null");
                }
                mCreativeIdentifier = value; 
            }
        }


        /// <summary>
        /// The name of the Business Object that created this creative content.
        /// If non-null, this must be a name known by BusinessObj.GetBusObj().
        /// (This is an optional input.)
        /// </summary>
        public string CreativeOwnerBOName
        {
            get;
            set;
        }

        /// <summary>
        /// The category or classification of the creative content
        /// (e.g. "image", "library of image", "raw SKU")
        /// (This is an optional input.)
        /// </summary>
        public string CreativeCategory
        {
            get;
            set;
        }

        /// <summary>
        /// A human-readable description for the creative content.
        /// (This is an optional input.)
        /// </summary>
        public string Description
        {
            get;
            set;
        }

        /// <summary>
        /// How many instances of this creative content object there are.
        /// Note that if you want N of this creative converted into your order
        /// object, you may need to add it N times or always use the Quantity.
        /// </summary>
        public int Quantity
        {
            get { return mQuantity; }
            set
            {
                if (value < 1)
                {
                    throw new ArgumentOutOfRangeException ("Quantity", "CreativeContent.Quantity must be 1 or more");
                }
                mQuantity = value;
            }
        }

        /// <summary>
        /// The kind of Creative/Merchandise content that should be inserted into the creative content
        /// The options are Raw/FlexSku
        /// </summary>
        public string CreativeContentType
        {
            get;
            set;
        }

        /// <summary>
        /// The name of the Artist that created this creative content.
        /// </summary>
        public string Artist
        {
            get;
            set;
        }

        /// <summary>
        /// The Vendor that created this creative content.
        /// </summary>
        public string Vendor
        {
            get;
            set;
        }

        #endregion


        #region interface ILoadFromBusinessObject


        /// <summary>
        /// This is the method to be used to initialize a ICreativeContent
        /// from a business object previously added to an order object through
        /// the AddObjectToOrder method of ICreativeContent.
        /// </summary>
        /// <param name="busObj">
        /// The business object from which to populate the various attributes of the
        /// ICreativeContent.  It should have been created with the same
        /// business object factory ID as busObj.Name.
        /// </param>
        /// <param name="parentObj">
        /// Reference to a corresponding business object that caller put
        /// this in CreativeContent in the first place,
        /// This creates a logical connection between the order object and
        /// ICreativeContent because ICreativeContent may need to retrieve
        /// additional information (as a function of parentObj) or from
        /// parentObj itself.
        /// </param>
        /// <remarks>
        /// Note that there's also a static factory method with the same
        /// arguments (its initial argument is orderObj).
        /// 
        /// LoadFromBusinessObject does not do the final step of Load() which
        /// is to push the ICreativeContent onto the ICreativeContentCollection that
        /// Load.LoadedData.CreativeContentCollection(). 
        /// 
        /// </remarks>
        public void LoadFromBusinessObject (object orderObj, object busObj, object parentObj,
                                    ITrackLoadProgress tracker, LoadedData ld)
        {
            IRow creativeContentObject = (IRow)busObj;

            bool bOK = LoadBOAttributes(creativeContentObject, (IRowCollectionWithMandatoryFields)parentObj);
            if (!bOK)
            {
                return;
            }

            mLastOrder                        = (IBusinessObj)orderObj;
            mLastCreativeContentCollection    = (IBusinessObj)parentObj;
            mLastCreativeContentObj           = (IBusinessObj)busObj;
            mLastErr = ConversionErrorType.Success;

            if (tracker != null)
            {
                tracker.ObjectLoaded();
            }
        }

        /// <summary>
        /// This is the static factory method for loading an ICreativeContent
        /// object from an IRow based business object (busObj) that
        /// was added to an order.
        /// </summary>
        /// <param name="busObj">
        /// The business object from which to populate the various attributes of the
        /// ICreativeContent.  It should have been created with the same
        /// business object factory ID as busObj.Name.
        /// </param>
        /// <param name="parentObj">
        /// reference to a corresponding business object that caller put
        /// this in CreativeContent in the first place -- 
        /// this creates a logical connection between the order object and
        /// ICreativeContent because ICreativeContent may need to retrieve
        /// additional information (as a function of parentObj) or from
        /// parentObj itself
        /// </param>
        /// <remarks>
        /// 
        /// If you want to override how CreativeContent are loaded, you
        /// can do so by implementing a static method called Load and
        /// configuring XML file ConfigSet.../ShoppingCartConversion/LoadTypes to have
        /// an entry for your class which would look like:
        /// 
        ///  <add key="YourBOFactoryID" value="YourIExportableObject classname, Assemblyname"/>.
        /// 
        /// If there is no entry in ConfigSet for busObj.Name, then CreativeContent tries
        /// to use CreativeContent.Load to perform this operation.
        ///
        /// Load() does not do the final step of Load() which
        /// is to push the ICreativeContent onto the ICreativeContentCollection that
        /// Load.LoadedData.CreativeContentCollection(). 
        /// </remarks>
        public static object Load (object orderObj, object busObj, object parentObj,
                                    ITrackLoadProgress tracker, LoadedData ld)
        {
            string busObjID = ((IBusinessObj) busObj).Name;
            if (busObjID == null || busObjID.Length == 0)
            {
                throw new Exception("Name function called against business object passed to CreativeContent.Load returned null or empty string");
            }

            string loaderTypeStr = Cfg.GetString("ShoppingCartConversion\\LoadTypes", busObjID, (string)null);
            ILoadFromBusinessObject l = null;
            if (loaderTypeStr == null || loaderTypeStr.Length == 0)
            {
                // use our default loader
                l = new CreativeContent();
            }
            else
            {
                // use the loader they specify in configsets
                Type t = Type.GetType(loaderTypeStr);
                if (t == null)
                {
                    throw new Exception("While in CreativeContent.Load, System.Type.GetType(\"" + loaderTypeStr + "\") returned null (bus. obj. factory ID = \"" + busObjID + "\")");
                }
                object o = Activator.CreateInstance(t);
                if (o == null)
                {
                    throw new Exception("While in CreativeContent.Load, System.Activator.CreateInstance failed for \"" + loaderTypeStr + "\" (bus. obj. factory ID = \"" + busObjID + "\")");
                }
                l = (ILoadFromBusinessObject)o;
            }
            l.LoadFromBusinessObject(orderObj, busObj, parentObj, tracker, ld);

            return l;
        }

        #endregion


        #region interface IConvertObject
        /// <summary>
        /// This method adds an object to the target order object, returning
        /// a reference to the added object.  All input arguments are required.
        /// </summary>
        /// <param name="order">
        /// Order object to add object to.  It must be of compatible
        /// type as operations like AddRow will be performed
        /// on it.
        /// </param>
        /// <param name="relatedObject">
        /// CreativeContentCollection object within order (paramerter)
        /// that should ultimately relate CreativeContent object added to
        /// order or it will be disjoint.
        /// </param>
        /// <param name="check">
        /// Facility to check for cancellation in the middle of Add operation.
        /// </param>
        /// <param name="err">
        /// err will be ConversionErrorType.Cancelled if check indicates
        /// cancellation has occurred.  err will be ConversionErrorType.Success
        /// if retuen value contains a valid reference.
        /// </param>
        /// <returns>
        /// Reference to newly added object or null if error occurs (err has
        /// details of error in that case).
        /// </returns>
        /// <remarks>
        /// This corresponds to the generic AOP method AddObjectToOrder but
        /// with the relatedObject argument.
        /// 
        /// </remarks>
        public IBusinessObj AddObjectToOrder (IBusinessObj order, IBusinessObj relatedObject,
                                               ICheckConversionCancellation check, out ConversionErrorType err)
        {
            if (check.ConversionCancelled)
            {
                if (mLastErr == ConversionErrorType.NotConverted)
                {
                    mLastErr = ConversionErrorType.Cancelled;
                }
                err = ConversionErrorType.Cancelled;
                return null;
            }

            if (object.ReferenceEquals(order, mLastOrder) && object.ReferenceEquals(relatedObject, this.mLastCreativeContentCollection))
            {
                err = mLastErr;
                return mLastCreativeContentObj;
            }

            mLastOrder                     = order;
            mLastCreativeContentCollection = relatedObject;
            mLastCreativeContentObj        = null;
            mLastErr                       = ConversionErrorType.Exception;
            err                            = mLastErr;

            if (relatedObject == null)
            {
                Log.LogErr("Second argument to CreativeContent.AddObjectToOrder must not be null (should be CreativeContentCollection)");
                return null;
            }

            IRowCollectionWithMandatoryFields coll = relatedObject as IRowCollectionWithMandatoryFields;
            if (coll == null)
            {
                Log.LogErr("Second argument to CreativeContent.AddObjectToOrder does not implement IRowCollectionWithMandatoryFields (should be the CreativeContentCollection BO");
                return null;
            }

            IRow creativeContentObj = null;
            int n = Quantity;
            for (int i = 0; i < n; ++i)
            {
                try
                {
                    creativeContentObj = coll.AddRow(new String[] { AttrFieldName_CreativeIdentifier }, new object[] { CreativeIdentifier });
                    creativeContentObj[AttrFieldName_CreativeOwnerBOName] = CreativeOwnerBOName;
                    creativeContentObj[AttrFieldName_CreativeCategory] = CreativeCategory;
                    creativeContentObj[AttrFieldName_Description] = Description;
                    creativeContentObj[AttrFieldName_CreativeContentType] = CreativeContentType;
                    creativeContentObj[AttrFieldName_Artist] = Artist;
                    creativeContentObj[AttrFieldName_Vendor] = Vendor;
                }
                catch (Exception e)
                {
                    Log.LogErr("AddRow(\"CreativeContent\") failed against CreativeContentCollection passed to CreativeContent.AddObjectToOrder: {0}", e.ToString());
                    return null;
                }
            }

            mLastCreativeContentObj = creativeContentObj;
            mLastErr = ConversionErrorType.Success;
            err = mLastErr;
            return mLastCreativeContentObj;
        }

        /// <summary>
        /// This method removes an object that must have been previously added to 
        /// an order.  For example, if AddObjectToOrder(order) returns b, then
        /// b.RemoveObjectFromOrder(order) removes the added object (and may clean up
        /// other related artifacts of the original add operation). 
        /// </summary>
        /// <exception cref="NotImplementedException">
        /// Currently this is not implemented.
        /// </exception>
        public void RemoveObjectFromOrder()
        {
            throw new NotImplementedException ("CreativeContent.RemoveObjectFromOrder is not implemented");
        }

        /// <summary>
        /// This tells the ICreativeContent to forget about any cached references
        /// to interop objects that it knows of.  This is useful when wrapping units
        /// of work within transactions and the transaction might be aborted (potentially
        /// invalidating operations such as BORow.AddRow).
        /// </summary>
        /// <param name="bForwardCallToUpstreamObjects">
        /// Whether or not to call similarly named DumpCachedBOReferences method
        /// for any objects referenced or in other relationships with this
        /// object.  It may choose to ignore this or to interpret this flag to suit
        /// its needs.
        /// </param>
        public void DumpCachedBOReferences(bool bForwardCallToUpstreamObjects)
        {
            mLastOrder                     = null;
            mLastCreativeContentCollection = null;
            mLastCreativeContentObj        = null;
            mLastErr                       = ConversionErrorType.NotConverted;
        }

        /// <summary>
        /// This reports what error the last operation succeeded
        /// </summary>
        public ConversionErrorType LastConversionError
        {
            get { return mLastErr; }
        }

        #endregion

        #region interface IConvertToROXObject

        /// <summary>
        /// This method converts an ICreativeContent into a ROXCreativeContent (i.e., the RAD
        /// XML schema object equivalent) and returns the ROXCreativeContent instance.
        /// This method must add an attribute list to the sessionData.
        /// This operation is necessary because we will ultimately to render the order into RAD XML,
        /// and the RAD XML schema itself doesn't really apply to non-.NET programming languages.
        /// This details are hidden from other participants in the system (i.e., you can just
        /// think of ICreativeContents/ICreativeContentCollection/IOrders).
        /// </summary>
        /// <param name="order">
        /// We may need the IOrder instance to generate unique IDs
        /// during the conversion.
        /// </param>
        /// <param name="relatedObj">
        /// Usually the CreativeContentCollection that this ICreativeContent is in.
        /// </param>
        /// <param name="sessionData">
        /// We need to create an AttributeList which is an element of sessionData
        /// (so sessionData is an output of this operation in that respect.
        /// </param>
        /// <param name="check">
        /// A reference to an object that can determine if the other thread wants
        /// to cancel this operation.
        /// </param>
        /// <param name="err">
        /// ConversionErrorType.Cancelled if the cancellation is requested.
        /// ConversionErrorType.Success indicates the operation succeeded.
        /// </param>
        /// <returns>
        /// The ROXCreativeContent instance (or null if an error occurs).
        /// </returns>
        /// <remarks>
        /// The order instance is just an input that's used to assist in
        /// generating identifiers and to avoid duplicate conversions.
        /// </remarks>
        public object ConvertToROXObject (Order order, object relatedObj, SessionData sessionData,
                                          ICheckConversionCancellation check, out ConversionErrorType err)
        {
            AttributeList al = null;
            err = ConversionErrorType.Success;

            try
            {
                if (check.ConversionCancelled)
                {
                    err = ConversionErrorType.Cancelled;
                    return null;
                }

                al = new AttributeList();
                if (mROXLabel != null)
                {
                    //already converted, no need to re-create one.
                    al.Reference = mROXLabel;
                    return al;
                }

                int n = 2; // At the minimum, we set this always:  "CreativeIdentifier, Quantity"
                n = CreativeOwnerBOName != null ? n + 1 : n;
                n = CreativeCategory != null ? n + 1 : n;
                n = Description != null ? n + 1 : n;
                n = CreativeContentType != null ? n + 1 : n;
                n = Artist != null ? n + 1 : n;
                n = Vendor != null ? n + 1 : n;

                  int j = 0;
                  Attribute[] attr = new Attribute[n];
                  attr[j++] = Attribute.MakeAttribute(AttrFieldName_CreativeIdentifier, CreativeIdentifier);
                  if (CreativeOwnerBOName != null)
                  {
                      attr[j++] = Attribute.MakeAttribute(AttrFieldName_CreativeOwnerBOName, CreativeOwnerBOName);
                  }
                  if (CreativeCategory != null)
                  {
                      attr[j++] = Attribute.MakeAttribute(AttrFieldName_CreativeCategory, CreativeCategory);
                  }
                  if (Description != null)
                  {
                      attr[j++] = Attribute.MakeAttribute(AttrFieldName_Description, Description);
                  }
                if (CreativeContentType != null)
                {
                    attr[j++] = Attribute.MakeAttribute(AttrFieldName_CreativeContentType, CreativeContentType);
                }
                if (Artist != null)
                {
                    attr[j++] = Attribute.MakeAttribute(AttrFieldName_Artist, Artist);
                }
                if (Vendor != null)
                {
                    attr[j++] = Attribute.MakeAttribute(AttrFieldName_Vendor, Vendor);
                }
                attr[j++] = Attribute.MakeAttribute(AttrFieldName_Quantity, Quantity);

                al.Attribute = attr;
                al.Label = sessionData.AttributeLists.GenerateLabel();
                mROXLabel = al.Label;
            }
            catch (Exception e)
            {
                Log.LogErr("Exception caught in CreativeContent.ConvertToROXObject: {0}", e.ToString());
                err = ConversionErrorType.Exception;
            }
            return al;
        }

        /// <summary>
        /// This tells the ICreativeContent to forget about any cached references
        /// to ROX objects that it knows of -- i.e., it's time to prepare to create
        /// a new ROX instance.
        /// </summary>
        public void DumpROXLabels()
        {
            mROXLabel = null;
        }
        #endregion

        #region interface ILoadFromROXObject

        /// <summary>
        /// This initializes this ICreativeContent instance from a ROXCreativeContent
        /// instance.
        /// </summary>
        /// <param name="roxAttrList">
        /// This contains the attributes of the corresponding creative content.
        /// </param>
        /// <param name="order">
        /// ROX Order instance that we're populating.
        /// </param>
        /// <param name="sessionData">
        /// The SessionData instance for the order.
        /// </param>
        /// <param name="tracker">
        /// An interface to an object that can track the progress (notified after
        /// this CreativeContent is loaded (replacement for trackLoadInstance)
        /// This parameter can be null.
        /// </param>
        /// <remarks>
        /// The order and sessionData arguments are needed when this loaded instance
        /// is to be part of an order.  If a caller wants to, it can pass
        /// null for these arguments for special cases.
        /// </remarks>
        public void LoadFromROXObject(AttributeList roxAttrList, Order order, SessionData sessionData, ITrackLoadProgress tracker)
        {
            mLastOrder = null;
            mLastCreativeContentCollection = null;
            mLastCreativeContentObj = null;
            mLastErr = ConversionErrorType.NotConverted;
            mROXLabel = null;

            CreativeOwnerBOName = null;
            CreativeCategory = null;
            Description = null;
            CreativeContentType = null;
            Artist = null;
            Vendor = null;



            for (int i = 0; i < roxAttrList.Attribute.Length; i++)
            {
                ROX.Attribute attr = roxAttrList.Attribute[i];
                string       attrName = attr.Name;
                object       attrVal  = attr.GetValue();
                if (attrName != null && attrVal != null)
                {
                    LoadAttribute(attrName, attrVal);
                }
            }
            roxAttrList.RetailObject = this;
        }
        #endregion

        #region ISummarize Members

        /// <summary>
        /// Get a string containing a human-readable summary of the contents
        /// of this object.
        /// </summary>
        /// <param name="indentCount">
        /// The number of spaces to indent the summary.  Indentation may be
        /// more than N spaces as we may create outlines with our indentation
        /// scheme which is up to the object whose member invokes this method.
        /// 
        /// If indentCount is 0, no indentation is produced.
        /// </param>
        /// <returns>
        /// Object summary string.
        /// </returns>
        public virtual string GetSummary(int indentCount)
        {
            string indent = "";
            if (indentCount > 0)
            {
                indent = String.Format("{0," + indentCount.ToString() + "}", "");
            }

            StringBuilder sb = new StringBuilder();
            sb.Append(indent);
            sb.Append("CreativeContent\n");
            DumpMembers(sb, indent);
            return sb.ToString();
        }

        /// <summary>
        /// Subclasses should always override this method to add additional
        /// information about themselves.  Note that if subclassing, the indentation
        /// for your information should have the supplied indent applied for indenting.
        /// </summary>
        /// <param name="sb">
        /// Add your information to this string buffer.
        /// </param>
        /// <param name="indent">
        /// Your subclass should indent any member info by this before adding
        /// it to sb.
        /// </param>
        protected virtual void DumpMembers(StringBuilder sb, string indent)
        {
            AppendString(sb, indent, AttrFieldName_CreativeIdentifier, (string)CreativeIdentifier);
            AppendString(sb, indent, AttrFieldName_CreativeOwnerBOName, (string)CreativeOwnerBOName);
            AppendString(sb, indent, AttrFieldName_CreativeCategory, (string)CreativeCategory);
            AppendString(sb, indent, AttrFieldName_Description, (string)Description);
            AppendString(sb, indent, AttrFieldName_CreativeContentType, CreativeContentType != null ? CreativeContentType.ToString() : null);
            AppendString(sb, indent, AttrFieldName_Artist, (string)Artist);
            AppendString(sb, indent, AttrFieldName_Vendor, (string)Vendor);
            AppendSimple(sb, indent, AttrFieldName_Quantity, (object)Quantity);

        }

        // utility function to append a labeled string (and handles null properly)
        // to document.
        protected void AppendString(StringBuilder sb, string indent, string name, string val)
        {
            sb.Append(indent);
            sb.Append(name);
            if (val != null)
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
        protected void AppendSimple(StringBuilder sb, string indent, string name, object val)
        {
            sb.Append(indent);
            sb.Append(name);
            sb.Append(" = ");
            sb.Append(val.ToString());
            sb.Append("\n");
        }

        #endregion

        // protected internal members ==============================================================

        #region Private Implementation

        // Class-local state variables are prefixed with "m" (e.g., "mLastOrder").
        //

        /// save a private reference to qualifier so that the getter
        /// for the same can perform more than geet the same back.
        string mCreativeIdentifier                      = "";         // CreativeIdentifier will have this value.
        int mQuantity                                   = 1;          // Quantity will have this value.

        [NonSerialized]
        IBusinessObj mLastOrder;                                      // One-to-one mapping must exist between an ICreativeContent and
                                                                      // an order, this contains the last order.
        [NonSerialized]
        IBusinessObj mLastCreativeContentCollection;                  // Container of us, must have mLastOrder as ancestor object
        [NonSerialized]
        IBusinessObj mLastCreativeContentObj;                         // mLastOrder that calls AddObjectToOrder is returned here
        [NonSerialized]
        ConversionErrorType mLastErr;                                 // We use this to track if the conversion actually gets done and results of the
                                                                      // conversion.


        [NonSerialized]
        string mROXLabel;

        // Reports execution history to a log file
        [NonSerialized]
        Velneto.RetailPlatform.Logging.LoggingHelper mEventLogger;
        protected Velneto.RetailPlatform.Logging.LoggingHelper Log
        {
            get
            {
                if (mEventLogger == null)
                {
                    mEventLogger = new Velneto.RetailPlatform.Logging.LoggingHelper("CreativeContent");
                }
                return mEventLogger;
            }
        }

        /// this takes a creativeContentObject (presumably we're trying to back it out of its collection)
        /// and ultimately removes the row from its collection
        protected void DeleteCreativeContentBO (IRow creativeContentObj, IRowCollectionWithMandatoryFields creativeContentCollection)
        {
            try
            {
                creativeContentCollection.DeleteRow (creativeContentObj);
            }
            catch (Exception e)
            {
                Log.LogErr("Exception caught when deleting CreativeContent BO from CreativeContentCollection during error recovery: {0}", e.ToString());
            }
        }

        /// <summary>
        /// This method populates the various class members from an underlying BO.
        /// </summary>
        /// <param name="row">
        /// BusinessObj from which we're pulling attributes as needed to initialize
        /// new/empty fields of this instance.
        /// </param>
        /// <param name="coll">
        /// Collection in which row is to be found/the parent object.
        /// </param>
        /// <returns>
        /// true if you wish to claim the operation was a success;
        /// false if there is a problem and you want to ask the caller
        /// to bail out (downstream children will have an easier
        /// time being removed) when there is a problem + log an error.
        /// </returns>
        protected virtual bool LoadBOAttributes(IRow row, IRowCollectionWithMandatoryFields coll)
        {
            if (row == null || coll == null)
            {
                Log.LogErr("CreativeContent.LoadBOAttributes parameter is null");
                return false;
            }

            object o = row[AttrFieldName_CreativeIdentifier];
            if (o == null)
            {
                Log.LogErr("CreativeContent.LoadBOAttributes could not get CreativeIdentifier");
                return false;
            }
            CreativeIdentifier = o.ToString();

            o = row[AttrFieldName_CreativeOwnerBOName];
            CreativeOwnerBOName = o != null ? o.ToString() : null;

            o = row[AttrFieldName_CreativeCategory];
            CreativeCategory = o != null ? o.ToString() : null;

            o = row[AttrFieldName_Description];
            Description = o != null ? o.ToString() : null;

            o = row[AttrFieldName_CreativeContentType];
            CreativeContentType = o != null ? o.ToString() : null;

            o = row[AttrFieldName_Artist];
            Artist = o != null ? o.ToString() : null;

            o = row[AttrFieldName_Vendor];
            Vendor = o != null ? o.ToString() : null;

            string query = AttrFieldName_ProductId + " = '" + row["productId"].ToString().Replace("'", "''") + "' AND " +
                           AttrFieldName_CreativeIdentifier + " = '" + CreativeIdentifier.Replace("'", "''") + "'";
            int count = coll.FindRows(query).Length;
            if (count < 1)
            {
                Log.LogErr("CreativeContent.LoadBOAttributes could not get Quantity...setting Quantity = 1");
                count = 1;
            }
            Quantity = count;
            return true;
        }

        /// <summary>
        /// Called during LoadFromROXObject to load an individual public attribute of this object
        /// from the ROX value as given in attributeName and attributeValue.
        /// </summary>
        /// <param name="attributeName">
        /// One of the attribute names from the static data (e.g. AttrFieldName_CreativeIdentifier).
        /// </param>
        /// <param name="attributeValueObj">
        /// The corresponding attribute value, e.g., if attribute name is AttrFieldName_CreativeIdentifier,
        /// the value is expected to be a string.
        /// </param>
        protected virtual void LoadAttribute(string attributeName, object attributeValueObj)
        {
            if (string.Compare(attributeName, AttrFieldName_CreativeIdentifier, true) == 0)
            {
                CreativeIdentifier = attributeValueObj.ToString();
            }
            else
            if (string.Compare(attributeName, AttrFieldName_CreativeOwnerBOName, true) == 0)
            {
                CreativeOwnerBOName = attributeValueObj != null ? attributeValueObj.ToString() : null;
            }
            else
            if (string.Compare(attributeName, AttrFieldName_CreativeCategory, true) == 0)
            {
                CreativeCategory = attributeValueObj != null ? attributeValueObj.ToString() : null;
            }
            else
            if (string.Compare(attributeName, AttrFieldName_Description, true) == 0)
            {
                Description = attributeValueObj != null ? attributeValueObj.ToString() : null;
            }
            else
            if (string.Compare(attributeName, AttrFieldName_CreativeContentType, true) == 0)
            {
                CreativeContentType = attributeValueObj != null ? attributeValueObj.ToString() : null;
            }
            else
            if (string.Compare(attributeName, AttrFieldName_Artist, true) == 0)
            {
                Artist = attributeValueObj != null ? attributeValueObj.ToString() : null;
            }
            else
            if (string.Compare(attributeName, AttrFieldName_Vendor, true) == 0)
            {
                Vendor = attributeValueObj != null ? attributeValueObj.ToString() : null;
            }
           else
            if (string.Compare(attributeName, AttrFieldName_Quantity, true) == 0)
            {
                Quantity = Convert.ToInt32(attributeValueObj);
            }
            else
            {
                Log.LogErr("CreativeContent.LoadAttribute unknown attributeName {0}", attributeName);
            }
        }

        #endregion

    }
}
