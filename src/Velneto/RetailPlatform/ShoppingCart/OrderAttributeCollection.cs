/*
 * Keeps a list of order attributes, each with a name, a value and optional nested name/value
 * pairs, and writes them into an order business object during shopping cart conversion.
 * AddObjectToOrder rebuilds the order's OrderAttributeCollection child with one row per attribute
 * and a nested child collection for sub-attributes. It also caches the order and that child, so
 * RemoveObjectFromOrder can delete the child later. DumpCachedBOReferences clears that cache and
 * the last error. GetSummary renders the list as indented text.
 */
using System;
using System.Collections;
using System.Text;
using System.Collections.Generic;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.ShoppingCart
{
    [Serializable]
    public class OrderAttributeCollection : IOrderAttributeCollection, IConvertObject, ISummarize
    {
        /// <summary>
        /// These fields are not serialized, so after deserialization they are null or default until
        /// the next AddObjectToOrder.
        /// </summary>
        [NonSerialized]
        private IBusinessObj mLastBO;  //Last OrderAttributeCollection business object added
        [NonSerialized]
        private IBusinessObj mLastOrder; //Last BusinessObject that had the last OrderAttributeCollection BO added to
        [NonSerialized]
        private LoggingHelper mEventLog;
        [NonSerialized]
        private ConversionErrorType mLastErr;

        /// <summary>
        /// Insertion order is the order in which rows are written and summarized.
        /// </summary>
        protected List<OrderAttribute> mOrderAttributes = new List<OrderAttribute>();

        public OrderAttributeCollection()
        {
        }

        /// <summary>
        /// Checks the range itself so the exception message reports both the bad index and the
        /// element count.
        /// </summary>
        public OrderAttribute this[int index]
        {
            get
            {
                if ((index < 0) || (index >= mOrderAttributes.Count))
                    throw new ArgumentOutOfRangeException("index", "invalid index value " + index.ToString() + " passed to OrderAttributeCollection with " + mOrderAttributes.Count.ToString() + " elements");

                return mOrderAttributes[index];
            }
        }

        /// <summary>
        /// An existing element equal to the new one (by OrderAttribute's equality) is removed
        /// first, so the new one ends up last; List.Remove drops only the first match.
        /// </summary>
        public void AddOrderAttribute(String name, String value, Hashtable attributes)
        {
            OrderAttribute orderAttribute = new OrderAttribute(name, value, attributes);
            if (mOrderAttributes.Contains(orderAttribute))
                mOrderAttributes.Remove(orderAttribute);

            mOrderAttributes.Add(orderAttribute);
        }

        protected LoggingHelper Log
        {
            get
            {
                if (mEventLog == null)
                    mEventLog = new LoggingHelper("OrderAttributeCollection");
                return mEventLog;
            }
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside the quoted literals of the FindRows
        /// filter, e.g. O'Neil becomes O''Neil; null passes through and concatenates as empty.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            if (value == null)
                return null;
            return value.Replace("'", "''");
        }

        #region IConvertObject Members

        /// <summary>
        /// Adds an OrderAttributeCollection business object to the passed in order business object
        /// </summary>
        /// <param name="order">Order busines object to add OrderAttributeCollection business object to</param>
        /// <param name="relatedObject">The business object that the converted object will be saved in as a dependent object. Some types of converted object may
        /// only work with a specific type of related object. </param>
        /// <param name="check">Object to check whether to cancel conversion</param>
        /// <param name="err">Any error that may have occurred</param>
        /// <returns></returns>
        public IBusinessObj AddObjectToOrder(IBusinessObj order, IBusinessObj relatedObject, ICheckConversionCancellation check, out ConversionErrorType err)
        {
            if ((check != null) && (check.ConversionCancelled == true))
            {
                mLastErr = ConversionErrorType.kCancellationConversion;
                err = mLastErr;
                return null;
            }
            mLastBO = ((IRow)order).GetChild("OrderAttributeCollection", false);
            if (mLastBO == null)
                mLastBO = ((IRow)order).AddChild("OrderAttributeCollection");
            mLastOrder = order;
            // The error is set to kCCPConversion up front so every early return below reports
            // failure; only a full pass reaches the success assignment.
            mLastErr = ConversionErrorType.kCCPConversion;
            err = mLastErr;

            IRowCollection locrows = mLastBO as IRowCollection;

            if (locrows == null)
            {
                Log.LogErr("Object returned for \"OrderAttributeCollection\" business object does not implement IRowCollection");
                return null;
            }
            // Existing rows are deleted so repeated conversions rebuild the collection instead of
            // adding to it.
            if (locrows.RowCount > 0)
                locrows.DeleteRows();

            string attrNameValue = null;

            try
            {
                foreach (OrderAttribute orderAttribute in mOrderAttributes)
                {
                    IRow[] rows = locrows.FindRows("((AttributeName='" + EscapeFilterValue(orderAttribute.AttributeName) +
                                   "') and (AttributeValue='" + EscapeFilterValue(orderAttribute.AttributeValue) + "'))");
                    if (rows.Length > 0)
                        locrows.DeleteRow(0);

                    IRow locrow = locrows.AddRow();
                    // Kept so the catch block can log which attribute was being written.
                    attrNameValue = orderAttribute.AttributeName;
                    locrow["AttributeName"] = orderAttribute.AttributeName;
                    locrow["AttributeValue"] = orderAttribute.AttributeValue;

                    IRowCollection nestedattr = null;
                    // Sub-attributes go into a child OrderAttributeCollection of the new row, one
                    // row per key, with the key as AttributeName.
                    if (orderAttribute.OrderAttributes != null && orderAttribute.OrderAttributes.Count > 0)
                    {
                        if (locrow.ChildCount > 0)
                            locrow.DeleteChildren();
                        nestedattr = locrow.AddChild("OrderAttributeCollection") as IRowCollection;
                        foreach (string key in orderAttribute.OrderAttributes.Keys)
                        {
                            IRow nestedrow = nestedattr.AddRow();
                            nestedrow["AttributeName"] = key;
                            nestedrow["AttributeValue"] = orderAttribute.OrderAttributes[key];
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // On any exception the method returns null with err still kCCPConversion, and rows
                // already added stay in the collection.
                if (attrNameValue == null)
                    attrNameValue = "null-string";
                Log.LogErr("Exception caught in OrderAttributeCollection.AddObjectToOrder, when adding a row to the BO collection or setting \"AttributeName\" to \"{0}\": {1}", attrNameValue, ex.ToString());
                return null;
            }

            mLastErr = ConversionErrorType.kSuccessConversion;
            err = mLastErr;
            // Returns the child row collection, not the order.
            return locrows;
        }

        /// <summary>
        /// Dumps previously saved references to BusinessObjects and prepares for calls to LoadFromBusinessObject() and/or  ConvertObjectToBusinessObject()
        /// called during shopping cart conversion. All IConvertBO objects must cache BO object references they may need during conversion.
        /// 
        /// </summary>
        public void DumpCachedBOReferences(bool bForwardCallToUpstreamObjects)
        {
            // The forwarding flag is not used; clearing also resets the last error to
            // kNoConversion.
            mLastBO = null;
            mLastOrder = null;
            mLastErr = ConversionErrorType.kNoConversion;
        }

        /// <summary>
        /// Specifies the success of the conversion, through the ConversionErrorType.
        /// 
        /// </summary>
        public ConversionErrorType LastConversionError
        {
            get
            {
                return mLastErr;
            }
        }

        /// <summary>
        /// Removes an OrderAttributeCollection object from the Order object.
        /// </summary>
        public void RemoveObjectFromOrder()
        {
            try
            {
                // Without a prior AddObjectToOrder only the cache is cleared; if DeleteChild
                // throws, the exception is logged and the cache is left as it was.
                if (mLastOrder != null)
                    ((IRow)mLastOrder).DeleteChild("OrderAttributeCollection");
                DumpCachedBOReferences(true);
            }
            catch (Exception ex)
            {
                Log.LogErr("Exception in OrderAttributeCollection.RemoveObjectFromOrder: {0}", ex.ToString());
            }
        }

        public void LoadFromBusinessObject(object orderObj, object busObj, object parentObj, ITrackLoadProgress tracker, LoadedData ld)
        {
            //DO NOTHING
        }
        #endregion

        #region ISummarize Members

        public virtual string GetSummary(int indentCount)
        {
            string indentString = "";
            // The composite format "{0,N}" right-aligns an empty string in N characters, which
            // yields N spaces; indentCount 4 gives four spaces, and zero or negative counts give
            // no indent.
            if (indentCount > 0)
                indentString = String.Format("{0," + indentCount.ToString() + "}", "");

            StringBuilder sb = new StringBuilder();
            sb.Append(indentString);
            sb.Append("OrderAttributeCollection\n");
            sb.Append(indentString);
            sb.Append("{\n");
            // Members are indented four spaces deeper than the braces around them.
            DumpMembers(sb, indentString + "    ");
            sb.Append(indentString);
            sb.Append("}\n");

            return sb.ToString();
        }

        protected virtual void DumpMembers(StringBuilder sb, string indent)
        {
            foreach (OrderAttribute orderAttribute in mOrderAttributes)
            {
                if (orderAttribute == null)
                {
                    sb.Append("null");
                }
                else
                {
                    // Each attribute receives the indent width as its own indentCount; a null
                    // element writes "null" with no line break.
                    sb.Append(((ISummarize)orderAttribute).GetSummary(indent.Length));
                }
            }
        }
        #endregion
    }
}
