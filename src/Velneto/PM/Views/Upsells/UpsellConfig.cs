/*
 * Builds one upsell's settings from a named configuration section and answers questions about it.
 * The constructor reads every value once, and the query methods then work only on those stored
 * values. HasOfferedExclude and HasOrderedExclude decide whether the upsell should be suppressed
 * because of what is on screen or in the order. IsEnabled gates the upsell on user modes.
 * Comma-separated settings are turned into trimmed lists by splitAndTrim.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Input;
using Microsoft.ApplicationBlocks.UIProcess;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Controls;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Upsells
{
    public class UpsellConfig : IUpsellConfig
    {
        LoggingHelper _logger = new LoggingHelper("UpsellConfig");

        protected const string ENABLE_USER_MODES = "EnableUserModes";

        /// <summary>
        /// AppNames hands out this same list instance, so callers fill it in place; the constructor
        /// never adds to it.
        /// </summary>
        private List<string> _appNames = new List<string>();

        public UpsellConfig(string name)
        {
            Name = name;

            // The section path must match the one UpsellConfigFactory uses, so both read the same
            // settings for a given name.
            string key = @"UpsellCross-sellPrivate\ConfigInstanceFactory\ConfigTagsList\" + name;

            MinSelectedImages = Cfg.GetInt(key, "MinImagesSelected", 0);
            AppName = Cfg.GetString(key, "AppName");
            ProductName = Cfg.GetString(key, "ProductName");
            Navigate = Cfg.GetString(key, "Navigate");

            string products = Cfg.GetString(key, "Products"); ;
            // With no Products setting, the constructor stops here. Every later property keeps its
            // type default, so lists stay null and ShowServiceLevel is false rather than its
            // configured default of true.
            if (null == products)
                return;

            Products = splitAndTrim(products);

            products = Cfg.GetString(key, "OfferedExcludes");
            OfferedExcludes = splitAndTrim(products);

            products = Cfg.GetString(key, "OrderedExcludes");
            OrderedExcludes = splitAndTrim(products);

            MenuPrefix = Cfg.GetString(key, "MenuPrefix");
            Label = Cfg.GetString(key, "Label");
            products = Cfg.GetString(key,"MarketingText");
            MarketingText = products;
            MultiBTCUserModes = Cfg.GetString(key, "MultiBTCUserModes");
            
            string productType = Cfg.GetString(key, "Type");
            // The comparison is case-sensitive: a missing value, an empty value or exactly
            // "Category" gives Category, while anything else, even "category", gives Product.
            if (string.IsNullOrEmpty(productType) || productType == "Category")
            {
                Type = UpsellType.Category;
            }
            else
            {
                Type = UpsellType.Product;
            }

            ProductViewModelType = Cfg.GetString(key, "ProductViewModelType");

            // EnableUserModes stays null when the setting is absent, and IsEnabled then returns
            // false.
            string enabledUserModes = Cfg.GetString(key, ENABLE_USER_MODES);
            if (enabledUserModes != null)
            {
                EnableUserModes = splitAndTrim(enabledUserModes);
            }

            UseCurrentProductForCategory = Cfg.GetBool(key, "UseCurrentProductForCategory", false);
            ApplyDefaultCrop = Cfg.GetBool(key, "ApplyDefaultCrop", false);

            ShowServiceLevel = Cfg.GetBool(key, "ShowServiceLevel", true);
        }

        #region IUpsellConfig implementation

        public string Name { get; set; }
        public List<string> Products { get; set; }
        public List<string> OrderedExcludes { get; set; }
        public List<string> OfferedExcludes { get; set; }

        public string AppName { get; set; }
        public List<string> AppNames { get { return _appNames; } }

        public string Navigate { get; set; }
        public string ProductName { get; set; }
        /// <summary>
        /// The three State properties are not read from configuration; they stay null until a
        /// caller assigns them.
        /// </summary>
        public string StateAppName { get; set; }
        public string StateOutputImmediacy { get; set; }
        public string StateMediaType { get; set; }
        public int MinSelectedImages { get; set; }
        public string MenuPrefix { get; set; }
        public string Label { get; set; }
        public string MarketingText { get; set; }
        public UpsellType Type { get; set; }
        public string MultiBTCUserModes { get; set; }
        public bool UseCurrentProductForCategory { get; set; }
        public bool ApplyDefaultCrop { get; set; }
        public bool ShowServiceLevel { get; set; }

        public string ProductViewModelType { get; set; }
        public List<string> EnableUserModes { get; set; }

        #endregion

        #region IUpsellManager Implementation

        /// <summary>
        /// Returns true when at least one displayed upsell name also appears in OfferedExcludes. If
        /// either list is null, it returns false.
        /// </summary>
        public bool HasOfferedExclude(List<string> displayedUpsells)
        {
            bool retVal = false;
            if (null != OfferedExcludes && null!=displayedUpsells)
            {
                var excludeList = displayedUpsells.Intersect(OfferedExcludes).ToList();
                if (null != excludeList && excludeList.Count > 0)
                {
                    retVal = true;
                }
            }
            return retVal;
        }
        /// <summary>
        /// Each exclude is either an exact ID or a pattern with one '*'; the loop stops at the
        /// first pattern that matches any ordered ID.
        /// </summary>
        public bool HasOrderedExclude(List<string> orderProductIDs)
        {
            bool retVal = false;
            if (null != OrderedExcludes && null != orderProductIDs)
            {
                foreach (string product in OrderedExcludes)
                {
                    if (product.Contains('*'))
                    {
                        int asteriskIndex = product.IndexOf('*');
                        // A leading '*' means suffix match: "*-XL" matches "SHIRT-XL".
                        if ((asteriskIndex == 0) && (product.Length > 1))
                        {
                            string endSearchString = product.Substring(1, product.Length - 1);
                            retVal = !string.IsNullOrEmpty(orderProductIDs.Where(o => o.EndsWith(endSearchString)).FirstOrDefault());
                        }
                        else if ((asteriskIndex == product.Length - 1) && (product.Length > 2))
                        {
                            string startSearchString = product.Substring(0, asteriskIndex);
                            retVal = !string.IsNullOrEmpty(orderProductIDs.Where(o => o.StartsWith(startSearchString)).FirstOrDefault());
                        }
                        else
                        {
                            // The pattern is split at its first '*'. "AB*CD" matches "AB123CD", a
                            // later '*' is matched literally, and a lone "*" gives two empty
                            // strings that match any ID.
                            string startSearchString = product.Substring(0, asteriskIndex);
                            string endSearchString = product.Substring(asteriskIndex + 1, product.Length - asteriskIndex-1);
                            retVal = !string.IsNullOrEmpty(orderProductIDs.Where(o => o.StartsWith(startSearchString) && o.EndsWith(endSearchString)).FirstOrDefault());
                        }
                    }
                    else
                    {
                        retVal = orderProductIDs.Contains(product);
                    }
                    if (retVal)
                        break;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Returns true as soon as UserModeSettings reports any listed mode as enabled. The state
        /// argument does not affect the result.
        /// </summary>
        public virtual bool IsEnabled(State state)
        {
            bool isEnabled = false;

            if (EnableUserModes != null)
            {
                foreach (string userMode in EnableUserModes)
                {
                    isEnabled |= UserModeSettings.IsEnabled(userMode);

                    if (isEnabled)
                        break;
                }
            }

            return isEnabled;
        }

        #endregion
        #region <<<methods>>>

        /// <summary>
        /// Splitting "a, b ,c" gives ["a","b","c"]. A null input returns null, and an empty string
        /// gives a one-element list holding "".
        /// </summary>
        protected List<string> splitAndTrim(string str)
        {
            if (null == str)
                return null;

            var retVal = str.Split(',');
            for (int i = 0; i < retVal.Length; ++i)
            {
                retVal[i] = retVal[i].Trim();
            }

            return retVal.ToList();
        }
      #endregion
    }
}
