using System;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.ServicePrints
{
    /// <summary>
    /// One configured service print: a product printed at a destination with a delivery (service level), as setup
    /// saves it under ServicePrintValues\&lt;id&gt; (ProductID, ServicePrintDestination, Delivery, KPT, IsEnabled,
    /// UseCustomText, CustomText, DatabaseMenuTag, PremiumPrint, PricingModifier).
    /// </summary>
    public class ServicePrint : IServicePrintSetup, ISetup
    {
        public const string ServicePrintValuesKey = "ServicePrintValues\\";

        private readonly ServicePrintID _id;

        public ServicePrint(ServicePrintID id)
        {
            _id = id;
            LoadSettings();
        }

        private string Key
        {
            get { return ServicePrintValuesKey + _id.ToString(); }
        }

        public ServicePrintID ServicePrintId
        {
            get { return _id; }
        }

        public string ProductId { get; set; }
        public ServicePrintDestination MyServicePrintDestination { get; set; }
        public Delivery MyDelivery { get; set; }
        public ServicePrintKPT MyServicePrintKPT { get; set; }
        public bool IsEnabled { get; set; }
        public bool UseCustomText { get; set; }
        public string CustomText { get; set; }
        public string DatabaseMenuTag { get; set; }
        /// <summary>A premium print gets the premium processing ("Processing-KPT Premium").</summary>
        public bool IsPremiumPrint { get; set; }
        /// <summary>The pricing modifier (tier) of the service print's price.</summary>
        public string PricingModifier { get; set; }

        /// <summary>The number of bands of the service print's price (1 for a price that does not change with the quantity; 0 without a price).</summary>
        public int NumPricingBands
        {
            get
            {
                PriceableItem priceableItem = GetPriceableItem();
                return priceableItem == null ? 0 : priceableItem.NumPriceBands;
            }
        }

        /// <summary>The price of one print of the service print (0 without a price or with pricing off).</summary>
        public decimal StartingPriceValue
        {
            get
            {
                string formattedPrice;
                decimal priceValue;
                bool isBandedPrice;
                PricingHelper.GetPriceWithValue(GetPriceableItem(), 1, out formattedPrice, out priceValue, out isBandedPrice);
                return priceValue;
            }
        }

        /// <summary>The price of the service print: its product's price in its pricing modifier's tier, at the first destination that has one.</summary>
        private PriceableItem GetPriceableItem()
        {
            if (string.IsNullOrEmpty(ProductId))
                return null;
            string tier = PricingHelper.GetTier(PricingModifier);
            IRowCollection rowCollection = (IRowCollection)new BOFactory().GetBONoRows("ProductDestinationCollection");
            IRow[] rows = rowCollection.GetRows(true, "ProductId = '" + ProductId.Replace("'", "''") + "' and " +
                (tier == null ? "tier IS NULL" : "tier = '" + tier.Replace("'", "''") + "'") + " and PriceableItemId IS NOT NULL");
            return rows.Length == 0 ? null : new PriceableItem((string)rows[0]["PriceableItemId"]);
        }

        /// <summary>
        /// Reads the service print's settings.
        /// </summary>
        public void LoadSettings()
        {
            ProductId = Cfg.GetString(Key, "ProductID", string.Empty);
            MyServicePrintDestination = ParseEnum(Cfg.GetString(Key, "ServicePrintDestination", null), ServicePrintDestination.Kiosk);
            MyDelivery = ParseEnum(Cfg.GetString(Key, "Delivery", null), Delivery.Immediate);
            MyServicePrintKPT = ParseEnum(Cfg.GetString(Key, "KPT", null), ServicePrintKPT.None);
            IsEnabled = Cfg.GetBool(Key, "IsEnabled", false);
            UseCustomText = Cfg.GetBool(Key, "UseCustomText", false);
            CustomText = Cfg.GetString(Key, "CustomText", string.Empty);
            DatabaseMenuTag = Cfg.GetString(Key, "DatabaseMenuTag", "MenuItem.ServicePrint." + _id.ToString());
            IsPremiumPrint = Cfg.GetBool(Key, "PremiumPrint", false);
            PricingModifier = Cfg.GetString(Key, "PricingModifier", string.Empty);
        }

        /// <summary>
        /// Writes the service print's settings back.
        /// </summary>
        public void SaveSettings()
        {
            Cfg.SetString(Key, "ProductID", ProductId ?? string.Empty);
            Cfg.SetString(Key, "ServicePrintDestination", MyServicePrintDestination.ToString());
            Cfg.SetString(Key, "Delivery", MyDelivery.ToString());
            Cfg.SetString(Key, "KPT", MyServicePrintKPT.ToString());
            Cfg.SetString(Key, "IsEnabled", IsEnabled ? "true" : "false");
            Cfg.SetBool(Key, "UseCustomText", UseCustomText);
            Cfg.SetString(Key, "CustomText", CustomText ?? string.Empty);
            Cfg.SetString(Key, "DatabaseMenuTag", DatabaseMenuTag ?? string.Empty);
            Cfg.SetBool(Key, "PremiumPrint", IsPremiumPrint);
            Cfg.SetString(Key, "PricingModifier", PricingModifier ?? string.Empty);
        }

        private static T ParseEnum<T>(string value, T defaultValue) where T : struct
        {
            T result;
            if (!string.IsNullOrEmpty(value) && Enum.TryParse(value.Trim(), true, out result))
                return result;
            return defaultValue;
        }
    }
}
