using System;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.OrderAccessor;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.PickupTime
{    
    /// <summary>
    /// This algorithm is designed to return a pick-up time based on a 1-hour completion time for the order. Pick-up time
    /// configuration options are available through the GTMStoreManagerSettings.xml file. 
    /// </summary>
    public class OneHourPickupTimeCalculator : PickupTimeCalculatorBase, INeedACompletionTime
    {
        #region constructors
        public OneHourPickupTimeCalculator() 
        {
            _log = new LoggingHelper("OneHourPickupTimeCalculator");    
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
            DateTime pickupTime = CalculatePickupTime();
            _log.LogDebug("DoGeneratePickupTime - pick-up time returned by CalculatePickupTime() = " + pickupTime.ToString());

            string cutoffTime = MyPtcHelper.GetCutoffTime(pickupTime.DayOfWeek);
            
            // need to get the cutoff time for the pickup day, not the current day.
            string pickupCutOffTimeString = pickupTime.Date.ToString("d") + " " + cutoffTime;
            DateTime pickupCutoffTime = DateTime.Parse(pickupCutOffTimeString);
            NextDayPickupTimeHelper storeClosed = new NextDayPickupTimeHelper();
            int daysToAdd = 0;

            // if required pickup time is at or before cutoff time
            if (pickupTime <= pickupCutoffTime)
            {
                _log.LogDebug("DoGeneratePickupTime - pick-up time = " + pickupTime.ToString() + " <= cutoff time = " + pickupCutoffTime.ToString());
                // does the next day need to be added because the day is closed?
                daysToAdd = storeClosed.DaysToAdd(pickupTime.DayOfWeek);
                if (daysToAdd > 0)
                {
                    _log.LogDebug("DoGeneratePickupTime - adding " + daysToAdd + " to pick-up time");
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

                        pickupStartupTime = pickupStartupTime.AddSeconds((double)CompletionTimeInSeconds);

                        int minutes = pickupStartupTime.Minute % MyRoundTime;
                        if (minutes > 0)
                        {
                            int minutesToAdd = MyRoundTime - minutes;                            
                            pickupStartupTime = pickupStartupTime.AddMinutes(minutesToAdd);                            
                        }
                        else
                        {
                            pickupStartupTime = pickupStartupTime.AddMinutes(MyRoundTime);                                                                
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
                _log.LogDebug("DoGeneratePickupTime - not ready until after cutoff, push to next day");
                // pick-up next day
                pickupTime = new DateTime(pickupTime.Year, pickupTime.Month, pickupTime.Day,
                    pickupTime.Hour, pickupTime.Minute, 0).AddDays(1);

                _log.LogDebug("DoGeneratePickupTime - date time to use to get the startup time = " + pickupTime.ToString());
                // set the pick-up time to the start time for that day
                DateTime pickupStartupTime = DateTime.Parse(storeClosed.GetStartupTime(pickupTime.DayOfWeek));
                pickupStartupTime = pickupStartupTime.AddSeconds((double)CompletionTimeInSeconds);

                int minutes = pickupStartupTime.Minute % MyRoundTime;
                if (minutes > 0)
                {
                    int minutesToAdd = MyRoundTime - minutes;
                    pickupStartupTime = pickupStartupTime.AddMinutes(minutesToAdd);
                }
                else
                {
                    pickupStartupTime = pickupStartupTime.AddMinutes(MyRoundTime);                    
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

                _log.LogDebug("DoGeneratePickupTime - new pick-up time that reflects the start up time for the next day = " + pickupTime.ToString());

                // does the pick-up time need to be moved to the next day because the day is closed?
                daysToAdd = storeClosed.DaysToAdd(pickupTime.DayOfWeek);
                if (daysToAdd > 0)
                {
                    _log.LogDebug("DoGeneratePickupTime - adding " + daysToAdd + " to pick-up time");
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
                        pickupStartupTime = DateTime.Parse(pickupStartupTimeString);

                        pickupStartupTime = pickupStartupTime.AddSeconds((double)CompletionTimeInSeconds);

                        minutes = pickupStartupTime.Minute % MyRoundTime;
                        if (minutes > 0)
                        {
                            int minutesToAdd = MyRoundTime - minutes;
                            pickupStartupTime = pickupStartupTime.AddMinutes(minutesToAdd);
                        }
                        else
                        {
                            pickupStartupTime = pickupStartupTime.AddMinutes(MyRoundTime);
                        }

                        newPickupTime = new DateTime(pickupTime.Year, pickupTime.Month, pickupTime.Day,
                            pickupStartupTime.Hour, pickupStartupTime.Minute, 0);

                        pickupTime = newPickupTime;
                    }

                    _log.LogDebug("DoGeneratePickupTime - pickupTime set to next day = {0} for orderId = {1}, addDays for StoreClosings = {2}.", pickupTime, orderId, daysToAdd);
                    
                }
            }
            _log.LogInfo("DoGeneratePickupTime for orderId = {0}, pickupTime = {1}, _completionTimeForOrder = {2}", orderId, pickupTime, _completionTimeForOrder);

            return pickupTime;
        }
        #endregion

        #region internal fields

        protected virtual PickupTimeHelperBase MyPtcHelper 
        {
            get
            {
                return OneHourPickupTimeHelper.Instance;
            }
        }

        protected virtual int MyRoundTime
        {
            get
            {
                int myRoundTime = MyPtcHelper.RoundTime;
                if (myRoundTime == 0)
                {
                    myRoundTime = _ROUND_TIME_DEFAULT;
                }
                return myRoundTime;
            }
        }

        protected virtual DateTime CalculatePickupTime()
        {
            // the completion time for the order, but at least the minimum time
            double minutes = MyPtcHelper.MinimumTime * 60;
            double timeToCompleteOrder = this.CompletionTimeInSeconds;
            if (timeToCompleteOrder <= minutes)
            {
                timeToCompleteOrder = minutes;
            }
            // add the completion time to now and move it to the next round time step
            DateTime pickupTime = DateTime.Now;
            pickupTime = pickupTime.AddSeconds(timeToCompleteOrder);
            int rndTime = MyRoundTime;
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
