/*
 * Exposes the gifting pickup-time settings and helpers around them. Each setting property reads or
 * writes a value named CurrentValue under a key path in Cfg on every access, so nothing is cached
 * in the object. GetProductionTime looks up a product's promiseTime property through the
 * business-object factory. SetTimeCompletion and GetTimeCompletion store and read a promised
 * completion time on a shopping cart under one shared attribute name. IsAppInNoPickupList matches
 * an app name against a comma-separated list held in the same settings path.
 */
using System;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ShoppingCart;

namespace Velneto.RetailPlatform.PickupTime
{
    public class GiftingPickupTimeHelper
    {
        /// <summary>
        /// Root key path for the general gifting settings; each key below is appended with a
        /// backslash.
        /// </summary>
        private const string SettingsDirectory = "PickupTimeGifting\\Settings";
        /// <summary>
        /// The weekday delivery flags sit one level deeper, under a DeliveryDays key inside the
        /// settings path.
        /// </summary>
        private const string DaysDirectory = "PickupTimeGifting\\Settings\\DeliveryDays";

        private const string CurrentVal = "CurrentValue";

        private const string EnabledKey = "Enabled";
        private const string ShippingDaysKey = "ShippingHandlingDays";
        private const string SunKey = "Sunday";
        private const string MonKey = "Monday";
        private const string TueKey = "Tuesday";
        private const string WedKey = "Wednesday";
        private const string ThuKey = "Thursday";
        private const string FriKey = "Friday";
        private const string SatKey = "Saturday";
        private const string PickupKey = "AddPickUpDay";

        /// <summary>
        /// Backing field for Instance, created on first access and reused after that; the public
        /// constructor still allows other instances.
        /// </summary>
        static GiftingPickupTimeHelper giftHelper;

        public GiftingPickupTimeHelper()
        {

        }

        public static GiftingPickupTimeHelper Instance
        {
            get
            {
                if (giftHelper == null)
                {
                    giftHelper = new GiftingPickupTimeHelper();
                }

                return giftHelper;
            }
        }

        public bool Enabled
        {
            // Returns false when the Enabled value is absent, since false is passed as the
            // default.
            get { return Cfg.GetBool(SettingsDirectory + "\\" + EnabledKey, CurrentVal, false); }
            set { Cfg.SetBool(SettingsDirectory + "\\" + EnabledKey, CurrentVal, value); }
        }

        public int ShippingDays
        {
            get
            {
                // Falls back to 0 days when no value is stored.
                return Cfg.GetInt(SettingsDirectory + "\\" + ShippingDaysKey, CurrentVal, 0);
            }
            set
            {
                Cfg.SetInt(SettingsDirectory + "\\" + ShippingDaysKey, CurrentVal, value);
            }
        }

        public bool DeliverSunday
        {
            // All seven weekday properties follow this pattern: key DaysDirectory plus the day
            // name, with false as the default.
            get { return Cfg.GetBool(DaysDirectory + "\\" + SunKey, CurrentVal, false); }
            set { Cfg.SetBool(DaysDirectory + "\\" + SunKey, CurrentVal, value); }
        }

        public bool DeliverMonday
        {
            get { return Cfg.GetBool(DaysDirectory + "\\" + MonKey, CurrentVal, false); }
            set { Cfg.SetBool(DaysDirectory + "\\" + MonKey, CurrentVal, value); }
        }

        public bool DeliverTuesday
        {
            get { return Cfg.GetBool(DaysDirectory + "\\" + TueKey, CurrentVal, false); }
            set { Cfg.SetBool(DaysDirectory + "\\" + TueKey, CurrentVal, value); }
        }

        public bool DeliverWednesday
        {
            get { return Cfg.GetBool(DaysDirectory + "\\" + WedKey, CurrentVal, false); }
            set { Cfg.SetBool(DaysDirectory + "\\" + WedKey, CurrentVal, value); }
        }

        public bool DeliverThursday
        {
            get { return Cfg.GetBool(DaysDirectory + "\\" + ThuKey, CurrentVal, false); }
            set { Cfg.SetBool(DaysDirectory + "\\" + ThuKey, CurrentVal, value); }
        }

