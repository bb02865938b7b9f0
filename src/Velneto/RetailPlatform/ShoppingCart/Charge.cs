/*
 * Holds one charge of a shopping cart order (tag, destination, copies, optional price override,
 * revenue, creator and pricing fields, plus a modifier collection) and converts it in both
 * directions: to and from a charge business-object row, and to and from a ROX.Charge.
 * AddObjectToOrder writes a new row into a charge collection and caches the order, collection, row
 * and result, so a repeated call with the same two objects returns the cached row instead of
 * adding another; DumpCachedBOReferences clears that cache. ConvertToROXObject caches a label
 * after a full conversion, and DumpROXLabels clears it. Negative values mean "not set": -1 for
 * price override, revenue and total price.
 */
using System;
using System.Linq;
using System.Text;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using ROX;
using SessionData = ROX.SessionData;
namespace Velneto.RetailPlatform.ShoppingCart
{
    /// <summary>
    /// Serialization keeps the order data fields; the NonSerialized work fields and the logger come
    /// back as default values and the logger is rebuilt on first use.
    /// </summary>
    [Serializable]
    public class Charge : ICharge, ICharge2, IConvertObject, ILoadFromBusinessObject, ISummarize, IConvertToROXObject, ILoadFromROXObject<ROX.Charge>
    {
        
        #region member data
        protected string			mChargeTag;
		protected string			mChargeDestinationTag;
		protected int				mNumberOfCopies;
		/// <summary>
		/// Negative means no override; Init and the setter store -1 for any negative input, and
		/// only values of 0 or more are written to a row or a ROX.Charge.
		/// </summary>
		protected decimal			mPriceOverride;
        /// <summary>
        /// Not range-checked; loading from a row or a ROX.Charge gives -1 when there is no value,
        /// and ConvertToROXObject leaves a negative revenue unspecified, while AddObjectToOrder
        /// always writes it.
        /// </summary>
        protected decimal mRevenue;
		protected IModifierCollection mModifiers;
        protected string mCreatorID;

		// temporary work data that is set during AddObjectToOrder and during LoadFromBusinessObject
		[NonSerialized]	IBusinessObj		mLastOrder;
		/// <summary>
		/// With mLastOrder, these identify the last AddObjectToOrder call and the row it produced;
		/// mLastErr holds that call's result.
		/// </summary>
		[NonSerialized]	IBusinessObj		mLastChargeCollection;
		[NonSerialized]	IBusinessObj		mLastChargeObj;
		[NonSerialized]	ConversionErrorType	mLastErr;
		/// <summary>
		/// Set once this charge has been fully converted to a labelled ROX.Charge; while set, a
		/// conversion emits only a reference to that label.
		/// </summary>
		[NonSerialized]	string				mROXLabel;
        #endregion

        #region member functions
        // constructors
        public Charge (string chargeTag)
		{
			// Defaults: one copy, no price override (-1) and revenue 0.
			Init (chargeTag, "", 1, -1, 0);
		}
		public Charge (string chargeTag, string chargeDestinationTag)
		{
			Init (chargeTag, chargeDestinationTag, 1, -1, 0);
		}
		public Charge (string chargeTag, string chargeDestinationTag, int numberOfCopies)
		{
			Init (chargeTag, chargeDestinationTag, numberOfCopies, -1, 0);
		}
		public Charge (string chargeTag, string chargeDestinationTag, int numberOfCopies, decimal priceOverride)
		{
			Init (chargeTag, chargeDestinationTag, numberOfCopies, priceOverride, 0);
		}
        public Charge(string chargeTag, string chargeDestinationTag, int numberOfCopies, decimal priceOverride, decimal revenue)
        {
            Init(chargeTag, chargeDestinationTag, numberOfCopies, priceOverride, revenue);
        }
		/// <summary>
		/// Percentage-style charge: name, percentage, value and type are set after the
		/// three-argument constructor's checks; unit price and total price keep Init's 0 and -1.
		/// </summary>
		public Charge (
            string chargeTag, 
            string chargeDestinationTag, 
            int numberOfCopies, 
            string name, 
            decimal percentage, 
            decimal value, 
            Velneto.RetailPlatform.BusinessObjects.ChargeType cType)
			: this(chargeTag, chargeDestinationTag, numberOfCopies)
        {
            this.Name = name;
            this.Percentage = percentage;
            this.Value = value;
            this.ChargeType = cType;
        }

