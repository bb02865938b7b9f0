/*
 * Edits user mode settings as on/off options for a selected mode and category. Load reads each
 * mode and category pair from the setup store once, keeping a working array and a cloned baseline
 * in two parallel dictionaries that EnteringForm recreates. ChangesMade and Save compare the two
 * index by index over every pair loaded so far. Save writes only the flags that differ.
 * EnteringForm must run before Load, and Mode and Category must be set, because both are used as
 * dictionary keys.
 */
using System.Collections.Generic;
using Microsoft.ApplicationBlocks.UIProcess;
using FormOptions = Velneto.PM.CommonForms.FormOptions;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.Views.Setup
{
    public class ControllerUserModeSettings : CommonForms.ControllerOptions, Velneto.PM.Views.Setup.FormUserModeSettings2.IController
    {
        /// <summary>
        /// Load returns these same arrays, so changes to their Enabled flags are what Save and
        /// ChangesMade detect.
        /// </summary>
        protected Dictionary<string, Dictionary<string, UMSOption[]>> AllSettings;
        /// <summary>
        /// Baselines with the same keys and array lengths as AllSettings, so index t in one always
        /// matches index t in the other.
        /// </summary>
        protected Dictionary<string, Dictionary<string, UMSOption[]>> AllOriginals;
        protected string _mode;
        protected string _category;

        public ControllerUserModeSettings(Navigator navigator)
            : base(navigator) 
        {
            ControllerName = "ControllerUserModeSettings";
        }

        public override void EnteringForm()
        {
            base.EnteringForm();
            // New dictionaries drop the edits and baselines from any earlier visit to the form.
            AllSettings = new Dictionary<string, Dictionary<string, UMSOption[]>>();
            AllOriginals = new Dictionary<string, Dictionary<string, UMSOption[]>>();
        }

        public override FormOptions.IOption[] Load()
        {
            // Both dictionaries get the mode entry together, so AllOriginals[m][c] exists for
            // every pair that Save and ChangesMade visit.
            if(!AllSettings.ContainsKey(Mode))
            {
                AllSettings[Mode] = new Dictionary<string,UMSOption[]>();
                AllOriginals[Mode] = new Dictionary<string, UMSOption[]>();
            }
            
            // A pair that is already loaded is returned as it is, so switching back to a category
            // keeps its unsaved edits instead of rereading the store.
            if (!AllSettings[Mode].ContainsKey(Category))
            {
                Velneto.RetailPlatform.Config.UserModeSettings.UserModeSetting[] umsMatchingCategory = Velneto.RetailPlatform.Config.UserModeSettings.Setup.GetUserModeSettings(Category);
                UMSOption[] settings = new UMSOption[umsMatchingCategory.Length];
                for (int t = 0; t < umsMatchingCategory.Length; t++)
                {
                    settings[t] = new UMSOption();
                    settings[t].DatabaseKey = umsMatchingCategory[t].DatabaseKey;
                    // Enabled is the setting's state under the selected mode, so the same setting
                    // can load with a different value under another mode.
                    settings[t].Enabled = umsMatchingCategory[t].IsEnabled(Mode);
                    settings[t].Name = umsMatchingCategory[t].Name;
                }
                AllSettings[Mode][Category] = settings;
                UMSOption[] originals = new UMSOption[settings.Length];
                for (int t = 0; t < settings.Length; t++)
                {
                    // The comparisons depend on these clones keeping their own Enabled value,
                    // separate from the working options.
                    originals[t] = (UMSOption)settings[t].Clone();
                }
                AllOriginals[Mode][Category] = originals;
            }
            FormOptions.IOption[] ret =  AllSettings[Mode][Category];
            return ret;
        }

        public override void Save(FormOptions.IOption[] options)
        {
            // Example: mode A is loaded with categories B and C, and one flag in C is toggled;
            // only that setting's Name is passed to SetEnabled, with mode A.
            foreach (string m in AllSettings.Keys)
            {
                foreach (string c in AllSettings[m].Keys)
                {
                    UMSOption[] currentOptions = AllSettings[m][c];
                    UMSOption[] originalOptions = AllOriginals[m][c];
                    for (int t = 0; t < currentOptions.Length; t++)
                    {
                        if (currentOptions[t].Enabled != originalOptions[t].Enabled)
                        {
                            Velneto.RetailPlatform.Config.UserModeSettings.Setup.SetEnabled(currentOptions[t].Name, m, currentOptions[t].Enabled);
                        }
                    }
                }
            }
            // This runs after the loop even when no flag changed, so every save switches the
            // current user mode to Mode.
            Velneto.RetailPlatform.Config.UserModeSettings.Setup.ChangeCurrentUserMode(Mode);
            Velneto.PM.AppObjects.CachedUserModeSettings.Clear();   // the menus' applications read them anew
        }

        public override bool ChangesMade
        {
            get
            {
                bool changes = false;
                // Returns false when no pair has been loaded; the three breaks stop all the loops
                // at the first differing flag.
                foreach (string m in AllSettings.Keys)
                {
                    foreach (string c in AllSettings[m].Keys)
                    {
                        UMSOption[] currentOptions = AllSettings[m][c];
                        UMSOption[] originalOptions = AllOriginals[m][c];
                        for (int t = 0; t < currentOptions.Length; t++)
                        {
                            if (currentOptions[t].Enabled != originalOptions[t].Enabled)
                            {
                                changes = true;
                                break;
                            }
                        }
                        if(changes)
                        {
                            break;
                        }
                    }
                    if (changes)
                    {
                        break;
                    }
                }
                return changes;
            }
        }

        public string CurrentUserMode
        {
            get
            {
                // Read live from the setup store, unlike Mode, which only selects which settings
                // Load serves.
                return Velneto.RetailPlatform.Config.UserModeSettings.Setup.GetCurrentUserMode();
            }
        }

        public string Mode
        {
            get
            {
                return _mode;
            }
            set
            {
                _mode = value;
                // Options is cleared on every change; Load keys on the new value, so it serves the
                // arrays for the new pair.
                Options = null;
            }
        }

        public string Category
        {
            get
            {
                return _category;
            }
            set
            {
                _category = value;
                Options = null;
            }
        }
    }
}
