using System;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.OrderAccessor;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.PickupTime
{    
    /// <summary>
    /// This algorithm is designed to return a pick-up time based on the completion time for the order. Pick-up time
    /// configuration options are available through the GTMStoreManagerSettings.xml file. 
    /// </summary>
    public class InMinutesPickupTimeCalculator : PickupTimeCalculatorBase, INeedACompletionTime
    {
        #region constructors
        public InMinutesPickupTimeCalculator()
        {
            _log = new LoggingHelper("InMinutesPickupTimeCalculator");    
        }
        #endregion

        #region public and internal methods

        /// <summary>
        /// Method that performs the algorithm logic to compute the pick-up time based on the GTM Technical Design
        /// Document. 
        /// </summary>
        /// <param name="orderAccessor">An IOrderAccessor object.</param>
        /// <returns>DateTime representing the computer pickup time.</returns>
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
            InMinutesPickupTimeHelper ptcHelper = new InMinutesPickupTimeHelper();

            double minutes = ptcHelper.MinimumTime * 60;
            double timeToCompleteOrder = this.CompletionTimeInSeconds;
         
            if (timeToCompleteOrder <= minutes)
            {
                timeToCompleteOrder = minutes;
            }

            DateTime pickupTime = DateTime.Now;
            pickupTime = pickupTime.AddSeconds(timeToCompleteOrder);

            int rndTime = ptcHelper.RoundTime;
            if (rndTime == 0)
            {
                rndTime = 5;
            }

            int min = pickupTime.Minute % rndTime;
            if (min > 0)
            {
                int minInt = rndTime - min;
                pickupTime = pickupTime.AddMinutes(minInt);
            }
            else
            {
                pickupTime = pickupTime.AddMinutes(rndTime);
            }
            pickupTime = new DateTime(pickupTime.Year, pickupTime.Month, pickupTime.Day, pickupTime.Hour, pickupTime.Minute, 0);

            DateTime pickupCutoffTime = DateTime.Parse(ptcHelper.CutoffTime);
            NextDayPickupTimeHelper storeClosed = new NextDayPickupTimeHelper();
            int daysToAdd = 0;

            // if required pickup time is at or before cutoff time
            if (pickupTime <= pickupCutoffTime)
            {
                // does the next day need to be added because the day is closed?
                daysToAdd = storeClosed.DaysToAdd(pickupTime.DayOfWeek);
                if (daysToAdd > 0)
                {
                    // no return pick-up date is available
                    if (daysToAdd == 7)
                    {
                        pickupTime = STORE_CLOSED_DATE_TIME;
                    }
                    else
                    {
                        // add days to the pick-up time
                        pickupTime = pickupTime.AddDays((double)daysToAdd);

                        // set the pick-up time to the start up time for that day
                        string pickupStartupTimeString = storeClosed.GetStartupTime(pickupTime.DayOfWeek); 
                        DateTime pickupStartupTime = DateTime.Parse(pickupStartupTimeString);

                        pickupStartupTime = pickupStartupTime.AddSeconds(timeToCompleteOrder);
                        min = pickupStartupTime.Minute % rndTime;
                        if (min > 0)
                        {
                            int minInt = rndTime - min;
                            pickupStartupTime = pickupStartupTime.AddMinutes(minInt);
                        }

                        DateTime newPickupTime = new DateTime(pickupTime.Year, pickupTime.Month, pickupTime.Day,
                            pickupStartupTime.Hour, pickupStartupTime.Minute, 0);
                        pickupTime = newPickupTime;
                    }

                    _log.LogDebug("DoGeneratePickupTime - pickupTime set to next day = {0} for orderId = {1}, addDays for StoreClosings = {2}.", pickupTime, orderId, daysToAdd);
                }
            }
            // the pick-up time is after cutoff time
            else
            {
                // set the pick-up time to the start time for that day
                DateTime pickupStartupTime = DateTime.Parse(storeClosed.StartupTime);

                pickupStartupTime = pickupStartupTime.AddSeconds(timeToCompleteOrder);

                min = pickupStartupTime.Minute % rndTime;
                if (min > 0)
                {
                    int minInt = rndTime - min;
                    pickupStartupTime = pickupStartupTime.AddMinutes(minInt);
                }

                DateTime newPickupTime = new DateTime(pickupTime.Year, pickupTime.Month, pickupTime.Day,
                    pickupStartupTime.Hour, pickupStartupTime.Minute, 0);

                
                if (DateTime.Now.Date == pickupTime.Date)
                {
                    pickupTime = newPickupTime.AddDays(1);
                }
                else
                {
                    pickupTime = newPickupTime;
                }

                // does the pick-up time need to be moved to the next day because the day is closed?
                daysToAdd = storeClosed.DaysToAdd(pickupTime.DayOfWeek);
                if (daysToAdd > 0)
                {
                    // no return pick-up date is available
                    if (daysToAdd == 7)
                    {
                        pickupTime = STORE_CLOSED_DATE_TIME;
                    }
                    else
                    {
                        // add days to the pick-up time
                        pickupTime = pickupTime.AddDays((double)daysToAdd);

                        // set the pick-up time to the start up time for that day
                        string pickupStartupTimeString = storeClosed.GetStartupTime(pickupTime.DayOfWeek); 
                        DateTime closedDayStartupTime = DateTime.Parse(pickupStartupTimeString);

                        closedDayStartupTime = closedDayStartupTime.AddSeconds(timeToCompleteOrder);

                        min = closedDayStartupTime.Minute % rndTime;
                        if (min > 0)
                        {
                            int minInt = rndTime - min;
                            closedDayStartupTime = closedDayStartupTime.AddMinutes(minInt);
                        }

                        newPickupTime = new DateTime(pickupTime.Year, pickupTime.Month, pickupTime.Day,
                            closedDayStartupTime.Hour, closedDayStartupTime.Minute, 0);

                        pickupTime = newPickupTime;
                    }

                    _log.LogDebug("DoGeneratePickupTime - pickupTime set to next day = {0} for orderId = {1}, addDays for StoreClosings = {2}.", pickupTime, orderId, daysToAdd);
                    
                }
            }
            _log.LogInfo("DoGeneratePickupTime for orderId = {0}, pickupTime = {1}, _completionTimeForOrder = {2}", orderId, pickupTime, _completionTimeForOrder);

            return pickupTime;
        }
        #endregion

        #region INeedACompletionTime Members

        public int CompletionTimeInSeconds
        {
            get
            {
                return _completionTimeForOrder;
            }
            set
            {
                _completionTimeForOrder = value;
                _log.LogDebug("Set CompletionTimeInSeconds - _completionTimeForOrder = {0}", _completionTimeForOrder);
            }
        }
        #endregion
    }
}
