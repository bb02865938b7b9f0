using System;
using System.Linq;

namespace Velneto.RetailPlatform.PickupTime
{
    public class MultiDayPickupTimeHelper : PickupTimeHelperBase
    {
        private static MultiDayPickupTimeHelper dataHelper;

        public MultiDayPickupTimeHelper()
            : base("PickupTimeMultiDay\\Settings")
        {
        }

        public static MultiDayPickupTimeHelper Instance
        {
            get
            {
                if (dataHelper == null)
                {
                    dataHelper = new MultiDayPickupTimeHelper();
                }

                return dataHelper;
            }
        }

        public override int DaysToAdd(DayOfWeek day)
        {
            int daysToAdd = 0;

            DayOfWeek currDay = day;

            // if the current day is closed that add this and subtract from 
            // initial day to get the pickup time

            if (GetIsStoreOpen(currDay) == false)
            {
                daysToAdd++;

                // now loop through each day until we get a open day
                // but we can't loop forever
                // so check for the day we started on to end

                DayOfWeek nextDay = AddDays(currDay, 1);

                while (nextDay != day)
                {
                    if (GetIsStoreOpen(nextDay) == false)
                    {
                        daysToAdd++;
                    }
                    else
                    {
                        break;
                    }

                    nextDay = AddDays(nextDay, 1);
                }
            }

            return daysToAdd;
        }
    }
}