        /// <summary>
        /// Price-style charge: percentage and value keep Init's 0.
        /// </summary>
        public Charge(
            string chargeTag, 
            string chargeDestinationTag, 
            int numberOfCopies, 
            string name, 
            decimal unitPrice, 
            decimal totalPrice, 
            string upc,
            Velneto.RetailPlatform.BusinessObjects.ChargeType cType)
            : this(chargeTag, chargeDestinationTag, numberOfCopies)
        {
            this.Name = name;
            this.UnitPrice = unitPrice;
            this.TotalPrice = totalPrice;
            this.UPC = upc;
            this.ChargeType = cType;
        }

		// The default constructor is meant for private use by the 
		// serialization helper and should not be used for other purposes
		public Charge ()
		{
		}
		/// <summary>
		/// The business object's Name is looked up under ShoppingCartConversion\LoadTypes; with no
		/// entry a plain Charge is built. With an entry, that type must exist, have a public
		/// parameterless constructor and implement ILoadFromBusinessObject, or an exception is
		/// thrown. The new object then loads itself from the row.
		/// </summary>
		static public object Load (
			object orderObj, 
			object busObj, 
			object parentObj, 
			ITrackLoadProgress tracker, 
            LoadedData				ld
			)
		{
			string		busID;
			string		fullTypeID;
			ILoadFromBusinessObject loadable;

			// use the bus. obj. factory ID string passed to this resolver to determine which
			// shopping cart object should be constructed to contain (and load) the business object
			// passed as busObj
			busID = ((IBusinessObj)busObj).Name;
			if (busID == null || busID.Length == 0)
				throw new Exception ("Name function called against business object passed to Charge.Load returned null or empty string");
			fullTypeID = Velneto.RetailPlatform.Config.Cfg.GetString ("ShoppingCartConversion\\LoadTypes", busID, null);
			if (fullTypeID == null || fullTypeID.Length == 0)
				loadable = new Charge ();
			else
			{
				Type		type;
				object		obj;
				// Type.GetType needs an assembly-qualified name unless the type is in the calling
				// assembly or mscorlib.
				type = Type.GetType (fullTypeID);
				if (type == null)
					throw new Exception ("While in Charge.Load, System.Type.GetType(\"" + fullTypeID + "\") returned null (bus. obj. factory ID = \"" + busID + "\")");
				obj = Activator.CreateInstance (type);
				if (obj == null)
					throw new Exception ("While in Charge.Load, System.Activator.CreateInstance failed for \"" + fullTypeID + "\" (bus. obj. factory ID = \"" + busID + "\")");
				loadable = (ILoadFromBusinessObject) obj;
			}
			// load the newly loadable object from the BO
			loadable.LoadFromBusinessObject (orderObj, busObj, parentObj, tracker, ld);
			return loadable;
		}
		// implement ICharge interface
		virtual public string ChargeTag
		{
			get
			{
				return mChargeTag;
			}
			set
			{
				// Unlike ChargeDestinationTag, an empty string is rejected here as well as null.
				if (value == null || value.Length == 0)
					throw new ArgumentNullException ("ChargeTag", "ICharge.ChargeTag may not be set to null or empty string");
				mChargeTag = value;
			}
		}
		virtual public string ChargeDestinationTag
		{
			get
			{
				return mChargeDestinationTag;
			}
			set
			{
				if (value == null)
					throw new ArgumentNullException ("ChargeDestinationTag", "ICharge.ChargeDestinationTag may not be set to null -- use empty string instead");
				mChargeDestinationTag = value;
			}
		}
		virtual public int NumberOfCopies
		{
			get
			{
				return mNumberOfCopies;
			}
			set
			{
				// Zero copies is allowed; only negatives are rejected.
				if (value < 0)
					throw new ArgumentOutOfRangeException ("NumberOfCopies", "ICharge.NumberOfCopies must be greater than or equal to zero");
				mNumberOfCopies = value;
			}
		}
		virtual public decimal PriceOverride 
		{
			get
			{
				return mPriceOverride;
			}
			set
			{
                // Example: setting -5 or -0.01 stores -1, while 0 stores 0, which still counts as
                // an override of zero.
                if (value < 0)
                    mPriceOverride = -1;
                else
                    mPriceOverride = value;
			}
		}
        virtual public decimal Revenue
        {
            get
            {
                return mRevenue;
            }
            set
            {
                mRevenue = value;
            }
        }
		virtual public IModifierCollection Modifiers
		{
			get
			{
				// Created on first read and kept, so callers never see null; AddObjectToOrder and
				// the conversions still check the field itself and skip an untouched collection.
				if (mModifiers == null)
					// return empty modifier collection to hide the fact that it's null on the inside
					mModifiers = new ModifierCollection();
				return mModifiers;
			}
			set
			{
				// Null is accepted and clears the collection; anything else must implement
				// IConvertObject because AddObjectToOrder casts the field to it.
				if (value != null && !(value is IConvertObject))
					throw new Exception ("The modifier collection passed to an instance of class Velneto.RetailPlatform.ShoppingCart.Charge must implement IConvertObject");
				mModifiers = value;
			}
		}

