using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;

using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.RpCommonCode; // string extensions IsEmpty()
using Velneto.RetailPlatform.ShoppingCart.Conversion; // conversion interfaces

namespace Velneto.RetailPlatform.ShoppingCart.Discount
{
	#region Discount
	/// <summary>
	/// Discount 
	/// </summary>
    [Serializable()]
    public class Discount : IDiscount2, IDiscount, IDiscountCumulus, IConvertObject, ILoadFromBusinessObject, ISummarize
	{
		#region Constructors and private methods
        /// <summary>
        /// Constructor - create a Discount based off the given config key location.
        /// </summary>
        /// <param name="name">(i) discount name</param>
        /// <param name="configData">(i) discount configuration data: 
		///     either an absolute path to an xml discount configuration file or
		///     xml contained in a string </param>
        /// <param name="barcodeType">(i) The type of the barcode that will trigger this discount.</param>
        /// <exception cref="System.IO.InvalidDataException">The config is invalid.</exception>
        public Discount(string name, string configData, string barcodeType)
        {
            Init(name, configData, barcodeType, null, null);
        }

        /// <summary>
        /// Constructor - create a Discount based off the given config key location.
        /// </summary>
        /// <param name="name">(i) discount name</param>
        /// <param name="configData">(i) discount configuration data: 
		///     either an absolute path to an xml discount configuration file or
		///     xml contained in a string </param>
        /// <param name="barcodeType">(i) The type of the barcode that will trigger this discount.</param>
        /// <param name="orderAccessor">(i) Selective access to the shopping cart order.</param>
        /// <param name="pricingCalculator">(i) Selective access to the shopping cart pricing calculator.</param>
        /// <exception cref="System.IO.InvalidDataException">The config is invalid.</exception>
        internal Discount(string name, string configData, string barcodeType, ICartOrderSelectionForDiscounts orderAccessor, IPricingCalculatorForDiscounts pricingCalculator)
        {
            Init(name, configData, barcodeType, orderAccessor, pricingCalculator);
        }

