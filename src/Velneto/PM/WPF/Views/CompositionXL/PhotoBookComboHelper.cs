/*
 * Reads photo book combo definitions from configuration once, when the shared instance is first
 * requested, and serves them by theme ID. Each subkey under the combo list becomes one definition
 * holding a theme ID, a layout style ID and a list of custom cover IDs. Lookups search that
 * in-memory list without rereading configuration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Collage;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    public class PhotoBookComboHelper
    {
        #region Defines

        /// <summary>
        /// Configuration key whose subkeys each describe one combo; subkey names only serve to
        /// build paths to their values.
        /// </summary>
        private const string COMBO_LIST = "PhotoBookComboPrivate\\ComboList";

        #endregion

        #region Private Fields
        private static PhotoBookComboHelper _photoBookComboHelper;
        private LoggingHelper _logger;
        private List<IPhotoBookComboDefinition> _comboDefinitions;
        #endregion

        #region Constructor

        public PhotoBookComboHelper()
        {
            _logger = new LoggingHelper("PhotoBookComboHelper");
            LoadComboDefinitions();
        }
        #endregion

        #region Public Properties/Methods

        /// <summary>
        /// Creates the shared helper on first access, so configuration is read at that moment and
        /// not again for this instance.
        /// </summary>
        public static PhotoBookComboHelper Instance
        {
            get
            {
                if (_photoBookComboHelper == null)
                    _photoBookComboHelper = new PhotoBookComboHelper();
                return _photoBookComboHelper;
            }
        }

        /// <summary>
        /// LoadComboDefinitions
        /// </summary>
        private void LoadComboDefinitions()
        {
            // The list is created before the try block, so if reading fails part-way it keeps the
            // definitions already added instead of staying null.
            _comboDefinitions = new List<IPhotoBookComboDefinition>();
            try
            {
                string[] items = Cfg.GetSubKeyNames(COMBO_LIST);
                if (items != null)
                {
                    foreach (string itemNumber in items)
                    {
                        string themeID = Cfg.GetString(COMBO_LIST + "\\" + itemNumber, "ThemeID");
                        string layoutStyleID = Cfg.GetString(COMBO_LIST + "\\" + itemNumber, "LayoutStyleID");

                        // A value such as "A,B" yields covers "A" and "B"; pieces are not trimmed,
                        // so "A, B" keeps a leading space, and a missing or empty value gives an
                        // empty list.
                        string customCoverIDs = Cfg.GetString(COMBO_LIST + "\\" + itemNumber, "CustomCoverIDs");
                        List<string> coverIDs = new List<string>();
                        if (!string.IsNullOrEmpty(customCoverIDs))
                        {
                            string[] cusCoverIDs = customCoverIDs.Split(',');
                            for (int j = 0; j < cusCoverIDs.Length;j++ )
                            {
                                coverIDs.Add(cusCoverIDs[j]);
                            }
                        }

                        _comboDefinitions.Add(new PhotoBookComboDefinition()
                        {
                            ThemeID = themeID,
                            LayoutStyleID = layoutStyleID,
                            CustomCoverIDs = coverIDs
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("Error loading design categories config: {0}", ex.ToString());
            }
        }

        public List<IPhotoBookComboDefinition> ComboDefinitions
        {
            get { return _comboDefinitions; }
        }

        public IPhotoBookComboDefinition GetPhotoComboDefinitionByThemeID(string themeID)
        {
            IPhotoBookComboDefinition pbComboDef = null;
            try
            {
                if (!String.IsNullOrEmpty(themeID))
                {
                    // Returns the first definition whose theme ID matches exactly and
                    // case-sensitively; null when none matches or the ID is null or empty.
                    pbComboDef = _comboDefinitions.FirstOrDefault(c => c.ThemeID == themeID);
                }
            }
            catch (Exception ex)
            {
                pbComboDef = null;
                _logger.LogErr("Error GetPhotoComboDefinitionByThemeID: {0}", ex.ToString());
            }
            return pbComboDef;
        }

        #endregion
    }
}