        public string CreatorID
        {
            get
            {
                return mCreatorID;
            }
            set
            {
                mCreatorID = value;
            }
        }

        /// <summary>
        /// These properties are not validated; Init sets ChargeType Undefined, Percentage, Value
        /// and UnitPrice 0 and TotalPrice -1, and the parameterless constructor leaves them at
        /// their type defaults.
        /// </summary>
        public Velneto.RetailPlatform.BusinessObjects.ChargeType ChargeType { get; set; }
        public string Name { get; set; }
        public string UPC { get; set; }
        public decimal Percentage { get; set; }
        public decimal Value { get; set; }
        public decimal UnitPrice { get; set; }
        public decimal TotalPrice { get; set; }

		// implement IConvertObject interface
		public IBusinessObj AddObjectToOrder (
			IBusinessObj						order, 
			IBusinessObj						relatedObject,
			ICheckConversionCancellation		check,
			out ConversionErrorType					err
			)
		{
			// see whether the caller wants us to quit early
			if (check.ConversionCancelled)
			{
				// A cancel before any call has run records Cancelled; otherwise the earlier result
				// is kept so LastConversionError still reports it.
				if (mLastErr == ConversionErrorType.NotCalled)
					mLastErr = ConversionErrorType.Cancelled;
				err = ConversionErrorType.Cancelled;

				return null;
			}
			// if the same order object and same charge collection are passed to this method
			// as in the previous call, there's nothing to do (because the shopping cart service always
			// creates a new charge collection when a new charge needs to be added to the order)
			if (object.ReferenceEquals (order, mLastOrder) && object.ReferenceEquals (relatedObject, mLastChargeCollection))
			{
				// Reference equality, not value equality: the same order and collection instances
				// get the cached row and result back, including a cached Failure with a null row,
				// and no second row is added.
				err = mLastErr;
				return mLastChargeObj;
			}
			// save order and charge collection object references
			mLastOrder = order;
			mLastChargeCollection = relatedObject;
			mLastChargeObj = null;
			// clear member data used to cache last items created/updated by this function
			mLastErr = ConversionErrorType.Failure;
			// The result stays Failure until the end, so every early return below leaves Failure
			// in err and in LastConversionError while the order and collection remain cached.
			err = mLastErr;

			// vet relatedObject parameter
			if (relatedObject == null)
			{
				Log.LogErr ("Second argument to Charge.AddObjectToOrder must not be null (should be the charge collection BO)");
				return null;
			}
			IRowCollection chargeCollection = relatedObject as IRowCollection;
			if (chargeCollection == null)
			{
				Log.LogErr ("Second argument to Charge.AddObjectToOrder does not implement IRowCollection (should be the charge collection BO");
				return null;
			}

			// create a new charge business object
			IRow		chargeObj = null;
			try
			{
				chargeObj = chargeCollection.AddRow ("Charge");
			}
			catch (Exception e)
			{
				Log.LogErr ("AddRow(\"Charge\") failed against charge collection passed to Charge.AddObjectToOrder: {0}", e.ToString ());
				return null;
			}
			// populate fields of the new charge business object
			string fieldName = null;
			// fieldName and fieldVal follow the field being set so the catch can name it in the
			// log.
			object fieldVal = null;
			try
			{
				fieldName = "chargeidentifier";
				fieldVal = this.ChargeTag;
				chargeObj[fieldName] = fieldVal;
				fieldName = "quantity";
				fieldVal = this.NumberOfCopies;
				chargeObj[fieldName] = fieldVal;
				fieldName = "completionstatus";
				fieldVal = 0;
				chargeObj[fieldName] = fieldVal;
				fieldName = "originaldestination";
				fieldVal = this.ChargeDestinationTag;
				chargeObj[fieldName] = fieldVal;
				fieldName = "fulfilleddestination";
				// Both destination fields get the same tag when the row is first created.
				chargeObj[fieldName] = fieldVal;
				// Only a real override (0 or more) is written; -1 leaves the field unset.
				if (mPriceOverride >= 0)
				{
					fieldName = "priceoverride";
					fieldVal = this.PriceOverride;
					chargeObj[fieldName] = fieldVal;
				}
                fieldName = "revenue";
                fieldVal = this.Revenue;
                chargeObj["revenue"] = fieldVal;
                // Creator, name and UPC are written only when not null, while the numeric fields
                // below are always written.
                if (mCreatorID != null)
                {
                    fieldName = "creatorid";
                    fieldVal = this.CreatorID;
                    chargeObj[fieldName] = fieldVal;
                }

                fieldName = "type";
                fieldVal = this.ChargeType;
                chargeObj[fieldName] = fieldVal;

                // Name and UPC are skipped when null, leaving those fields unset on the new row.
                if (Name != null)
                {
                    fieldName = "name";
                    fieldVal = this.Name;
                    chargeObj[fieldName] = fieldVal;
                }

                if (UPC != null)
                {
                    fieldName = "upc";
                    fieldVal = this.UPC;
                    chargeObj[fieldName] = fieldVal;
                }

                fieldName = "percentage";
                fieldVal = this.Percentage;
                chargeObj[fieldName] = fieldVal;

                fieldName = "value";
                fieldVal = this.Value;
                chargeObj[fieldName] = fieldVal;

                fieldName = "unitprice";
                fieldVal = this.UnitPrice;
                chargeObj[fieldName] = fieldVal;

                fieldName = "totalprice";
                fieldVal = this.TotalPrice;
                chargeObj[fieldName] = fieldVal;

            }
			catch (Exception e)
			{
                // Any failed assignment deletes the half-filled row, so the collection does not
                // keep it.
                Log.LogErr("Exception caught when setting \"{0}\" property of charge BO to \"{1}\": {2}", fieldName, fieldVal.ToString(), e.ToString());
				DeleteChargeBO (chargeObj, chargeCollection);
				return null;
			}
			// add modifier if there is one
			if (mModifiers != null)
			{
				try
				{
					((IConvertObject) mModifiers).AddObjectToOrder (order, chargeObj, check, out err);
					// A cancel in the modifiers deletes the row and clears this charge's and the
					// modifiers' caches, so a later call with the same order and collection builds
					// a new row instead of returning the cache.
					if (err == ConversionErrorType.Cancelled)
					{
						DeleteChargeBO (chargeObj, chargeCollection);
						DumpCachedBOReferences (true);
						mLastErr = err;
						return null;
					}
					// Any other modifier result deletes the row but keeps the cached order and
					// collection with Failure, so repeating the call with them returns null and
					// Failure.
					if (err != ConversionErrorType.Success)
					{
						Log.LogErr ("ModifierCollection.AddObjectToOrder failed in Charge.AddObjectToOrder");
						DeleteChargeBO (chargeObj, chargeCollection);
						return null;
					}
				}
				catch (Exception e)
				{
					Log.LogErr ("Exception caught when adding modifier collection to order in Charge.AddObjectToOrder: {0}", e.ToString ());
					DeleteChargeBO (chargeObj, chargeCollection);
					return null;
				}
			}
			// set member data used to cache last items created/updated by this function
			mLastChargeObj = chargeObj;
			// Only a complete success caches the row, and it is what a repeated call returns.
			mLastErr = ConversionErrorType.Success;
			err = mLastErr;

			// return out param to caller
			return mLastChargeObj;
		}
		public void RemoveObjectFromOrder ()
		{
			throw new System.NotImplementedException ("Charge.RemoveObjectFromOrder is not implemented");
		}
		/// <summary>
		/// After this, the next AddObjectToOrder with a non-null order builds a new row even for
		/// the same order and collection.
		/// </summary>
		public void DumpCachedBOReferences (bool bForwardCallToUpstreamObjects)
		{
			// this function is implemented as part of the super-class design of the
			// conversion mechanizm intended eventually to do conversions to/from BOs and to/from XML
			// for now, the only use of this function is as part of the IConvertObject AddObjectToOrder
			// error recovery strategy
			// dump cached business object references
			mLastOrder = null;
			mLastChargeCollection = null;
			mLastChargeObj = null;
			// clear member data used to cache last items created/updated by this function
			mLastErr = ConversionErrorType.NotCalled;
			// dump cached references in modifier collection
			if (bForwardCallToUpstreamObjects && mModifiers != null)
				((IConvertObject) mModifiers).DumpCachedBOReferences (true);
		}
		public ConversionErrorType LastConversionError
		{
			get
			{
				return mLastErr;
			}
		}
		// helpers
		protected void Init (string chargeTag, string chargeDestinationTag, int numberOfCopies, decimal priceOverride, decimal revenue)
		{
			// All checks run before any field is assigned, so a bad argument throws before
			// anything is stored.
			if (chargeTag == null || chargeTag.Length == 0)
				throw new ArgumentNullException ("chargeTag", "When constructing a Charge object, chargeTag may not be null or empty");
			if (chargeDestinationTag == null)
				throw new ArgumentNullException ("chargeDestinationTag", "When constructing a Charge object, chargeDestinationTag may not be null -- use an empty string instead");
			if (numberOfCopies < 0)
				throw new ArgumentOutOfRangeException ("numberOfCopies", "When constructing a Charge object, numberOfCopies must be greater than or equal to zero");
			mChargeTag = chargeTag;
			mChargeDestinationTag = chargeDestinationTag;
			mNumberOfCopies = numberOfCopies;
			mPriceOverride = priceOverride;
            mRevenue = revenue;
			mModifiers = null;
            mCreatorID = null;

            if (mPriceOverride < 0)
                mPriceOverride = -1;	// negative is default/start-over value

            ChargeType = Velneto.RetailPlatform.BusinessObjects.ChargeType.Undefined;
            Percentage = 0;
            Value = 0;
            UnitPrice = 0;
            // TotalPrice -1 marks "no total"; UnitPrice starts at 0.
            TotalPrice = -1;
		}
		// to aid in debugging
		[NonSerialized]	private LoggingHelper		mEventLogger;
		protected LoggingHelper Log
		{
			get
			{
				// Built on first use, which includes after deserialization since the logger field
				// is not serialized.
				if (mEventLogger == null)
					mEventLogger = new LoggingHelper ("Charge");
				return mEventLogger;
			}
		}
		// error recovery helper
		protected void DeleteChargeBO (IRow chargeObj, IRowCollection chargeCollection)
		{
			// A failed delete is only logged, so the caller's own error return still happens.
			try {chargeCollection.DeleteRow (chargeObj);}
			catch (Exception e)
			{
				Log.LogErr ("Exception caught when deleting charge BO from charge collection during error recovery: {0}", e.ToString ());
			}
		}

