using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// The price bands (prices that change with the quantity) as the kiosk shows them: how many bands a price may have
    /// to be shown band by band, and the notification that a few more prints of a size reach its next, cheaper band.
    /// </summary>
    public class PriceBandsHelper
    {
        private const string PricingPrivateValuesKey = "PricingSettingsPrivate";
        private const string MaxConfigurablePriceBandsName = "MaxConfigurablePriceBands";
        private const string PriceLevelNotificationRangeName = "PriceLevelNotificationRange";
        private const string NotificationTextKey = "PriceLevelNotification.Message";

        private static readonly Lazy<PriceBandsHelper> _instance = new Lazy<PriceBandsHelper>(() => new PriceBandsHelper());

        public static PriceBandsHelper Instance
        {
            get { return _instance.Value; }
        }

        /// <summary>The most bands a price may have to be shown band by band (PricingSettingsPrivate\MaxConfigurablePriceBands).</summary>
        public int MaxConfigurablePriceBands
        {
            get { return Cfg.GetInt(PricingPrivateValuesKey, MaxConfigurablePriceBandsName, 5); }
        }

        /// <summary>
        /// How many more prints of a size the notification may ask for to reach its next band
        /// (PricingSettingsPrivate\PriceLevelNotificationRange).
        /// </summary>
        public int PriceLevelNotificationRange
        {
            get { return Cfg.GetInt(PricingPrivateValuesKey, PriceLevelNotificationRangeName, 5); }
        }

        /// <summary>
        /// Looks at the order's prints (a line per product, with its quantity, destination and service level): for each
        /// whose next price band has a lower unit price and starts at most PriceLevelNotificationRange prints above its
        /// quantity, the message tells how many more prints give which unit price (a line per product).
        /// </summary>
        /// <returns>true when the message tells of at least one product</returns>
        public bool CheckOrderProductsForPriceBandsNotification(List<PricingLineItem> lines, out string message)
        {
            StringBuilder text = new StringBuilder();
            if (lines != null && PricingHelper.PricingEnabled)
            {
                foreach (PricingLineItem line in lines)
                {
                    int more;
                    decimal nextUnitPrice;
                    if (line.quantity > 0 && GetNextBand(line, out more, out nextUnitPrice))
                    {
                        if (text.Length > 0)
                            text.AppendLine();
                        text.Append(MediaSupport.Instance.GetTextStringSubst(NotificationTextKey,
                            more.ToString(CultureInfo.CurrentCulture), line.name, PricingHelper.FormatAmount(nextUnitPrice)));
                    }
                }
            }

            message = text.ToString();
            return message.Length > 0;
        }

        /// <summary>
        /// The next band of the line's price: how many more prints reach it, and its unit price; false when there is
        /// none, it is not cheaper, or it is out of the notification's range.
        /// </summary>
        private bool GetNextBand(PricingLineItem line, out int more, out decimal nextUnitPrice)
        {
            more = 0;
            nextUnitPrice = 0.0M;
            string tier = PricingHelper.GetTier(line.identifier, line.destination, line.serviceLevel);
            PriceableItem priceableItem = PricingHelper.GetPriceableItem(line.identifier, line.destination, tier);
            if (priceableItem == null || priceableItem.NumPriceBands < 2)
                return false;

            int minimum = 0;
            int maximum = 0;
            decimal unitPrice = 0.0M;
            decimal fee = 0.0M;
            for (int i = 0; i < priceableItem.NumPriceBands - 1; i++)
            {
                priceableItem.GetPriceBandInfo(i, ref minimum, ref maximum, ref unitPrice, ref fee);
                if (minimum <= line.quantity && line.quantity <= maximum)
                {
                    decimal currentUnitPrice = unitPrice;
                    priceableItem.GetPriceBandInfo(i + 1, ref minimum, ref maximum, ref nextUnitPrice, ref fee);
                    more = minimum - line.quantity;
                    return nextUnitPrice < currentUnitPrice && more <= PriceLevelNotificationRange;
                }
            }

            return false;
        }
    }
}
