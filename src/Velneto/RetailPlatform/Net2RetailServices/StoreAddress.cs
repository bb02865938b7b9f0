/*
 * Keeps the store's address and its retailer and store IDs in static fields shared across the
 * process. The static constructor calls Load, so the values come from configuration on first use
 * of the type. Update copies fields from a DeviceRegistry_RegisterResponse and Clear blanks them;
 * both change memory only, so Save must follow for the change to persist. Address fields live
 * under Net2RetailDynamic\StoreAddress and the IDs under Net2RetailDynamic\Identity. Config read
 * and write failures are logged and swallowed, never thrown.
 */
using Velneto.RetailPlatform.Net2RetailServices;
using System;

namespace Velneto.RetailPlatform.Net2RetailServices
{
    public class StoreAddress
    {
        /// <summary>
        /// Static initializers run before the static constructor body, so Load replaces these nulls
        /// before any property can be read.
        /// </summary>
        private static string mRetailerAddress1 = null;
        private static string mRetailerAddress2 = null;
        private static string mRetailerAddress3 = null;
        private static string mRetailerCity = null;
        private static string mRetailerCountry = null;
        private static string mRetailerId = null;
        private static string mRetailerPostalCode = null;
        private static string mRetailerStateProvince = null;
        private static string mRetailerStoreId = null;
        /// <summary>
        /// Created lazily by the Log property.
        /// </summary>
        private static Logger mLog;

        #region Properties

        public static string RetailerAddress1 { get { return mRetailerAddress1; } }
        public static string RetailerAddress2 { get { return mRetailerAddress2; } }
        public static string RetailerAddress3 { get { return mRetailerAddress3; } }
        public static string RetailerCity { get { return mRetailerCity; } }
        public static string RetailerCountry { get { return mRetailerCountry; } }
        public static string RetailerId { get { return mRetailerId; } }
        public static string RetailerPostalCode { get { return mRetailerPostalCode; } }
        public static string RetailerStateProvince { get { return mRetailerStateProvince; } }
        public static string RetailerStoreId { get { return mRetailerStoreId; } }

        #endregion

        #region ctor

        static StoreAddress()
        {
            // LoadString catches every exception, so a config read failure leaves that field at ""
            // instead of failing the type initializer.
            Load();
        }

        #endregion

        #region Internal Functions

        /// <summary>
        /// Empties the fields in memory only; the stored configuration keeps its old values until
        /// Save is called.
        /// </summary>
        internal static void Clear()
        {
            mRetailerAddress1 = "";
            mRetailerAddress2 = "";
            mRetailerAddress3 = "";
            mRetailerCity = "";
            mRetailerCountry = "";
            mRetailerPostalCode = "";
            mRetailerStateProvince = "";
            mRetailerId = "";
            mRetailerStoreId = "";
        }

        /// <summary>
        /// Null fields in the response become "" through NonNull. The data argument itself must be
        /// non-null, or the first access throws NullReferenceException.
        /// </summary>
        internal static void Update(DeviceRegistry_RegisterResponse data)
        {
            mRetailerAddress1 = NonNull(data.Address1);
            mRetailerAddress2 = NonNull(data.Address2);
            mRetailerAddress3 = NonNull(data.Address3);
            mRetailerCity = NonNull(data.City);
            mRetailerCountry = NonNull(data.Country);
            mRetailerPostalCode = NonNull(data.PostalCode);
            mRetailerStateProvince = NonNull(data.StateProvince);
            mRetailerId = NonNull(data.RetailerId);
            mRetailerStoreId = NonNull(data.StoreId);
        }

        /// <summary>
        /// Each value is written independently. A failed write is only logged and the rest still
        /// run, so the stored configuration can end up partly updated.
        /// </summary>
        internal static void Save()
        {
            SaveString("Net2RetailDynamic\\StoreAddress", "Address1", mRetailerAddress1);
            SaveString("Net2RetailDynamic\\StoreAddress", "Address2", mRetailerAddress2);
            SaveString("Net2RetailDynamic\\StoreAddress", "Address3", mRetailerAddress3);
            SaveString("Net2RetailDynamic\\StoreAddress", "City", mRetailerCity);
            SaveString("Net2RetailDynamic\\StoreAddress", "Country", mRetailerCountry);
            SaveString("Net2RetailDynamic\\StoreAddress", "PostalCode", mRetailerPostalCode);
            SaveString("Net2RetailDynamic\\StoreAddress", "StateProvince", mRetailerStateProvince);
            SaveString("Net2RetailDynamic\\Identity", "RetailerID", mRetailerId);
            SaveString("Net2RetailDynamic\\Identity", "StoreID", mRetailerStoreId);
        }

        /// <summary>
        /// A missing entry or a read error yields "" for that field; the others still load.
        /// </summary>
        internal static void Load()
        {
            mRetailerAddress1 = LoadString("Net2RetailDynamic\\StoreAddress", "Address1", "");
            mRetailerAddress2 = LoadString("Net2RetailDynamic\\StoreAddress", "Address2", "");
            mRetailerAddress3 = LoadString("Net2RetailDynamic\\StoreAddress", "Address3", "");
            mRetailerCity = LoadString("Net2RetailDynamic\\StoreAddress", "City", "");
            mRetailerCountry = LoadString("Net2RetailDynamic\\StoreAddress", "Country", "");
            mRetailerPostalCode = LoadString("Net2RetailDynamic\\StoreAddress", "PostalCode", "");
            mRetailerStateProvince = LoadString("Net2RetailDynamic\\StoreAddress", "StateProvince", "");
            mRetailerId = LoadString("Net2RetailDynamic\\Identity", "RetailerID", "");
            mRetailerStoreId = LoadString("Net2RetailDynamic\\Identity", "StoreID", "");
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// Used by Update so that, after it runs, the fields hold "" rather than null.
        /// </summary>
        internal static string NonNull(string s)
        {
            return ((s == null) ? "" : s);
        }

        internal static Logger Log
        {
            get
            {
                if (mLog == null)
                    mLog = new Logger("StoreAddress");
                return mLog;
            }
        }

        /// <summary>
        /// Returns defaultVal when the read throws. The inner try keeps a failure while logging
        /// from escaping, too.
        /// </summary>
        internal static string LoadString(string key, string valueName, string defaultVal)
        {
            try
            {
                return Velneto.RetailPlatform.Config.Cfg.GetString(key, valueName, defaultVal);
            }
            catch (Exception exc)
            {
                try
                {
                    Log.LogException(exc, "StoreAddress.LoadString(\"{0}\", \"{1}\", \"{2}\")", key, valueName, defaultVal);
                }
                catch { }
            }
            return defaultVal;
        }

        /// <summary>
        /// Failures are only logged; the caller gets no indication that the value was not stored.
        /// </summary>
        internal static void SaveString(string key, string valueName, string val)
        {
            try
            {
                Velneto.RetailPlatform.Config.Cfg.SetString(key, valueName, val);
            }
            catch (Exception exc)
            {
                try
                {
                    Log.LogException(exc, "StoreAddress.SaveString(\"{0}\", \"{1}\", \"{2}\")", key, valueName, val);
                }
                catch { }
            }
        }

        #endregion
    }
}
