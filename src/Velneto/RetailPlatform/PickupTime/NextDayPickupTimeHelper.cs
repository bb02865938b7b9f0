/*
 * Supplies next-day pickup-time settings from its own settings path.
 */
namespace Velneto.RetailPlatform.PickupTime
{
    public class NextDayPickupTimeHelper : PickupTimeHelperBase
    {
        private static NextDayPickupTimeHelper dataHelper;

        public NextDayPickupTimeHelper() : base ("PickupTimeNextDay\\Settings")
        {
        }

        /// <summary>
        /// Created on the first read and reused afterwards; callers may also construct their own
        /// instances.
        /// </summary>
        public static NextDayPickupTimeHelper Instance
        {
            get
            {
                if (dataHelper == null)
                {
                    dataHelper = new NextDayPickupTimeHelper();
                }

                return dataHelper;
            }
        }
    }
}
