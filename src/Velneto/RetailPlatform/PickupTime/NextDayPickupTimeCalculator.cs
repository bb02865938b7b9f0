using System;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.OrderAccessor;

namespace Velneto.RetailPlatform.PickupTime
{
    public class NextDayPickupTimeCalculator : PickupTimeCalculatorBase
    {
        public NextDayPickupTimeCalculator()
        {
            _log = new LoggingHelper("NextDayPickupTimeCalculator");
        }

        protected override DateTime DoGeneratePickupTime(IOrderAccessor orderAccessor)
        {
            int orderId = 0;

            try
            {
                // sometimes an exception is thrown when calling GetAttribute, so just trap...
                if (orderAccessor != null)
                {
                    orderId = (int)orderAccessor.GetAttribute("orderid");
                }
            }
            catch (Exception ex)
            {
                _log.LogDebug("DoGeneratePickupTime orderAccessor.GetAttribute exception on orderid. {0}", ex.Message);
                orderId = -1;
            }

            _log.LogDebug("Entering DoGeneratePickupTime - orderId = {0}", orderId);

            NextDayPickupTimeHelper helper = new NextDayPickupTimeHelper();

            // now - convert current time to pickup time			
            DateTime pickupTime = DateTime.Now;

            // see if we should add a day to this date due to cut time
            string nextCutoffTime = helper.GetCutoffTime(pickupTime.DayOfWeek);
            DateTime cutoffTime = DateTime.Parse(nextCutoffTime);

            int daysToAdd = 0;

            if (pickupTime <= cutoffTime)
            {
                // does not exceed the cut off time for the day so 1 day
                daysToAdd = 1;
            }
            else
            {
                // past the cut, move to the next day
                daysToAdd = 2;
            }

            pickupTime = pickupTime.AddDays(daysToAdd);

            string nextPickupTime = helper.GetPickupTime(pickupTime.DayOfWeek);
            DateTime checkPickupTime = DateTime.Parse(nextPickupTime);
            DateTime workPickupTime = new DateTime(pickupTime.Year, pickupTime.Month, pickupTime.Day, checkPickupTime.Hour, checkPickupTime.Minute, 0);

            pickupTime = workPickupTime;

            // now check for store closings
            daysToAdd = helper.DaysToAdd(pickupTime.DayOfWeek);

            if (daysToAdd > 0)
            {
                if (daysToAdd == 7) // no open day at all
                {
                    pickupTime = STORE_CLOSED_DATE_TIME;
                }
                else
                {
                    pickupTime = pickupTime.AddDays(daysToAdd);

                    nextPickupTime = helper.GetPickupTime(pickupTime.DayOfWeek);
                    checkPickupTime = DateTime.Parse(nextPickupTime);
                    workPickupTime = new DateTime(pickupTime.Year, pickupTime.Month, pickupTime.Day, checkPickupTime.Hour, checkPickupTime.Minute, 0);

                    pickupTime = workPickupTime;
                }
            }

            _log.LogInfo("DoGeneratePickupTime - pickupTime set to next day = {0} for orderId = {1}, addDays for StoreClosings = {2}.", pickupTime, orderId, daysToAdd);

            return pickupTime;
        }
    }
}