        private void Init(string name, string configData, string barcodeType, ICartOrderSelectionForDiscounts orderAccessor, IPricingCalculatorForDiscounts pricingCalculator)
        {
            Name = name;
            ChargeName = name;
            ConfigData = configData;
            BarcodeType = barcodeType;

            try
            {
                IConfigSet cs = createConfigSet();

                if (cs.ValueExists("", "Description"))
                {
                    Description = cs.GetValue("", "Description");
                }

                if (cs.ValueExists("", "KeyCode"))
                {
                    KeyCode = cs.GetValue("", "KeyCode");
                }

                if (cs.ValueExists("", "LiableCompany"))
                {
                    LiableCompany = cs.GetValue("", "LiableCompany");
                }

                if (cs.ValueExists("", "Prefix"))
                {
                    Prefix = cs.GetValue("", "Prefix");
                }

                if (cs.KeyExists("\\GUI_Text"))
                {
                    string[] names = cs.GetValueNames("\\GUI_Text");
                    foreach (string s in names)
                    {
                        this.mInfoKeys.Add(s, cs.GetValue("\\GUI_Text", s));
                    }
                }

                // these fields may or may not be here
                if (cs.ValueExists("", "CodeOverride"))
                {
                    CodeOverride = cs.GetValue("", "CodeOverride");
                }

                if (cs.ValueExists("", "Priority"))
                {
                    string v = cs.GetValue("", "Priority");
                    Priority = GetInt(v);
                }

                if (cs.ValueExists("", "ValidWithOtherPromotions"))
                {
                    string v = cs.GetValue("", "ValidWithOtherPromotions");
                    CanBeAppliedWithOtherDiscounts = GetBool(v);
                }

                if (cs.ValueExists("", "RequiresPromoCode"))
                {
                    string v = cs.GetValue("", "RequiresPromoCode");
                    AcceptsCode = GetBool(v);
                }

                if (cs.ValueExists("Barcodes", barcodeType))
                {
                    this.Barcode = cs.GetValue("Barcodes", barcodeType);
                }

                LoadDiscountProductsFromConfig(cs, @"\ProductList\", orderAccessor, pricingCalculator);
                LoadDiscountItemsFromConfig(cs, @"\DiscountItemList\", orderAccessor, pricingCalculator);
            }
            catch (Exception e)
            {
                string str = "Discount.ctor => Exception when trying to get config data from [" + this.ConfigData + "] : " + e.ToString();
                DiscountCommon.Log.LogErr(str);
                throw new System.IO.InvalidDataException(str);
            }
        }

        protected Discount(Discount copy)
            : this(copy.Name, copy.ConfigData, copy.BarcodeType)
        {
            Code = copy.Code;
        }


        private IConfigSet createConfigSet()
        {
            if (ConfigData.IsNullOrEmpty())
            {
                var str = "Exception when attempting to config Discount, " +
                          (Name.IsNullOrEmpty() ? "(unknown)" : Name) + " : config data stream is null or empty";
                throw new System.IO.InvalidDataException(str);
            }

            IConfigSet cs = null;

            // determine the config set accessor based on the given path

            if (this.ConfigData.StartsWith("<"))
            {
                // assume it is being given a full xml config doc
                cs = new XmlStreamConfigSet(this.ConfigData) { Access = "ReadOnly", Name = Name };
            }
            else
            {
                // pass the doc to the xml config set
                var tempDef = new ConfigSetDef();
                tempDef.Access = "ReadOnly";
                tempDef.Name = Name;
                tempDef.Location = ConfigData;

                var tempCS = new XmlDocConfigSet();
                tempCS.Definition = tempDef;
                cs = tempCS;
            }

            return cs;
        }
		#endregion

		#region members and properties
		/// <summary>
		/// AcceptsCode - true ==> code needs to be typed in, false ==> discount is automatically applied.
		/// </summary>
        public virtual bool AcceptsCode { get; private set; }

        /// <summary>
        /// Add charges to the shopping cart.
        /// </summary>
        /// <param name="cart">Shopping cart to apply charges against.</param>
        public virtual void AddCharges(IShoppingCart6 cart)
        {
            foreach (DiscountItem di in DiscountItemList)
            {
                di.ApplyDiscount(cart, ChargeName, GetInfoKey(InfoKey_ChargeIdentifier), Barcode);
            }
        }

        public string Barcode { get; private set; }

        private string mBarcodeType;
        /// <summary>
        /// The type of the barcode that will trigger this discount. This is an application-defined value.
        /// For instance, the Kiosk might use Return Instructions barcode types, while RIC uses prefixes.
        /// </summary>
        public string BarcodeType
        {
            get { return mBarcodeType; }
            protected set
            {
                if (value == null)
                    throw new ArgumentNullException("Null BarcodeType not allowed");
                if (value.Trim().IsEmpty())
                    throw new ArgumentException("Emtpy BarcodeType not allowed");
                mBarcodeType = value;
            }
        }

        /// <summary>
        /// false ==> Cannot co-exist with another discount that is also CanBeAppliedWithOtherDiscounts == false
        /// </summary>
        public bool CanBeAppliedWithOtherDiscounts { get; private set; }

        /// <summary>
        /// Create a copy of this, using the same name.
        /// </summary>
        /// <returns>A Discount local copy.</returns>
        public virtual IDiscount2 Clone()
        {
            // use reflection here, so we dont have to override CreateNew() in each sub-class.
            ConstructorInfo ci = this.GetType().GetConstructor(
                BindingFlags.Instance | BindingFlags.NonPublic, 
                null, new Type[] { this.GetType() }, null);

            return (IDiscount2)ci.Invoke(new Object[] { this });
        }

        /// <summary>
        /// Discount code
        /// </summary>
        public virtual string Code { get; set; }

        /// <summary>
        /// Does the given code belong to this discount (it starts with the discount prefix)
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public virtual bool CodeBelongsToMe(string code)
        {
            // check the prefix
            if (code != null && Prefix != null && code.StartsWith(Prefix))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Is the user entered code matching the Code Override?
        /// </summary>
        public bool CodeOverrideEntered { get { return this.Code == this.Prefix + this.CodeOverride; } }

        /// <summary>
        /// Calculate adhoc charges based on the given cart.
        /// Not supported; use AddCharges instead.
        /// </summary>
        /// <param name="cart">Shopping cart to use for the calculations.</param>
        /// <returns></returns>
        [Obsolete("Use IDiscount2.AddCharges()")]
        public virtual  IEnumerable<ICharge2> ComputeCharges(IShoppingCart6 cart)
        {
            throw new NotSupportedException("Use IDiscount2.AddCharges()");
        }

        /// <summary>
        /// local copy of config file.
        /// </summary>
        public string ConfigData { get; protected set; }

        /// <summary>
        /// Create a local copy of this, using the name given.
        /// Not supported; use Clone instead.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        [Obsolete("Use IDiscount2.Clone()")]
        public virtual IDiscount CreateNew(string name)
        {
            throw new NotSupportedException("Use IDiscount2.Clone()");
        }

        /// <summary>
        /// Discount description
        /// </summary>
        public virtual string Description { get; private set; }

        protected Dictionary<string, string> mInfoKeys = new Dictionary<string, string>();


        /// <summary>
        /// Retrieve a value given the info key for a certain language.
        /// </summary>
        /// <param name="infoName">name of the value needed to retrieve, for example: LineitemUiname</param>
        /// <returns>The Value associated with a certain info name like LineitemUiname</returns>

        public virtual string GetInfoKey(string infoName)
        {
            if (mInfoKeys.ContainsKey(infoName))
            {
                return mInfoKeys[infoName];
            }
            else
            {
                DiscountCommon.Log.LogErr("GetInfoKey: no entry exists for infoName {0}", infoName);
            }
            return null;
       }

        /// <summary>
        /// Is this still a valid discount (could have expired or not meant this customer)
        /// </summary>
        public virtual bool IsValid { get; protected set; }

        /// <summary>
        /// Discount key code
        /// </summary>
        public virtual string KeyCode { get; private set; }

        /// <summary>
        /// Which company guarantees this discount
        /// </summary>
        public virtual string LiableCompany { get; private set; }

        /// <summary>
        /// As long as this code is in the shopping cart, all discounts apply.
        /// </summary>
        protected virtual string CodeOverride { get; private set; }

        /// <summary>
        /// Lower priority discounts should be processed before higher priority discounts
        /// </summary>
        protected virtual int Priority { get; private set; }

        private string mName;
        /// <summary>
        /// Discount Name
        /// </summary>
        public string Name
        {
            get { return mName; }
            protected set
            {
                if (value == null)
                    throw new System.ArgumentNullException("Null Discount Name not allowed");
                mName = value;
            }
        }

        private string mChargeName;
        /// <summary>
        /// Discount charge Name.  This is name is used when adding a discount charge to the shopping cart.
        /// The charge name is null by default, but can be set to override the default behavior which
        /// is to use the Name field.
        /// </summary>
        public string ChargeName
        {
            get
            {
                if (string.IsNullOrEmpty(mChargeName))
                    mChargeName = mName;
                return mChargeName;
            }
            set
            {
                mChargeName = value;
            }
        }

        /// <summary>
        /// Keycode prefix - most promotions should have a unique prefix.
        /// </summary>
        public virtual string Prefix { get; private set; }

        /// <summary>
        /// Remove this specific discount (and all its charges) from the given cart.
        /// </summary>
        /// <param name="cart">Shopping cart to apply charges against.</param>
        public virtual void RemoveCharges(IShoppingCart6 cart)
        {
            {
                ChargeCollection coll = cart.Charges;
                bool removed = RemoveCharges(coll);
                if (cart is IPersistentObject)
                {
                    if (removed)
                    {
                        ((IPersistentObject)cart).Dirty = true;
                    }
                }
            }
            for (int i = 0; i < cart.NumberOfProducts; ++i)
            {
                IShoppingCartItem sci = cart.GetItemAt(i);
                if (sci != null)
                {
                    ChargeCollection coll = sci.Charges;
                    bool removed = RemoveCharges(coll);
                    if (sci is IPersistentObject)
                    {
                        if (removed)
                        {
                            ((IPersistentObject)sci).Dirty = true;
                        }
                    }
                }
            }
 
        }

        private bool RemoveCharges(ChargeCollection chargeColl)
        {
            if (chargeColl == null)
                return false;
            bool anyRemoved = false;
            List<Charge> chargesToRemove = new List<Charge>();
            foreach (Charge cc in chargeColl)
            {
                if (cc.Name == this.ChargeName)
                    chargesToRemove.Add(cc);
            }
            anyRemoved = chargesToRemove.Count > 0;
            foreach (Charge cc in chargesToRemove)
            {
                chargeColl.RemoveCharge(cc);
            }
            return anyRemoved;
        }

        /// <summary>
        /// Is this discount valid - This function should be called when loaded from a persistent container, or in BasketView...
        /// </summary>
        /// <returns></returns>
        public virtual bool Validate()
        {
            IsValid = CodeOverrideEntered;
            return IsValid;
        }

        #region IDiscountCumulus methods
        /// <summary>
        /// Used in a Shopping Cart so that when Shipping is adjusted, 
        /// orders with a Cumulus discount also adjust the shipping cost.
        /// </summary>
        /// <param name="cart">shopping cart to inspect.</param>
        /// <param name="productIdentifiers">identifiers of the products to consider.</param>
        /// <returns>When the cart contains products that were on sale, a percentage value less than or equal to 1.</returns>
        public double CumulusShippingDiscountPercentage(IShoppingCart6 cart, params string[] productIdentifiers)
        {
            foreach (DiscountItem di in DiscountItemList)
            {
                double dv = di.CumulusShippingDiscountPercentage(cart, productIdentifiers);
                if (dv > 0.0)
                {
                    return dv;
                }
            }
            // zero default
            return 0.0;
        }
#endregion

        #endregion

        #region IConvertObject methods and helpers
        /// <summary>
        /// Add this guaranteed discount to an Order Business Object.
        /// </summary>
        /// <param name="order">(i) order business object</param>
        /// <param name="relatedObject">(i) order attribute collection business object</param>
        /// <param name="check">(i) callback - may be null</param>
        /// <param name="err">(o) error...</param>
        /// <returns></returns>
        public IBusinessObj AddObjectToOrder(IBusinessObj order, IBusinessObj relatedObject, ICheckConversionCancellation check, out  ConversionErrorType err)
        {
            if (check != null && check.ConversionCancelled)
            {
                err = ConversionErrorType.Cancelled;
                mLastErr = ConversionErrorType.Cancelled;
                return null;
            }

            if (ReferenceEquals(order, mLastOrder) && ReferenceEquals(relatedObject, mLastParentCollection) && mLastParentObj != null)
            {
                err = mLastErr;
                return mLastParentObj;
            }

            mLastErr = ConversionErrorType.ConversionError;
            err = ConversionErrorType.ConversionError;

            if (relatedObject == null)
            {
                Velneto.RetailPlatform.ShoppingCart.Discount.DiscountCommon.Log.LogErr(
                    "relatedObject is null...expected order attribute row collection");
                return null;
            }
            IRowCollection orderAttributeRows = relatedObject as IRowCollection;
            if (orderAttributeRows == null)
            {
                Velneto.RetailPlatform.ShoppingCart.Discount.DiscountCommon.Log.LogErr(
                    "relatedObject does not implement IRowCollection");
                return null;
            }
            IRow orderAttributeParentRow = orderAttributeRows.AddRow();
            if (orderAttributeParentRow == null)
            {
                Velneto.RetailPlatform.ShoppingCart.Discount.DiscountCommon.Log.LogErr(
                    "Unable to add discount parent row to order attribute collection");
                return null;
            }
            IRowCollection childOrderAttrRows = orderAttributeParentRow.GetChild(OrderAttributeCollectionName) as IRowCollection;
            if (childOrderAttrRows == null)
            {
                Velneto.RetailPlatform.ShoppingCart.Discount.DiscountCommon.Log.LogErr(
                    "Unable to get child order attribute collection from discount parent");
                return null;
            }

            // Now set the specific discount attributes:

            try
            {
                orderAttributeParentRow[AttrNameDBFieldName] = AttrFieldName_DiscountName;
                orderAttributeParentRow[AttrValueDBFieldName] = this.Name;

                IRow row;

                row = childOrderAttrRows.AddRow();
                row[AttrNameDBFieldName] = AttrFieldName_DiscountCode;
                row[AttrValueDBFieldName] = this.Code;

                row = childOrderAttrRows.AddRow();
                row[AttrNameDBFieldName] = AttrFieldName_InstanceType;
                row[AttrValueDBFieldName] = this.GetType().ToString();

                row = childOrderAttrRows.AddRow();
                row[AttrNameDBFieldName] = AttrFieldName_BarcodeType;
                row[AttrValueDBFieldName] = this.BarcodeType;

                row = childOrderAttrRows.AddRow();
                row[AttrNameDBFieldName] = AttrFieldName_Description;
                row[AttrValueDBFieldName] = this.Description;

                row = childOrderAttrRows.AddRow();
                row[AttrNameDBFieldName] = AttrFieldName_LiableCompany;
                row[AttrValueDBFieldName] = this.LiableCompany;

                row = childOrderAttrRows.AddRow();
                row[AttrNameDBFieldName] = AttrFieldName_DiscountConfigData;

                if (ConfigData.IsNullOrEmpty())
                {
                    row[AttrValueDBFieldName] = ConfigData;
                }
                else if (ConfigData.StartsWith("<"))
                {
                    row[AttrValueDBFieldName] = ConfigData;
                }
                else
                {
                    string fileContent = System.IO.File.ReadAllText(ConfigData);
                    row[AttrValueDBFieldName] = fileContent;
                }
            }
            catch (Exception x)
            {
                Velneto.RetailPlatform.ShoppingCart.Discount.DiscountCommon.Log.LogErr(
                    "AddObjectToOrder caught an unexpected exception when setting discount order attributes : {0}", x.ToString());
                return null;
            }

            mLastOrder = order;
            mLastParentCollection = relatedObject;
            mLastParentObj = orderAttributeParentRow;
            mLastErr = ConversionErrorType.Success;
            err = ConversionErrorType.Success;

            return mLastParentObj;
        }

        /// <summary>
        /// If using cached references, clear them all.
        /// </summary>
        /// <param name="bForwardCallToUpstreamObjects"></param>
        public void DumpCachedBOReferences(bool bForwardCallToUpstreamObjects)
        {
            mLastOrder = null;
            mLastParentCollection = null;
            mLastParentObj = null;
            mLastErr = ConversionErrorType.NotExecuted;
        }

        [NonSerialized]
        private IBusinessObj mLastOrder;
        [NonSerialized]
        private IBusinessObj mLastParentCollection;
        [NonSerialized]
        private IBusinessObj mLastParentObj;
        [NonSerialized]
        private ConversionErrorType mLastErr;

        /// <summary>
        /// The result of the last conversion.
        /// </summary>
        public Velneto.RetailPlatform.ShoppingCart.Conversion.ConversionErrorType LastConversionError
        {
            get { return this.mLastErr; }
        }

        public void RemoveObjectFromOrder()
        {
            throw new NotSupportedException("RemoveObjectFromOrder is not supported for discounts");
        }

        [NonSerialized]
        internal static string OrderAttributeCollectionName = "OrderAttributeCollection";
        [NonSerialized]
        internal static string AttrNameDBFieldName = "attributeName";
        [NonSerialized]
        internal static string AttrValueDBFieldName = "attributeValue";

        [NonSerialized]
        internal static string AttrFieldName_DiscountCode = "DiscountCode";
        [NonSerialized]
        internal static string AttrFieldName_DiscountName = "DiscountName";
        [NonSerialized]
        internal static string AttrFieldName_BarcodeType = "BarcodeType";
        [NonSerialized]
        internal static string AttrFieldName_Description = "Description";
        [NonSerialized]
        internal static string AttrFieldName_LiableCompany = "LiableCompany";
        [NonSerialized]
        internal static string AttrFieldName_DiscountConfigData = "ConfigData";
        [NonSerialized]
        internal static string AttrFieldName_InstanceType = "DiscountInstanceType";


        [NonSerialized]
        internal static string AttrFieldName_InstanceTypeFilter =
            AttrNameDBFieldName + " = '" + AttrFieldName_InstanceType + "'";
        [NonSerialized]
        internal static string AttrFieldName_DiscountNameFilter = 
            AttrNameDBFieldName + " = '" + AttrFieldName_DiscountName + "'";
        [NonSerialized]
        internal static string AttrFieldName_DiscountConfigDataFilter =
            AttrNameDBFieldName + " = '" + AttrFieldName_DiscountConfigData + "'";
        [NonSerialized]
        internal static string AttrFieldName_BarcodeTypeFilter =
            AttrNameDBFieldName + " = '" + AttrFieldName_BarcodeType + "'";

        /// <summary>
        /// Generic load attributes (as BOS) must provide their own implementation.
        /// </summary>
        /// <param name="orderObj"></param>
        /// <param name="busObj"></param>
        /// <param name="parentObj"></param>
        /// <param name="tracker"></param>
        /// <param name="ld"></param>
        /// <returns></returns>
        public static object Load(object orderObj, object busObj, object parentObj, ITrackLoadProgress tracker, LoadedData ld)
        {
            if (parentObj == null)
            {
                Velneto.RetailPlatform.ShoppingCart.Discount.DiscountCommon.Log.LogErr(
                    "Discount.Load received null parent order attribute object");
                return null;
            }
            IRow parentAttrRow = parentObj as IRow;
            if (parentAttrRow == null)
            {
                Velneto.RetailPlatform.ShoppingCart.Discount.DiscountCommon.Log.LogErr(
                    "Discount.Load received parent order attribute which does not support IRow");
                return null;
            }
            object attrNameObj = parentAttrRow[AttrNameDBFieldName];
            string attrName = (attrNameObj != null) ? attrNameObj.ToString() : "";

            if (string.Compare(AttrFieldName_DiscountName, attrName, true) != 0)
            {
                Velneto.RetailPlatform.ShoppingCart.Discount.DiscountCommon.Log.LogErr(
                    "Discount.Load parentRow is not a discount");
                return null;
            }
            object attrValueObj = parentAttrRow[AttrValueDBFieldName];
            string attrValue = (attrValueObj != null) ? attrValueObj.ToString() : "";

            if (attrValue.Length == 0)
            {
                Velneto.RetailPlatform.ShoppingCart.Discount.DiscountCommon.Log.LogErr(
                    "Discount.Load parentRow discount name value is null or empty");
                return null;
            }
            string discountName = attrValue;

            // Since we are visiting the parent row, get its children...

            IRowCollection childOrderAttrRows = parentAttrRow.GetChild(OrderAttributeCollectionName) as IRowCollection;
            if (childOrderAttrRows == null)
            {
                Velneto.RetailPlatform.ShoppingCart.Discount.DiscountCommon.Log.LogErr(
                    "Discount.Load found no order attribute collection of children ");
                return null;
            }

            // Now get the specific discount attributes:

            string instanceType = ReadChildAttribute(childOrderAttrRows, AttrFieldName_InstanceTypeFilter);
            if (instanceType == null)
                return null;

            string configData = ReadChildAttribute(childOrderAttrRows, AttrFieldName_DiscountConfigDataFilter);
            if (configData == null)
                return null;

            string barcodeType = ReadChildAttribute(childOrderAttrRows, AttrFieldName_BarcodeTypeFilter);
            if (barcodeType == null)
                return null;

            IDiscount2 discount = null;
            Type instanceTypeRuntimeType;

            try
            {
                instanceTypeRuntimeType = Type.GetType(instanceType);
                if (instanceTypeRuntimeType == null)
                {
                    DiscountCommon.Log.LogErr("Discount.Load unable to get system type = {0}", instanceType);
                    return null;
                }

                discount = Activator.CreateInstance(instanceTypeRuntimeType, discountName, configData, barcodeType)
                    as IDiscount2;
                if (discount == null)
                {
                    DiscountCommon.Log.LogErr("Discount.Load unable to get system type = {0} which supports IDiscount2", instanceType);
                    return null;
                }
            }
            catch (Exception x)
            {
                DiscountCommon.Log.LogErr("Discount.Load unable to get discount = {0} due to exception = {1}", instanceType, x.ToString());
                return null;
            }

            ILoadFromBusinessObject cByBo = discount as ILoadFromBusinessObject;
            if (cByBo == null)
            {
                DiscountCommon.Log.LogErr("Discount.Load unable to get system type = {0} which supports ILoadFromBusinessObject", instanceType);
                return null;
            }

            cByBo.LoadFromBusinessObject(orderObj, busObj, parentObj, tracker, ld);

            return cByBo;
        }

        private static string ReadChildAttribute(
            IRowCollection childColl, string filter)
        {
            string value = null;
            IRow[] childRows = childColl.GetRows(true, filter);

            if (childRows == null || childRows.Length == 0)
            {
                DiscountCommon.Log.LogErr("Discount.ReadChildAttribute found no child order attribute rows for filter [{0}]", filter);
                return null;
            }

            IRow childAttrRow = childRows[0];

            object valueObj = childAttrRow[AttrValueDBFieldName];
            if (valueObj == null)
            {
                DiscountCommon.Log.LogErr("Discount.ReadChildAttribute found a child order attribute for filter [{0}], but value is null", filter);
                return null;
            }

            if (!(valueObj is string))
            {
                DiscountCommon.Log.LogErr("Discount.ReadChildAttribute found a child order attribute for filter [{0}], but value is not a string", filter);
                return null;
            }

            value = valueObj.ToString();
            if (value.Length == 0)
            {
                DiscountCommon.Log.LogErr("Discount.ReadChildAttribute found a child order attribute for filter [{0}], but value is an empty string", filter);
                return null;
            }

            return value;
        }

        /// <summary>
        /// Specific Legacy Type Load - For Use in Deriving Discount Classes to 
        /// Decmopose the Load Process as Needed - Implemented Here to Load the
        /// Base Only.  This Method Signature to Match Existing Processing Outside of Discount Class.
        /// </summary>
        /// <param name="orderObj">order BOS object</param>
        /// <param name="busObj">row collection of order object</param>
        /// <param name="parentObj">row collection of order attributes</param>
        /// <param name="tracker">callback</param>
        /// <param name="ld">state object</param>
        public void LoadFromBusinessObject(object orderObj, object busObj, object parentObj, ITrackLoadProgress tracker, LoadedData ld)
        {
            if (parentObj == null)
            {
                Velneto.RetailPlatform.ShoppingCart.Discount.DiscountCommon.Log.LogErr(
                    "Discount.LoadFromBusinessObject parentObj is null");
                return;
            }
            IRow parentAttrRow = parentObj as IRow;
            if (parentAttrRow == null)
            {
                Velneto.RetailPlatform.ShoppingCart.Discount.DiscountCommon.Log.LogErr(
                    "Discount.LoadFromBusinessObject parentObj does not support IRow");
                return;
            }

            object attrNameObj = parentAttrRow[AttrNameDBFieldName];
            string attrName = (attrNameObj != null) ? attrNameObj.ToString() : "";

            if (string.Compare(AttrFieldName_DiscountName, attrName, true) != 0)
            {
                Velneto.RetailPlatform.ShoppingCart.Discount.DiscountCommon.Log.LogErr(
                    "Discount.LoadFromBusinessObject parentRow is not a discount");
                return;
            }
            object attrValueObj = parentAttrRow[AttrValueDBFieldName];
            string attrValue = (attrValueObj != null) ? attrValueObj.ToString() : "";

            if (attrValue.Length == 0)
            {
                Velneto.RetailPlatform.ShoppingCart.Discount.DiscountCommon.Log.LogErr(
                    "Discount.LoadFromBusinessObject parentRow discount name value is null or empty");
                return;
            }
            this.mName = attrValue;

            // Since we are visiting the parent row, get its children...

            IRowCollection childOrderAttrRows = parentAttrRow.GetChild(OrderAttributeCollectionName) as IRowCollection;
            if (childOrderAttrRows == null)
            {
                Velneto.RetailPlatform.ShoppingCart.Discount.DiscountCommon.Log.LogErr(
                    "Discount.LoadFromBusinessObject found no order attribute collection of children");
                return;
            }
            IRow[] childOrderAttrRecords = childOrderAttrRows.GetRows(true /* detach */);
            if (childOrderAttrRecords == null)
            {
                Velneto.RetailPlatform.ShoppingCart.Discount.DiscountCommon.Log.LogErr(
                    "Discount.LoadFromBusinessObject found no child order attribute rows");
                return;
            }
            foreach (IRow anAttrRecord in childOrderAttrRecords)
            {
                attrNameObj = anAttrRecord[AttrNameDBFieldName];
                attrName = (attrNameObj != null) ? attrNameObj.ToString() : "";
                attrValueObj = anAttrRecord[AttrValueDBFieldName];

                if (string.Compare(AttrFieldName_DiscountCode, attrName, true) == 0)
                {
                    this.Code = ((attrValueObj != null) ? attrValueObj.ToString() : null);
                    continue;
                }
            }

            // Remember the 'handles' to make conversion more efficient.

            this.mLastOrder = (IBusinessObj)orderObj;
            this.mLastParentCollection = (IBusinessObj)busObj;
            this.mLastParentObj = (IBusinessObj)parentObj;
            this.mLastErr = ConversionErrorType.Success;
            if (tracker != null)
                tracker.ObjectLoaded();
        }

		#endregion

		#region ISummarize methods
        /// <summary>
        /// Get a string that summarizes the contents of this ConvertObject
        /// </summary>
        /// <param name="indentCount"> how many spaces to prepend to each line of summary text</param>
        /// <returns></returns>
        public virtual string GetSummary(int indentCount)
        {
            string indent = "";
            if ( indentCount > 0)
                indent = string.Format("{0," + indentCount.ToString() + "}", "" );
            StringBuilder sb = new StringBuilder();

            sb.Append(indent); sb.Append("Discount:\n");
            DumpMembers(sb, indent);
            return sb.ToString();
        }

        /// <summary>
        /// Dump the members to a string - sub-classes are supposed to override this
        /// and call their superclass and then dump their own members
        /// </summary>
        /// <param name="sb"></param>
        /// <param name="indent"></param>
        protected virtual void DumpMembers(System.Text.StringBuilder sb, string indent)
        {
            AppendSimple(sb, indent, "AcceptsCode", this.AcceptsCode);
            AppendString(sb, indent, "Code", this.Code);
            AppendString(sb, indent, "Description", this.Description);
            AppendString(sb, indent, "InstanceType", this.GetType().ToString());
            AppendString(sb, indent, "Name", this.Name);
            AppendString(sb, indent, "BarcodeType", this.BarcodeType);
            AppendString(sb, indent, "Barcode", this.Barcode);
            AppendString(sb, indent, "KeyCode", this.KeyCode);
            AppendString(sb, indent, "LiableCompany", this.LiableCompany);
            AppendString(sb, indent, "Prefix", this.Prefix);
            AppendBusObj(sb, indent, "LastOrder", this.mLastOrder);
            AppendBusObj(sb, indent, "LastParentCollection", this.mLastParentCollection);
            AppendBusObj(sb, indent, "LastParentObj", this.mLastParentObj);
            AppendSimple(sb, indent, "LastErr", this.mLastErr);

        }

        /// <summary>
        /// protected utility for subclasses to use when doing summary dump (member visible to this)
        /// </summary>
        /// <param name="sb"></param>
        /// <param name="indent"></param>
        /// <param name="name"></param>
        /// <param name="val"></param>
        protected void AppendString(System.Text.StringBuilder sb, string indent, string name, string val)
        {
            sb.Append(indent); sb.Append(name);
            if (val != null)
            {
                sb.Append(" = \"");
                sb.Append(val);
                sb.Append("\"\n");
            }
            else
                sb.Append(" = null\n");
        }

        protected void AppendSimple(System.Text.StringBuilder sb, string indent, string name, object val)
        {
            sb.Append(indent); sb.Append(name); sb.Append(" = "); sb.Append(val.ToString());
            sb.Append("\n");
        }

        protected void AppendBusObj(System.Text.StringBuilder sb, string indent, string name, IBusinessObj obj)
        {
            sb.Append(indent); sb.Append(name);
            if (obj != null)
            {
                sb.Append(" = {name=");
                sb.Append(obj.Name);
                sb.Append(",id=" );
                sb.Append(obj.Id.ToString());
                sb.Append("}\n");
            }
            else
                sb.Append(" = null\n");
        }

		#endregion

		#region Private "helper" function
        private void LoadDiscountProductsFromConfig(IConfigSet cfgSet, string sKey,
                   ICartOrderSelectionForDiscounts orderAccessor,
                   IPricingCalculatorForDiscounts pricingCalculator)

        {
            string[] productKeys = cfgSet.GetSubKeyNames(sKey);
            foreach (string loadDiscProdKey in productKeys)
            {
                string productKeyPath = sKey + loadDiscProdKey;
                DiscountProductSet dps = new DiscountProductSet();
                if (dps.Init(cfgSet, productKeyPath, orderAccessor, pricingCalculator))
                    ProductItemMap.Add(loadDiscProdKey, dps);
            }
        }
        private void LoadDiscountItemsFromConfig(IConfigSet cfgSet, string sKey,
                   ICartOrderSelectionForDiscounts orderAccessor,
                   IPricingCalculatorForDiscounts pricingCalculator)

        {
            string[] itemKeys = cfgSet.GetSubKeyNames(sKey);
            foreach (string loadDiscKey in itemKeys)
            {
                string itemKeyPath = sKey + loadDiscKey;
                DiscountItem di = new DiscountItem();
                if (di.Init(cfgSet, itemKeyPath, ProductItemMap, orderAccessor, pricingCalculator))
                    DiscountItemList.Add(di);
            }
        }

        private Dictionary<string, DiscountProductSet> mProductItemMap;
        private Dictionary<string, DiscountProductSet> ProductItemMap
        {
            get
            {
                if (mProductItemMap == null)
                {
                    mProductItemMap = new Dictionary<string, DiscountProductSet>();
                }
                return mProductItemMap;
            }
        }

        private List<DiscountItem> mDiscountItemList;
        private List<DiscountItem> DiscountItemList
        {
            get
            {
                if (mDiscountItemList == null)
                {
                    mDiscountItemList = new List<DiscountItem>();
                }
                return mDiscountItemList;
            }
        }

        /// <summary>
        /// Everything goes through Xmlconfigset, use this to make sure we get it right.
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        internal static bool GetBool(string s)
        {
            if (s.IsNullOrEmpty())
            {
                return false;
            }
            bool b = false;
            Boolean.TryParse(s, out b);
            return b;
        }

        /// <summary>
        /// Everything goes through Xmlconfigset, use this to make sure we get it right.
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        internal static int GetInt(string s)
        {
            if (s.IsNullOrEmpty())
            {
                return 0;
            }
            int i = 0;
            Int32.TryParse(s, out i);
            return i;
        }

        /// <summary>
        /// Everything goes through Xmlconfigset, use this to make sure we get it right.
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        internal static double GetDouble(string s)
        {
            if (s.IsNullOrEmpty())
            {
                return 0.0;
            }
            double d = 0.0;
            double.TryParse(s, out d);
            return d;
        }
        #endregion
        [NonSerialized]
        internal static string InfoKey_ChargeIdentifier = "LineitemUiname";
	}
	#endregion
}
