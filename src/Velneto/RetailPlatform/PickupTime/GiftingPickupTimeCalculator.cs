using System;
using System.Collections.Generic;

using Velneto.RetailPlatform.OrderAccessor;

namespace Velneto.RetailPlatform.PickupTime
{
    public class GiftingPickupTimeCalculator : PickupTimeCalculatorBase
    {
        protected override DateTime DoGeneratePickupTime(IOrderAccessor orderAccessor)
        {
            GiftingPickupTimeHelper helper = new GiftingPickupTimeHelper();

            // calculate production time, set to highest production time of all EIA destination items.
            int productionTime = 0;
            int prodTime = 0;
            int maxProdTime = 0;
            List<IProductAccessor> productAccessorList = orderAccessor.ProductAccessors;
            
            for (int i = 0; i < productAccessorList.Count; i++)
            {
                if (productAccessorList[i].Destination.Equals("EIA")) // only interested EIA items, ignore offsite or pickup
                {
                    prodTime = 0;
                    prodTime = helper.GetProductionTime(productAccessorList[i].ProductIdentifier);

                    if (prodTime > maxProdTime)
                    {
                        maxProdTime = prodTime;
                    }
                }
            }


             // gets todays date
            DateTime timeCompletion = new DateTime();
            timeCompletion = DateTime.Now;

            // get total # of days... order production + days to ship.
            productionTime = maxProdTime + helper.ShippingDays;

            double dblProductionTime = Convert.ToDouble(productionTime);

            //  adds whole production time to get initial pickupTime, this may fall on a day with no delivery.
            timeCompletion = timeCompletion.AddDays(dblProductionTime);

            bool bCheckDeliveryDays = false;

            double dblCountDelay = 0;

            // now starting with pickupTime, see if it's a day we're not to ship, if so add a day and loop
            
            while (bCheckDeliveryDays == false)
            {
                // looking at the day of week, check if that day is configured as a delivery day.
                // if true, then exit while loop and return pickupTime
                switch (timeCompletion.DayOfWeek)
                {
                    case DayOfWeek.Sunday:
                        if (helper.DeliverSunday == true)
                        {
                            bCheckDeliveryDays = true;
                        }
                        else
                        {
                            dblCountDelay++;
                        }

                        break;

                    case DayOfWeek.Monday:
                        if (helper.DeliverMonday == true)
                        {
                            bCheckDeliveryDays = true;
                        }
                        else
                        {
                            dblCountDelay++;
                        }
                        break;

                    case DayOfWeek.Tuesday:
                        if (helper.DeliverTuesday == true)
                        {
                            bCheckDeliveryDays = true;
                        }
                        else
                        {
                            dblCountDelay++;
                        }
                        break;

                    case DayOfWeek.Wednesday:
                        if (helper.DeliverWednesday == true)
                        {
                            bCheckDeliveryDays = true;
                        }
                        else
                        {
                            dblCountDelay++;
                        }
                        break;

                    case DayOfWeek.Thursday:
                        if (helper.DeliverThursday == true)
                        {
                            bCheckDeliveryDays = true;
                        }
                        else
                        {
                            dblCountDelay++;
                        }
                        break;

                    case DayOfWeek.Friday:
                        if (helper.DeliverFriday == true)
                        {
                            bCheckDeliveryDays = true;
                        }
                        else
                        {
                            dblCountDelay++;
                        }
                        break;

                    case DayOfWeek.Saturday:
                        if (helper.DeliverSaturday == true)
                        {
                            bCheckDeliveryDays = true;
                        }
                        else
                        {
                            dblCountDelay++;
                        }
                        break;
                } // end switch

                if (dblCountDelay >= 7) 
                {
                    bCheckDeliveryDays = true;  // no delivery day configured, stop looping
                }

                if (bCheckDeliveryDays == false)
                {
                    timeCompletion = timeCompletion.AddDays(1);
                }
            }


            if (helper.AddPickUpDayEnabled == true)
            {
                timeCompletion = timeCompletion.AddDays(1);
            }


            return timeCompletion;
        }
    }
}