        /// <summary>
        /// Loads fields and modifiers, then caches the order, parent collection and row as if
        /// AddObjectToOrder had produced them, so a later AddObjectToOrder with that same order and
        /// collection returns this row instead of adding a copy.
        /// </summary>
        public void LoadFromBusinessObject (
			object				orderObj, 
			object				busObj, 
			object				parentObj,
			ITrackLoadProgress	tracker,
			LoadedData			ld)
		{
			IRow				row = (IRow) busObj;
			LoadAttributes (row);
			LoadModifierCollection (orderObj, row, tracker, ld);
			mLastOrder = (IBusinessObj) orderObj;
			mLastChargeCollection = (IBusinessObj) parentObj;
			mLastChargeObj = (IBusinessObj) busObj;
			mLastErr = ConversionErrorType.Success;

			if (tracker != null)
				tracker.ObjectLoaded ();
		}

        /// <summary>
        /// chargeidentifier, fulfilleddestination and quantity are required and throw when missing;
        /// the rest fall back to Init's defaults, except revenue, which becomes -1 instead of 0.
        /// The destination comes from fulfilleddestination, not originaldestination.
        /// </summary>
        protected internal virtual void LoadAttributes (IRow row)
		{
			mChargeTag = GetRowString (row, "chargeidentifier");
			mChargeDestinationTag = GetRowString (row, "fulfilleddestination");
			mNumberOfCopies = GetRowInt (row, "quantity");
			mPriceOverride = GetRowDecimal (row, "priceoverride", -1);	// OPTIONAL -- if no such field, use -1 to indicate no price override available
            mRevenue = GetRowDecimal(row, "revenue", -1);
            mCreatorID = GetRowString(row, "creatorid", null);

            // The stored int is cast to ChargeType; a number with no matching member is kept as
            // that number.
            ChargeType = (Velneto.RetailPlatform.BusinessObjects.ChargeType)GetRowInt(row, "type", (int)Velneto.RetailPlatform.BusinessObjects.ChargeType.Undefined);
            Name = GetRowString (row, "name", null);
            UPC = GetRowString(row, "upc", null);
            Percentage = GetRowDecimal(row, "percentage", 0);
            Value = GetRowDecimal (row, "value", 0);
            UnitPrice = GetRowDecimal(row, "unitprice", 0);
            TotalPrice = GetRowDecimal(row, "totalprice", -1);
		}
		protected virtual void LoadModifierCollection (object orderObj, IRow row, ITrackLoadProgress tracker, LoadedData	ld)
		{
			IRowCollectionBase		modCollection;
			// The child named ModifierCollection is loaded with this charge as its parent,
			// replacing any earlier collection.
			modCollection = (IRowCollectionBase) row.GetChild ("ModifierCollection");
            ModifierCollection mc = (ModifierCollection)ModifierCollection.Load(orderObj, modCollection, this, tracker, ld);
            mModifiers = mc;
		}
		/// <summary>
		/// The overloads without a default treat null and DBNull as an error naming the field and
		/// the row's Id; the overloads with a default return it instead. Every cast throws if the
		/// stored value is of another type, for example a boxed long read as int.
		/// </summary>
		protected string GetRowString (IRow row, string fieldName)
		{
			object			val;
			val = row[fieldName];
			if (val == null || Convert.IsDBNull (val))
				throw new Exception ("Null returned for value of field \"" + fieldName + "\" in charge BO with id = " + ((IBusinessObj) row).Id.ToString ());
			return (string) val;
		}
		protected string GetRowString (IRow row, string fieldName, string defaultVal)
		{
			object			val;
			val = row[fieldName];
			if (val == null || Convert.IsDBNull (val))
				return defaultVal;
			return (string) val;
		}
		protected int GetRowInt (IRow row, string fieldName)
		{
			object			val;
			val = row[fieldName];
			if (val == null || Convert.IsDBNull (val))
				throw new Exception ("Null returned for value of field \"" + fieldName + "\" in charge BO with id = " + ((IBusinessObj) row).Id.ToString ());
			return (int) val;
		}
		protected internal int GetRowInt (IRow row, string fieldName, int defaultValue)
		{
			object			val;
			val = row[fieldName];
			if (val == null || Convert.IsDBNull (val))
				return defaultValue;
			return (int) val;
		}
		protected decimal GetRowDecimal (IRow row, string fieldName, decimal defaultValue)
		{
			object			val;
			val = row[fieldName];
			if (val == null || Convert.IsDBNull (val))
				return defaultValue;
			return (decimal) val;
		}
		// implement ISummarize interface
		virtual public string GetSummary (int indentCount)
		{
			string				indent = "";
			StringBuilder		sb = new StringBuilder ();
			// Example: indentCount 4 formats an empty string with {0,4}, giving four spaces; 0 or
			// less gives no indent.
			if (indentCount > 0)
				indent = string.Format ("{0," + indentCount.ToString () + "}", "");
			sb.Append (indent);
			sb.Append ("Charge\n");
			DumpMembers (sb, indent);
			return sb.ToString ();
		}
		/// <summary>
		/// Each member becomes one "name = value" line; strings are quoted, null prints as null and
		/// business objects print their name and id. The modifier summary is indented by the same
		/// width.
		/// </summary>
		protected virtual void DumpMembers (StringBuilder sb, string indent)
		{
			AppendString (sb, indent, "ChargeTag", mChargeTag);
			AppendString (sb, indent, "ChargeDestinationTag", mChargeDestinationTag);
			AppendSimple (sb, indent, "NumberOfCopies", mNumberOfCopies);
			AppendSimple (sb, indent, "PriceOverride", mPriceOverride);
            AppendSimple(sb, indent, "Revenue", mRevenue);
            AppendString (sb, indent, "CreatorID", mCreatorID);

            AppendSimple(sb, indent, "ChargeType", ChargeType);
            AppendString(sb, indent, "Name", Name);
            AppendString(sb, indent, "UPC", UPC);
            AppendSimple(sb, indent, "Percentage", Percentage);
            AppendSimple(sb, indent, "Value", Value);
            AppendSimple(sb, indent, "UnitPrice", UnitPrice);
            AppendSimple(sb, indent, "TotalPrice", TotalPrice);
			
			// upstream cached references
			AppendBusObj (sb, indent, "LastOrder", mLastOrder);
			AppendBusObj (sb, indent, "LastChargeCollection", mLastChargeCollection);
			// locally cached references
			AppendBusObj (sb, indent, "LastChargeObj", mLastChargeObj);
			AppendSimple (sb, indent, "LastErr", mLastErr);
			// sub objects
			if (mModifiers != null)
				sb.Append (((ISummarize) mModifiers).GetSummary (indent.Length));
			else
				AppendString (sb, indent, "ModifierCollection", null);
		}
		protected void AppendString (StringBuilder sb, string indent, string name, string val)
		{
			sb.Append (indent);
			sb.Append (name);
			if (val != null)
			{
				sb.Append (" = \"");
				sb.Append (val);
				sb.Append ("\"\n");
			}
			else
				sb.Append (" = null\n");
		}
		protected void AppendSimple (StringBuilder sb, string indent, string name, object val)
		{
			sb.Append (indent);
			sb.Append (name);
			sb.Append (" = ");
			// val must not be null; each call in this class passes a value type.
			sb.Append (val.ToString ());
			sb.Append ("\n");
		}
		protected void AppendBusObj (StringBuilder sb, string indent, string name, IBusinessObj obj)
		{
			sb.Append (indent);
			sb.Append (name);
			if (obj != null)
			{
				sb.Append (" = {name=");
				sb.Append (obj.Name);
				sb.Append (",id=");
				sb.Append (obj.Id.ToString ());
				sb.Append ("}\n");
			}
			else
				sb.Append (" = null\n");
		}
		#region IConvertToROXObject

