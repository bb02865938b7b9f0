using System;
using System.Collections;
using System.Collections.Generic;
using BusinessObjects = Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using System.Text;

namespace Velneto.RetailPlatform.ShoppingCart
{
    /// <summary>
    /// An abstract collection of <see cref="ComplexProductAttribute"/> objects.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Derived classes define which attribute names belong to the collection and which kind of
    ///   <see cref="ComplexProductAttribute"/> is created for each of them.
    /// </para>
    /// </remarks>
    [Serializable] // C#-specific; not compatible with COM
    public abstract class ComplexProductAttributeCollection :
        IComplexProductAttributeCollection,
        IEnumerable<ComplexProductAttribute>,
        IConvertObject,
        IConvertToROXObject,
        ILoadFromROXObject<ROX.AttributeListList>,
        ILoadFromBusinessObject,
        ISummarize
    {
        /// <summary>
        /// Gets a list of strings of the attribute names that can be loaded into member ComplexProductAttribute collection items.
        /// </summary>
        public abstract List<string> PotentialAttrNameList { get; }

        /// <summary>
        /// Gets the string name of the complex collection.
        /// </summary>
        /// <remarks>Set in the constructor.</remarks>
        protected string NameOfComplexCollection {get; set;}
        /// <summary>
        /// Gets the string name of the complex.
        /// </summary>
        /// <remarks>Set in the constructor.</remarks>
        protected string NameOfComplex {get; set;}

        /// <summary>
        /// Creates a new ComplexProductAttribute of the appropriate type for the collection.
        /// </summary>
        /// <value>The create new ComplexProductAttribute function member.</value>
        /// <remarks>The main use is to allow changing behvior in derived classes.</remarks>
        protected abstract Func<ComplexProductAttribute> CreateNewComplexProductAttributeFunc {get;}

        /// <summary>
        /// Creates an object with an empty "NameOfComplexCollection"
        /// </summary>
        public ComplexProductAttributeCollection() : this("") { }
        /// <summary>
        /// Creates an object with the specified string as the "NameOfComplexCollection" and an empty "NameOfComplex"
        /// </summary>
        /// <param name="nameOfComplexCollection"></param>
        public ComplexProductAttributeCollection(string nameOfComplexCollection) : this(nameOfComplexCollection, "") { }

        /// <summary>
        /// List of complex product attributes held by the collection.
        /// </summary>
        protected List<ComplexProductAttribute> mComplexProductAttributes = new List<ComplexProductAttribute>();
        /// <summary>
        /// Creates an object with the specified strings as the "NameOfComplexCollection" and "NameOfComplex"
        /// </summary>
        /// <param name="nameOfComplexCollection"></param>
		/// <param name="nameOfComplex"></param>
        public ComplexProductAttributeCollection(string nameOfComplexCollection, string nameOfComplex)
		{
			this.NameOfComplexCollection = nameOfComplexCollection;
			this.NameOfComplex = nameOfComplex;
        }

        /// <summary>
        /// The key function for conversion from a business object in the database to one of these <see cref="ComplexProductAttributeCollection"/>  objects.
        /// </summary>
        /// <param name="orderObj">The order object.</param>
        /// <param name="busObj">The business object to load from.</param>
        /// <param name="tracker">A load progress tracker</param>
        /// <param name="ld">The loaded data manager</param>
        /// <param name="instantiateAction">The delegate that returns a new collection instance when no load type is configured</param>
        /// <param name="properName">The proper name of the class calling this to use in error messages</param>
        /// <returns>
        /// The loaded collection instance.
        /// </returns>
        /// <exception cref="Exception"> when the name function called against the busness object returns a null or empty string.</exception>
        /// <exception cref="Exception">when the type for object to be created as indicates by entry in the config file can't be instantiated from that entry.</exception>
        public static object Load(object orderObj, object busObj, ITrackLoadProgress tracker, LoadedData ld, Func<ILoadFromBusinessObject> instantiateAction, string properName)
        {
            string busID = ((BusinessObjects.IBusinessObj)busObj).Name; // Name property
            if (busID == null || busID.Length == 0) {
                throw new Exception("Name function called against business object passed to ComplexProductAttributeCollection.Load for " + properName + " returned null or empty string");
            }
            string complexProductAttributeCollectionDerivativeTypeName = Config.Cfg.GetString("ShoppingCartConversion\\LoadTypes",
                                                                                              busID,
                                                                                              null); // default value null => no name type found (default to this type)
            // If the load type in the config file is  null or empty, the object is created by the delegate passed in.
            // If the load type in the config file is present, it names the type of the object to be created.

            ILoadFromBusinessObject r = null;

            if (complexProductAttributeCollectionDerivativeTypeName == null || complexProductAttributeCollectionDerivativeTypeName.Length == 0) {
                r = instantiateAction();
            } else {
                Type t = Type.GetType(complexProductAttributeCollectionDerivativeTypeName);
                if (t == null) {
                    throw new Exception("While in ComplexProductAttributeCollection.Load for " + properName +
                                        " , System.Type.GetType(\"" + complexProductAttributeCollectionDerivativeTypeName +
                                        "\") returned null (bus. obj. factory ID = \"" + busID + "\")");
                }

                object rAsObj = Activator.CreateInstance(t);
                if (rAsObj == null) {
                    throw new Exception("While in ComplexProductAttributeCollection.Load for " + properName +
                                        " , System.Activator.CreateInstance failed for \"" + complexProductAttributeCollectionDerivativeTypeName +
                                        "\" (bus. obj. factory ID = \"" + busID + "\")");
                }

                r = (ILoadFromBusinessObject)rAsObj;  // intentional cast exception for bad config setting
            }


            // Every ILoadFromBusinessObject object implements LoadFromBusinessObject

            r.LoadFromBusinessObject(orderObj, busObj, null, tracker, ld);

            return r;  // The master derived class object instance

        }

        /// <summary>
        /// Loads the various class members from the given BO row.
        /// </summary>
        /// <param name="orderObj">The order obj.</param>
        /// <param name="busObj">A business object of <see cref="BusinessObjects.IRowCollectionBase"/> type.</param>
        /// <param name="parentObj">The parent obj.</param>
        /// <param name="tracker">The tracker.</param>
        /// <param name="ld">The loaded data.</param>
        public void LoadFromBusinessObject(object orderObj, object busObj, object parentObj, ITrackLoadProgress tracker, LoadedData ld)
        {
            try {
                BusinessObjects.IRowCollectionBase ri = (BusinessObjects.IRowCollectionBase)busObj;
                BusinessObjects.IRow[] rows = null;
                if (ri.IsGetAllRowsCollection) {
                    rows = ri.FindRows();
                } else {
                    rows = ri.GetRows(false); // This collection does not own the rows
                }

                for (int i = 0; i < rows.Length; i++) {
                    BusinessObjects.IRow r = rows[i];
                    object attrNameObj = r[ComplexProductAttribute.AttrNameDBFieldName];
                    if (attrNameObj != null && attrNameObj is string && ThisIsMyKindOfComplexRow(attrNameObj.ToString(), PotentialAttrNameList)) {
                        object cpaObj = ComplexProductAttribute.Load(orderObj, rows[i], ri, tracker, ld, CreateNewComplexProductAttributeFunc, NameOfComplex);
                        if (cpaObj != null) {
                            AddComplexProductAttribute((ComplexProductAttribute)cpaObj);
                        }
                    }
                }
            } catch(Exception e) {
                Log.LogErr("Exception caught in ComplexProductAttributeCollection.LoadFromBusinessObject for {0} : {1}", NameOfComplexCollection, e.ToString());
            }
        }
		#region Collection Wrapper
		/// <summary>
		/// Gets the count.
		/// </summary>
		/// <value>The count.</value>
        public int Count {get {return mComplexProductAttributes.Count;}}
        /// <summary>
        /// Returns the ComplexProductAttribute at index .
        /// </summary>
        /// <param name="index">Array index.</param>
        /// <returns>Desired <see cref="ComplexProductAttribute"/> object.</returns>
        /// <exception cref="ArgumentOutOfRangeException">index is less than 0 or greater than or equal to number of <see cref="ComplexProductAttribute"/> objects.</exception>
        public ComplexProductAttribute this[int index]
        {
            get 
            {
                if (index < 0 || index >= mComplexProductAttributes.Count) {
                    throw new ArgumentOutOfRangeException("index", "invalid index value " + index.ToString() + " passed to ComplexProductAttributeCollection["
                                                                 + "] for " + NameOfComplexCollection + " with " + mComplexProductAttributes.Count + " elements");
                }
                return mComplexProductAttributes[index];
            }
        }

        /// <summary>
        /// Finds the index of the desired complex product attribute.
        /// </summary>
        /// <param name="complexProductAttributeAttrValueToFind">The complex product attribute attribute value to find.</param>
        /// <returns>The index or -1 if not found.</returns>
        /// <exception cref="ArgumentNullException">complexProductAttributeAttrValueToFind is null.</exception>
        public int FindComplexProductAttribute(object complexProductAttributeAttrValueToFind)
        {
            if (complexProductAttributeAttrValueToFind == null) {
                throw new ArgumentNullException("complexProductAttributeAttrValueToFind", "You cannot specify null for the complexProductAttributeAttrValueToFind passed to ComplexProductAttributeCollection.FindComplexProductAttribute for " + NameOfComplexCollection);
            }
            for(int i=0; i< mComplexProductAttributes.Count; i++) {
                if (mComplexProductAttributes[i].AttrValueMatches(complexProductAttributeAttrValueToFind)) {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Adds the complex product attribute. No actions are performed if the complex is already in the collection.
        /// </summary>
        /// <param name="newComplexProductAttribute">New complex product attribute.</param>
        /// <returns>True if the complex product attribute was added.</returns>
        /// <exception cref="ArgumentNullException">newComplexProductAttribute is null.</exception>
        public virtual bool AddComplexProductAttribute(ComplexProductAttribute newComplexProductAttribute)
        {
            if (newComplexProductAttribute == null) {
                throw new ArgumentNullException("newComplexProductAttribute", "You cannot pass null to ComplexProductAttributeCollection.AddComplexProductAttribute for " + NameOfComplexCollection);
            }
            if (FindComplexProductAttribute(newComplexProductAttribute.GetAttrValue()) != -1) {
                return false;  // it is already in the list
            }
            mComplexProductAttributes.Add(newComplexProductAttribute);
            return true;
        }

        /// <summary>
        /// Removes the complex product attribute.
        /// </summary>
        /// <param name="complexProductAttributeToRemove">The complex product attribute to remove.</param>
        /// <returns>
        /// True if it was removed, false if it was not found.
        /// </returns>
        /// <exception cref="ArgumentNullException">complexProductAttributeToRemove is null.</exception>
        public bool RemoveComplexProductAttribute(ComplexProductAttribute complexProductAttributeToRemove)
        {
            if (complexProductAttributeToRemove == null) {
                throw new ArgumentNullException("complexProductAttributeToRemove", "You cannot pass null to "
                                                                                 + "ComplexProductAttributeCollection.RemoveComplexProductAttribute for " + NameOfComplexCollection);
            }
            int i = FindComplexProductAttribute(complexProductAttributeToRemove.GetAttrValue());   
            if (i < 0) {
                return false;  // no harm done
            }
            mComplexProductAttributes.RemoveAt(i);
            return true;
        }

        /// <summary>
        /// Clears the collection.
        /// </summary>
        public void Clear()
        {
            mComplexProductAttributes.Clear();
        }
        #endregion

        /// <summary>
        /// The reusable logging object.
        /// </summary>
        [NonSerialized]
        private Velneto.RetailPlatform.Logging.LoggingHelper mEventLog;
        /// <summary>
        /// The last conversion error.
        /// </summary>
        [NonSerialized]
        private ConversionErrorType mLastErr;
        /// <summary>
        /// Gets the reusable logging object.
        /// </summary>
        protected Velneto.RetailPlatform.Logging.LoggingHelper Log 
        {get {
            if (mEventLog == null) {
                mEventLog = new Logging.LoggingHelper(NameOfComplexCollection);
            }
            return mEventLog;
        }}

        /// <summary>
        /// Function used to test if the attribute name passed in is for one of this owner's complex product attributes 
        /// </summary>
        /// <param name="valueOfAttrName">The value attribute name.</param>
        /// <param name="potentialAttrNames">The attribute names that belong to this collection.</param>
        /// <returns>True if the attribute name is one we're looking for, False if not</returns>
        protected bool ThisIsMyKindOfComplexRow(string valueOfAttrName, List<string> potentialAttrNames)
        {
            if (potentialAttrNames == null) {
                return false;
            }
            foreach (string p in potentialAttrNames) {
                if (String.Compare(p, valueOfAttrName, true) == 0) {
                    return true;
                }
            }
            return false;
        }

        #region IConvertObject Members

        /// <summary>
        /// Adds each <see cref="ComplexProductAttribute"/> object to the order's business objects.
        /// </summary>
        /// <param name="order">The order business object.</param>
        /// <param name="relatedObject">A <see cref="BusinessObjects.IRow "/>.</param>
        /// <param name="check">The conversion cancelled checker.</param>
        /// <param name="err">Conversion error if any.</param>
        /// <returns><see cref="BusinessObjects.IRowCollection"/> used in the process on success, null on failure.</returns>
        public virtual BusinessObjects.IBusinessObj AddObjectToOrder(BusinessObjects.IBusinessObj order, BusinessObjects.IBusinessObj relatedObject, ICheckConversionCancellation check, out ConversionErrorType err)
        {
            if (check.ConversionCancelled) {
                mLastErr = ConversionErrorType.Cancellation;
                err = mLastErr;
                return null;
            } else {
                mLastErr = ConversionErrorType.Exception;
                err = mLastErr;
            }

            if (relatedObject == null) {
                Log.LogErr("ComplexProductAttributeCollection.AddObjectToOrder for "+NameOfComplexCollection+" requires a non-null \"relatedObject\"");
                return null;
            }

            BusinessObjects.IRow r = relatedObject as BusinessObjects.IRow;
            if (r == null) {
                Log.LogErr("ComplexProductAttributeCollection.AddObjectToOrder cwas passed a \"relatedObject\" that does not implement IRow");
                return null;
            }
            

            object rcb = null;
            try {
                rcb = r.GetChild("ProductAttributeCollection", true);
            } catch(Exception e) {
                Log.LogErr("Exception caught in ComplexProductAttributeCollection.AddObjectToOrder for "+NameOfComplexCollection+" when getting \"ProductAttributeCollection\" from \"relatedObject\": {0}", e.ToString());
                return null;
            }
            BusinessObjects.IRowCollection rc = rcb as BusinessObjects.IRowCollection;
            if (rc == null) {
                Log.LogErr("Object returned for \"ProductAttributeCollection\" business object does not implement IRowCollection");  // No ID returned
                return null;
            }

            ComplexProductAttribute c = null;
            int i;
            try {
                for(i=0; i< mComplexProductAttributes.Count; i++) {

                    c = mComplexProductAttributes[i];
                    c.AddObjectToOrder(order, rc, check, out err);
                    if (err == ConversionErrorType.Cancellation) {
                        mLastErr = err;
                        return null;
                    }
                    if (err != ConversionErrorType.Success) {
				        Log.LogErr("The ComplexProductAttribute with identifier = \"{0}\" failed to add itself to the business object database", 
                                      c.GetAttrValue() == null ? "null" : c.GetAttrValue().ToString());
				        mLastErr = err;
				        return null;
                    }
                }
            } catch(Exception e) {
                mLastErr = ConversionErrorType.Exception;
                err = mLastErr;
                if (c == null) {
                    Log.LogErr("Exception caught in ComplexProductAttributeCollection.AddObjectToOrder for "+NameOfComplexCollection+" , when adding a ComplexProductAttribute to the BO collection: {0}", e.ToString());
                } else {
                    Log.LogErr("Exception caught in ComplexProductAttributeCollection.AddObjectToOrder for "+NameOfComplexCollection+" , when adding the ComplexProductAttribute with identifier = \"{0}\" to the BO collection: {1}", 
                                  c.GetAttrValue() == null ? "null" : c.GetAttrValue().ToString(), 
                                  e.ToString());
                }
                return null;
            }

            mLastErr = ConversionErrorType.Success;
            err = mLastErr;
            return (BusinessObjects.IBusinessObj)rc;
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        /// <exception cref="NotImplementedException">Every time.</exception>
        public void RemoveObjectFromOrder()
        {
            throw new NotImplementedException(NameOfComplexCollection+" does not implement IConvertObject.RemoveObjectFromOrder");
        }

        /// <summary>
        /// Dump any cached references to objects in the passed in business object data space.
        /// </summary>
        /// <param name="bForwardCallToUpstreamObjects">If true then forwards call to upstream complex product attribute
        ///  objects, otherwise it does not.</param>
        public void DumpCachedBOReferences(bool bForwardCallToUpstreamObjects)
        {
            mLastErr = ConversionErrorType.None;
            if (bForwardCallToUpstreamObjects) {
                for (int i = 0; i < mComplexProductAttributes.Count; i++) {
                    mComplexProductAttributes[i].DumpCachedBOReferences(true);
                }
            }
        }
        //
        // Summary:
        //     Return any ConversionErrorType that may have occured during the last call
        //     to AddObjectToOrder or DumpCachedBOReferences.
        //
        /// <summary>
        /// Gets the last conversion error.
        /// </summary>
        /// <value>The last conversion error.</value>
        public ConversionErrorType LastConversionError {get { return mLastErr; } }


        #endregion
        
        #region IConvertToROXObject Members

        /// <summary>
        /// Each item added to the collection calls its <see cref="ConvertToROXObject"/>.
        /// </summary>
        /// <param name="order">Robust Object Order.</param>
        /// <param name="relatedObj">Not used.</param>
        /// <param name="sessionData">Robust Object SessionData.</param>
        /// <param name="check">Object implements <see cref="ICheckConversionCancellation"/> to cancel any actions.</param>
        /// <param name="err">Result of the call.</param>
        /// <returns>On success returns an AttributeListList object containing each AttributeList object in the collection.</returns>
        public object ConvertToROXObject(ROX.Order order, object relatedObj, ROX.SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err)
        {
            ROX.AttributeListList attrListList = null;
            err = ConversionErrorType.Success;

            try {
                if (check.ConversionCancelled) {
                    err= ConversionErrorType.Cancellation;
                    return null;
                }

                if (Count == 0) {
                    return null;
                }

                attrListList = new ROX.AttributeListList();
                attrListList.AttributeList = new ROX.AttributeList[Count];
                    
                int i;
                IConvertToROXObject convertedChild;
                for(i=0; i<Count; i++) {
                    convertedChild = this[i];
                    if (convertedChild == null) {
                        Log.LogWarn("ComplexProductAttributeCollection.ConvertToROXObject for "+NameOfComplexCollection+" is returning a partially defined ROX.AttributeListList, because a ComplexProductAttribute did not support the IConvertToROXObject interface");
                        break;  // Would only occur due to "bad programming"
                    }
                    err = ConversionErrorType.None;
                    attrListList.Add((ROX.AttributeList)convertedChild.ConvertToROXObject(order, null, sessionData, check, out err)); // null -> relatedObj is not used
                    if (err == ConversionErrorType.Cancellation) {
                        Log.LogWarn("ComplexProductAttributeCollection.ConvertToROXObject for "+NameOfComplexCollection+"  is returning a partially defined ROX.AttributeListList, because the operation was canceled");
                        break;
                    }
                    if (err != ConversionErrorType.Success) {
                        Log.LogErr("ComplexProductAttributeCollection.ConvertToROXObject for "+NameOfComplexCollection+" failed, because the conversion of a ComplexProductAttribute failed");
                        err = ConversionErrorType.Exception;
                        break; // "return failure" (when details were already logged)
                    }
                }

            } catch (Exception e) {
                Log.LogErr("Exception caught in ComplexProductAttributeCollection.ConvertToROXObject for {0}: {1}", NameOfComplexCollection, e.ToString());
                err = ConversionErrorType.Exception;
            }
            return attrListList;
        }
        #region IDumpableROXLabels implementation
        public void DumpROXLabels()
        {
            if (mComplexProductAttributes != null) {
                IConvertToROXObject child;
                foreach (ComplexProductAttribute cpa in mComplexProductAttributes) {
                    child = cpa;
                    if (child != null) {
                        child.DumpROXLabels(); // delegate
                    }
                }
            }
        }
        #endregion IDumpableROXLabels implementation
        #endregion

        #region ILoadFromROXObject<ROX.AttributeListList> Members

        /// <summary>
        /// ROX Load for <see cref="ComplexProductAttributeCollection"/>  objects.
        /// </summary>
        /// <param name="obj">A ROX.AttributeListList.</param>
        /// <param name="order">ROX.Order.</param>
        /// <param name="sessionData">ROX.SessionData.</param>
        /// <param name="tracker">Impact on user interface.</param>
        /// <exception cref="Exception">on error.</exception>
        public void LoadFromROXObject(ROX.AttributeListList obj, ROX.Order order, ROX.SessionData sessionData, ITrackLoadProgress tracker)
        {
            // 1) Call AttributeList.Resolve 
            // 2) Add the already loaded RetailObject, or
            //    create a new default entity and delegate to its LoadFromROXObject
            foreach (ROX.AttributeList al in obj.AttributeList)
            {
                ROX.AttributeList resolvedAttrList = al.Resolve(sessionData);
                if (resolvedAttrList != null) {
                    if (resolvedAttrList.RetailObject != null) {
                        AddComplexProductAttribute((ComplexProductAttribute)resolvedAttrList.RetailObject);
                    } else {
                        ILoadFromROXObject<ROX.AttributeList> cpa = CreateNewComplexProductAttributeFunc.Invoke();
                        cpa.LoadFromROXObject(resolvedAttrList, order, sessionData, tracker);
                        AddComplexProductAttribute((ComplexProductAttribute)cpa);
                    }
                }
            }
        }

        #endregion


        #region ISummarize implementation
        /// <summary>
        /// Summarises the given ComplexProductAttributeCollection.
        /// </summary>
        /// <param name="indentCount">Number of chars to indent each line.</param>
        /// <returns><see cref="System.String"/> containing the summary.</returns>
        public virtual string GetSummary(int indentCount)
        {
            string indent = "";
            if (indentCount > 0) {
                indent = String.Format("{0," + indentCount.ToString() + "}", "");
            }
            StringBuilder sb = new StringBuilder();

            sb.Append(indent);
            sb.Append(NameOfComplexCollection + "\n");

            sb.Append(indent);
            sb.Append("{\n");

            DumpMembers(sb, indent + "    ");

            sb.Append(indent);
            sb.Append("}\n");

            return sb.ToString();
        }


        /// <summary>
        /// Dumps the members of the ComplexProductAttributeCollection to the given string.
        /// </summary>
        /// <param name="sb">String to dump to.</param>
        /// <param name="indent">Indent to use.</param>
        protected virtual void DumpMembers(System.Text.StringBuilder sb, string indent)
        {
            if(mComplexProductAttributes.Count < 1) {
                return;
            }
            for (int i = 0; i < mComplexProductAttributes.Count; i++) {
                sb.Append(((ISummarize)mComplexProductAttributes[i]).GetSummary(indent.Length));
                if (i != mComplexProductAttributes.Count - 1) {
                    sb.Append("\n");
                }
            }
        }
        #endregion
        private class MyNonGenericEnumerator : System.Collections.IEnumerator
        {
            private List<ComplexProductAttribute> mComplexProductAttrs;
            private string mNameOfComplexCollection;
            public MyNonGenericEnumerator(List<ComplexProductAttribute> ComplexProductAttributes, string nameOfComplexCollection)
            {
                mComplexProductAttrs = ComplexProductAttributes;
                mNameOfComplexCollection = string.IsNullOrEmpty(nameOfComplexCollection) ? "" : nameOfComplexCollection;
            }
         
            private int mCurrIndex = -1;
            public void Reset() {
                mCurrIndex = -1;
            }
            public object Current
            {
                get
                {
                    if (mCurrIndex < 0) {
                        throw new System.InvalidOperationException("ComplexProductColletion.Enumerator for " + mNameOfComplexCollection + " : You must call MoveNext before retrieving the Current element of an enumerator for the first time (or the first time after a Reset)");
                    }
                    if (mComplexProductAttrs == null) {
                        throw new System.InvalidOperationException("ComplexProductColletion.Enumerator for " + mNameOfComplexCollection+" : The enumerator has been advanced beyond the end of the collection, because the collection is empty");
                    }
                    if (mCurrIndex >= mComplexProductAttrs.Count || mComplexProductAttrs[mCurrIndex] == null) {
                        throw new System.InvalidOperationException("ComplexProductColletion.Enumerator for " + mNameOfComplexCollection+" : The enumerator has been advanced beyond the end of the collection -- this can happen if elements are removed from the collection during enumeration.");
                    }
                    return mComplexProductAttrs[mCurrIndex];
                }
            }
            public bool MoveNext()
            {
		        mCurrIndex += 1;
                if (mComplexProductAttrs == null) {
                    return false;  // It was empty to begin with
                }
                if (mCurrIndex >= mComplexProductAttrs.Count || mComplexProductAttrs[mCurrIndex] == null) {
                    return false;  // Past the end
                }
                return true;  // Success
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return (System.Collections.IEnumerator)(new MyNonGenericEnumerator(mComplexProductAttributes, NameOfComplexCollection));
        }

        IEnumerator<ComplexProductAttribute> IEnumerable<ComplexProductAttribute>.GetEnumerator()
        {
            return (IEnumerator<ComplexProductAttribute>)mComplexProductAttributes.GetEnumerator();
        }
    }

}
