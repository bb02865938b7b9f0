using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// The product categories of the My Greetings (greeting card) apps. With the featured greetings option the
    /// app controllers swap a task's categories for those of the featured cards: by card size
    /// (MyGreetingsPrivate\Featured Size1/Size2) or, category by category, through MyGreetingsPrivate\Featured\CategoryMap.
    /// </summary>
    public class MyGreetingsHelper
    {
        public const string SettingsKey = @"MyGreetingsPrivate\";
        private readonly string _key;

        public MyGreetingsHelper() : this(false)
        {
        }

        /// <param name="featured">True for the featured greetings, false for the standard ones.</param>
        public MyGreetingsHelper(bool featured)
        {
            _key = SettingsKey + (featured ? "Featured" : "Standard");
        }

        /// <summary>
        /// The categories of the cards of the first or second size; empty when none are set.
        /// </summary>
        public string GetNewCategory(bool size2)
        {
            return Cfg.GetString(_key, size2 ? "Size2" : "Size1", string.Empty) ?? string.Empty;
        }

        /// <summary>
        /// True when the cards of this vendor are priced with the vendor's modifier (MyGreetingsPrivate\VendorModifiers:
        /// a value per vendor id, true to use it).
        /// </summary>
        public bool UseVendorModifier(string vendorId)
        {
            return !string.IsNullOrEmpty(vendorId) && Cfg.GetBool(SettingsKey + "VendorModifiers", vendorId, false);
        }

        /// <summary>
        /// The comma-separated categories with each mapped category replaced; empty when none of them is mapped.
        /// </summary>
        public string MapCategories(string categories)
        {
            if (string.IsNullOrEmpty(categories))
                return string.Empty;
            List<string> mapped = new List<string>();
            bool any = false;
            foreach (string category in categories.Split(','))
            {
                string name = category.Trim();
                if (name.Length == 0)
                    continue;
                string target = Cfg.GetString(_key + @"\CategoryMap", name, string.Empty);
                if (!string.IsNullOrEmpty(target))
                {
                    any = true;
                    name = target;
                }
                if (!mapped.Contains(name))
                    mapped.Add(name);
            }
            return any ? string.Join(",", mapped.ToArray()) : string.Empty;
        }
    }
}