		/// <summary>
		/// Negative price override and revenue, zero or fewer copies and an Undefined type are left
		/// unspecified, while the four pricing numbers are always marked specified. The modifiers
		/// convert next, and a label from sessionData.Charges is taken and cached last, so later
		/// calls return only a reference until DumpROXLabels.
		/// </summary>
		public object ConvertToROXObject (ROX.Order order, object relatedObj, SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err)
		{
			ROX.Charge rCharge = null;
			err = ConversionErrorType.Success;
			try {
				// see whether the caller wants us to quit early
				if (check.ConversionCancelled)
				{
					err = ConversionErrorType.Cancelled;
					return null;
				}
				// create a new ROX.Charge
				rCharge = new ROX.Charge ();
				// if there's a Label string set in this object, that means this object has already
				// been added to the order, so the caller should have found it in the order and not
				// called these functions -- but, to cover that un-expected possibility, just do as told:
				// set the reference string only
				if (mROXLabel != null)
				{
					rCharge.Reference = mROXLabel;
					return rCharge;
				}

				// store attributes
				rCharge.ChargeIdentifier = mChargeTag;
                rCharge.CreatorID = mCreatorID;
				rCharge.Destination = mChargeDestinationTag;
				if (mPriceOverride < 0)
					rCharge.PriceOverrideSpecified = false;
				else
				{
					rCharge.PriceOverrideSpecified = true;
					rCharge.PriceOverride = mPriceOverride;
				}
				// Example: 0 copies goes out as no quantity, and LoadFromROXObject reads no
				// quantity back as 0, so the value round-trips.
				if (mNumberOfCopies <= 0)
					rCharge.QuantitySpecified = false;
				else
				{
					rCharge.QuantitySpecified = true;
					rCharge.Quantity = mNumberOfCopies;
				}
                if (mRevenue < 0)
                    rCharge.RevenueSpecified = false;
                else
                {
                    rCharge.RevenueSpecified = true;
                    rCharge.Revenue = mRevenue;
                }

                rCharge.Name = Name;
                rCharge.UPC = UPC;
                if (ChargeType == Velneto.RetailPlatform.BusinessObjects.ChargeType.Undefined)
                    rCharge.TypeSpecified = false;
                else
                {
                    rCharge.TypeSpecified = true;
                    rCharge.Type = (int)ChargeType;
                }

                rCharge.PercentageSpecified = true;
                rCharge.Percentage = Percentage;

                rCharge.ValueSpecified = true;
                rCharge.Value = Value;

                rCharge.UnitPriceSpecified = true;
                rCharge.UnitPrice = UnitPrice;

                rCharge.TotalPriceSpecified = true;
                rCharge.TotalPrice = TotalPrice;

                // convert upstream and downstream objects
                if (mModifiers != null)
				{
					IConvertToROXObject convert = mModifiers as IConvertToROXObject;
					if (convert == null)
					{
						Log.LogErr ("Charge.ConvertToROXObject failed, because the Charge's ModifierCollection does not implement IConvertToROXObject");
						err = ConversionErrorType.Failure;
						// On a modifier failure or cancel the partly filled charge is returned
						// without a label, so nothing is cached and a later call converts it
						// again.
						return rCharge;
					}
					rCharge.ModifierSet = convert.ConvertToROXObject (order, rCharge, sessionData, check, out err) as ROX.ModifierSet;
					if (err == ConversionErrorType.Cancelled)
					{
						Log.LogWarn ("Charge.ConvertToROXObject is returning a partially defined ROX.Charge, because the operation was canceled");
						return rCharge;
					}
					if (err != ConversionErrorType.Success)
					{
						Log.LogErr ("Charge.ConvertToROXObject failed, because the conversion of its ModifierCollection failed");
						err = ConversionErrorType.Failure;
						return rCharge;
					}
				}
				// now that the reference string is set, the object must be added to the
				// order's charge collection before any other items in the order can be converted
				rCharge.Label = sessionData.Charges.GenerateLabel ();
				mROXLabel = rCharge.Label;	// cache object's "Label" string
			}
			catch (Exception e)
			{
				// Any exception returns whatever was built so far, with Failure.
				Log.LogErr ("Exception caught in Charge.ConvertToROXObject: {0}", e.ToString ());
				err = ConversionErrorType.Failure;
			}
			return rCharge;
		}
		/// <summary>
		/// Clears the cached label here and in the modifiers, so the next conversion builds a full
		/// ROX.Charge again.
		/// </summary>
		public void DumpROXLabels ()
		{
			mROXLabel = null;
			if (mModifiers != null)
			{
				IConvertToROXObject convert = mModifiers as IConvertToROXObject;
				if (convert != null)
					convert.DumpROXLabels ();
			}
		}
		#endregion

