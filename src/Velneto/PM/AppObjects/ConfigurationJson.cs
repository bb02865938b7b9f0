/*
 * Plain data shapes for a list of configs. Each config carries data holding a tree of categories,
 * and each category nests further categories through its own list.
 */
using System.Collections.Generic;

namespace Velneto.PM.AppObjects
{
    public class RootObject
    {
        public List<Config> Config { get; set; }
    }

    public class Config
    {
        public ConfigData ConfigData { get; set; }
        public string ConfigID { get; set; }
        public string ConfigType { get; set; }

    }

    public class ConfigData
    {
        public string ID { get; set; }
        public List<CategoryData> Categories { get; set; }

    }

    public class CategoryData
    {
        public string ID { get; set; }
        public string Text { get; set; }
        public string ImageURL { get; set; }

        public string BannerText { get; set; }
        /// <summary>
        /// Banner dates are kept as plain strings, so no date format is checked here.
        /// </summary>
        public string BannerStartDate { get; set; }
        public string BannerEndDate { get; set; }
        /// <summary>
        /// Each child is the same type, so the tree has no fixed depth.
        /// </summary>
        public List<CategoryData> Categories { get; set; }
    }
}
