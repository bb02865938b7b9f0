using System;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.PickupTime
{
    /// <summary>
    /// This algorithm is a subclass of the OneHourPickupTimeCalculator. All results are expected to be a day offset
    /// the GTMConfigInfo.xml's startup time for the computed day. 
    /// </summary>
    public class TwentyFourHourPickupTimeCalculator : OneHourPickupTimeCalculator
    {
        #region constructors
        public TwentyFourHourPickupTimeCalculator()
        {
            _log = new LoggingHelper("TwentyFourHourPickupTimeCalculator");
        }
        #endregion

        #region TwentyFourHourPickupTimeCalculator specific methods

        /// <summary>
        /// Method that prepare very initial pickup time and then checks with
        /// GTMStoreManagerSettings.xml file for any additional parameters to be consiered.
        /// </summary>
        /// <returns>
        /// Pickup time as DateTime
        /// </returns>
        protected override DateTime CalculatePickupTime()
        {
            DateTime pickupTime = DateTime.Now;

            try
            {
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

                // update the pickup time to be a day offset
                pickupTime = new DateTime(pickupTime.Year, pickupTime.Month, pickupTime.Day, pickupTime.Hour, pickupTime.Minute, 0).AddDays(1);
                _log.LogDebug("CalculatePickupTime - computed a pick-up time = " + pickupTime.ToString());

                if (MyPtcHelper.GetIsStoreOpen(pickupTime.DayOfWeek))
                {
                    _log.LogDebug("CalculatePickupTime - store is open for pick-up time day, begin other audits");

                    // apply other rules
                    string pickupStartupTimeString = MyPtcHelper.GetStartupTime(pickupTime.DayOfWeek); 
                    string pickupStartTimeString = pickupTime.Date.ToString("d") + " " + pickupStartupTimeString;
                    DateTime pickupStartTime = DateTime.Parse(pickupStartTimeString);

                    // has the pickup time fallen before the startup time
                    if (pickupTime <= pickupStartTime)
                    {
                        // set min to hour based on startup time
                        DateTime pickupStartupTime = DateTime.Parse(pickupStartupTimeString);
                        pickupStartupTime = pickupStartupTime.AddSeconds((double)CompletionTimeInSeconds);
                        rndTime = MyRoundTime;
                        min = pickupStartupTime.Minute % rndTime;
                        if (min > 0)
                        {
                            int minInt = rndTime - min;
                            pickupStartupTime = pickupStartupTime.AddMinutes(minInt);
                        }
                        else
                        {
                            pickupStartupTime = pickupStartupTime.AddMinutes(rndTime);
                        }

                        DateTime newPickupTime = new DateTime(pickupTime.Year, pickupTime.Month, pickupTime.Day,
                            pickupStartupTime.Hour, pickupStartupTime.Minute, 0);
                        pickupTime = newPickupTime;
                    _log.LogDebug("CalculatePickupTime - revised pick-up time that reflects store opening time = " + pickupTime.ToString());
                    }
                }
            }
            catch (Exception exc)
            {
                _log.LogErr("CalculatePickupTime - exception during processing, message = " + exc);
                pickupTime = STORE_CLOSED_DATE_TIME;
            }
           return pickupTime;
        }
        #endregion
    }
}
