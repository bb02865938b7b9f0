using System;
using System.Collections.Generic;
using System.Collections;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using NativeCtsInterfaces = IMXPRODUCTCTSCTRLLib;  // intentionally private
using System.Runtime.InteropServices;
using BusinessObjects = Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.RetailPlatform.ShoppingCart
{
    /// <summary>
    /// The COM visible object for a collection of <see cref="CalendarMonth"/> objects.
    /// </summary>
    [Serializable] // C#-specific; not to be used in COM
    [ComVisible(true)] // COM-specific
    [ClassInterface(ClassInterfaceType.None)] // COM-specific
    [Guid("D32CB1D5-CBF1-487c-B356-B0AF66AB8BB8")] // COM-specific
    public class CalendarMonthCollection : ComplexProductAttributeCollection, ICalendarMonthCollection
    {
        /// <summary>
        /// The name of the complex collection.
        /// </summary>
        internal static string NameOfComplexCollectionStr = "CalendarMonthCollection";
        /// <summary>
        /// Creates an object
        /// </summary>
        public CalendarMonthCollection() : base(NameOfComplexCollectionStr, CalendarMonth.NameOfComplexStr) { }
        /// <summary>
        /// List of potential attribute names.
        /// </summary>
        public override List<string> PotentialAttrNameList { get { return CalendarMonth.sPotentialAttrNameList; } }
        /// <summary>
        /// Delegate function for <see cref="CalendarMonth"/> creation.
        /// </summary>
        protected override Func<ComplexProductAttribute> CreateNewComplexProductAttributeFunc { get{return () => new CalendarMonth();} }
        /// <summary>
        /// Function called to create a new CalendarMonthCollection and populates it from a given business object.
        /// </summary>
        /// <param name="orderObj">A <see cref="BusinessObjects.IBusinessObj"/> parent object.</param>
        /// <param name="busObj">A <see cref="BusinessObjects.IRowCollection"/> business object.</param>
        /// <param name="tracker">The load progress tracker.</param>
        /// <param name="ld">The <see cref="LoadedData"/> object.</param>
        /// <returns>On success, a <see cref="CalendarMonthCollection"/> object.</returns>
        public static object Load(object orderObj, object busObj, ITrackLoadProgress tracker, LoadedData ld)
        {
            return ComplexProductAttributeCollection.Load(orderObj, busObj, tracker, ld, () => new CalendarMonthCollection(), NameOfComplexCollectionStr);
        }
		#region Collection Wrapper
		/// <summary>
		/// Returns the <see cref="CalendarMonth"/> at index (COM accessible).
		/// </summary>
		/// <param name="index">The index, a value between 0 and Count - 1.</param>
		/// <returns>The desired <see cref="CalendarMonth"/></returns>
		public new CalendarMonth this[int index]
        {
			//Raises an exception if the index is off the end of the array.
			get { return (CalendarMonth)base[index]; }
        }
        /// <summary>
        /// Locates the first <see cref="CalendarMonth"/> object whose attribute value matches the value passed in.
        /// </summary>
        /// <param name="calendarMonthIndexOrName"> is of a type that can match the underlying <see cref="CalendarMonth"/>'s value (an integer or string)</param>
        /// <returns>The index of the first such object in the array, -1 if none is found.</returns>
        /// <remarks>
        /// <para>
        /// This call is not threadsafe.
        /// </para>
        /// </remarks>
        public int FindCalendarMonth(object calendarMonthIndexOrName)
        {
			return FindComplexProductAttribute(calendarMonthIndexOrName);
        }
		/// <summary>
		/// Adds the CalendarMonth to the collection (created upon a specific discriminating CalendarMonth value).
        /// If we were already holding such an object, don't add a new object, and return false.
		/// </summary>
		/// <param name="newCalendarMonth">a new CalendarMonth of the appropriate underlying type</param>
		/// <returns>True if a new CalendarMonth is added.</returns>
		public bool AddCalendarMonth(CalendarMonth newCalendarMonth) 
		{
			return base.AddComplexProductAttribute(newCalendarMonth);
		}

        /// <summary>
        /// Removes the CalendarMonth from the collection (created upon a specific CalendarMonth value).
        /// </summary>
        /// <param name="calendarMonthToRemove">a <see cref="CalendarMonth"/> of the appropriate underlying type</param>
        /// <returns>True if it was removed, false if it was not found.</returns>
        public bool RemoveCalendarMonth(CalendarMonth calendarMonthToRemove)
		{
			return RemoveComplexProductAttribute(calendarMonthToRemove);
        }


        /// <summary>
        /// Returns a (possibly empty) array of the <see cref="CalendarMonth"/> instances held by this collection.
        /// </summary>
        /// <returns>An array of <see cref="CalendarMonth"/> objects)</returns>
        /// <remarks>
        /// <para>This call is not threadsafe.</para>
        /// </remarks>
        public CalendarMonth[] GetArray()
		{
			CalendarMonth[] rslt = new CalendarMonth[mComplexProductAttributes.Count];

			for (int i = 0; i < mComplexProductAttributes.Count; i++) {
                rslt[i] = (CalendarMonth)mComplexProductAttributes[i];
            }

            return rslt;
        }

        /// <summary>
        /// Returns an ArrayList of CalendarMonths held by this CalendarMonthCollection
        /// </summary>
        /// <returns>An ArrayList containing the CalendarMonths held by this CalendarMonthCollection</returns>
        public System.Collections.ArrayList GetArrayList()
        {
            System.Collections.ArrayList rslt = new System.Collections.ArrayList(mComplexProductAttributes.Count);

            for (int i = 0; i < mComplexProductAttributes.Count; i++) {
                rslt.Add(mComplexProductAttributes[i]);
            }

            return rslt;
        }
        #endregion

        /// <summary>
        /// Populates the CTS product's calendar info via <see cref="NativeCtsInterfaces.IImxCtsCalendarInfo"/>, optionally releasing the COM object afterwards.
        /// </summary>
        /// <param name="ctsProduct">An IIMXPRODUCTCTSCTRLLib.ImxCtsProduct.</param>
        /// <param name="doComRelease">If true, releases the COM object ctsProduct until its reference count reaches zero.</param>
        /// <returns>True on success, false otherwise.</returns>
        public bool PopulateProductCtsCalendarInfo2(object ctsProduct, bool doComRelease)
        {
            bool ret = PopulateProductCtsCalendarInfo(ctsProduct);

            if (doComRelease && ctsProduct != null) {
                do {
                } while (Marshal.ReleaseComObject(ctsProduct) > 0);
            }

            return ret;
        }


        /// <summary>
        /// Populates the CTS product's calendar info via <see cref="NativeCtsInterfaces.IImxCtsCalendarInfo"/>.
        /// </summary>
        /// <param name="ctsProduct">An IIMXPRODUCTCTSCTRLLib.ImxCtsProduct.</param>
        /// <returns>True on success, false otherwise.</returns>
        public bool PopulateProductCtsCalendarInfo(object ctsProduct)
        {
            if (ctsProduct == null) {
                Log.LogErr("CalendarMonthCollection.PopulateProductCtsCalendarInfo requires a non-null \"CTS Product\"");
                return false;
            }
            NativeCtsInterfaces.IImxCtsCalendarInfo ctsCalendarInfo = ctsProduct as NativeCtsInterfaces.IImxCtsCalendarInfo;
            
            if (ctsCalendarInfo == null) {
                Log.LogErr("CalendarMonthCollection.PopulateProductCtsCalendarInfo cts product argument does not support IImxCtsCalendarInfo interface");
                return false;
            }
            if (mComplexProductAttributes.Count == 0)
            {
                return true; // Nothing to populate
            }

            try {
                for (int i = 0; i < mComplexProductAttributes.Count; i++) {
                    CalendarMonth cm = (CalendarMonth) mComplexProductAttributes[i];
                    if (cm.IndexOrName is int) {
                        int index = Convert.ToInt32(cm.IndexOrName);
                        if (cm.DayNames != null) {
                            ctsCalendarInfo.SetCalendarDaysOfWeekNamesById(index, string.Join(",", cm.DayNames));
                        }
                        ctsCalendarInfo.SetCalendarFirstDayInWeekById(index, cm.FirstDayOfWeek);
                        ctsCalendarInfo.SetCalendarMonthById(index, cm.Month);
                        ctsCalendarInfo.SetCalendarMonthNameById(index, cm.MonthName);
                        ctsCalendarInfo.SetCalendarYearById(index, cm.Year);
                    } else if (cm.IndexOrName is string) {
                        string name = cm.IndexOrName.ToString();
                        if (cm.DayNames != null) {
                            ctsCalendarInfo.SetCalendarDaysOfWeekNamesByName(name, string.Join(",", cm.DayNames));
                        }
                        ctsCalendarInfo.SetCalendarFirstDayInWeekByName(name, cm.FirstDayOfWeek);
                        ctsCalendarInfo.SetCalendarMonthByName(name, cm.Month);
                        ctsCalendarInfo.SetCalendarMonthNameByName(name, cm.MonthName);
                        ctsCalendarInfo.SetCalendarYearByName(name, cm.Year);
                    } else {
                         Log.LogErr("CalendarMonthCollection.PopulateProductCtsCalendarInfo calendar month IndexOrName property must be a string or int");
                    }
                }
            } catch (Exception e) {
                Log.LogErr("Exception caught in CalendarMonthCollection.PopulateProductCtsCalendarInfo: {0}", e.ToString());
                return false;
            }
            return true;
        }

    }
}
