using System;
using System.Collections.Generic;

using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace Velneto.RetailPlatform.ShoppingCart
{
    [Serializable]
    public class CalendarMonth : ComplexProductAttribute, ICalendarMonth, IProductCompoundInput, IProductCompoundInputLayoutInfo, IConvertToROXProductCompoundInput
    {
        /// <summary>
        /// attribute names (these names are used to communicate with SDL - do not change)
        /// </summary>
        internal const string AttrName_DayNames = "DayNames";
        internal const string AttrName_FirstDayOfWeek = "FirstDayOfWeek";
        internal const string AttrName_Month = "Month";
        internal const string AttrName_MonthName = "MonthName";
        internal const string AttrName_Year = "Year";

        /// <summary>
        /// This is used as the name of the singleton ProductCompoundInput instance of CalendarMonth
        /// unless otherwise overridden.
        /// </summary>
        internal static string NameOfComplexStr = "CalendarMonth";
        
        /// <summary>
        /// AttrDatumNames - provides all ComplexProductAttribute attribute names and datum names.
        /// AttrDatumValue (below) returns datum values for those attribute names
        /// </summary>
        internal static List<string> AllAttrDatumNames;
        internal static List<string> MinimalAttrDatumNames = new List<string>(new string[] {AttrName_FirstDayOfWeek, 
                                                                                        AttrName_Month, 
                                                                                        AttrName_MonthName, 
                                                                                        AttrName_Year});

        /// <summary>
        /// AttrName - attribute names for what can be used to finish a layout.
        /// PotentialAttrNameList (below) returns this list
        /// </summary>
        internal static string AttrName_CalendarMonthIndex = "CalendarMonthIndex";
        internal static string AttrName_CalendarMonthName = "CalendarMonthName";
        internal static List<string> sPotentialAttrNameList = new List<string>(new string[] {AttrName_CalendarMonthIndex, 
                                                                                        AttrName_CalendarMonthName});

        private object mIndexOrName = (object) 0;
        private string[] mDayNames;
        private int mFirstDayOfWeek;
        private int mMonth = 1;
        private string mMonthName = "";
        private int mYear = DateTime.Now.Year;
        private int mFirstDayOffset;

        public CalendarMonth()
            : base(NameOfComplexStr)
        {
        }

        /// <summary>
        /// This TextBoxCollection instance returns no text boxes.  Its sole purpose is to allow this CalendarMonth
        /// ProductCompoundInput to be added to Layouts after the layouts are initialized.  This sort of addition
        /// will occur only in the case of the user changing the calendar month title layout in the Edit Calendar dialog,
        /// which is a new feature.  That change will be stored in the ShoppingCart, and we need the TextBoxCollection
        /// methods in order to find that layout. 
        /// Note: This is NOT USED to manage data in any way.  It is merely there to get some of those methods.
        /// </summary>
        private static TextBoxCollection sTextBoxCollection = new TextBoxCollection();

        public static object Load(object orderObj, object busObj, object parentObj, ITrackLoadProgress tracker, LoadedData ld)
        {
            return ComplexProductAttribute.Load(orderObj, busObj, parentObj, tracker, ld, delegate() { return new CalendarMonth(); }, NameOfComplexStr);
        }

        static CalendarMonth()
        {
            AllAttrDatumNames = new List<string>(MinimalAttrDatumNames);
            AllAttrDatumNames.Add(AttrName_DayNames);
        }

        /// <summary>
        /// The name in ComplexProductAttribute is used to distinguish this ComplexProductAttribute from others.
        /// </summary>
        /// <returns></returns>
        public override string AttrName
        {
            get
            {
                if (IndexOrName is Int32)
                    return CalendarMonth.AttrName_CalendarMonthIndex;
                else
                    return CalendarMonth.AttrName_CalendarMonthName;
            }
        }

        /// <summary>
        /// since there is only one attribute of this type, we return the entire object.
        /// </summary>
        /// <returns></returns>
        public override object GetAttrValue()
        {
            return IndexOrName;
        }

        public override void SetAttrValue(string attrName, object attrValue)
        {
            if (attrValue == null)
                throw new ArgumentException("attrValue", NameOfComplex + ".SetAttrValue: attrValue cannot be null");

            if (String.Compare(attrName, AttrName_CalendarMonthIndex, /*ignoreCase -*/true) == 0)
                this.IndexOrName = Convert.ToInt32(attrValue);
            else if (String.Compare(attrName, AttrName_CalendarMonthName, /*ignoreCase -*/true) == 0)
                this.IndexOrName = attrValue.ToString();
            else
                Log.LogErr(NameOfComplex + ".SetAttrValue unknown attributeName {0}", attrName);
        }

        public override bool AttrValueMatches(Object complexProductAttributeAttrValueToFind)
        {
            if (!(IndexOrName is string) && !(IndexOrName is int))
                return false;

            if (complexProductAttributeAttrValueToFind == null)
                return false;

            //Make sure attribute types are the same
            if (IndexOrName.GetType() != complexProductAttributeAttrValueToFind.GetType())
                return false;

            if (IndexOrName is string)
                return String.Compare(IndexOrName.ToString(), complexProductAttributeAttrValueToFind.ToString(), true) == 0;
            
            // IndexOrName must be int
            return Convert.ToInt32(IndexOrName) == Convert.ToInt32(complexProductAttributeAttrValueToFind);
        }


        /// <summary>
        /// AttrDatumNames - provides all ComplexProductAttribute attribute names and datum names.
        /// AttrDatumValue (below) returns datum values for those attribute names
        /// </summary>
        protected override List<string> AttrDatumNames
        {
            get
            {                
                // The logic in this takes these attributes and datum names into account if and only if DayNames is set,
                // that is if and only if they're set.  Note that they are only used for rendering, and are not set when
                // the shoppingcart is parsed back from XML.  IT IS IMPORTANT TO KEEP THIS LOGIC IN PLACE to ensure that
                // round-trip parsing back into the DataModel succeeds.

                if (this.DayNames != null)   
                    return AllAttrDatumNames;
                else
                    return MinimalAttrDatumNames;
            }
        }

        /// <summary>
        /// returns datum values for attributes - if attribute not found, logs and returns null
        /// </summary>
        /// <param name="attrDatumName"></param>
        /// <returns></returns>
        protected override object AttrDatumValue(string attrDatumName)
        {
            switch (attrDatumName)
            {
                case AttrName_FirstDayOfWeek:
                    return this.FirstDayOfWeek;
                case AttrName_Month:
                    return this.Month;
                case AttrName_MonthName:
                    return this.MonthName;
                case AttrName_Year:
                    return this.Year;
                case AttrName_DayNames:
                    if (this.DayNames != null)
                        return String.Join(",", this.DayNames);
                    return null;
                default:
                    break;
            }

            Log.LogErr(NameOfComplex + ".AttrDatumValue unknown attrDatumName {0}", attrDatumName);
            return null;
        }

        /// <summary>
        /// used to return list of attributes
        /// </summary>
        /// <returns></returns>
        public override List<string> PotentialAttrNameList
        {
            get { return sPotentialAttrNameList; }
        }

        /// <summary>
        /// Extracts values from the attributeValueObj (loaded from the ShoppingCart's input XML)
        /// and stores it to the appropriate set of internal members
        /// </summary>
        /// <param name="attributeName"></param>
        /// <param name="attributeValueObj"></param>
        protected override void LoadAttribute(string attributeName, object attributeValueObj)
        {
            if (String.IsNullOrEmpty(attributeName))
                throw new ArgumentException("attributeName", NameOfComplex + ".LoadAttribute: attributeName cannot be null for attribute named " + attributeName);
            if (attributeValueObj == null)
                throw new ArgumentException("attributeValueObj", NameOfComplex + ".LoadAttribute: attributeValueObj cannot be null for attribute named " + attributeName);

            if (String.Compare(attributeName, AttrName_CalendarMonthIndex, true) == 0)
                this.IndexOrName = Convert.ToInt32(attributeValueObj);
            else if (String.Compare(attributeName, AttrName_CalendarMonthName, true) == 0)
                this.IndexOrName = attributeValueObj.ToString();
            else if (String.Compare(attributeName, AttrName_Month, true) == 0)
                this.Month = Convert.ToInt32(attributeValueObj);
            else if (String.Compare(attributeName, AttrName_MonthName, true) == 0)
                this.MonthName = attributeValueObj.ToString();
            else if (String.Compare(attributeName, AttrName_Year, true) == 0)
                this.Year = Convert.ToInt32(attributeValueObj);
            else if (String.Compare(attributeName, AttrName_DayNames, true) == 0)
                this.DayNames = attributeValueObj.ToString().Split(',');
            else if (String.Compare(attributeName, AttrName_FirstDayOfWeek, true) == 0)
                this.FirstDayOfWeek = Convert.ToInt32(attributeValueObj);
            else
                Log.LogErr(NameOfComplex + ".LoadAttribute unknown attributeName {0}", attributeName);
        }

        public object IndexOrName
        {
            get { return mIndexOrName; }
            set
            {
                if ((value == null) || (!(value is string) && !(value is int)))
                    throw new ArgumentException("IndexOrName", NameOfComplex + ".IndexOrName must be an int or string");

                if ((value is int) && (int)value < 0)
                    throw new ArgumentOutOfRangeException("IndexOrName", "Index must be >= 0");

                mIndexOrName = value;
            }
        }

        public int Month
        {
            get { return mMonth; }
            set
            {
                if (value < 1 || value > 12)
                    throw new ArgumentOutOfRangeException(AttrName_Month, "Month must be 1 - 12");

                mMonth = value;
                // Update the first day offset any time the month changes
                CalcFirstDayOffset();
            }
        }

        public string MonthName
        {
            get { return mMonthName; }
            set
            {
                if (value == null)
                    throw new ArgumentException(AttrName_MonthName, NameOfComplex + ".MonthName cannot be null");

                mMonthName = value;
                // Update the first day offset any time the month changes
                CalcFirstDayOffset();
            }
        }

        public int Year
        {
            get { return mYear; }
            set
            {
                if (value < 1970)
                    throw new ArgumentException(AttrName_Year, NameOfComplex + ".Year cannot be before 1970");

                mYear = value;
                // Update the first day offset any time the year changes
                CalcFirstDayOffset();
            }
        }

        public string[] DayNames
        {
            get { return mDayNames; }
            set
            {
                if (value == null)
                    throw new ArgumentException(AttrName_DayNames, NameOfComplex + ".DayNames cannot be null");

                if (value.Length != 7)
                    throw new ArgumentException(AttrName_DayNames, NameOfComplex + ".DayNames does not contain seven names"); 

                foreach (string dayName in value)
                {
                    if (dayName == null)
                        throw new ArgumentException(AttrName_DayNames, NameOfComplex + ".DayNames has a null day name");
                }

                mDayNames = value;
            }
        }

        public int FirstDayOfWeek 
        {
            get { return mFirstDayOfWeek; }
            set
            {
                if ((value < 0) || (value > 6))
                    throw new ArgumentOutOfRangeException(AttrName_FirstDayOfWeek, NameOfComplex + ".FirstDayOfWeek must between 0 and 6");

                mFirstDayOfWeek = value;

                // Any time the first day of the week changes, we need to recalculate the offset for
                // the first day of the month.
                CalcFirstDayOffset();
            }
        }

        /// <summary>
        /// Calculates number of days in the month (1-based)
        /// </summary>
        public int NumberOfDaysInMonth
        {
            get
            {
                return DateTime.DaysInMonth(this.Year, this.Month);
            }
        }

        /// <summary>
        /// Finds the index in the monthly grid for the given day of the month (1-based)
        /// </summary>
        /// <param name="dayNumber">Day of the month (1-based)</param>
        /// <returns>Grid cell index in the monthly grid (0-based)</returns>
        public int CellIndexForDay(int dayNumber)
        {
            // Validate input
            if (dayNumber < 1 || dayNumber > this.NumberOfDaysInMonth)
                return -1;

            // Row major order mapping of day number to grid cell
            int index = mFirstDayOffset + dayNumber - 1;

            if (index > 34)
                index -= 7;

            return index;
        }

        /// <summary>
        /// Finds the day of the month for the given grid index
        /// </summary>
        /// <param name="cellIndex">Grid cell index in the monthly grid (0-based)</param>
        /// <returns>Day of the month (1-based)</returns>
        public int DayForCellIndex(int cellIndex)
        {
            // Invalid input if the index is smaller than the first day offset
            if (cellIndex < this.mFirstDayOffset)
                return -1;

            // First day of month plus the index yields our calendar day
            int day = cellIndex - this.mFirstDayOffset + 1;

            // Validate against the number of days in month
            if (day > this.NumberOfDaysInMonth)
                return -1;

            return day;
        }

        /// <summary>
        /// The first day offset is required to map days of the month to grid
        /// cell indices.
        /// </summary>
        private void CalcFirstDayOffset()
        {
            // Depends on year, month, and first day of week
            DateTime firstDay = new DateTime(this.Year, this.Month, 1);

            // Mod 7 to constrain to grid column
            mFirstDayOffset = ((int)firstDay.DayOfWeek - FirstDayOfWeek + 7) % 7;
        }

        /// <summary>
        /// Calculates the number of columns in the monthly grid.
        /// </summary>
        public int NumberOfGridColumns
        {
            get { return 7; }
        }

        /// <summary>
        /// Calculates the number of rows in the monthly grid.
        /// </summary>
        public int NumberOfGridRows 
        { 
            get
            {
                return Math.Min(5, 1 + ((this.CellIndexForDay(1) + this.NumberOfDaysInMonth - 1) / this.NumberOfGridColumns));
            }
        }

        public int ReadingDirection
        {
            get { return 0; }
        }

        public ITextBoxCollection TextBoxes
        {
            // This is used ONLY to be able to locate and manipulate the login layout for this CalendarMonth during
            // Edit Calendar operations in the Desktop.  It is NOT used as a managed collection.
            get { return sTextBoxCollection; }
        }

        public IProductInputImage ProductInputImage
        {
            // This is an unused object at this point
            get { return null; }
        }

        public IEnumerable<ITextBoxLayoutInfo> TextBoxLayoutInfos
        {
            // This is an unused object at this point.  NOTE: No text boxes, so none to get.
            get { return this.TextBoxes.TextBoxLayoutInfos; }
        }

        /// <summary>
        /// Returns null because there is no input image.
        /// SET throws a null reference exception because there is no input image to update.
        /// </summary>
        public IImageAnalysis ImageAnalysis
        {
            get { return null; }
            set { throw new System.NullReferenceException(); }
        }

        /// <summary>
        /// Input type is unused for this CalendarMonth.  We hard-code it to "Undefined."
        /// </summary>
        public LayoutInputType InputType
        {
            get { return LayoutInputType.Undefined; }
        }

        public int? Emphasis { get; set; }
        public double? Priority { get; set; }

        /// <summary>
        /// Converts the CalendarMonth into the appropriate structures inside the RangeOx (ROX) input XML.
        /// </summary>
        /// <param name="order"></param>
        /// <param name="relatedObj"></param>
        /// <param name="sessionData"></param>
        /// <param name="check"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public ROX.ProductCompoundInput ConvertToROXProductCompoundInput(ROX.Order order, object relatedObj, ROX.SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err)
        {
            err = ConversionErrorType.kSuccessConversion;
            try
            {
                if (check == null)
                {
                    err = ConversionErrorType.kCCPConversion;
                    return null;
                }
                
                if (check.ConversionCancelled)
                {
                    err = ConversionErrorType.kCancellationConversion;
                    return null;
                }
                
                ROX.ProductCompoundInput roxCompoundInfo = new ROX.ProductCompoundInput();

                roxCompoundInfo.CalendarGrid = (ROX.AttributeList)ConvertToROXObject(order, relatedObj, sessionData, check, out err);
                if (err == ConversionErrorType.kCancellationConversion)
                    return null;

                if (err != ConversionErrorType.kSuccessConversion)
                    return null;

                return roxCompoundInfo;
            }
            catch (Exception)
            {
                err = ConversionErrorType.kCCPConversion;
            }
            return null;
        }
    }
}
