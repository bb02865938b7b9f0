/*
 * Supplies in-minutes pickup-time settings from its own settings path.
 */
namespace Velneto.RetailPlatform.PickupTime
{
    public class InMinutesPickupTimeHelper : PickupTimeHelperBase
    {
        private static InMinutesPickupTimeHelper dataHelper;

        public InMinutesPickupTimeHelper()
            : base("PickupTimeInMinutes\\Settings")
        {
        }

        /// <summary>
        /// Created on the first read and reused afterwards; the public constructor can still make
        /// separate instances.
        /// </summary>
        public static InMinutesPickupTimeHelper Instance
        {
            get
            {
                if (dataHelper == null)
                {
                    dataHelper = new InMinutesPickupTimeHelper();
                }

                return dataHelper;
            }
        }

    }
}
