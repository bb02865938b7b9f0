namespace Velneto.PM.AppObjects
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text;
    using Velneto.RetailPlatform.BusinessObjects;
    using Velneto.RetailPlatform.Config;
    using Velneto.RetailPlatform.Logging;
    using Velneto.RetailPlatform.Media;
    using Velneto.RetailPlatform.Pricing;
    using Velneto.RetailPlatform.ShoppingCart;
    using Microsoft.Win32;

    public class PricingHelper
    {
        private IShoppingCart mShoppingCart = null;
        private PricingLineItem[] mLineItems;
        private decimal mSubtotal;
        private decimal mTotal;
        private PricingCalculator mPC = new PricingCalculator();
        private ShoppingCartOrderAccessor mOrderAccessor = new ShoppingCartOrderAccessor();
        private DatabaseOrderAccessor mDatabaseOrdAcc = new DatabaseOrderAccessor();
        private static LoggingHelper m_Log;
        private const int NUM_DIGITS = 6;
        protected const string PricingPrivateCfgKey = "PricingSettingsPrivate";
        protected const string FilterCategoriesKey = "FilterCategories";
        protected const string FilterSubgroupsKey = "FilterSubgroups";
        protected const string UserModeEnabledAndVisibleName = "UserModeEnabledAndVisible";
        protected const string UserModeEnabledName = "UserModeEnabled";
        protected const string UserModeVisibleName = "UserModeVisible";
        private bool m_IncludeInclusiveTaxes = false;
        // Note:  PricingHelper uses IncludeChargesWhetherPricingHasBeenEnabled to prevent pricing charges
        //   from being removed when pricing is disabled (currently this just applies to retained print charges
        //   and shipping fees).  At the moment it is just a toggle.
        private bool mIncludeChargesWhetherPricingHasBeenEnabled = false;
        private bool mOverridePricingEnabled;
        private bool mPricingEnabledOverrideValue;

        /// <summary>
        /// List of product identifiers.  If not null, the order is passed to pricing
        /// filtered by these products, as selected by mProductFilterMode.
        /// </summary>
        private List<string> mProductFilter = null;

        /// <summary>
        /// Flags whether a ProductFilter must be present on GetLineItems(): 
        /// if true, and GetLineItems() finds no items in its filter, 
        /// then mLineItems will be null upon return
        /// </summary>
        private bool mProductFilterProductsRequired = false;

        /// <summary>
        /// How to use the ProductFilter
        /// </summary>
        private Velneto.RetailPlatform.Pricing.eFilterType mProductFilterMode = eFilterType.Exclude;

        private PricingLineItem mDummy = new PricingLineItem(PricingLineItem.LineType.Undefined);

        public PricingHelper()
        {
            Construct();
        }

        public PricingHelper(IShoppingCart sc)
        {
            Construct();
            ShoppingCart = sc;
        }

        private void Construct()
        {
            m_Log = new LoggingHelper("Pricing");
            m_Log.Category = EventCategory.PaymentProcessing;
            // The mPC does not know the currency-specific rules of
            // rounding or taxing, so here we tell it to perform these
            // operations as a helper for us.

            this.mPC.PricesIncludeTax = Cfg.GetBool("PricingSettingsValues", "TaxesInclusive", false);
            this.mPC.TaxEverything = Cfg.GetBool(PricingPrivateCfgKey, "TaxEverything", false);
            this.mPC.DecimalPlaces = PricingHelper.CurrencyDecimalPlaces;
            this.mPC.SortBy = eSortType.SORT_NORMAL;

            if (!Cfg.GetBool(PricingPrivateCfgKey, "TaxWhenPricingIsInUnits", false))
            {
                this.mPC.DoNotTaxWhenCurrencyModeIsUnits = true;
            }
            else
            {
                this.mPC.DoNotTaxWhenCurrencyModeIsUnits = false;
            }
            SetUsingKKC(!ConvertUnits);
        }

        /// <summary>
        /// Returns the currently selected group of charges.
        /// </summary>
        /// <returns></returns>
        public static string ChargeGroups
        {
            get { return Cfg.GetString(PricingPrivateCfgKey, "PricingFeesAndChargesGroup", "PGRP_GENERIC_FEES_CHARGES"); }
        }

        /// <summary>
        /// Returns the comma separated string representing all currencies available on the
        /// system.
        /// </summary>
        public static string CurrencyChoices
        {
            get { return Cfg.GetString(PricingPrivateCfgKey, "CurrencyChoices", "dollars"); }
        }

        /// <summary>
        /// Returns the textkey corresponding to the currency indicated.
        /// </summary>
        /// <param name="val">The val.</param>
        /// <returns></returns>
        public static string GetCurrencyTextKey(string val)
        {
            return Cfg.GetString(val, "TextKey", Currency);
        }

        /// <summary>
        /// Exposes the taxes inclusive variable.  If true, the taxes are exposed/available, otherwise
        /// they are not accessible.
        /// </summary>
        public static bool TaxesInclusive
        {
            get { return Cfg.GetBool("PricingSettingsValues", "TaxesInclusive", false); }
            set { Cfg.SetBool("PricingSettingsValues", "TaxesInclusive", value); }
        }

        public static decimal MinimumCharge
        {
            get { return (decimal)Cfg.GetDouble("PricingSettingsValues", "MinimumCharge", 0.0); }
            set { Cfg.SetDouble("PricingSettingsValues", "MinimumCharge", (double)value); }
        }

        public static string MinimumChargeCustomName
        {
            get { return Cfg.GetString("PricingSettingsValues", "MinimumChargeCustomName", ""); }
            set { Cfg.SetString("PricingSettingsValues", "MinimumChargeCustomName", value); }
        }

        /// <summary>
        /// Exposes IncludeChargesWhetherPricingHasBeenEnabled which is by default false.  If
        /// set true, charges/fees will be included even if pricing has been switched off.
        /// </summary>
        public bool IncludeChargesWhetherPricingHasBeenEnabled
        {
            get { return mIncludeChargesWhetherPricingHasBeenEnabled; }
            set { mIncludeChargesWhetherPricingHasBeenEnabled = value; }
        }



        /// <summary>
        /// Get or set the value indicating whether prices have been updated or not which 
        /// can only be done via remote services.
        /// </summary>
        public static bool PricesUpdated
        {
            get { return Cfg.GetBool("PricingSettingsValues", "PricingDataUpdated", false); }
            set { Cfg.SetBool("PricingSettingsValues", "PricingDataUpdated", value); }
        }

        public static bool ShowPricingManagedDialog
        {
            get { return Cfg.GetBool(PricingPrivateCfgKey, "ManagedRemotely", false); }
            set { Cfg.SetBool(PricingPrivateCfgKey, "ManagedRemotely", value); }
        }

        public static int CurrencyDecimalPlaces
        {
            get
            {
                string currency = Cfg.GetString("PricingSettingsValues", "Currency", "dollars");
                string cfgKey = ConfigUtil.MakePath(@"Pricing\Currencies", currency);
                int decimalPlaces = Cfg.GetInt(cfgKey, "DecimalPlaces", 2);
                return decimalPlaces;
            }
        }

        /// <summary>
        /// Formats the given amount using the settings specified by the
        /// current settings file.
        /// </summary>
        /// <param name="amount"></param>
        /// <returns></returns>
        public static string FormatAmount(decimal amount)
        {
            return FormatAmountAlt(amount, "FormatString");
        }

        public static string FormatConvertUnits(decimal amount)
        {
            bool previousValue = PricingHelper.mConvertUnits;
            if (UnitPriceKKCEnabled)
            {
                PricingHelper.mConvertUnits = true;
            }
            string s =  FormatAmount(amount);
            PricingHelper.mConvertUnits = previousValue;
            return s;
        }

        private static bool mConvertUnits = false;

        public static string FormatAmountAlt(decimal amount, string formatStringValue)
        {
            string currency = Cfg.GetString("PricingSettingsValues", "Currency", "dollars");
            return FormatAmount(amount, currency, formatStringValue);
        }

        public static decimal AddPriceDigit(decimal amount, string digit)
        {
            decimal result = PricingHelper.AddPriceDigit(amount, digit, PricingHelper.CurrencyDecimalPlaces);
            if (result > PricingHelper.MaxPrice)
            {
                return amount;
            }
            return result;
        }

        /// <summary>
        /// Adds the specified digit to the far right side of the amount passed
        /// in.  It takes into account the number of decimal places specified in the
        /// localization folder to correctly calculate the resulting amount.
        /// </summary>
        /// <param name="amount">The initial amount to use.</param>
        /// <param name="digit">The digit to add.</param>
        /// <param name="decimals">The number of decimal places.</param>
        /// <returns></returns>
        public static decimal AddPriceDigit(decimal amount, string digit, int decimals)
        {
            decimal result = amount * 10;
            decimal decDigi = decimal.Parse(digit);
            for (int i = 0; i < decimals; ++i)
            {
                decDigi = decDigi / 10;
            }
            result = result + decDigi;
            return result;
        }

        public static decimal AddPriceDigit(decimal amount, string digit, string currency)
        {
            string cfgKey = ConfigUtil.MakePath(@"Pricing\Currencies", currency);
            int decimals = Cfg.GetInt(cfgKey, "DecimalPlaces", 2);
            decimal max = GetMaxPrice(decimals, NUM_DIGITS);
            decimal result = PricingHelper.AddPriceDigit(amount, digit, decimals);
            if (result > max)
            {
                return amount;
            }
            return result;
        }

        public static decimal AdjustDecimal(decimal amount, string currency)
        {
            string cfgKey = ConfigUtil.MakePath(@"Pricing\Currencies", currency);
            int decimals = Cfg.GetInt(cfgKey, "DecimalPlaces", 2);
            decimal result = amount;
            for (int i = 0; i < decimals; ++i)
            {
                result = result / 10;
            }
            if (result > MaxPrice)
            {
                return amount;
            }
            return result;
        }

        /// <summary>
        /// Removes a digit from the right side of the amount and adds it to the
        /// left side of the amount.  This assumes 2 decimal places.
        /// </summary>
        /// <param name="amount"></param>
        /// <returns></returns>
        public static decimal RemovePriceDigit(decimal amount)
        {
            return PricingHelper.RemovePriceDigit(amount, PricingHelper.CurrencyDecimalPlaces);
        }

        /// <summary>
        /// Removes a digit from the right side of the amount and adds it to the
        /// left side of the amount.  This assumes the number of decimal places is
        /// passed in.
        /// </summary>
        /// <param name="amount">The amount to remove the decimal from.</param>
        /// <param name="decimals">The number of decimal places.</param>
        /// <returns></returns>
        public static decimal RemovePriceDigit(decimal amount, int decimals)
        {
            decimal result = amount;
            int i;
            for (i = 0; i < decimals; ++i)
            {
                result = result * 10;
            }
            string strAmt = result.ToString("####0");

            strAmt = strAmt.Substring(0, strAmt.Length - 1);
            if (strAmt.Length <= 0)
            {
                strAmt = "0";
            }

            decimal newAmt = decimal.Parse(strAmt);
            for (i = 0; i < decimals; ++i)
            {
                newAmt = newAmt / 10;
            }
            return newAmt;
        }

        public static decimal RemovePriceDigit(decimal amount, string currency)
        {
            string cfgKey = ConfigUtil.MakePath(@"Pricing\Currencies", currency);
            int decimals = Cfg.GetInt(cfgKey, "DecimalPlaces", 2);
            return PricingHelper.RemovePriceDigit(amount, decimals);
        }

        public static decimal GetMaxPrice(int decimals, int digits)
        {
            decimal max = 0;
            for (int i = 0; i < digits; ++i)
            {
                max = (max * 10) + 9;
            }
            for (int i = 0; i < decimals; ++i)
            {
                max /= 10;
            }
            return max;
        }

        public static decimal MaxPrice
        {
            get { return GetMaxPrice(PricingHelper.CurrencyDecimalPlaces, NUM_DIGITS); }
        }

        /// <summary>
        /// The current currency's symbol: the text of its LocalizedCurrencySymbol key (Pricing\Currencies), or null.
        /// </summary>
        public static string CurrencySymbol
        {
            get
            {
                string symbol = Cfg.GetString(ConfigUtil.MakePath(@"Pricing\Currencies", Currency), "LocalizedCurrencySymbol");
                return symbol == null ? null : MediaSupport.Instance.GetTextString(symbol);
            }
        }

        public static string FormatAmount(decimal amount, string currencyName)
        {
            return FormatAmount(amount, currencyName, "FormatString");
        }

        public static string FormatAmount(decimal amount, string currencyName, string formatStringValue)
        {
            if (mConvertUnits)
            {
                currencyName = UnitPriceCurrency;
                amount *= GetConversionValue();
            }
            string cfgKey = ConfigUtil.MakePath(@"Pricing\Currencies", currencyName);
            string defaultFormatString = Cfg.GetString(cfgKey, "FormatString", "$#,##0.00;($#,##0.00)");
            string formatString = Cfg.GetString(cfgKey, formatStringValue, defaultFormatString);

            string groupSeparator = Cfg.GetString(cfgKey, "GroupSeparator", ",");
            string decimalSeparator = Cfg.GetString(cfgKey, "DecimalSeparator", ".");

            string symbol = Cfg.GetString(cfgKey, "LocalizedCurrencySymbol");

            NumberFormatInfo info = new NumberFormatInfo();
            info.NumberGroupSeparator = groupSeparator;
            info.NumberDecimalSeparator = decimalSeparator;

            string retVal = amount.ToString(formatString, info);
            if (symbol != null)
            {
                string sym = MediaSupport.Instance.GetTextString(symbol);
                retVal = retVal.Replace("SYM", sym);
            }

            return retVal;
        }


        public static string FormatAmtForPayProc(decimal amt)
        {
            // Multiply by 100 to get rid of the decimal
            // point.  Float math kept getting confused so
            // decided to force it.
            if (mConvertUnits)
            {
                amt *= GetConversionValue();
            }
            amt *= 100;
            return ((int)amt).ToString();
        }

        /// <summary>
        /// Retrieves and sets the Currency.  Sets the singleton used for billing.
        /// </summary>
        public static string Currency
        {
            get { return Cfg.GetString("PricingSettingsValues", "Currency", "dollars"); }
            set 
            { 
                Cfg.SetString("PricingSettingsValues", "Currency", value);
                PricingData.GetSingleton().CurrencyMode = PricingHelper.CurrencyIsUnitsIsh ? eCurrencyMode.UNITS_CURRENCY_MODE : eCurrencyMode.MOOLAH_CURRENCY_MODE;
                PricingData.GetSingleton().DecimalPlaces = PricingHelper.CurrencyDecimalPlaces;
            }
        }

        /// <summary>
        /// Gets a value that indicates if currency is set to units or units-with-decimal
        /// </summary>
        public static bool CurrencyIsUnitsIsh
        {
            get
            {
                bool currencyIsUnitsIsh = false;
                string currency = PricingHelper.Currency;
                if (currency != null && ("units" == currency || "units-with-decimal" == currency))
                {
                    currencyIsUnitsIsh = true;
                }
                return currencyIsUnitsIsh;
            }
        }

        public static decimal RoundDecimal( decimal amount, string pCurrency )
        {
            string cfgKey = ConfigUtil.MakePath(@"Pricing\Currencies", pCurrency);
            int decimals = Cfg.GetInt(cfgKey, "DecimalPlaces", 2);

            return decimal.Round( amount, decimals );
        }

        public static string RemoveDecimal(decimal amount, string pCurrency)
        {
            string cfgKey = ConfigUtil.MakePath(@"Pricing\Currencies", pCurrency);
            int decimals = Cfg.GetInt(cfgKey, "DecimalPlaces", 2);

            string strFormat = "#####0.";
            while (decimals > 0) // exits if digits is a negative number
            {
                strFormat += "0";
                --decimals;
            }

            string fullFormat = strFormat + ";(" + strFormat + ")";
            string retVal = amount.ToString(fullFormat);
            retVal = PricingHelper.RemoveNoneNumChars(retVal);
            return retVal;
        }

        public static decimal RemoveNoneNumChars(decimal amount)
        {
            string strAmt = amount.ToString();
            strAmt = PricingHelper.RemoveNoneNumChars(strAmt);

            return decimal.Parse(strAmt);
        }

        public static string RemoveNoneNumChars(string price)
        {
            string strPrice = "";
            for (int i = 0; i < price.Length; ++i)
            {
                char c = char.Parse(price.Substring(i, 1));
                if (c >= '0' && c <= '9')
                {
                    strPrice += price.Substring(i, 1);
                }
            }
            return strPrice;
        }

        public static string[] GetCatagoryList()
        {
            string initGroupName = Cfg.GetString(PricingPrivateCfgKey, "PricingCategoryGroup", "PCAT_ALL_PGRP");
            string[] groupName = initGroupName.Split(new char[] { ',' });

            BOFactory boFactory = new BOFactory();

            IRowCollection categoryGroupXrefCol = (IRowCollection)boFactory.GetBO("CategoryGroupXrefCollection", true);
            IRowCollection catColl = (IRowCollection)boFactory.GetBO("CategoryCollection", true);

            // Get the Category Group using the configured group names
            string filter = categoryGroupXrefCol.BuildFilterFromList("groupname", groupName);
            categoryGroupXrefCol.GetRows(true, filter);

            // Build a filter from the collection of rows
            filter = categoryGroupXrefCol.BuildFilterFromCollection("CategoryName", "CategoryName");

            // Get rows from the category collection based on the results of the 
            // category group filter.
            catColl.GetRows(true, filter, "SortValue");

            // filter out any categories that are disabled because their prices are disabled
            filter = "IsEnabled='True'";
            catColl.FilterCollection(filter, true);

            // filter out any categories that are disabled because lab has them disabled
            EvaluateFilters(catColl, ConfigUtil.MakePath(PricingPrivateCfgKey, FilterCategoriesKey), BuildCategoryFilter);

            // Finally, get the unique set of rows that are left over.
            object[] objArry = catColl.GetUniqueFieldList("CategoryName");
            return BuildStringFromObject(objArry);
        }

        static protected LoggingHelper Logger
        {
            get
            {
                if (_logger == null)
                {
                    _logger = new LoggingHelper("PricingHelper");
                }

                return _logger;
            }
        }
        static private LoggingHelper _logger;

        public static string[] GetAssignedListOfPriceableItems(string category)
        {

            BOFactory boFactory = new BOFactory();

            IRowCollection category2PriceableListColl = (IRowCollection)boFactory.GetBO("CategoryPriceableItemXrefCollection", true);
            string filter = string.Format("[CategoryName]='{0}'", EscapeFilterValue(category));
            category2PriceableListColl.GetRows(true, filter);


            EvaluateFilters(category2PriceableListColl, ConfigUtil.MakePath(PricingPrivateCfgKey, FilterSubgroupsKey), BuildPricingSubgroupFilter);

            if (0 == category2PriceableListColl.RowCount)
            {
                return new string[] { };
            }

            // Build a filter from the collection of rows
            filter = category2PriceableListColl.BuildFilterFromCollection("priceableitemid", "priceableitemid");

            // Get rows from the priceableitem collection based on the results of the 
            // category group filter.
            IRowCollection priceableItemColl = (IRowCollection)boFactory.GetBONoRows("PriceableItemCollection");
            IRow[] rows = priceableItemColl.GetRows(true, filter, "SortValue");

            string[] retVal = new string[rows.Length];

            for (int i = 0; i < retVal.Length; ++i)
            {
                try
                {
                    IRow currRow = rows[i];
                    if (currRow["priceableitemid"] == null)
                    {
                        retVal[i] = null;
                        priceableItemColl.DeleteRow(currRow);
                    }
                    else
                    {
                        retVal[i] = currRow["priceableitemid"].ToString();
                    }
                }
                catch (Exception)
                {
                    m_Log.LogErr("GetAssignedListOfPriceableItems:  Found a null priceableitem row.  Should not exist.  Tried to remove row but couldn't");
                    retVal[i] = null;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Delegate to perform driving specific filtering
        /// </summary>
        /// <param name="categoryName"></param>
        /// <returns></returns>
        private delegate string FilterBuilderType(string category);

        /// <summary>
        /// Doubles single quotes so a value can be placed inside a quoted filter literal.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            if (value == null)
            {
                return null;
            }
            return value.Replace("'", "''");
        }

        private static string BuildCategoryFilter(string category)
        {
            return string.Format("[CategoryName] <> '{0}'", EscapeFilterValue(category));    
        }

        private static string BuildPricingSubgroupFilter(string category)
        {
            BOFactory boFactory = new BOFactory();
            IRowCollection xrefCollection = (IRowCollection)boFactory.GetBO("CategoryPriceableItemXrefCollection", true);
            string filter = null;

            xrefCollection.GetRows(true, string.Format("[CategoryName]='{0}'", EscapeFilterValue(category)));
            filter = xrefCollection.BuildFilterFromCollection("PriceableItemId", "PriceableItemId");

            // filter empty means category assigned to nothing, so don't automatically enable all
            if (null == filter || 0 == filter.Length) return "";
            // filter not empty means we produce a <> filter
            filter = string.Format("NOT ({0})", filter);

            return filter;
        }


        private static void EvaluateFilters(IRowCollection coll, string cfgKeyPairs, FilterBuilderType filterBuilder)
        {
            // Get all subgroup names under this filtering config heading, e.g., 
            // groups called "PricingSettingsPrivate\FilterCategories\PCAT_ACTIVE_GREETING_CARDS"
            string[] subGroups = Cfg.GetSubKeyNames(cfgKeyPairs);
            foreach (string subGroup in subGroups)
            {
                Logger.LogDebug("EvaluateFilters: working on category {0}", subGroup);

                bool shouldFilterOut = false;
                string path = ConfigUtil.MakePath(cfgKeyPairs, subGroup);

                string[] ruleTypes = Cfg.GetValueNames(path);
                foreach (string ruleType in ruleTypes)
                {
                    switch (ruleType)
                    {
                        case UserModeEnabledAndVisibleName:
                            {
                                string usermodes = Cfg.GetString(path, UserModeEnabledAndVisibleName);
                                shouldFilterOut = !IsAnyUsermodesEnabledAndVisible(usermodes);
                            }
                            break;
                        case UserModeEnabledName:
                            {
                                string usermodes = Cfg.GetString(path, UserModeEnabledName);
                                shouldFilterOut = !IsAnyUsermodesEnabled(usermodes);
                            }
                            break;
                        case UserModeVisibleName:
                            {
                                string usermodes = Cfg.GetString(path, UserModeVisibleName);
                                shouldFilterOut = !IsAnyUsermodesVisible(usermodes);
                            }
                            break;
                        default:
                            {
                                Logger.LogErr("EvaluateFilters: unrecognized ruleType '{0}' at '{1}'", ruleType, path);
                            }
                            break;
                    }

                    if (shouldFilterOut) { break; }
                }

                if (shouldFilterOut)
                {
                    string filter = filterBuilder(subGroup);
                    Logger.LogDebug("EvaluateFilters: removing items in category {0} using filter {1}", subGroup, filter);

                    if (null == filter || 0 == filter.Length)
                    {
                        Logger.LogWarn("EvaluateFilters: empty filter, ignoring");
                    }
                    else
                    {
                        coll.FilterCollection(filter, true);
                    }
                }
            }
        }

        private static bool IsAnyUsermodesEnabled(string listOfUsermodes)
        {
            // stands for "matching usermode"
            const string usermodeSeparator = "+";

            // stands for "foreach matching usermode, if visible AND enabled, then show"
            const string visibleAndEnabledUsermodeSeparator = ";";

            if (string.IsNullOrEmpty(listOfUsermodes)) return true;

            bool isNeverEnabledNorVisible = true;
            bool isOrUsermodes = false;

            string[] usermodes;
            if (listOfUsermodes.IndexOf(visibleAndEnabledUsermodeSeparator) >= 0)  // ;
            {
                isOrUsermodes = true;
                isNeverEnabledNorVisible = false;
                usermodes = listOfUsermodes.Split(visibleAndEnabledUsermodeSeparator.ToCharArray());
            }
            else
            {
                usermodes = listOfUsermodes.Split(usermodeSeparator.ToCharArray());
            }

            foreach (string usermode in usermodes)
            {
                bool isersVisibleAndEnabled = CachedUserModeSettings.IsEnabled(usermode);

                if (isOrUsermodes)
                {
                    isNeverEnabledNorVisible |= isersVisibleAndEnabled;
                }
                else
                {
                    isNeverEnabledNorVisible &= isersVisibleAndEnabled;
                }
            }

            return isNeverEnabledNorVisible;
        }

        private static bool IsAnyUsermodesEnabledAndVisible(string listOfUsermodes)
        {
            // stands for "matching usermode"
            const string usermodeSeparator = "+";

            // stands for "foreach matching usermode, if visible AND enabled, then show"
            const string visibleAndEnabledUsermodeSeparator = ";";

            if (listOfUsermodes == null || listOfUsermodes.Length == 0) return true;

            bool isNeverShowingUp = true;
            bool isOrUsermodes = false;

            string[] usermodes;
            if (listOfUsermodes.IndexOf(visibleAndEnabledUsermodeSeparator) >= 0)  // ;
            {
                isOrUsermodes = true;
                isNeverShowingUp = false;
                usermodes = listOfUsermodes.Split(visibleAndEnabledUsermodeSeparator.ToCharArray());
            }
            else
            {
                usermodes = listOfUsermodes.Split(usermodeSeparator.ToCharArray());
            }

            foreach (string usermode in usermodes)
            {
                bool userIsVisibleAndEnabled = 
                    !CachedUserModeSettings.IsHidden(usermode) &&
                    CachedUserModeSettings.IsEnabled(usermode);

                if (isOrUsermodes)
                {
                    isNeverShowingUp |= userIsVisibleAndEnabled;
                }
                else
                {
                    isNeverShowingUp &= userIsVisibleAndEnabled;
                }
            }

            return isNeverShowingUp;
        }

        private static bool IsAnyUsermodesVisible(string listOfUsermodes)
        {
            // stands for "matching usermode"
            const string usermodeSeparator = "+";

            // stands for "foreach matching usermode, if visible AND enabled, then show"
            const string visibleAndEnabledUsermodeSeparator = ";";

            if (listOfUsermodes == null || listOfUsermodes.Length == 0) return true;

            bool isNeverVisible = true;
            bool isOrUsermodes = false;

            string[] usermodes;
            if (listOfUsermodes.IndexOf(visibleAndEnabledUsermodeSeparator) >= 0)
            {
                isOrUsermodes = true;
                isNeverVisible = false;
                usermodes = listOfUsermodes.Split(visibleAndEnabledUsermodeSeparator.ToCharArray());
            }
            else
            {
                usermodes = listOfUsermodes.Split(usermodeSeparator.ToCharArray());
            }

            foreach (string usermode in usermodes)
            {
                var isuserHidden = CachedUserModeSettings.IsHidden(usermode);

                if (isOrUsermodes)
                {
                    isNeverVisible |= !isuserHidden;
                }
                else
                {
                    isNeverVisible &= !isuserHidden;
                }
            }

            return isNeverVisible;
        }


        private static string buildNotInFilterString(IRow[] rows, string columnName)
        {
            if (null == rows || 0 >= rows.Length)
                return null;
            StringBuilder sbFilter = new StringBuilder();

            try
            {

                sbFilter.Append("( " + columnName + " NOT IN (");

                for (int i = 0; i < rows.Length; i++)
                {
                    sbFilter.Append("'" + rows[i][columnName] + "',");
                }

                sbFilter.Remove(sbFilter.Length - 1, 1);
                sbFilter.Append(") )");

                return (sbFilter.ToString());
            }
            catch (Exception)
            {
                return (null);
            }
        }

        public static string[] BuildStringFromObject(object[] o)
        {
            string[] retVal = null;
            if (o.Length > 0)
            {
                retVal = new string[o.Length];
                for (int i = 0; i < o.Length; ++i)
                {
                    retVal[i] = (string)o[i];
                }
            }
            return retVal;
        }

        public bool GetUnitPrice(string productName, string destination, out string sUnitPrice)
        {
            return GetUnitPrice(productName, new string[] { destination }, out sUnitPrice);
        }
        /// <summary>
        /// Gets the lowest Unit Price of the first PriceBand for the given product over the given destinations.
        /// Note that this is not very useful if the product has tier-by-quantity pricing.
        /// </summary>
        /// <param name="productName"></param>
        /// <param name="destinations"></param>
        /// <param name="sUnitPrice"></param>
        /// <returns></returns>
        public bool GetUnitPrice(string productName, string[] destinations, out string sUnitPrice)
        {
            bool retVal = false;
            decimal unitPrice = 0;
            decimal? sUnitPrice2 = null;
            if (!PricingEnabled || destinations == null || (destinations != null && destinations.Length <= 0))
            {
                sUnitPrice = "";
                return true;
            }

            int beg, end;
            decimal piBandPrice, solePrice;
            foreach (string dest in destinations)
            {

                if (!string.IsNullOrWhiteSpace(dest))
                {
                    PriceableItem priceableItem = PricingHelper.GetPriceableItem(productName, dest);

                    if (priceableItem != null)
                    {
                        retVal = true;
                        beg = 0;
                        end = 0;
                        piBandPrice = new decimal(0.0);
                        solePrice = new decimal(0.0);
                        priceableItem.GetPriceBandInfo(0, ref beg, ref end, ref unitPrice, ref solePrice);
                        if (!sUnitPrice2.HasValue) sUnitPrice2 = unitPrice;
                        else if (unitPrice < sUnitPrice2 && sUnitPrice2.HasValue)
                            sUnitPrice2 = unitPrice;
                    }
                }
                else
                    sUnitPrice2 = 0;
            }
            sUnitPrice = "";
            if (sUnitPrice2.HasValue)
            {
                sUnitPrice = PricingHelper.FormatAmount(sUnitPrice2.Value);
            }

            return retVal;
        }

        /// <summary>
        /// Get the per-unit price for a quantity of one, along with its price band data. The
        /// assumption is that this would be tiered by quantity. For example, if the product
        /// was sold by destination alone, the prices are not expected to be tiered as quantity
        /// tiers. If this is true, you should use GetUnitPrice(string productName, string destination, out string sUnitPrice).
        /// (It is possible that sUnitPrice will be returned as "" even thought the method returns true.)
        /// </summary>
        /// <param name="productName"></param>
        /// <param name="destination"></param>
        /// <param name="tier"></param>
        /// <param name="sUnitPrice"></param>
        /// <returns></returns>
        public static bool GetUnitPrice2(string productName, string destination, string tier, out string sUnitPrice)
        {
            return GetUnitPrice2(productName, destination, tier, 1, out sUnitPrice);
        }
        /// <summary>
        /// Gets the Unit Price using the pricing tier of minimumQuantity, for the given product and destinaton.
        /// The reason: price bands only have one price, so to find the right price for a given quantity of product
        /// you need to find the band that has the minimum quantity, and calculate the price
        /// based on the number of products ordered.
        /// </summary>
        /// <param name="productName"></param>
        /// <param name="destination"></param>
        /// <param name="sUnitPrice"></param>
        /// <returns></returns>
        public static bool GetUnitPrice2(string productName, string destination, string tier, int minimumQuantity, out string sUnitPrice)
        {
            bool retVal = false;
            decimal unitPrice = 0.0M;
            decimal piBandPrice = 0.0M;
            decimal sUnitPrice2 = 0.0M;
            if (!PricingEnabled || destination == null || (destination != null && destination.Length <= 0))
            {
                sUnitPrice = "";
                return true;
            }
            if (!string.IsNullOrWhiteSpace(destination))
            {
                PriceableItem priceableItem = PricingHelper.GetPriceableItem(productName, destination, tier);

                if (priceableItem != null)
                {
                    retVal = true;
                    int beg = 0;
                    int end = 0;
                    for (int i = 0; i < priceableItem.NumPriceBands; ++i)
                    {
                        priceableItem.GetPriceBandInfo(i, ref beg, ref end, ref unitPrice, ref piBandPrice);
                        if (beg <= minimumQuantity && end >= minimumQuantity)
                        {
                            // we found our band
                            break;
                        }
                    }

                    // this is the per-unit price, but there might be some unit-independent
                    // or "overall" price for this just-found band
                    sUnitPrice2 = (unitPrice * (decimal)minimumQuantity) + piBandPrice;
                }
            }

            sUnitPrice = ""; 
            if (retVal)
            {
                sUnitPrice = PricingHelper.FormatAmount(sUnitPrice2);
            }

            return retVal;
        }

        /// <summary>The tier name prefix of the royalty-bearing content (RBC) prices.</summary>
        private const string RBCTier = "TierRBC";

        /// <summary>
        /// The pricing tier of a pricing modifier (a service print's, or a service level's "ServiceLevel-..."): the tier
        /// the pricing data maps the modifier to; null when the modifier is empty or makes no tier.
        /// </summary>
        public static string GetTier(string pricingModifier)
        {
            if (string.IsNullOrEmpty(pricingModifier))
                return null;
            return PricingData.GetSingleton().GetTier(new ArrayList { pricingModifier });
        }

        /// <summary>
        /// The pricing tier of a product at a destination with a service level: the tier of the service print's pricing
        /// modifier (isServicePrint) or of the service level's modifier, as the product setup gives the order's items,
        /// when the product has a price in that tier there; else null (the product's price without a tier).
        /// </summary>
        public static string GetTier(string productID, string destination, int serviceLevel, bool isServicePrint = false)
        {
            string modifier;
            if (isServicePrint)
            {
                Velneto.PM.ServicePrints.ServicePrint sp = Velneto.PM.ServicePrints.ServiceLevelHelper.GetServicePrint(productID, destination, (Velneto.PM.ServicePrints.Delivery)serviceLevel);
                modifier = sp == null ? null : sp.PricingModifier;
            }
            else
            {
                string mediaType = Velneto.RetailPlatform.DestinationSupport.DestinationMgr.Mgr.GetPropertyForDestination(destination, "MediaType");
                modifier = Velneto.PM.ServicePrints.ServiceLevelHelper.PricingModifierForProduct(null, destination, mediaType, (Velneto.PM.ServicePrints.Delivery)serviceLevel);
            }
            string tier = GetTier(modifier);
            return tier != null && GetPriceableItem(productID, destination, tier) != null ? tier : null;
        }

        /// <summary>
        /// The royalty-bearing content tier of a product at a destination with a service level: "TierRBC" beside the
        /// tier-less price, "TierRBC/BTC..." beside a behind-the-counter tier "TierBTC...".
        /// </summary>
        public static string GetRBCTier(string productID, string destination, int serviceLevel)
        {
            string tier = GetTier(productID, destination, serviceLevel);
            return tier != null && tier.StartsWith("Tier") ? RBCTier + "/" + tier.Substring("Tier".Length) : RBCTier;
        }

        public static bool GetUnitPriceWithValue(string productID, string destination, string tier, out string sUnitPrice, out decimal unitPriceValue, out bool isBandedPrice)
        {
            return GetUnitPriceWithValue(productID, destination, tier, 1, out sUnitPrice, out unitPriceValue, out isBandedPrice);
        }

        /// <summary>
        /// The price of minimumQuantity of a product at a destination in a tier (the unit price of the band that holds the
        /// quantity, times the quantity, plus the band's fee), formatted and as a value; isBandedPrice when the price
        /// changes with the quantity (more than one band). "" and 0 when pricing is off or the product has no price.
        /// </summary>
        public static bool GetUnitPriceWithValue(string productID, string destination, string tier, int minimumQuantity, out string sUnitPrice, out decimal unitPriceValue, out bool isBandedPrice)
        {
            PriceableItem priceableItem = string.IsNullOrEmpty(destination) ? null : GetPriceableItem(productID, destination, tier);
            return GetPriceWithValue(priceableItem, minimumQuantity, out sUnitPrice, out unitPriceValue, out isBandedPrice);
        }

        /// <summary>The price of quantity of a charge (a fee product, ChargeDestination) at a destination in a tier, as GetUnitPriceWithValue.</summary>
        public static bool GetChargeUnitPriceWithValue(string chargeID, string destination, string tier, int quantity, out string sUnitPrice, out decimal unitPriceValue, out bool isBandedPrice)
        {
            PriceableItem priceableItem = null;
            if (!string.IsNullOrEmpty(chargeID) && !string.IsNullOrEmpty(destination))
            {
                IRowCollection rowCollection = (IRowCollection)new BOFactory().GetBONoRows("ChargeDestinationCollection");
                IRow[] rows = rowCollection.GetRows(true, "chargeIdentifier = '" + EscapeFilterValue(chargeID) + "' and Destination = '" + EscapeFilterValue(destination) + "' and " +
                    (tier == null ? "tier IS NULL" : "tier = '" + EscapeFilterValue(tier) + "'"));
                if (rows.Length > 0)
                    priceableItem = new PriceableItem(rows[0]["PriceableItemId"] as string);
            }
            return GetPriceWithValue(priceableItem, quantity, out sUnitPrice, out unitPriceValue, out isBandedPrice);
        }

        /// <summary>The price of minimumQuantity as GetUnitPriceWithValue, but only of a price without bands: "" and 0 for a banded one.</summary>
        public static bool GetUnitPriceSkipBanded(string productID, string destination, string tier, int minimumQuantity, out string sUnitPrice, out decimal unitPriceValue)
        {
            bool isBandedPrice;
            bool found = GetUnitPriceWithValue(productID, destination, tier, minimumQuantity, out sUnitPrice, out unitPriceValue, out isBandedPrice);
            if (isBandedPrice)
            {
                sUnitPrice = "";
                unitPriceValue = 0.0M;
                return false;
            }
            return found;
        }

        /// <summary>The price of quantity of a priceable item (its band that holds the quantity), as GetUnitPriceWithValue.</summary>
        internal static bool GetPriceWithValue(PriceableItem priceableItem, int quantity, out string sPrice, out decimal priceValue, out bool isBandedPrice)
        {
            sPrice = "";
            priceValue = 0.0M;
            isBandedPrice = false;
            if (!PricingEnabled || priceableItem == null || priceableItem.NumPriceBands == 0)
                return false;

            int beg = 0;
            int end = 0;
            decimal unitPrice = 0.0M;
            decimal bandFee = 0.0M;
            for (int i = 0; i < priceableItem.NumPriceBands; ++i)
            {
                priceableItem.GetPriceBandInfo(i, ref beg, ref end, ref unitPrice, ref bandFee);
                if (beg <= quantity && end >= quantity)
                    break;
            }
            priceValue = (unitPrice * quantity) + bandFee;
            sPrice = FormatAmount(priceValue);
            isBandedPrice = priceableItem.NumPriceBands > 1;
            return true;
        }


        /// <summary>
        /// Get the priceableitem of the given productID and destination
        /// </summary>
        /// <param name="productID"></param>
        /// <param name="destination"></param>
        /// <returns></returns>
        public static PriceableItem GetPriceableItem(string productID, string destination)
        {
            BOFactory boFactory = new BOFactory();

            IRowCollection rowCollection = (IRowCollection)boFactory.GetBONoRows("ProductDestinationCollection");
            string filter = "ProductId = '" + EscapeFilterValue(productID) +
                "' and Destination = '" + EscapeFilterValue(destination) + "'";
            IRow[] rows = rowCollection.GetRows(true, filter);

            if (rows.Length == 0) return null;
            string priceableID = rows[0]["PriceableItemId"] as string;

            return new PriceableItem(priceableID);
        }

        /// <summary>
        /// Get the priceableitem of the given productID and destination
        /// </summary>
        /// <param name="productID"></param>
        /// <param name="destination"></param>
        /// <param name="tier">Tier to find (if null, only rows without a tier match)</param>
        /// <returns></returns>
        public static PriceableItem GetPriceableItem(string productID, string destination, string tier)
        {
            BOFactory boFactory = new BOFactory();

            IRowCollection rowCollection = (IRowCollection)boFactory.GetBONoRows("ProductDestinationCollection");
            string filter = null;
            if (tier == null)
            {
                filter = "ProductId = '" + EscapeFilterValue(productID) +
                  "' and Destination = '" + EscapeFilterValue(destination) + "' and tier IS NULL";
            }
            else
            {
                filter = "ProductId = '" + EscapeFilterValue(productID) +
                  "' and Destination = '" + EscapeFilterValue(destination) + "' and tier = '" + EscapeFilterValue(tier) + "'";
            }

            IRow[] rows = rowCollection.GetRows(true, filter);

            if (rows.Length == 0) return null;
            string priceableID = rows[0]["PriceableItemId"] as string;

            return new PriceableItem(priceableID);
        }

        /// <summary>
        /// Indicates whether pricing is enabled, either by configuration or because
        /// a pay mode other than clerk is active.
        /// </summary>
        public static bool PricingEnabled
        {
            get
            {
                bool pricingEnabled = Cfg.GetBool("PricingSettingsValues", "PricingEnabled", true);
                if (pricingEnabled)
                {
                    return true;
                }
                if (TransactionSettings.IsAnyPayModeActiveBesidesClerk)
                {
                    return true;
                }
                return false;
            }
            set { Cfg.SetBool("PricingSettingsValues", "PricingEnabled", value); }
        }

        public static bool UnitPriceKKCEnabled
        {
            get
            {
                bool pricingInUnits = Cfg.GetBool("PricingSettingsValues", "PricingInUnits", true);
                if (pricingInUnits && Currency == "units")
                {
                    return true;
                }
                return false;
            }
            set { Cfg.SetBool("PricingSettingsValues", "PricingInUnits", value); }
        }

        public static string UnitPriceCurrency
        {
            get { return Cfg.GetString("PricingSettingsValues", "UnitPriceCurrency", "euros"); }
            set { Cfg.SetString("PricingSettingsValues", "UnitPriceCurrency", value); }
        }

        public static bool ConvertUnits
        {
            get { return mConvertUnits; }
            set { mConvertUnits = value; }
        }

        public static string UnitPriceConversionFactor
        {
            get { return Cfg.GetString("PricingSettingsValues", "UnitPriceConversionFactor", "001"); }
            set { Cfg.SetString("PricingSettingsValues", "UnitPriceConversionFactor", value); }
        }

        public IShoppingCart ShoppingCart
        {
            set { mShoppingCart = value; Refresh(); }
            get { return mShoppingCart; }
        }


        public void Refresh()
        {
            if (ShoppingCart != null)
            {
                if (this.ProductFilterInUse)
                {
                    this.mOrderAccessor.InitFromOrder(ShoppingCart, ProductFilterMode, ProductFilter);
                }
                else
                {
                    this.mOrderAccessor.InitFromOrder(ShoppingCart);
                }
                GetLineItems();
            }
            else
            {
                mLineItems = null;
                mSubtotal = 0;
                mTotal = 0;
            }
        }

        /// <summary>
        /// Subscribe to this event to be notified whenever
        /// the order changes.  The event fires with 2 arguments:  The (potentially null) total price as
        /// a formatted string, and the number of product copies in the order
        /// (which represents the number of prints in a print-only order).
        /// </summary>
        public event Action<string, int> Refreshed;

        private void RaiseRefreshed()
        {
            if (null != Refreshed)
            {
                bool toBeActive = PricingEnabled;
                if (this.mOverridePricingEnabled == true)
                {
                    toBeActive = this.mPricingEnabledOverrideValue;
                }
                string theTotal = toBeActive ? FormatAmount(Total) : null;
                int numberofProducts = mPC.TotalNumberOfProductCopiesSold;
                Refreshed(theTotal, numberofProducts);
            }
        }

        /// <summary>
        /// This function is arguably unnecessarily complex, but the upshot is it gets
        /// all the line items from the pricing engine and then forms them into
        /// Pricing Line Items that are this class's own data type, so that no matter
        /// who calls this class, the actual object returned is still a PricingLineItem.
        /// It's for portability.
        /// </summary>
        public void GetLineItems()
        {
            mLineItems = null;
            mSubtotal = 0;
            mTotal = 0;

            if (PricesUpdated)
            {
                this.mPC.Refresh();
                PricesUpdated = false;
            }

            this.mPC.InitFromOrder(this.mOrderAccessor);

            int numProducts = mPC.GetNumLineItems(eLineType.LINE_ITEM_PRODUCT);
            if (0 == numProducts && ProductFilterProductsRequired)
            {
                return;
            }
            int numFees = 0;
            int numCharges = 0;
            int numChargesFromOriginalOrder = 0;
            int numTaxes = 0;
            int numIncTaxes = 0;

            bool toBeActive = PricingEnabled;
            if (this.mOverridePricingEnabled == true)
            {
                toBeActive = this.mPricingEnabledOverrideValue;
            }

            if(mIncludeChargesWhetherPricingHasBeenEnabled ||
                toBeActive)
            {
                numCharges = mPC.GetNumLineItems(eLineType.LINE_ITEM_CHARGE);
            }

            if (mIncludeChargesWhetherPricingHasBeenEnabled ||
                toBeActive)
            {
                numChargesFromOriginalOrder = mPC.GetNumLineItems(eLineType.LINE_ITEM_ORDER_LEVEL_PROMOTION);
            }

            if (toBeActive)
            {
                numFees = mPC.GetNumLineItems(eLineType.LINE_ITEM_FEE);

                if (!mPC.PricesIncludeTax)
                {
                    numTaxes = mPC.GetNumLineItems(eLineType.LINE_ITEM_TAX);
                }
                else if (m_IncludeInclusiveTaxes)
                {
                    numIncTaxes = mPC.GetNumLineItems(eLineType.LINE_ITEM_TAX);
                }
            }

            string identifier;
            string name;
            string sku;
            int serviceLevel;
            int quantity;
            string destination;
            eLineItemSubType subType;
            decimal solePrice;          // per-product-sku significance
            decimal bandPrice;          // per-pricing-tier significance
            decimal amount;
            decimal subtotal;
            decimal total;

            // Set the Subtotal and Total
            mPC.GetLineItem(eLineType.LINE_ITEM_NET_AMT, 0, out identifier, out name, out sku, out quantity, out solePrice, out bandPrice, out subtotal);
            mPC.GetLineItem(eLineType.LINE_ITEM_AMT_DUE, 0, out identifier, out name, out sku, out quantity, out solePrice, out bandPrice, out total);

            mSubtotal = subtotal;
            mTotal = total;

            eLineItemSubType subLineType = eLineItemSubType.LINE_ITEM_SUBTYPE_UNDEFINED;
            int lvl = -1;
            string productDestination = null;

            int count = numProducts +
                        numFees +
                        numCharges +
                        numChargesFromOriginalOrder +
                        numTaxes +
                        numIncTaxes;

            string nonTranslatedName;

            if (count > 0)
            {
                mLineItems = new PricingLineItem[count];

                int i;
                int index = 0;

                // Build first the product line items
                for (i = 0; i < numProducts; i++)
                {
                    this.mPC.GetLineItem(eLineType.LINE_ITEM_PRODUCT, i, out mLineItems[index].identifier, out nonTranslatedName, out sku, out mLineItems[index].quantity, out solePrice, out bandPrice, out mLineItems[index].amount, out lvl, out productDestination, out subLineType);

                    mLineItems[index].type = PricingLineItem.LineType.Product;
                    if (LineItemsNeedTranslation)
                    {
                        mLineItems[index].name = MediaSupport.Instance.GetTextString(MediaSupport.Instance.GetMetricOrEnglishKey(nonTranslatedName));
                    }
                    else
                    {
                        mLineItems[index].name = nonTranslatedName;
                    }

                    mLineItems[index].tag = nonTranslatedName;
                    mLineItems[index].sku = sku;
                    mLineItems[index].bandPrice = bandPrice;
                    mLineItems[index].solePrice = solePrice;
                    mLineItems[index].serviceLevel = lvl;
                    mLineItems[index].destination = productDestination;
                    mLineItems[index].subType = (PricingLineItem.SubLineType)subLineType;

                    ++index;
                }

                // Build the fee line items
                for (i = 0; i < numFees; i++)
                {
                    this.mPC.GetLineItem(eLineType.LINE_ITEM_FEE, i, out mLineItems[index].identifier, out nonTranslatedName, out sku, out mLineItems[index].quantity, out solePrice, out bandPrice, out mLineItems[index].amount);

                    mLineItems[index].type = PricingLineItem.LineType.Fee;
                    mLineItems[index].name = MediaSupport.Instance.GetTextString(nonTranslatedName);
                    mLineItems[index].tag = nonTranslatedName;
                    mLineItems[index].sku = sku;
                    mLineItems[index].bandPrice = bandPrice;
                    mLineItems[index].solePrice = solePrice;
                    ++index;
                }

                // Build the charge line items
                for (i = 0; i < numCharges; i++)
                {
                    this.mPC.GetLineItem(eLineType.LINE_ITEM_CHARGE, i, out mLineItems[index].identifier, out nonTranslatedName, out sku, out mLineItems[index].quantity, out solePrice, out bandPrice, out mLineItems[index].amount);

                    mLineItems[index].type = PricingLineItem.LineType.Charge;
                    mLineItems[index].name = MediaSupport.Instance.GetTextString(nonTranslatedName);
                    mLineItems[index].tag = nonTranslatedName;
                    mLineItems[index].sku = sku;
                    mLineItems[index].bandPrice = bandPrice;
                    mLineItems[index].solePrice = solePrice;
                    ++index;
                }

                // Build the charge line items from the original orders (printadditional data)
                for (i = 0; i < numChargesFromOriginalOrder; i++)
                {
                    this.mPC.GetLineItem(eLineType.LINE_ITEM_ORDER_LEVEL_PROMOTION, i, out mLineItems[index].identifier, out nonTranslatedName, out sku, out mLineItems[index].quantity, out solePrice, out bandPrice, out mLineItems[index].amount);

                    mLineItems[index].type = PricingLineItem.LineType.Charge;
                    mLineItems[index].name = MediaSupport.Instance.GetTextString(nonTranslatedName);
                    mLineItems[index].tag = nonTranslatedName;
                    mLineItems[index].sku = sku;
                    mLineItems[index].bandPrice = bandPrice;
                    mLineItems[index].solePrice = solePrice;
                    ++index;
                }

                // Build the tax line items
                for (i = 0; i < numTaxes; i++)
                {
                    this.mPC.GetLineItem(eLineType.LINE_ITEM_TAX, i, out mLineItems[index].identifier, out nonTranslatedName, out sku, out mLineItems[index].quantity, out solePrice, out bandPrice, out mLineItems[index].amount);

                    mLineItems[index].type = PricingLineItem.LineType.Tax;
                    mLineItems[index].name = MediaSupport.Instance.GetTextString(nonTranslatedName);
                    mLineItems[index].tag = nonTranslatedName;
                    mLineItems[index].sku = sku;
                    mLineItems[index].bandPrice = bandPrice;
                    mLineItems[index].solePrice = solePrice;

                    ++index;
                }

                for (i = 0; i < numIncTaxes; i++)
                {
                    this.mPC.GetLineItem(eLineType.LINE_ITEM_TAX, i, out mLineItems[index].identifier, out nonTranslatedName, out sku, out mLineItems[index].quantity, out solePrice, out bandPrice, out mLineItems[index].amount);

                    mLineItems[index].type = PricingLineItem.LineType.InclusiveTax;
                    mLineItems[index].name = MediaSupport.Instance.GetTextString(nonTranslatedName);
                    mLineItems[index].tag = nonTranslatedName;
                    mLineItems[index].sku = sku;
                    mLineItems[index].bandPrice = bandPrice;
                    mLineItems[index].solePrice = solePrice;

                    ++index;
                }

            }

            RaiseRefreshed();
        }

        /// <summary>
        /// This method is used to populate pricing information when pricing was determined
        /// at some earlier time, e.g., pricing was determined during the original order process
        /// and you don't want to reprice it because "I said I'd pay THAT much for it".
        /// </summary>
        /// <param name="orderID">The ID of the order to extract the pricing from in the database</param>
        public void PopulateDatabaseProductRevenue(int orderID)
        {
            this.mDatabaseOrdAcc.InitFromOrder(orderID, eProductStage.Fulfilled);
            this.mPC.PutPricingInfo(mDatabaseOrdAcc, false);
        }

        /// <summary>
        /// Returns a count of the number of prints ordered by using the ProductFamily for each
        /// product.  ProductFamily is used because it is related to the actual approach for 
        /// fulfilling the print in the correct tray. Thus all 5R products have the same family
        /// currently.  This is set in data/products.xml
        /// </summary>
        /// <param name="isWide">Specifies a return value for wide products or not wide</param>
        /// <returns>The number of prints ordered.  Specify isWide to filter the results.</returns>
        public int PrintsOrdered(bool isWide)
        {
            int count = 0;

            // iterate through the pricing line items and continue to add to the retVal
            // based on the ProductFamily.
            for (int i = 0; i < this.Count; i++)
            {
                PricingLineItem currentLine = this[i];

                if (currentLine.type == PricingLineItem.LineType.Product)
                {
                    if (!(currentLine.type == PricingLineItem.LineType.Product && currentLine.subType == PricingLineItem.SubLineType.Promotion))
                    {
                        // Slowly migrating to using identifier.
                        int family = Velneto.RetailPlatform.ShoppingCart.ProductInfo.GetDefinition(currentLine.identifier).ProductFamily;

                        if (isWide)
                        {
                            // special case for 6R paper prints.
                            if ((currentLine.identifier.ToLower().IndexOf("poster") >= 0 && family == 1) || family == 28)
                            {
                                count += currentLine.quantity;
                            }
                        }
                        else
                        {
                            // special case for 6R paper prints.
                            if ((currentLine.identifier.ToLower().IndexOf("poster") < 0 && family == 1) || (family == 28 || family == 24))
                            {
                                count += currentLine.quantity;
                            }
                        }
                    }
                }
            }

            return count;
        }

        /// <summary>
        /// Assumes the only thing that can have a destination is a print line item.
        /// </summary>
        /// <returns></returns>
        public int[] PrintsPerSLOrdered()
        {
            int[] retVal = new int[7] { 0, 0, 0, 0, 0, 0, 0 };

            // iterate through the pricing line items and continue to add to the retVal
            for (int i = 0; i < this.Count; i++)
            {
                PricingLineItem currentLine = this[i];

                if (currentLine.type == PricingLineItem.LineType.Product)
                {
                    if (!(currentLine.type == PricingLineItem.LineType.Product && currentLine.subType == PricingLineItem.SubLineType.Promotion))
                    {
                        // for now I will borrow the condition for determining letter & legal
                        int family = Velneto.RetailPlatform.ShoppingCart.ProductInfo.GetDefinition(currentLine.identifier).ProductFamily;
                        if (family == 1 || (family == 28 && currentLine.destination != null))
                        {
                            int slIndex = currentLine.serviceLevel;
                            retVal[slIndex] = retVal[slIndex] + currentLine.quantity;
                        }
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Count the product items in the price quote and bin them by service level, print destination and whether
        /// they are sold by group or by piece.
        /// 
        /// Care should be taken: the destination matching occurs at the *store* manager.
        /// If a destination is not recognized by a given store, (i.e., there is no matching exception code),
        /// then the item will be bucketed as going to the 'default' (group orders) lab, and will be charged
        /// at the same rate.
        /// 
        /// In this way, GetUnitPrice2 and also the CartPriceableItemDelegate class that uses it 
        /// (used by the PricingRepeater control to get dynamic labels for how much per print in order options dialogs) 
        /// are kind of messed up because when they get the price of an item by destination,
        /// they cannot tell from the value whether the big DM10_6X4_7 lab will
        /// charge a given rate for an item sent to an unknown (e.g., Mexico) destination, or whether the little DM20_6X4_5
        /// lab is providing this price, or whether, more obscurely, the big DM10_6X4_7 lab is providing the price for any
        /// foreign destination, or whether, more obscurely, the big DM10_6X4_7 lab is providing the price for any
        /// specific foreign destination because the foreign destinations were all part of their unit price calculation. 
        /// 
        /// </summary>
        /// <param name="labDestinations"></param>
        /// <param name="countsByDest"></param>
        /// <returns></returns>
        public int[] PrintsPerDestinationAndSLOrdered(List<string> labDestinations, out int[] countsByDest)
        {
            int[] retVal = new int[7] { 0, 0, 0, 0, 0, 0, 0 };
            countsByDest = new int[3] { 0, 0, 0 };

            // iterate through the pricing line items and continue to add to the retVal
            for (int i = 0; i < this.Count; i++)
            {
                PricingLineItem currentLine = this[i];

                if (currentLine.type == PricingLineItem.LineType.Product)
                {
                    if (!(currentLine.type == PricingLineItem.LineType.Product && currentLine.subType == PricingLineItem.SubLineType.Promotion))
                    {
                        // for now I will borrow the condition for determining letter & legal
                        int family = Velneto.RetailPlatform.ShoppingCart.ProductInfo.GetDefinition(currentLine.identifier).ProductFamily;
                        if (family == 1 || (family == 28 && currentLine.destination != null))
                        {
                            int slIndex = currentLine.serviceLevel;
                            retVal[slIndex] = retVal[slIndex] + currentLine.quantity;

                            if (string.IsNullOrWhiteSpace(currentLine.destination))
                            {
                                // no destination
                                countsByDest[0] = countsByDest[0] + currentLine.quantity;
                            }
                            else if (labDestinations.Contains(currentLine.destination))
                            {
                                // destinations handled by the lab
                                countsByDest[2] = countsByDest[2] + currentLine.quantity;
                            }
                            else
                            {
                                // any other destination
                                countsByDest[1] = countsByDest[1] + currentLine.quantity;
                            }
                        }
                    }
                }
            }

            return retVal;
        }


        /// <summary>
        /// Takes a product category and restricts the results to this specific category.
        /// </summary>
        public int PrintsPerCategory(string productCategory)
        {
            return this.PrintsPerCategory(productCategory, null, null);
        }

        /// <summary>
        /// Takes a product category and restricts the results to this specific category and a subset of the
        /// productsOfEnforcedMinimumCntDimensions, if non-null, and a subset of the destinationThatAreExceptions if
        /// non-null.
        /// <param productCategory="foo"/> which is articulated in XML config file as &lt;Category name="foo" />
        /// <param productsOfEnforcedMinimumCntDimensions="x, y, z"/> counts only the products whose identifiers are x, y and z
        /// <param destinationThatAreExceptions="p, q, r"/>  does not count line items going to the
        /// destination codes p, q and r
        /// </summary>
        public int PrintsPerCategory(string productCategory, List<string> productsOfEnforcedMinimumCntDimensions, List<string> destinationThatAreExceptions)
        {
            int retVal = 0;
    
            BOFactory boFactory = new BOFactory();

            IRowCollection category2productcol = (IRowCollection)boFactory.GetBO("CategoryToProductXRefCollection");

            for (int i = 0; i < this.Count; i++)
            {
                if (destinationThatAreExceptions == null || !destinationThatAreExceptions.Contains(this[i].destination))
                {
                    string productIdentifier = this[i].identifier;
                    if (productsOfEnforcedMinimumCntDimensions == null || productsOfEnforcedMinimumCntDimensions.Contains(productIdentifier))
                    {
                        string theFilter = "[CategoryName]='" + EscapeFilterValue(productCategory) + "' AND [ProductIdentifier]='" + EscapeFilterValue(productIdentifier) + "'";

                        if (category2productcol.GetTotalHits(theFilter) > 0)
                        {
                            retVal += this[i].quantity;
                        }
                    }
                }
            }

            category2productcol.Dispose();
            return retVal;
        }

        /// <summary>
        /// Allows client to determine what destinations exist in her line items.
        /// </summary>
        /// <returns></returns>
        public List<string> DestinationsOfMyLineItems()
        {
            List<string> retVal = new List<string>();
            for (int i = 0; i < this.Count; i++)
            {
                PricingLineItem pli = this[i];
                if (pli.type == PricingLineItem.LineType.Product)
                {
                    if (!(pli.subType == PricingLineItem.SubLineType.Promotion))
                    {
                        string dest = pli.destination;
                        if (!string.IsNullOrWhiteSpace(dest)) retVal.Add(dest);
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Count of the number of line items returned.
        /// </summary>
        public int Count
        {
            get
            {
                if (mLineItems == null)
                {
                    return 0;
                }

                return mLineItems.Length;
            }
        }

        /// <summary>
        /// Returns a specific priceable line item.
        /// </summary>
        public PricingLineItem this[int index]
        {
            get
            {
                if (index < 0 || index >= Count)
                    throw new Exception("Invalid index passed to Velneto.PM.VK.AppObjects.PricingHelper");
                else
                    return mLineItems[index];
            }
        }

        /// <summary>
        /// Returns a specific priceable line item.
        /// </summary>
        public PricingLineItem this[string identifier]
        {
            get
            {
                int count = Count;
                if (identifier == null)
                {
                    return mDummy;
                }
                for (int i = 0; i < count; i++)
                {
                    if (String.Compare(mLineItems[i].identifier, identifier, true) == 0)
                    {
                        return mLineItems[i];
                    }
                }
                return mDummy;
            }
        }

        /// <summary>
        /// Returns a specific priceable line item.
        /// </summary>
        public PricingLineItem this[string identifier, int serviceLevel]
        {
            get
            {
                int count = Count;
                if (identifier == null)
                {
                    return mDummy;
                }
                for (int i = 0; i < count; i++)
                {
                    if (String.Compare(mLineItems[i].identifier, identifier, true) == 0 && mLineItems[i].serviceLevel == serviceLevel)
                    {
                        return mLineItems[i];
                    }
                }
                return mDummy;
            }
        }


        /// <summary>
        /// Sales subtotal
        /// </summary>
        public decimal Subtotal
        {
            get { return mSubtotal; }
        }

        /// <summary>
        /// Sales total, raised to the minimum charge when it is below it
        /// </summary>
        public decimal Total
        {
            get
            {
                decimal min = 0;
                decimal minChg = PricingHelper.MinimumCharge;
                if (!mTotal.Equals(min) && minChg > mTotal)
                {
                    return minChg;
                }
                return mTotal;
            }
        }

        /// <summary>
        /// Attribue/property that indicates whether inclusive taxes are to
        /// be included in the lineitems and therefore returned or not.  If
        /// you are unsure or dont care it is recommended that you keep this set to false
        /// or not set at all due to timing of when this variable is set vs set of region
        /// variables to be set which is dependant on UI operation and not controlled
        /// completely in managed code.
        /// </summary>
        public bool IncludeInclusiveTaxes
        {
            get { return m_IncludeInclusiveTaxes; }
            set { m_IncludeInclusiveTaxes = value; }
        }

        /// <summary>
        /// Changes the sort criteria to arrange products by service level rather
        /// than using the default sorting
        /// </summary>
        public bool SortByServiceLevel
        {
            get
            {
                if (mPC.SortBy == eSortType.SORT_SERVICE_LEVEL)
                {
                    return true;
                }

                return false;
            }
            set
            {
                if (value == true)
                {
                    mPC.SortBy = eSortType.SORT_SERVICE_LEVEL;
                }
                else
                {
                    mPC.SortBy = eSortType.SORT_NORMAL;
                }
            }
        }

        /// <summary>
        /// Sets the calculator's currency mode to units when the currency is "units",
        /// otherwise to user money.
        /// </summary>
        /// <param name="noConversion">Not used.</param>
        public void SetUsingKKC(bool noConversion)
        {
            if (PricingHelper.Currency == "units")
            {
                mPC.CurrencyMode = eCurrencyMode.UNITS_CURRENCY_MODE;
            }
            else
            {
                mPC.CurrencyMode = eCurrencyMode.MOOLAH_CURRENCY_MODE;
            }
        }

        public void OverridePricingEnabled(bool pricingEnabled)
        {
            this.mOverridePricingEnabled = true;
            this.mPricingEnabledOverrideValue = pricingEnabled;
        }

        public bool MinimumChargeOverride
        {
            get
            {
                if (MinimumCharge > mTotal)
                {
                    return true;
                }
                return false;
            }
        }

        public bool LineItemsNeedTranslation
        {
            get
            {
                if (mOrderAccessor.OrderPricingMechanism == tagOrderPricingMechanism.ORDER_PRICING_MECHANISM_OBJECTS)
                {
                    return false;
                }
                return true;
            }
        }

        private static decimal GetConversionValue()
        {
            decimal retVal = 1;

            string rawVal = Cfg.GetString("PricingSettingsValues", "UnitPriceConversionFactor", "001");
            //need to insert a decimal point into value
            //assumes value always has a least two whole numbers which is standard in USA (e.g. 001)
            rawVal = rawVal.Insert(rawVal.Length - 2, ".");

            try
            {
                retVal = System.Convert.ToDecimal(rawVal);
            }
            catch (System.InvalidCastException)        { }

            return retVal;
        }
        private static ArrayList BuildFilterOutList(string val)
        {
            ArrayList al = new ArrayList();

            if (val != null && val.Length > 0)
            {
                string[] entries = val.Split(',');
                foreach (string s in entries)
                {
                    al.Add(s);
                }
            }

            return al;
        }

        /// <summary>
        /// If your use requires that only certain product identifiers are included or excluded from the
        /// pricing calculation, set this collection.  Then Refresh() will pass these
        /// product identifiers to the order accessor in the filter selected by ProductFilterMode.
        /// </summary>
        public List<string> ProductFilter
        {
            set { 
                this.mProductFilter = value; 
            }
            get { return this.mProductFilter; }
        }

        /// <summary>
        /// A convenience method to check if ProductFilter is null or not
        /// </summary>
        public bool ProductFilterInUse
        {
            get { return ! (null == this.mProductFilter); }
        }

        /// <summary>
        /// Sets/gets how the ProductFilter will be used.
        /// </summary>
        public eFilterType ProductFilterMode
        {
            set { this.mProductFilterMode = value; }
            get { return this.mProductFilterMode; }
        }

        /// <summary>
        /// Sets/gets whether a ProductFilter must be present on GetLineItems(): 
        /// if true, and GetLineItems() finds no items in its filter, 
        /// then mLineItems will be null upon return
        /// </summary>
        public bool ProductFilterProductsRequired
        {
            set { this.mProductFilterProductsRequired = value; }
            get { return this.mProductFilterProductsRequired; }
        }
    }
}
