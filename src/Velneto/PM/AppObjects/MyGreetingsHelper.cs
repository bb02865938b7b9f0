using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ContentAccessor;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// The product categories of the My Greetings (greeting card) apps. With the featured greetings option the
    /// app controllers swap a task's categories for those of the featured cards: by card size
    /// (MyGreetingsPrivate\Featured Size1/Size2) or, category by category, through MyGreetingsPrivate\Featured\CategoryMap.
    /// The tabs of the creatives greetings screens (FormCreativesGreetingsController): Standard (or Featured) names the
    /// TabDefinitions and DetailDefinitions (comma separated), the card's CardUsage and CardClass and the TabSortValues and
    /// DetailSortValues (a value per filter), each of which a product may set for itself under Products\PRODUCT.
    /// MyGreetingsPrivate\TabDefinitions\DEFINITION (and DetailDefinitions\DEFINITION) holds a key per filter (its
    /// FilterID): UIName, FilterValue, Filter, FilterContentGroup, ItemsToReturnCount and Conditions (GROUPING=ID, comma
    /// separated).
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

        /// <summary>
        /// The cards of the card selection: Cards\CARD (in their order) holds ProductName (the card's name when not set),
        /// Graphic, Text, Animation, MarketingText, MarketingTextDetail and IsDouble; none is enabled yet.
        /// </summary>
        public CardData[] CardList
        {
            get
            {
                List<CardData> cards = new List<CardData>();
                string key = _key + @"\Cards";
                string[] names = Cfg.GetSubKeyNames(key);
                if (names == null)
                    return cards.ToArray();
                foreach (string name in names)
                {
                    string cardKey = key + "\\" + name;
                    CardData card = new CardData();
                    card.ProductName = Cfg.GetString(cardKey, "ProductName", name);
                    card.Graphic = Cfg.GetString(cardKey, "Graphic", string.Empty);
                    card.Text = Cfg.GetString(cardKey, "Text", string.Empty);
                    card.Animation = Cfg.GetString(cardKey, "Animation", string.Empty);
                    card.MarketingText = Cfg.GetString(cardKey, "MarketingText", string.Empty);
                    card.MarketingTextDetail = Cfg.GetString(cardKey, "MarketingTextDetail", string.Empty);
                    card.IsDouble = Cfg.GetBool(cardKey, "IsDouble", false);
                    cards.Add(card);
                }
                return cards.ToArray();
            }
        }

        /// <summary>The tab definitions of the product's theme screen.</summary>
        public List<string> GetTabDefinitionList(string product)
        {
            return SplitList(GetProductString(product, "TabDefinitions", string.Empty));
        }

        /// <summary>The detail definitions of the product's detail screen.</summary>
        public List<string> GetDetailDefinitionList(string product)
        {
            return SplitList(GetProductString(product, "DetailDefinitions", string.Empty));
        }

        public List<FilterData> GetTabDefinitionFilters(string definition)
        {
            return GetDefinitionFilters(SettingsKey + @"TabDefinitions\" + definition);
        }

        public List<FilterData> GetDetailDefinitionFilters(string definition)
        {
            return GetDefinitionFilters(SettingsKey + @"DetailDefinitions\" + definition);
        }

        public int GetTabDefinitionSortValue(string product, string filterId)
        {
            return GetSortValue(product, "TabSortValues", filterId);
        }

        public int GetTabDetailDefinitionSortValue(string product, string filterId)
        {
            return GetSortValue(product, "DetailSortValues", filterId);
        }

        /// <summary>The card usage of the product's cards (all by default).</summary>
        public IFilterCondition GetCardClassCardUsage(string product)
        {
            return new FilterCondition(ContentGroupingType.USAGE, GetProductString(product, "CardUsage", "ALL"));
        }

        /// <summary>The card class of the product's cards (all by default).</summary>
        public IFilterCondition GetCardClassFilter(string product)
        {
            return new FilterCondition(ContentGroupingType.CLASS, GetProductString(product, "CardClass", "ALL"));
        }

        /// <summary>The content grouping a definition names (e.g. THEME, Design).</summary>
        public ContentGroupingType GetFilterType(string name)
        {
            return (ContentGroupingType)Enum.Parse(typeof(ContentGroupingType), name.Trim(), true);
        }

        /// <summary>
        /// The filters with the added ones: an added filter takes the place of the filters of its grouping.
        /// </summary>
        public List<IFilterCondition> CombineFilter(List<IFilterCondition> filters, List<IFilterCondition> added)
        {
            List<IFilterCondition> combined = new List<IFilterCondition>();
            foreach (IFilterCondition filter in filters)
            {
                if (!added.Exists(a => a.GroupingType == filter.GroupingType))
                    combined.Add(filter);
            }
            combined.AddRange(added);
            return combined;
        }

        private string GetProductString(string product, string name, string defaultValue)
        {
            return Cfg.GetString(_key + @"\Products\" + product, name, Cfg.GetString(_key, name, defaultValue));
        }

        private int GetSortValue(string product, string key, string filterId)
        {
            return Cfg.GetInt(_key + @"\Products\" + product + "\\" + key, filterId, Cfg.GetInt(_key + "\\" + key, filterId, 0));
        }

        private static List<string> SplitList(string value)
        {
            List<string> list = new List<string>();
            foreach (string item in value.Split(','))
            {
                if (item.Trim().Length > 0)
                    list.Add(item.Trim());
            }
            return list;
        }

        private List<FilterData> GetDefinitionFilters(string key)
        {
            List<FilterData> filters = new List<FilterData>();
            string[] ids = Cfg.GetSubKeyNames(key);
            if (ids == null)
                return filters;
            foreach (string id in ids)
            {
                string filterKey = key + "\\" + id;
                FilterData data = new FilterData();
                data.FilterID = id;
                data.UIName = Cfg.GetString(filterKey, "UIName", string.Empty);
                data.FilterValue = Cfg.GetString(filterKey, "FilterValue", string.Empty);
                data.Filter = Cfg.GetString(filterKey, "Filter", string.Empty);
                data.FilterContentGroup = Cfg.GetString(filterKey, "FilterContentGroup", string.Empty);
                data.ItemsToReturnCount = Cfg.GetInt(filterKey, "ItemsToReturnCount", 0);
                foreach (string condition in SplitList(Cfg.GetString(filterKey, "Conditions", string.Empty)))
                {
                    string[] parts = condition.Split('=');
                    data.FilterList.Add(new FilterCondition(GetFilterType(parts[0]), parts.Length > 1 ? parts[1].Trim() : string.Empty));
                }
                filters.Add(data);
            }
            return filters;
        }
    }
}
