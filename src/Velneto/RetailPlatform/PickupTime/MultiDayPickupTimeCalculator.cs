using System;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.OrderAccessor;

namespace Velneto.RetailPlatform.PickupTime
{
    #region MultiDayPickupTimeCalculator
    public class MultiDayPickupTimeCalculator:PickupTimeCalculatorBase
    {
        #region constructor
        public MultiDayPickupTimeCalculator()
        {
            _log = new LoggingHelper("MultiDayPickupTimeCalculator");    
        }
        #endregion

        #region overridden MultiDay Pickup time generator, forces an additional day, sets the time to pickup time
        protected override DateTime DoGeneratePickupTime(IOrderAccessor orderAccessor)
        {
            int orderId = 0;
            try
            {
                if (null != orderAccessor)
                {
                    orderId = (int)orderAccessor.GetAttribute("orderid");  
                }
            }
            catch (Exception e)
            {
                _log.LogDebug("DoGeneratePickupTime orderAccessor.GetAttribute exception on orderid. {0}", e.Message);
                orderId = -1;
            }

            _log.LogDebug("Entering DoGeneratePickupTime - orderId = {0}", orderId);
            MultiDayPickupTimeHelper mdptHelper = new MultiDayPickupTimeHelper();

            // Pickup time is always calculated off the current time
            DateTime pickupTime = DateTime.Now;
            // Calculate the number of days to add based on the cutoff time
            string cutoffTimeString = mdptHelper.GetCutoffTime(pickupTime.DayOfWeek);
            DateTime cutoffTime = DateTime.Parse(cutoffTimeString);

            int turnAroundTime = mdptHelper.TurnaroundTime;
            int addDays = 0;
            // if it is before the cutoff time add the turnaround days else one more day
            if (pickupTime <= cutoffTime)
            {
                addDays = turnAroundTime;
            }
            else
            {
                addDays = turnAroundTime + 1;
            }
            pickupTime = pickupTime.AddDays(addDays);
            // Now that we have the correct day, contruct the new pickup time
            string pickupTimeString = mdptHelper.GetPickupTime(pickupTime.DayOfWeek);
            DateTime ptTime = DateTime.Parse(pickupTimeString);
            DateTime newPickupTime = new DateTime(pickupTime.Year, pickupTime.Month, pickupTime.Day,
                ptTime.Hour, ptTime.Minute, 0);
            pickupTime = newPickupTime;

            // update the pick-up time with any added day(s) due to store closures
            int daysToAdd = mdptHelper.DaysToAdd(pickupTime.DayOfWeek);
            if (daysToAdd > 0)
            {
                if (daysToAdd == 7)
                {
                    pickupTime = STORE_CLOSED_DATE_TIME;
                } 
                else
                {
                    // add days to the pick-up time
                    pickupTime = pickupTime.AddDays((double)daysToAdd);

                    // set the pick-up time position to the proper hh:mm on that day
                    // that info as stored as a string so we need to get it in and
                    // parse it
                    pickupTimeString = mdptHelper.GetPickupTime(pickupTime.DayOfWeek); 
                    ptTime = DateTime.Parse(pickupTimeString);

                    newPickupTime = new DateTime(pickupTime.Year, pickupTime.Month, pickupTime.Day,
                        ptTime.Hour, ptTime.Minute, 0);

                    pickupTime = newPickupTime;
                }
            }

            _log.LogInfo("DoGeneratePickupTime for orderId = {0}, pickupTime = {1}, addDays = {2}", 
                orderId, pickupTime, daysToAdd);
            return pickupTime;
        }
        #endregion
   
    }
    #endregion
}
