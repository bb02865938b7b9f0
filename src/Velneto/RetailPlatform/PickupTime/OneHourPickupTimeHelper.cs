/*
 * Supplies one-hour pickup-time settings from its own settings path.
 */
namespace Velneto.RetailPlatform.PickupTime
{
    public class OneHourPickupTimeHelper : PickupTimeHelperBase
    {
        private static OneHourPickupTimeHelper dataHelper;

        public OneHourPickupTimeHelper()
            : base("PickupTimeOneHour\\Settings")
        {
        }

        /// <summary>
        /// Created on the first read and reused afterwards; the public constructor can still make
        /// separate instances.
        /// </summary>
        public static OneHourPickupTimeHelper Instance
        {
            get
            {
                if (dataHelper == null)
                {
                    dataHelper = new OneHourPickupTimeHelper();
                }

                return dataHelper;
            }
        }
    }
}
