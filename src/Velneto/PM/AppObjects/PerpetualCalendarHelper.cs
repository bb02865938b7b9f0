using System;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ShoppingCart;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// Perpetual calendars: calendar products whose months the customer picks (the first and last month of the
    /// calendar screens, State CALENDARFIRSTMONTH/CALENDARLASTMONTH as yyyymm). The composition screens make one
    /// product per month and set its calendar month and year here; months run on across years.
    /// </summary>
    public class PerpetualCalendarHelper
    {
        private readonly LoggingHelper _logger = new LoggingHelper("PerpetualCalendarHelper");

        /// <summary>A calendar product: it has calendar months whose month and year can be set.</summary>
        public bool bIsPerpetualCalendar(IProductInfo14 productInfo)
        {
            return productInfo != null && productInfo.NumberOfCalendarMonths > 0;
        }

        /// <summary>The month (1-12) that lies monthOffset months after month.</summary>
        public int getMonthAdjusted(int month, int monthOffset)
        {
            int index = (month - 1 + monthOffset) % 12;
            if (index < 0)
            {
                index += 12;
            }
            return index + 1;
        }

        /// <summary>The year of the month that lies monthOffset months after month of year.</summary>
        public int getYearAdjusted(int month, int year, int monthOffset)
        {
            int index = month - 1 + monthOffset;
            return year + (int)Math.Floor(index / 12.0);
        }

        /// <summary>
        /// Sets the product's calendar months to month/year and the months after it (a product of several months
        /// shows them in a row). False when the product has no calendar months or a month cannot be set.
        /// </summary>
        public bool bSetCalendarMonthInfo(IProductInfo14 productInfo, int month, int year)
        {
            if (!bIsPerpetualCalendar(productInfo))
            {
                return false;
            }
            try
            {
                CalendarMonthCollection months = productInfo.CalendarMonths;
                for (int i = 0; i < months.Count; i++)
                {
                    months[i].Year = getYearAdjusted(month, year, i);
                    months[i].Month = getMonthAdjusted(month, i);
                }
                return true;
            }
            catch (Exception e)
            {
                _logger.LogErr("bSetCalendarMonthInfo({0}, {1}): {2}", month, year, e.Message);
                return false;
            }
        }
    }
}