        public bool DeliverFriday
        {
            get { return Cfg.GetBool(DaysDirectory + "\\" + FriKey, CurrentVal, false); }
            set { Cfg.SetBool(DaysDirectory + "\\" + FriKey, CurrentVal, value); }
        }

        public bool DeliverSaturday
        {
            get { return Cfg.GetBool(DaysDirectory + "\\" + SatKey, CurrentVal, false); }
            set { Cfg.SetBool(DaysDirectory + "\\" + SatKey, CurrentVal, value); }
        }

        public bool AddPickUpDayEnabled
        {
            // Stored under the general settings path, not under DeliveryDays.
            get { return Cfg.GetBool(SettingsDirectory + "\\" + PickupKey, CurrentVal, false); }
            set { Cfg.SetBool(SettingsDirectory + "\\" + PickupKey, CurrentVal, value); }
        }

        #region methods

        /// <summary>
        /// Gets the production time for a product id, used for the Gifting scenario.
        /// </summary>
        /// <param name="prodID"></param>
        /// <returns></returns>
        public int GetProductionTime(string prodID)
        {
            // Stays 0 when no row matches, so a product without a promiseTime property yields 0.
            int prodTime = 0;

            IBOFactory boFactory = null;

            try
            {
                boFactory = new BOFactory();
            }
            catch (Exception)
            {

            }

            string strQuote = "'";

            try
            {
                IRow[] rows = null;

                IRowCollectionBase productPropCollection = (IRowCollectionBase)boFactory.GetBO("ProductPropertyCollection", true);

                // A null ID becomes empty, and single quotes are doubled so the ID stays inside
                // the quoted literal; for example O'Neil becomes O''Neil.
                string safeProdID = (prodID ?? string.Empty).Replace(strQuote, strQuote + strQuote);

                // Filters rows on both the product identifier and the property name promiseTime.
                rows = productPropCollection.GetRows(false, "ProductIdentifier = " + strQuote + safeProdID + strQuote + " AND propertyName = " + strQuote + "promiseTime" + strQuote);

                if (rows.Length > 0)
                {
                    // When several rows match, each overwrites prodTime, so the last row's value
                    // is returned.
                    foreach (IRow row in rows)
                    {
                        // A value that Convert.ToInt32 cannot parse throws and is handled by the
                        // catch below.
                        prodTime = Convert.ToInt32(row["propertyValue"]);
                    }
                }
            }
            catch (Exception e)
            {
                prodTime = 0;
                // The exception is passed on to the caller, so the reset to 0 is not returned.
                throw e;
            }


            return prodTime;

        }


        public void SetTimeCompletion(IShoppingCart sc, DateTime dateTime)
        {
            // GetTimeCompletion reads this same attribute name, so the two must stay in step.
            sc.SetAttribute("PromisedOffsiteCompletionTime", dateTime);
        }

        public DateTime GetTimeCompletion(IShoppingCart sc)
        {
            DateTime completionTime = new DateTime();
            // The attribute is cast straight to DateTime, so it must have been stored as one, as
            // SetTimeCompletion does; the default value assigned above is always replaced.
            completionTime = (DateTime)sc.GetAttribute("PromisedOffsiteCompletionTime");

            return completionTime;
        }

        /// <summary>
        /// The app (a product's creator) is one whose gifts need no pickup time: it is in the comma-separated
        /// NoPickupApps list of the gifting settings (empty: every app's gifts need one).
        /// </summary>
        public bool IsAppInNoPickupList(string appName)
        {
            if (string.IsNullOrEmpty(appName))
            {
                // A null or empty name is never in the list, and the settings are not read.
                return false;
            }
            // With the empty default, Split yields one empty entry, which cannot equal the
            // non-empty appName.
            string list = Cfg.GetString(SettingsDirectory + "\\NoPickupApps", CurrentVal, "");
            foreach (string app in list.Split(','))
            {
                // Entries are trimmed and compared case-insensitively; for example, with the list
                // "AppA, appB", the name "APPB" matches the trimmed "appB" and the method returns
                // true.
                if (string.Equals(app.Trim(), appName, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }
        #endregion methods
    }
}
