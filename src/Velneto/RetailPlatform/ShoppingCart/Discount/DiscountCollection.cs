/*
 * Keeps an ordered list of discounts whose names are unique when compared without regard to case,
 * and ties them to a cart and to the order's stored data. AddDiscount and InsertDiscount refuse a
 * second discount with an existing name, removal first takes the discount's charges out of the
 * cart, and UpdateCharges rebuilds every charge. AddObjectToOrder writes each discount into the
 * order's OrderAttributeCollection and records the outcome in mLastErr, which LastConversionError
 * exposes. LoadFromBusinessObject reads matching attribute rows back into discounts, and
 * GetSummary renders them as indented text.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace Velneto.RetailPlatform.ShoppingCart.Discount
{
    /// <summary>
    /// implements IDiscountCollection
    /// </summary>
    [Serializable]
    public class DiscountCollection : IDiscountCollection, IEnumerable<IDiscount2>, IConvertObject, ILoadFromBusinessObject, ISummarize
    {
        /// <summary>
        /// Not serialized, so it is null after deserialization; the Log getter recreates it on
        /// first use.
        /// </summary>
        [NonSerialized]
        private LoggingHelper mEventLog;
        /// <summary>
        /// Not serialized, so after deserialization it holds the enum's default value until a
        /// conversion or DumpCachedBOReferences sets it.
        /// </summary>
        [NonSerialized]
        private ConversionErrorType mLastErr;
        /// <summary>
        /// Order is kept as added or inserted. Name uniqueness is enforced only through AddDiscount
        /// and InsertDiscount, which loading also goes through.
        /// </summary>
        private List<IDiscount2> mDiscounts = new List<IDiscount2>();


        /// <summary>
        /// constructor
        /// </summary>
        public DiscountCollection()
        {
        }


        /// <summary>
        /// gets count of discounts
        /// </summary>
        public int Count =>
                   mDiscounts.Count;


        /// <summary>
        /// gets discount for given index
        /// </summary>
        public IDiscount2 this[int index] =>
                   mDiscounts[index];


        /// <summary>
        /// finds discount with given name and returns its index, or -1 if not found
        /// </summary>
        public int FindDiscount(string discountName)
        {
            // Linear scan that returns the first match; the ignore-case compare makes "Summer" and
            // "SUMMER" the same name. A null name only matches a discount whose Name is also null.
            for (int i = 0; i < mDiscounts.Count; i++)
            {
                var discount = mDiscounts[i];
                if (String.Compare(discount.Name, discountName, true) == 0)
                    return i;
            }

            // -1 is the sentinel that AddDiscount, InsertDiscount and both remove methods test
            // for.
            return -1;
        }


        /// <summary>
        /// adds discount to the collection if such a Discount doesn't already exist
        /// </summary>
        public bool AddDiscount(IDiscount2 newDiscount)
        {
            if (newDiscount == null)
                throw new ArgumentNullException("newDiscount", "You cannot pass null to DiscountCollection.AddDiscount");
            // A duplicate name is reported by returning false, not by throwing, and the discount
            // already stored is kept.
            if (FindDiscount(newDiscount.Name) != -1)
                //not unique
                return false;
            mDiscounts.Add(newDiscount);
            return true;
        }



        /// <summary>
        /// inserts discount into collection
        /// </summary>
        public bool InsertDiscount(int index, IDiscount2 newDiscount)
        {
            if (newDiscount == null)
                throw new ArgumentNullException("newDiscount", "You cannot pass null to DiscountCollection.InsertDiscount");

            if (FindDiscount(newDiscount.Name) != -1)
                //not unique
                return false;


            // The uniqueness check runs first, so a duplicate returns false even for a bad index;
            // otherwise List.Insert throws for index < 0 or > Count, and index == Count appends.
            mDiscounts.Insert(index, newDiscount);
            return true;
        }



        /// <summary>
        /// removes the Discount with the given Discount's name from collection, if there is one
        /// </summary>
        public bool RemoveDiscount(IDiscount2 DiscountToRemove, IShoppingCart6 cart)
        {
            if (DiscountToRemove == null)
                throw new ArgumentNullException("DiscountToRemove", "You cannot pass null to DiscountCollection.RemoveDiscount");
            // Matching is by name, not by reference, so a different object with the same name
            // removes the stored discount.
            int index = FindDiscount(DiscountToRemove.Name);

            if (index < 0)
                return false;


            // With a null cart the discount leaves the list but its charges stay in the cart.
            if (cart != null)
            {
                // Charges are removed through the stored instance, not through the argument.
                var discount = mDiscounts[index];
                discount?.RemoveCharges(cart);
            }

            // Removal comes after RemoveCharges, so if that call throws, the discount stays in the
            // list.
            mDiscounts.RemoveAt(index);
            return true;
        }

        /// <summary>
        /// Same as RemoveDiscount but keyed by name; an unknown name returns false without touching
        /// the cart.
        /// </summary>
        public bool RemoveDiscountByName(string discountName, IShoppingCart6 cart)
        {
            int index = FindDiscount(discountName);

            if (index < 0)
                return false;


            if (cart != null)
            {
                var discount = mDiscounts[index];
                discount?.RemoveCharges(cart);
            }

            mDiscounts.RemoveAt(index);
            return true;
        }


        /// <summary>
        /// Updates Charge items for these discounts
        /// </summary>
        public void UpdateCharges(IShoppingCart6 cart)
        {
            // A null cart makes this a no-op. Otherwise every discount's charges are removed in
            // one pass before any are added back in a second pass.
            if (cart == null)
                return;

            //first, remove any old charges
            foreach (var discount in mDiscounts)
                discount.RemoveCharges(cart);

            //then, add them back in
            foreach (var discount in mDiscounts)
                discount.AddCharges(cart);
        }


        /// <summary>
        /// get discounts in an array
        /// </summary>
        public IDiscount2[] GetArray() =>
                            mDiscounts.ToArray();


        /// <summary>
        /// get discounts in a list
        /// </summary>
        public List<IDiscount2> GetList() =>
                                new List<IDiscount2>(mDiscounts);

        /// <summary>
        /// Enumerates the live list, so adding or removing discounts during a foreach throws
        /// InvalidOperationException.
        /// </summary>
        public IEnumerator<IDiscount2> GetEnumerator() =>
                        ((IEnumerable<IDiscount2>)mDiscounts).GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() =>
                                        ((System.Collections.IEnumerable)mDiscounts).GetEnumerator();

        /// <summary>
        /// Created lazily because the field is not serialized.
        /// </summary>
        protected LoggingHelper Log
        {
            get
            {
                if (mEventLog == null)
                    mEventLog = new LoggingHelper("DiscountCollection");
                return mEventLog;
            }
        }




        /// <summary>
        /// On success it returns the order's OrderAttributeCollection after every discount has
        /// converted itself into it; on any failure it returns null. Discounts already written
        /// before a failure are not undone here.
        /// </summary>
        public IBusinessObj AddObjectToOrder(IBusinessObj order, IBusinessObj relatedObject, ICheckConversionCancellation check, out ConversionErrorType err)
        {
            // Cancellation is checked before anything else and is not logged.
            if (check != null && check.ConversionCancelled)
            {
                mLastErr = ConversionErrorType.ConversionCancelled;
                err = mLastErr;
                return null;
            }

            // Preset to Unknown so every early return below reports Unknown unless it sets
            // something more specific.
            mLastErr = ConversionErrorType.Unknown;
            err = mLastErr;

            var row = order as IRow;
            if (row == null)
            {
                Log.LogErr("Order business object does not implement IRow");
                return null;
            }


            IBusinessObj OrderAttributeCollection;
            try
            {
                // A failure to get the child is logged and turned into a null result rather than
                // rethrown.
                OrderAttributeCollection = row.GetChild("OrderAttributeCollection", true);
            }
            catch (Exception ex)
            {
                Log.LogErr("Exception caught in when getting \"OrderAttributeCollection\" from \"order\": {0}", ex.ToString());
                return null;
            }

            var rowCollection = OrderAttributeCollection as IRowCollection;
            if (rowCollection == null)
            {
                Log.LogErr("Object returned for \"OrderAttributeCollection\" business object does not implement IRowCollection");
                return null;
            }


            // Holds the current discount's name so the catch below can log which discount failed;
            // it stays empty if the failure happens before the loop reaches the first discount.
            var identifier = "";
            try
            {
                foreach (var d in mDiscounts)
                {
                    identifier = d.Name;

                    // Each discount must implement IConvertObject; the first one that does not
                    // aborts the whole conversion.
                    var convertObj = d as IConvertObject;
                    if (convertObj == null)
                    {
                        Log.LogErr(@"The Discount with name = ""{0}"" does not support IConvertObject", identifier);
                        mLastErr = ConversionErrorType.Unknown;
                        return null;
                    }




                    // The attribute collection is passed as the related object, the call's return
                    // value is ignored, and err is overwritten with the discount's own result.
                    convertObj.AddObjectToOrder(order, OrderAttributeCollection, check, out err);

                    // A cancellation from a discount stops the loop at once and, unlike other
                    // failures, is not logged.
                    if (err == ConversionErrorType.ConversionCancelled)
                    {
                        mLastErr = err;
                        return null;
                    }

                    if (err != ConversionErrorType.Success)
                    {
                        Log.LogErr(@"The Discount with name = ""{0}"" failed to add itself to the business object database", identifier);
                        mLastErr = err;
                        return null;
                    }
                }

            }
            catch (Exception ex)
            {
                mLastErr = ConversionErrorType.Unknown;
                err = mLastErr;

                Log.LogErr("Exception caught in DiscountCollection.AddObjectToOrder, when adding the Discount item with identifier = \"{0}\" to the BO collection: {1}", identifier, ex.ToString());
                return null;
            }

            // Reached only after every discount succeeded; an empty collection also yields Success
            // and returns the attribute collection.
            mLastErr = ConversionErrorType.Success;
            err = mLastErr;

            return OrderAttributeCollection;
        }



        public void RemoveObjectFromOrder()
        {
            throw new NotImplementedException("DiscountCollection does not implement IConvertObject.RemoveObjectFromOrder");
        }




        /// <summary>
        /// Clears the last error to the default value and forwards the call only when asked;
        /// discounts that do not implement IConvertObject are skipped.
        /// </summary>
        public void DumpCachedBOReferences(bool bForwardCallToUpstreamObjects)
        {
            mLastErr = default(ConversionErrorType);

            if (bForwardCallToUpstreamObjects)
            {
                foreach (var discount in mDiscounts)
                {
                    var convertObj = discount as IConvertObject;
                    convertObj?.DumpCachedBOReferences(bForwardCallToUpstreamObjects);
                }
            }
        }

        public ConversionErrorType LastConversionError =>
                                   mLastErr;

        /// <summary>
        /// load method
        /// </summary>
        public static object Load(object orderObj, object busObj, ITrackLoadProgress tracker, LoadedData ld)
        {
            ILoadFromBusinessObject discountCollection = new DiscountCollection();
            if (discountCollection == null)
                return null;
            // No parent object is passed. Because LoadFromBusinessObject logs errors instead of
            // throwing, the returned collection may be partly filled or empty.
            discountCollection.LoadFromBusinessObject(orderObj, busObj, null, tracker, ld);
            return discountCollection;
        }

        /// <summary>
        /// public method which loads collection of discountss from a BO, usually an OrderAttributeCollection
        /// </summary>
        public void LoadFromBusinessObject(object orderObj, object busObj, object parentObj,
                                           ITrackLoadProgress tracker, LoadedData ld)
        {
            try
            {
                // Every failure in this method is logged and swallowed, leaving any discounts
                // loaded so far in place.
                if (busObj == null)
                {
                    Log.LogErr("DiscountCollection.LoadFromBusinessObject received a null business object...expected an OrderAttributeCollection");
                    return;
                }
                var attrRowCollection = busObj as IRowCollection;
                if (attrRowCollection == null)
                {
                    Log.LogErr("DiscountCollection.LoadFromBusinessObject received a business object which does not support IRowCollection...expected an OrderAttributeCollection");
                    return;
                }

                // Selects only attribute rows owned by the order and also matching the
                // discount-name filter.
                var query =
                    string.Format(@"ownerfactoryid = 'Order' AND {0}",
                        Discount.AttrFieldName_DiscountNameFilter);

                var rows = attrRowCollection.GetRows(true, query);

                foreach (var row in rows)
                {
                    // Rows for which Discount.Load returns null are skipped. A failed cast throws
                    // into the outer catch and stops loading, and AddDiscount's result is ignored,
                    // so later rows with duplicate names are dropped silently.
                    object discount = Discount.Load(orderObj, attrRowCollection, row, tracker, ld);
                    if (discount != null)
                    {
                        AddDiscount((IDiscount2)discount);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.LogErr("Exception caught in DiscountCollection.LoadFromBusinessObject : {0}", ex.ToString());
            }
        }

        /// <summary>
        /// For indentCount 4 the format string becomes "{0,4}", which pads an empty string to four
        /// spaces; zero or a negative count gives no indent.
        /// </summary>
        public virtual string GetSummary(int indentCount)
        {
            string indent = "";
            if (indentCount > 0)
            {
                indent = string.Format("{0," + indentCount.ToString() + "}", "");
            }
            var sb = new System.Text.StringBuilder();
            sb.Append(indent);
            sb.Append("DiscountCollection\n");
            sb.Append(indent);
            sb.Append("{\n");
            // Members are written four spaces deeper than the braces.
            DumpMembers(sb, indent + "    ");
            sb.Append(indent);
            sb.Append("}\n");
            return sb.ToString();
        }

        protected virtual void DumpMembers(StringBuilder sb, string
                      indent)
        {
            // An empty collection writes nothing between the braces.
            int count = mDiscounts.Count;
            if (count < 1)
                return;
            for (int i = 0; i < count; i++)
            {
                var discount = mDiscounts[i];
                // Each discount receives the indent as a space count, so nested output keeps the
                // same depth.
                sb.Append((discount as
                                      ISummarize).GetSummary(indent.Length));
                // Separators go only between entries, so three discounts get two newlines and none
                // follows the last.
                if (i != (count - 1))
                    sb.Append("\n");
            }
        }
    }
}
