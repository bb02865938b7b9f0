using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace Velneto.RetailPlatform.ShoppingCart
{
    /// <summary>
    /// The ModifierCollection class is used to hold a set of string semantic descriptions ("modifiers")
    /// of reasons we might want to "pull" a different product from a product datafile.  For
    /// example, a safety-print service is expressed as a getting a "special" product
    /// from the product datafile.  When our workflow encounters a reference to modifier(s), it
    /// has to go figure out which product in the datafile "matches" the reference and user
    /// modifier(s).
    /// Why use a string-based mechanism?  Why not just getting the exact product by guid or
    /// name?  So we can have such things as region-specific (and country-specific) domestic
    /// (and international) products for the same service.  So modifiers
    /// are there to make the field of products more general, and allow us to reference specific
    /// products by only mentioning a short list of semantic descriptions of what we want.
    /// </summary>
    [Serializable]
    public class ModifierCollection : IModifierCollection, IEnumerable, IConvertObject, ILoadFromBusinessObject, ISummarize, IConvertToROXObject, ILoadFromROXObject<ROX.ModifierSet>
    {
        private string[] mModifiers;
        private int mCount;
        [NonSerialized]
        private LoggingHelper mEventLog;
        [NonSerialized]
        private ConversionErrorType mLastErr;
        [NonSerialized]
        private string mROXLabel;

        /// <summary>
        /// Construct an empty modifier collection.
        /// </summary>
        public ModifierCollection() { }

        /// <summary>
        /// Load a modifier collection from a business object row collection.
        /// </summary>
        /// <param name="orderObj">The top-most order object.</param>
        /// <param name="busObj">The business object holding the modifier rows.</param>
        /// <param name="parentObj">An instance of a shopping cart base object, the immediate object
        /// this child will be attached to.</param>
        /// <param name="tracker">The object used to track incremental progress during a large load.</param>
        /// <param name="ld">The set of information about what has been loaded already.</param>
        /// <returns>The new object, or null if the business object has no rows.</returns>
        public static object Load(object orderObj, object busObj, object parentObj, ITrackLoadProgress tracker, LoadedData ld)
        {
            IRowCollectionBase rowSet = (IRowCollectionBase)busObj;
            if (rowSet.RowCount == 0)
                return null;

            string typ = ((IBusinessObj)busObj).Name;
            if ((typ == null) || (typ.Length == 0))
                throw new Exception("Name function called against business object passed to ModifierCollection.Load returned null or empty string");

            string create_transform_string = Config.Cfg.GetString("ShoppingCartConversion\\LoadTypes", typ, null);
            ILoadFromBusinessObject sc;

            if ((create_transform_string == null) || (create_transform_string.Length == 0))
                sc = new ModifierCollection();
            else
            {
                Type t = Type.GetType(create_transform_string);
                if (t == null)
                    throw new Exception("While in ModifierCollection.Load, System.Type.GetType(\"" + create_transform_string + "\") returned null (bus. obj. factory ID = \"" + typ + "\")");
                object obj = Activator.CreateInstance(t);
                if (obj == null)
                    throw new Exception("While in ModifierCollection.Load, System.Activator.CreateInstance failed for \"" + create_transform_string + "\" (bus. obj. factory ID = \"" + typ + "\")");
                sc = (ILoadFromBusinessObject)obj;
            }

            sc.LoadFromBusinessObject(orderObj, busObj, parentObj, tracker, ld);
            return sc;
        }

        /// <summary>
        /// The number of modifiers currently in the collection.
        /// </summary>
        public int Count
        {
            get { return mCount; }
        }

        /// <summary>
        /// The string modifier at the given index.
        /// </summary>
        /// <param name="index">A zero-based index as evidenced by the current state of the collection -- adding
        /// or removing modifiers from the collection will invalidate an old index.</param>
        /// <returns>The string at the given index</returns>
        public string this[int index]
        {
            get 
            {
                if ((index < 0) || (index >= mCount))
                    throw new ArgumentOutOfRangeException("index", "invalid index value " + index.ToString() + " passed to ModifierCollection with " + mCount.ToString() + " elements");
                return mModifiers[index];
            }
        }

        /// <summary>
        /// Does this modifier collection currently hold a reference to the string passed?
        /// </summary>
        /// <param name="modifier">A non-null and non-empty string.</param>
        /// <returns>True if the modifier is in the collection.</returns>
        public bool HasModifier(string modifier)
        {
            return (FindModifier(modifier) != -1);
        }

        /// <summary>
        /// Add a modifier to the collection.
        /// </summary>
        /// <param name="modifier">A non-null and non-empty string.</param>
        /// <returns>True if the modifier string is added; false if the modifier was already a member of this collection.</returns>
        public bool AddModifier(string modifier)
        {
            if ((modifier == null) || (modifier.Length == 0))
                throw new ArgumentNullException("modifier", "The string passed to ModifierCollection.AddModifier must be non-null and non-empty");

            if (HasModifier(modifier))
                return false;
            if (mModifiers == null)
            {
                mModifiers = new string[5];
                for (int i = 0; i < mModifiers.Length; i++)
                    mModifiers[i] = null;
            }
            if (mCount == mModifiers.Length)
            {
                string[] tmp = new string[mModifiers.Length + 5];
                int j;
                for (j = 0; j < mCount; j++)
                    tmp[j] = mModifiers[j];
                for (int k = mCount; k < tmp.Length; k++)
                    tmp[k] = null;
                mModifiers = tmp;
            }
            mModifiers[mCount++] = modifier;
            return true;
        }

        /// <summary>
        /// Remove a modifier from the collection.
        /// </summary>
        /// <param name="modifier">A non-null and non-empty string.</param>
        /// <returns>True if the modifier was present and could be removed; false if the modifier
        /// was not a member of this modifier collection.</returns>
        public bool RemoveModifier(string modifier)
        {
            int i = FindModifier(modifier);

            if (i < 0)
                return false;
            for (int j = i; j < mCount - 1; j++)
                mModifiers[j] = mModifiers[j+1];
            mModifiers[mCount - 1] = null;
            mCount--;
            return true;
        }

        /// <summary>
        /// Remove all modifiers in the collection.
        /// </summary>
        /// <returns>True if there were modifiers to remove; false if the collection was already
        /// empty.</returns>
        public bool RemoveAllModifiers()
        {
            if (mCount > 0)
            {
                for (int i = 0; i < mCount; i++)
                    mModifiers[i] = null;
                mCount = 0;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Get a new zero-based array of the modifiers in the collection.
        /// </summary>
        /// <returns>A new array with copies of the strings in the collection.</returns>
        public string[] GetArray()
        {
            string[] tmp = new string[mCount];
            for (int i = 0; i < mCount; i++)
                tmp[i] = mModifiers[i];
            return tmp;
        }

        /// <summary>
        /// Get a new ArrayList with the modifiers.
        /// </summary>
        /// <returns>A new ArrayList with copies of the strings in the collection.</returns>
        public ArrayList GetArrayList()
        {
            ArrayList list = new ArrayList(mCount);
            for (int i = 0; i < mCount; i++)
                list.Add(mModifiers[i]);
            return list;
        }

        /// <summary>
        /// Get an enumeration over the string modifiers in the collection.
        /// </summary>
        /// <returns>An IEnumerator instance that iterates over the string modifiers.</returns>
        public IEnumerator GetEnumerator()
        {
            return new Enumerator(mModifiers);
        }

        protected int FindModifier(string modifier)
        {
            if ((modifier == null) || (modifier.Length == 0))
                return -1;
            for (int i = 0; i < mCount; i++)
                if (string.Compare(mModifiers[i], modifier, true) == 0)
                    return i;
            return -1;
        }

        protected LoggingHelper Log
        {
            get
            {
                if (mEventLog == null)
                {
                    mEventLog = new LoggingHelper("ModifierCollection");
                }
                return mEventLog;
            }
        }

        #region Private enumerator class for string Semantic Properties
        private class Enumerator : IEnumerator
        {
            public Enumerator(string[] modifiers)
            {
                mModifiers = modifiers;
            }

            public void Reset()
            {
                mCurrIndex = -1;
            }

            public object Current
            {
                get
                {
                    if (mCurrIndex < 0)
                        throw new InvalidOperationException("ModifierCollection.Enumerator: You must call MoveNext before retrieving the Current element of an enumerator for the first time (or the first time after a Reset)");
                    if (mModifiers == null)
                        throw new InvalidOperationException("ModifierCollection.Enumerator: The enumerator has been advanced beyond the end of the collection, because the collection is empty");
                    if ((mCurrIndex >= mModifiers.Length) || (mModifiers[mCurrIndex] == null))
                        throw new InvalidOperationException("ModifierCollection.Enumerator: The enumerator has been advanced beyond the end of the collection -- this can happen if elements are removed from the collection during enumeration.");
                    return mModifiers[mCurrIndex];
                }
            }

            public bool MoveNext()
            {
                mCurrIndex++;

                if (mModifiers == null)
                    return false;
                if ((mCurrIndex >= mModifiers.Length) || (mModifiers[mCurrIndex] == null))
                    return false;
                return true;
            }

            private string[] mModifiers;
            private int mCurrIndex = -1;
        }
        #endregion

        #region IConvertObject Members
        /// <summary>
        /// This method gets the "ModifierCollection" child business object of the passed object,
        /// deletes its existing rows, and adds a "Modifier" row for each modifier in this collection.
        /// </summary>
        /// <param name="order">The order object containing the related object.</param>
        /// <param name="relatedObject">The business object row that owns the modifier collection.</param>
        /// <param name="check">This object's cancellation state is checked before the conversion.</param>
        /// <param name="err">This returns the error code found when invoking this method.</param>
        /// <returns>The business object collection holding the modifier collection</returns>
        public IBusinessObj AddObjectToOrder(IBusinessObj order, IBusinessObj relatedObject, ICheckConversionCancellation check, out ConversionErrorType err)
        {
            if (check.ConversionCancelled)
            {
                mLastErr = ConversionErrorType.ConversionCancelledError;
                err = mLastErr;
                return null;
            }
            else
                mLastErr = ConversionErrorType.ERROR;
            err = mLastErr;

            if (relatedObject == null)
            {
                this.Log.LogErr("ModifierCollection.AddObjectToOrder requires a non-null \"relatedObject\"");
                return null;
            }
            
            IRow rlt = relatedObject as IRow;

            if (rlt == null)
            {
                this.Log.LogErr("ModifierCollection.AddObjectToOrder was passed a \"relatedObject\" that does not implement IRow");
                return null;
            }

            object btmp = null;
            try 
            { 
                btmp = rlt.GetChild("ModifierCollection", true); 
            }
            catch (Exception e) 
            {
                this.Log.LogErr("Exception caught in ModifierCollection.AddObjectToOrder when getting \"ModifierCollection\" from \"relatedObject\": {0}", e.ToString());
                return null; 
            }

            IRowCollection bo = btmp as IRowCollection;

            if (bo == null)
            {
                this.Log.LogErr("Object returned for \"ModifierCollection\" business object does not implement IRowCollection");
                return null;
            }
            try
            {
                bo.GetRows(false);
                bo.DeleteRows();
            }
            catch (Exception e) 
            {
                this.Log.LogErr("Exception caught in ModifierCollection.AddObjectToOrder, when getting or deleting rows from BO collection: {0}", e.ToString());
                return null; 
            }
            string modifier = null;
            try 
            { 
                for (int i = 0; i < mCount; i++)
                {
                    modifier = mModifiers[i];
                    IRow row = bo.AddRow("Modifier");
                    row["modifieritemname"] = modifier;
                }
            }
            catch (Exception e) 
            {
                if (modifier == null)
                    modifier = "null-string";
                this.Log.LogErr("Exception caught in ModifierCollection.AddObjectToOrder, when adding a row to the BO collection or setting \"modifieritemname\" to \"{0}\": {1}", modifier, e.ToString());
                return null; 
            }
            mLastErr = ConversionErrorType.NoConversionError;
            err = mLastErr;
            return bo;
        }

        /// <summary>
        /// Not supported for modifier collections; always throws.
        /// </summary>
        public void RemoveObjectFromOrder()
        {
            throw new NotImplementedException("ModifierCollection.RemoveObjectFromOrder is not implemented");
        }

        /// <summary>
        /// This object holds no cached BO references; only the last conversion error is reset.
        /// </summary>
        /// <param name="bForwardCallToUpstreamObjects">True if the dump should be applied to all
        /// downstream shopping-cart objects, false if it should be applied only to this object.</param>
        public void DumpCachedBOReferences(bool bForwardCallToUpstreamObjects)
        {
            mLastErr = default(ConversionErrorType);
        }

        /// <summary>
        /// The conversion error in the last call.
        /// </summary>
        public ConversionErrorType LastConversionError
        {
            get { return mLastErr; }
        }
        #endregion

        #region ILoadFromBusinessObject and ISummarize Members
        public void LoadFromBusinessObject(object orderObj, object busObj, object parentObj, ITrackLoadProgress tracker, LoadedData ld)
        {
            IRowCollectionBase rows = (IRowCollectionBase)busObj;
            IRow[] rowSet = null;

            if (rows.IsGetAllRowsCollection)
                rowSet = rows.FindRows();
            else
                rowSet = rows.GetRows(false);

            mCount = rowSet.Length;
            mModifiers = new string[mCount];
            int nulls = 0;

            int idx = 0;
            for (int i = 0; i < mCount; i++)
            {
                object tmp = rowSet[i]["modifieritemname"];
                if ((tmp == null) || Convert.IsDBNull(tmp))
                    nulls++;
                else
                    mModifiers[idx++] = (string)tmp;
            }
            mCount -= nulls;
        }


        /// <summary>
        /// Produce a string dump of this object.
        /// </summary>
        /// <param name="indentCount">The number of space-characters to skip on each new line printed.</param>
        /// <returns>A string dumping the contents of this object.</returns>
        public virtual string GetSummary(int indentCount)
        {
            string indent = "";
            if (indentCount > 0)
                indent = string.Format("{0," + indentCount.ToString() + "}", "");
            StringBuilder sb = new StringBuilder();
            sb.Append(indent); sb.Append("ModifierCollection\n");
            sb.Append(indent); sb.Append("{\n");
            DumpMembers(sb, indent + "    ");
            sb.Append(indent); sb.Append("}\n");
            return sb.ToString();
        }

        protected virtual void DumpMembers(StringBuilder sb, string indent)
        {
            if (mCount < 1)
                return;

            for (int i = 0; i < mCount; i++)
            {
                if (mModifiers[i] == null)
                    sb.Append("null");
                else
                {
                    sb.Append("\"");
                    sb.Append(mModifiers[i]);
                    sb.Append("\"");
                }
                if (i == (mCount - 1))
                    sb.Append("\n");
                else
                    sb.Append(",\n");
            }
        }
        #endregion

        #region IConvertToROXObject Members

        public object ConvertToROXObject(ROX.Order order, object relatedObj, ROX.SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err)
        {
            ROX.ModifierSet newSet = null;
            err = ConversionErrorType.NoConversionError;

            try
            {
                if (check.ConversionCancelled)
                {
                    err = ConversionErrorType.ConversionCancelledError;
                    return null;
                }

                newSet = new ROX.ModifierSet();
                if (mROXLabel != null)
                {
                    newSet.Reference = mROXLabel;
                    return newSet;
                }

                if ((mModifiers != null) && (mCount > 0))
                {
                    int i;
                    newSet.Modifier = new string[mCount];
                    for (i = 0; i < mCount; i++)
                        newSet.Modifier[i] = mModifiers[i];
                }

                newSet.Label = sessionData.ModifierSets.GenerateLabel();
                mROXLabel = newSet.Label;
            }
            catch (Exception e)
            {
                this.Log.LogErr("Exception caught in ModifierCollection.ConvertToROXObject: {0}", e.ToString());
                err = ConversionErrorType.ERROR;
            }

            return newSet;
        }

        public void DumpROXLabels()
        {
            mROXLabel = null;
        }

        #endregion

        #region ILoadFromROXObject<ROX.ModifierSet> Members

        public void LoadFromROXObject(ROX.ModifierSet obj, ROX.Order order, ROX.SessionData sessionData, ITrackLoadProgress tracker)
        {
            mModifiers = null;
            mCount = 0;

            if ((obj.Modifier != null) && (obj.Modifier.Length > 0))
            {
                mModifiers = new string[obj.Modifier.Length];
                int i, idx = 0;
                for (i = 0; i < obj.Modifier.Length; i++)
                {
                    if (obj.Modifier[i] != null)
                        mModifiers[idx++] = obj.Modifier[i];
                }
                mCount = idx;

                if (mCount == 0)
                    mModifiers = null;
            }

            obj.RetailObject = this;
        }

        #endregion
    }

    /// <summary>
    /// An ROX loader for porting from ROX objects.
    /// </summary>
    public class ProductInfoROXLoader : IROXLoader
    {
        private LoggingHelper mLog;

        /// <summary>
        /// Get the number of ticks in a load of the current ROX object.
        /// </summary>
        /// <param name="roxObject">An orderitem or a product.  If the orderitem has a product,
        /// the product may or may not be resolved.</param>
        /// <param name="sessionData">An instance of the session data holder, for resolving
        /// references in ROX interface calls.</param>
        /// <returns>The number of ticks of progress in a LoadFromROX method invoked with the
        /// same two parameters values.</returns>
        public int LoadFromROXProgressTicks(object roxObject, ROX.SessionData sessionData)
        {
            ROX.Product rprod = GetROXProduct(roxObject, sessionData);
            if (rprod == null)
                return 0;

            rprod = rprod.Resolve(sessionData);
            if (rprod == null)
                return 0;

            if (rprod.RetailObject != null)
                return 0;

            int ticks = 1;  // Load of this object, plus all ticks loading children.
            if (rprod.Input != null)
                ticks += rprod.Input.Length;

            return ticks;
        }

        /// <summary>
        /// Create or recycle a ProductInfo object from an ROX object.
        /// </summary>
        /// <param name="order">An instance of an object supporting the Order ROX schema.  This could
        /// be null if there is no order object.</param>
        /// <param name="roxObject">An instance of an orderitem, or a product.  If the orderitem has
        /// a product, the product may or may not be resolved in the ROX tree.</param>
        /// <param name="sessionData">An instance of the session catalog, containing all objects with label references.</param>
        /// <param name="tracker">An instance of a tracker, passed on to the load of the product.</param> 
        /// <param name="hadError">This parameter is assigned true if any error is encountered.</param>
        /// <param name="throwException">Setting this value to true will cause all exceptions to be
        /// rethrown from this method instead of only being logged.</param>
        /// <returns>An instance of a ProductInfo object corresponding to the ROX object passed, or
        /// the object already loaded for that product.</returns>
        public object LoadFromROX(ROX.Order order, object roxObject, ROX.SessionData sessionData, ITrackLoadProgress tracker, out bool hadError, bool throwException = false)
        {
            try
            {
                hadError = false;
                ROX.Product rprod = GetROXProduct(roxObject, sessionData);
                if (rprod == null)
                    return null;

                rprod = rprod.Resolve(sessionData);
                if (rprod == null)
                    return null;

                if (rprod.RetailObject != null)
                    return rprod.RetailObject;

                ILoadFromROXObject<ROX.Product> ret;
                try
                {
                    ret = ProductInfo;
                    ret.LoadFromROXObject(rprod, order, sessionData, tracker);
                    return ret;
                }
                catch (Exception e)
                {
                    this.Log.LogErr("Exception from ProductInfo.LoadFromROXObjects while in ProductInfoROXLoader.LoadFromROX: {0}", e.ToString());
                    throw e;
                }
            }
            catch (Exception e)
            {
                hadError = true;
                this.Log.LogErr("Exception while loading a ProductInfo in ProductInfoROXLoader.LoadFromROX: {0}", e.ToString());
                if (throwException)
                    throw e;
            }
            return null;
        }

        internal ROX.Product GetROXProduct(object roxObject, ROX.SessionData sessionData)
        {
            ROX.Product retVal = null;

            if (roxObject == null)
            {
                if ((sessionData != null) && (sessionData.Session != null) && (sessionData.Session.ProductDefinitions != null) && (sessionData.Session.ProductDefinitions.Length > 0))
                    retVal = sessionData.Session.ProductDefinitions[0];
            }
            else if (roxObject is ROX.OrderedItem)
                retVal = ((ROX.OrderedItem)roxObject).Product;
            else if (roxObject is ROX.Product)
                retVal = (ROX.Product)roxObject;

            return retVal;
        }

        private LoggingHelper Log
        {
            get
            {
                if (mLog == null)
                {
                    mLog = new LoggingHelper("ProductInfoROXLoader");
                }
                return mLog;
            }
        }

        internal ILoadFromROXObject<ROX.Product> ProductInfo
        {
            get
            {
                if (mProductInfoForUnitTesting == null)
                    return new ProductInfo();
                return mProductInfoForUnitTesting;
            }
            set { mProductInfoForUnitTesting = value; }
        }

        private ILoadFromROXObject<ROX.Product> mProductInfoForUnitTesting;
    }
}