		#region ILoadFromROXObject<ROX.Charge> Members

		/// <summary>
		/// Unspecified values map back to the markers ConvertToROXObject reads: -1 for price
		/// override, revenue and total price, 0 for quantity, percentage, value and unit price, and
		/// Undefined for the type. Both caches are cleared first, so the charge is tied to no
		/// earlier row or label.
		/// </summary>
		public void LoadFromROXObject (ROX.Charge charge, ROX.Order order, SessionData sessionData, ITrackLoadProgress tracker)
		{
			// reset cached errors
			mLastOrder = null;
			mLastChargeCollection = null;
			mLastChargeObj = null;
			mLastErr = ConversionErrorType.NotCalled;
			mROXLabel = null;
			// load properties
			mChargeTag = charge.ChargeIdentifier;
			mCreatorID = charge.CreatorID;
			mChargeDestinationTag = charge.Destination;
			mPriceOverride = charge.PriceOverrideSpecified ? charge.PriceOverride : -1;
			mNumberOfCopies = charge.QuantitySpecified ? charge.Quantity : 0;
            mRevenue = charge.RevenueSpecified ? charge.Revenue : -1;

            ChargeType = charge.TypeSpecified ? (Velneto.RetailPlatform.BusinessObjects.ChargeType)charge.Type : Velneto.RetailPlatform.BusinessObjects.ChargeType.Undefined;
            Name = charge.Name;
            UPC = charge.UPC;
            Percentage = charge.PercentageSpecified ? charge.Percentage : 0;
            Value = charge.ValueSpecified ? charge.Value : 0;
            UnitPrice = charge.UnitPriceSpecified ? charge.UnitPrice : 0;
            TotalPrice = charge.TotalPriceSpecified ? charge.TotalPrice : -1;

            // load upstream and downstream objects
            mModifiers = null;
			if (charge.ModifierSet != null)
			{
				// The modifier set is resolved through the session; if it already has a retail
				// object, that instance is shared, otherwise a new collection loads itself from
				// the set.
				ROX.ModifierSet ms = charge.ModifierSet.Resolve (sessionData);
				if (ms.RetailObject != null)
					mModifiers = (IModifierCollection) ms.RetailObject;	// cached object exists, so use it
				else
				{
					mModifiers = new ModifierCollection ();
					((ILoadFromROXObject<ROX.ModifierSet>) mModifiers).LoadFromROXObject (ms, order, sessionData, tracker);
				}
			}
			// cache reference to self object in ROX.Charge so it won't get converted twice
			charge.RetailObject = this;
		}

		#endregion

        #endregion

    }
}
