/*
 * Builds the design background category list from configuration. The constructor first reads
 * grouping subkeys into a map from GroupingType to group IDs. It then reads category subkeys,
 * resolving each label through MediaSupport and turning each listed group ID into a Filter whose
 * grouping comes from that map. Callers read the list or fetch one entry by category. Load errors
 * are logged, not thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Velneto.PM.WPF.Models;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ContentService.ServiceRef;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    public class DesignBackgroundCategoryHelper
    {
        private const string DESIGN_CATEGORIES = @"AutoCollageBackgrounds\DesignCategories";
        private const string DESIGN_CATEGORY_GROUPINGS = @"AutoCollageBackgrounds\DesignCategoryGroupings";
        private const string GROUP_IDS = "GroupIDs";
        private const string LABEL = "Label";

        public DesignBackgroundCategoryHelper()
        {
            _logger = new LoggingHelper("DesignBackgroundCategoryHelper");
            // Groupings must load first: GetGroupingTypeByID reads the groupings map while
            // categories are built, and with the map still null every filter would get THEME.
            LoadDesignCategoryGroupings();
            LoadDesignCategories();
        }

        #region Properties

        public List<IDesignBackgroundCategoryConfig> DesignBackgroundCategories => _designBackgroundCategories;

        #endregion

        public IDesignBackgroundCategoryConfig GetDesignBackgroundCategoryConfig(DesignBackgroundCategory category)
        {
            IDesignBackgroundCategoryConfig config = null;
            
            if (_designBackgroundCategories != null)
            {
                // Returns the first matching entry, or null when none matches; if several subkeys
                // parse to the same category, later ones are never returned.
                config = _designBackgroundCategories.FirstOrDefault(c => c.DesignBackgroundCategory == category);
            }

            return config;
        }

        private void LoadDesignCategoryGroupings()
        {
            _designBackgroundCategoryGroupings = new Dictionary<GroupingType, List<string>>();

            try
            {
                string[] categories = Cfg.GetSubKeyNames(DESIGN_CATEGORY_GROUPINGS);
                if (categories != null)
                {
                    foreach (string category in categories)
                    {
                        GroupingType categoryType = GroupingType.BACKGROUND;
                        // A subkey name that isn't a GroupingType member makes TryParse set the
                        // out value to the enum's default, replacing the BACKGROUND initial value.
                        Enum.TryParse(category, out categoryType);

                        string groupIDs = Cfg.GetString($@"{DESIGN_CATEGORY_GROUPINGS}\{category}", GROUP_IDS);
                        if (!string.IsNullOrEmpty(groupIDs))
                        {
                            // Entries keep any spaces around commas, and GetGroupingTypeByID
                            // matches IDs as exact strings.
                            List<string> groupIDList = groupIDs.Split(new[] { ',' }).ToList();
                            // Add throws if two subkeys parse to the same GroupingType; the catch
                            // then ends the loop, keeping only groupings added before it.
                            _designBackgroundCategoryGroupings.Add(categoryType, groupIDList);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("Error loading design category grouping config: {0}", e.ToString());
            }
        }

        private void LoadDesignCategories()
        {
            _designBackgroundCategories = new List<IDesignBackgroundCategoryConfig>();

            try
            {
                string[] designCategories = Cfg.GetSubKeyNames(DESIGN_CATEGORIES);
                if (designCategories != null)
                {
                    foreach (string designCategory in designCategories)
                    {
                        string labelKey = Cfg.GetString($@"{DESIGN_CATEGORIES}\{designCategory}", LABEL);
                        // The configured value is a text key; the shown label is whatever
                        // MediaSupport returns for it.
                        string label = MediaSupport.Instance.GetTextString(labelKey);

                        DesignBackgroundCategory category = DesignBackgroundCategory.ALL_DESIGNS;
                        Enum.TryParse(designCategory, out category);

                        // Filters stay null, not empty, for a category with no GroupIDs value.
                        List<Filter> filters = null;
                        string groupIds = Cfg.GetString($@"{DESIGN_CATEGORIES}\{designCategory}", GROUP_IDS);
                        if (!string.IsNullOrEmpty(groupIds))
                        {
                            filters = new List<Filter>();

                            string[] designCategoryGroups = groupIds.Split(new[] {','});
                            foreach (string groupId in designCategoryGroups)
                            {
                                // Example: with groupings BACKGROUND=12,15 and category GroupIDs
                                // 15,99, this yields filters (BACKGROUND, 15) and (the enum's
                                // default grouping, 99).
                                GroupingType grouping = GetGroupingTypeByID(groupId);
                                filters.Add(new Filter { Grouping = grouping, Id = groupId });
                            }
                        }

                        _designBackgroundCategories.Add(new DesignBackgroundCategoryConfig { Filters = filters, Label = label, DesignBackgroundCategory = category });
                    }
                }
            }
            catch (Exception e)
            {
                // An exception ends loading; categories added before it stay in the list.
                _logger.LogErr("Error loading design categories config: {0}", e.ToString());
            }
        }

        private GroupingType GetGroupingTypeByID(string id)
        {
            GroupingType groupingType = GroupingType.THEME;

            try
            {
                if (!string.IsNullOrEmpty(id) && _designBackgroundCategoryGroupings != null)
                {
                    // When no list contains the ID, FirstOrDefault returns a default pair, so the
                    // result is the enum's default, not THEME; THEME remains only for an empty ID
                    // or a null map. If several lists hold the ID, the first in enumeration order
                    // wins.
                    groupingType = _designBackgroundCategoryGroupings.FirstOrDefault(g => g.Value.Contains(id)).Key;
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("Erro retrieving group ID from Grouping dictionary: " + e);
            }

            return groupingType;
        }

        #region Data Members

        private List<IDesignBackgroundCategoryConfig> _designBackgroundCategories;
        private IDictionary<GroupingType, List<string>> _designBackgroundCategoryGroupings;
        private LoggingHelper _logger;

        #endregion
    }
}
