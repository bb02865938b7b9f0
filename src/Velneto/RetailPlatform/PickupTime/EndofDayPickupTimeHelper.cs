/*
 * Gives callers one shared end-of-day pickup helper, created on first access and configured
 * through the base class with the "PickupTimeEndofDay\\Settings" key.
 */
using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.PickupTime
{
    public class EndofDayPickupTimeHelper:PickupTimeHelperBase
    {
        static EndofDayPickupTimeHelper dataHelper;

        public EndofDayPickupTimeHelper() : base("PickupTimeEndofDay\\Settings") { }

        public static EndofDayPickupTimeHelper Instance
        {
            get
            {
                if (dataHelper == null)
                {
                    // The first read of Instance builds it, and later reads reuse it; the public
                    // constructor can still create separate instances.
                    dataHelper = new EndofDayPickupTimeHelper();
                }
                return dataHelper;
            }
        }

    }
}
