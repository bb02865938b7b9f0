/*
 * Computes an end-of-day pickup time from the current clock plus an order's completion time, which
 * callers supply through CompletionTimeInSeconds before generating. If the order can be ready by
 * the configured end-of-day time, that fixed time is used. Otherwise the pickup moves to the next
 * day's startup time plus the completion time, rounded up. In both cases closed weekdays reported
 * by NextDayPickupTimeHelper push the date to the next open day's startup time, or to
 * STORE_CLOSED_DATE_TIME when the count is 7.
 */
using System;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.OrderAccessor;

namespace Velneto.RetailPlatform.PickupTime
{
    public class EndofDayPickupTimeCalculator : PickupTimeCalculatorBase, INeedACompletionTime
    {
        public EndofDayPickupTimeCalculator()
        {
            _log = new LoggingHelper("EndofDayPickupTimeCalculator");
        }

        protected override DateTime DoGeneratePickupTime(IOrderAccessor orderAccessor)
        {
            // Stays 0 when no accessor is given and becomes -1 if reading the attribute throws;
            // the id only appears in log messages.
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

            EndofDayPickupTimeHelper eodHelper = new EndofDayPickupTimeHelper();

            // pickuptime for endofday scenario is a fixed time for same day regardless of completion time until pickuptime.
            DateTime endofDayPickupTime = DateTime.Parse(eodHelper.PickupTime);
            // Integer division drops leftover seconds, so 150 seconds counts as 2 minutes.
            int minutes = _completionTimeForOrder / 60;

            DateTime pickupTime = DateTime.Now;
            pickupTime = pickupTime.AddMinutes(minutes);
      
            NextDayPickupTimeHelper nextDayHelper = new NextDayPickupTimeHelper();

            // When PickupTime holds only a time, DateTime.Parse gives it today's date, so an order
            // ready at 16:40 against a 17:00 end-of-day time takes this branch.
            if ((pickupTime <= endofDayPickupTime))
            {
                pickupTime = endofDayPickupTime;// set pickupTime to EOD fixed time
                // check for store closings on the day of the EOD time
                int daysToAdd = nextDayHelper.DaysToAdd(pickupTime.DayOfWeek);

                if (daysToAdd > 0)
                {
                    if (daysToAdd == 7) // no open day at all
                    {
                        pickupTime = STORE_CLOSED_DATE_TIME;
                    }
                    else
                    {
                        // After skipping closed days the time becomes that day's startup time, not
                        // the end-of-day time.
                        pickupTime = pickupTime.AddDays((double)daysToAdd);
                        string nextStartupTime = nextDayHelper.GetStartupTime(pickupTime.DayOfWeek);

                        DateTime checkPickupTime = DateTime.Parse(nextStartupTime);
                        DateTime workPickupTime = new DateTime(pickupTime.Year, pickupTime.Month, pickupTime.Day, checkPickupTime.Hour, checkPickupTime.Minute, 0);
                       
                        pickupTime = workPickupTime;
                    }

                    _log.LogDebug("DoGeneratePickupTime - pickupTime set to next day = {0} for orderId = {1}, addDays for StoreClosings = {2}.", pickupTime, orderId, daysToAdd);
                }

                _log.LogDebug("DoGeneratePickupTime - pickupTime set to endofDayPickupTime = {0} for orderId = {1}.", pickupTime, orderId);


            }
            else // past the EOD time, the pickup falls on the next startup time
            {


                // Late orders start from the configured startup time plus the completion minutes,
                // e.g. 08:00 plus 16 minutes gives 08:16.
                DateTime nextDaystartupTimeCheckPickupTime = DateTime.Parse(nextDayHelper.StartupTime);
                nextDaystartupTimeCheckPickupTime = nextDaystartupTimeCheckPickupTime.AddMinutes(minutes);
                
                int roundTime = nextDayHelper.RoundTime;

                // A zero interval would make the modulus below divide by zero, so 5 minutes is
                // used instead.
                if (roundTime == 0)
                {
                    roundTime = 5;
                }

                // Rounds up to the next multiple: 08:16 with a 5-minute interval leaves remainder
                // 1, so 4 minutes are added, giving 08:20.
                int remainder = nextDaystartupTimeCheckPickupTime.Minute % roundTime;

                int minToAdd;

                if (remainder > 0)
                {
                    minToAdd = roundTime - remainder;

                    nextDaystartupTimeCheckPickupTime = nextDaystartupTimeCheckPickupTime.AddMinutes(minToAdd);
                }

                // Only the hour and minute of the rounded startup time are kept; the date comes
                // from now plus the completion time.
                DateTime workPickupTime = new DateTime(pickupTime.Year, pickupTime.Month, pickupTime.Day, nextDaystartupTimeCheckPickupTime.Hour, nextDaystartupTimeCheckPickupTime.Minute, 0);

                // If the completion time kept the date on today, one day is added; if it already
                // crossed midnight, that date is the next day and is kept.
                if (DateTime.Now.Date == pickupTime.Date)
                {
                    pickupTime = workPickupTime.AddDays(1);
                }
                else
                {
                    pickupTime = workPickupTime;
                }

                int daysToAdd = nextDayHelper.DaysToAdd(pickupTime.DayOfWeek);

                if (daysToAdd > 0)
                {
                    if (daysToAdd == 7) // no open day at all
                    {
                        pickupTime = STORE_CLOSED_DATE_TIME;
                    }
                    else
                    {
                        pickupTime = pickupTime.AddDays((double)daysToAdd);
                        string nextStartupTime = nextDayHelper.GetStartupTime(pickupTime.DayOfWeek);

                        DateTime checkPickupTime = DateTime.Parse(nextStartupTime);
                        workPickupTime = new DateTime(pickupTime.Year, pickupTime.Month, pickupTime.Day, checkPickupTime.Hour, checkPickupTime.Minute, 0);

                        pickupTime = workPickupTime;
                    }

                    _log.LogDebug("DoGeneratePickupTime - pickupTime set to next day = {0} for orderId = {1}, addDays for StoreClosings = {2}.", pickupTime, orderId, daysToAdd);
                }
            }

            _log.LogInfo("DoGeneratePickupTime for orderId = {0}, pickupTime = {1}, _completionTimeForOrder = {2}.", orderId, pickupTime, _completionTimeForOrder);

            return pickupTime;
        }

        #region Implementation of INeedACompletionTime

        public int CompletionTimeInSeconds
        {
            get
            {
                return _completionTimeForOrder;
            }
            set
            {
                // DoGeneratePickupTime divides this value into minutes, so it must be set before a
                // pickup time is generated.
                _completionTimeForOrder = value;
                _log.LogDebug("Set CompletionTimeInSeconds - _completionTimeForOrder = {0}", _completionTimeForOrder);
            }
        }

        #endregion
    }
}
