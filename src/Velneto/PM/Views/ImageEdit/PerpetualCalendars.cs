/*
 * Helpers for building multi-month calendar products, where each month is encoded as
 * year*100+month. CreatePerpetualBorderProductDefinitions counts the months with GetRangeInMonths.
 * For each month, it asks GetPerpCreativeToUse for a creative whose SortOrder ends in that month
 * number, creates and registers a product for it, and stamps the month and year into the rendered
 * product. The caller's arrays, product count and tempList are advanced in place.
 * getFormattedYearString and SetCoverYearString build the cover's year label from the same encoded
 * range.
 */
using System;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.PM.AppObjects;

namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// Handle almost everything in this class for multiple calendar products.
    /// Keeping those function here so we don't have to modify out of box code.
    /// </summary>
    public class PerpetualCalendars
    {
        static RetailPlatform.Logging.LoggingHelper _logger = null;

        /// <summary>
        /// Counts months inclusively: first Y*100+11 and last (Y+1)*100+2 give 12*1 + (2-11+1) = 4.
        /// A last month before the first gives zero or a negative count.
        /// </summary>
        public static int GetRangeInMonths(int  firstMonth, int lastMonth)
        {
            int firstMonthYear=firstMonth/100;
            int firstMonthMonth = firstMonth % 100;
            int lastMonthYear = lastMonth / 100;
            int lastMonthMonth = lastMonth % 100;

            int rangeInMonths = 12 * (lastMonthYear - firstMonthYear) + (lastMonthMonth-firstMonthMonth+1);

            return rangeInMonths;
        }

        public static int GetPerpCreativeToUse(int month, int indexToStart, ProductSelectionList creatives)
        {
            int totalNumCreatives = creatives.Count;
            int foundIndex = -1;
            // When indexToStart is past the end, the forward search is skipped and the start is
            // clamped to Count, so the wrap-around pass covers the whole list.
            if (totalNumCreatives >= indexToStart)
            {
                for (int j = indexToStart; j < totalNumCreatives; j++)
                {
                    // Only the last two digits of SortOrder are compared, so creatives are matched
                    // by month number alone.
                    int creativeMonth = (creatives.Item(j).SortOrder % 100);
                    if (creativeMonth == month)
                    {
                        foundIndex = j;
                        return foundIndex;
                    }
                }
            }
            else
            {
                // User probably has not restarted the app or selected different products since last launch - search from start.
                indexToStart = totalNumCreatives;
            }

            // ...search from the displayed index to 0 if not found at the first search.
            if (indexToStart > 0)
            {
                for (int j = 0; j < indexToStart; j++)
                {
                    int creativeMonth = (creatives.Item(j).SortOrder % 100);
                    if (creativeMonth == month)
                    {
                        foundIndex = j;
                        return foundIndex;
                    }
                }
            }

            // When neither pass finds a match, the (possibly clamped) start index is returned
            // rather than -1.
            return indexToStart;
        }

        // For each calendar in the range, find the calendar month that matches in the creativeList, create PD/product/add to list
        public static void CreatePerpetualBorderProductDefinitions(
            int firstMonth, int lastMonth, 
            ProductSelectionList creativeList, 
            ref ProductSelectionList tempList, 
            string baseProductIdentifier, 
            ref ProductInfo.ProductDefinition[] productDefinition, 
            ref IProductInstance[] product, 
            ref int numProducts, 
            MIKE mike,
            Microsoft.ApplicationBlocks.UIProcess.State State)
        {
            // A zero or negative count skips the loop and creates no products.
            int numCalendars = GetRangeInMonths(firstMonth, lastMonth);
            int thisMonth = (firstMonth % 100);
            int thisYear = (firstMonth / 100);

            int CPIndex = 0;
            PerpetualCalendarHelper calHelper = new PerpetualCalendarHelper();

            string[] availableDestinations;
            string mediaType = (string)State["media-type"];
            string ApplicationName = (string)State["application-name"];
            string DefaultDestination = "";
            string Destination = (string)State["Destination"];
            if (Destination == null) Destination = "";
            bool IsBTCT = false;
            if (Destination.Equals("BehindTheCounterThermal")) IsBTCT = true;
            // The first available destination becomes the default for every product created here;
            // if none are returned, it stays empty.
            ProductSupportMgr.Mgr.GetProductDestinationsAvailable(baseProductIdentifier, mediaType, IsBTCT, out availableDestinations);
            if ((availableDestinations != null) && (availableDestinations.Length > 0))
                DefaultDestination = availableDestinations[0];

            while (numCalendars > 0)
            {
                // look for a cp that hasn't been shown yet
                CPIndex = GetPerpCreativeToUse(thisMonth, CPIndex, creativeList);
                string productID = creativeList.Item(CPIndex).ProductID;

                // LoadProductDefinition for this product
                productDefinition[numProducts] = ProductInfo.GetDefinition(productID);

                IProductInstance p = mike.CreateProduct(productID, DefaultDestination, mediaType, ApplicationName);
                p.BaseProductID = baseProductIdentifier;
                string specName = RetailPlatform.Config.PathAccessor.Qualify(creativeList.Item(CPIndex).SpecFileName);
                p.SetSpecFileName(specName, false);
                p.KeepImageRightSideUp = false;
                product[numProducts] = p;
                IProductInfo14 pi = product[numProducts].RenderProduct() as IProductInfo14;
                calHelper.bSetCalendarMonthInfo(pi, thisMonth, thisYear);

                // Track used creatives
                tempList.Add(creativeList.Item(CPIndex));

                // move on to the next month for another calendar    
                numCalendars--;
                thisMonth = thisMonth + 1;
                // Month 12 rolls to month 1 of the next year, matching the encoding
                // GetRangeInMonths uses.
                if (thisMonth > 12)
                {
                    thisMonth = 1;
                    thisYear++;
                }
                mike.AddProduct(product[numProducts]);
                // numProducts is incremented after each product is registered, so it points to the
                // next free slot for both the loop and the caller.
                numProducts = numProducts + 1;
            }
        }

        // Set the year in the cover to the correct range
        public static void SetCoverYearString(Velneto.RetailPlatform.ShoppingCart.IProductInfo14 myProdInfo, int firstMonth, int lastMonth)
        {
            // The year label goes into the first month's CalendarYear text element.
            myProdInfo.SetText("Month_1.CalendarYear.Text", getFormattedYearString(firstMonth, lastMonth));
        }

        public static string getFormattedYearString(int firstMonth, int lastMonth)
        {
            int thisYear=0;
            int lastMonthWeWantToPrint=0;
            thisYear = firstMonth / 100;
            lastMonthWeWantToPrint = lastMonth / 100;
            // Only the year parts are compared: a range within one year Y gives "Y", while first
            // Y*100+11 and last (Y+1)*100+2 give "Y / Y+1".
            if (thisYear == lastMonthWeWantToPrint)
            {
                return thisYear.ToString();
            }
            else
            {
                return thisYear.ToString() + " / " + lastMonthWeWantToPrint.ToString();
            }
        }


        protected static RetailPlatform.Logging.LoggingHelper Logger
        {
            get
            {
                // The logger is created on first access and reused afterward.
                if (_logger == null)
                {
                    _logger = new RetailPlatform.Logging.LoggingHelper("PerpetualCalendars");
                }
                return _logger;
            }
        }
    }
}
