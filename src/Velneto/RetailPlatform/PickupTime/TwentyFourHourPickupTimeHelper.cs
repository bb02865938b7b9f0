/*
 * Supplies twenty-four-hour pickup-time settings from its own settings path and shares one lazily
 * created instance, logging instead of throwing when creation fails.
 */
using System;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.PickupTime
{
    public class TwentyFourHourPickupTimeHelper : PickupTimeHelperBase
    {
        private static TwentyFourHourPickupTimeHelper _dataHelper;

        public TwentyFourHourPickupTimeHelper()
            : base("PickupTimeTwentyFourHour\\Settings")
        {
        }

        public static TwentyFourHourPickupTimeHelper Instance
        {
            get
            {
                try
                {
                    if (_dataHelper == null)
                    {
                        _dataHelper = new TwentyFourHourPickupTimeHelper();
                    }
                }
                catch (Exception ex)
                {
                    LoggingHelper logHelper = new LoggingHelper("TwentyFourHourPickupTimeHelper");
                    logHelper.LogErr("Instance - exception creating the helper, message = " + ex);

                    logHelper = null;
                    _dataHelper = null;
                }

                // Null when the constructor threw; the field stays null, so the next read tries
                // again and callers must handle a null helper.
                return _dataHelper;
            }
        }
    }
}
