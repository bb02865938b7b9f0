using System.Collections.Generic;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.ImageObjects;

namespace Velneto.DPS.AppObjects
{
    /// <summary>
    /// The station's imaging preferences (ImagingPrefSettings): the effects profiles the clerk can choose from
    /// (EffectsProfiles\&lt;entry&gt;: the text key of its name, TextKey, and the folder of its effects data, FolderPath)
    /// and the one chosen (EffectsProfiles SelectedEntry). Applying the chosen profile makes its folder the effects data
    /// the imaging service processes captured, rendered and posted images with (EffectsProfileFolder).
    /// </summary>
    public class ImagingPreferencesHelper
    {
        private const string ImagingPreferencesKey = "ImagingPrefSettings";
        private const string EffectsProfilesKey = ImagingPreferencesKey + @"\EffectsProfiles";
        private const string SelectedEntryValue = "SelectedEntry";
        private const string EffectsProfileFolderValue = "EffectsProfileFolder";

        public List<EffectsProfileData> EffectsProfileEntriesData
        {
            get
            {
                List<EffectsProfileData> entries = new List<EffectsProfileData>();
                if (!Cfg.KeyExists(EffectsProfilesKey))
                    return entries;
                foreach (string name in Cfg.GetSubKeyNames(EffectsProfilesKey))
                {
                    EffectsProfileData entry = new EffectsProfileData();
                    entry.EffectsProfileDataEntryName = name;
                    entry.EffectsProfileNameTextDBKey = Cfg.GetString(EffectsProfilesKey + @"\" + name, "TextKey", name);
                    entry.EffectsProfileDataFolderPath = Cfg.GetString(EffectsProfilesKey + @"\" + name, "FolderPath", "");
                    entries.Add(entry);
                }
                return entries;
            }
        }

        public string SelectedEffectsProfileEntryName
        {
            get { return Cfg.GetString(EffectsProfilesKey, SelectedEntryValue, ""); }
            set { Cfg.SetString(EffectsProfilesKey, SelectedEntryValue, value); }
        }

        /// <summary>
        /// Makes the selected effects profile's folder the one the imaging service uses; false when no profile of that
        /// name is set up.
        /// </summary>
        public bool ApplyEffectsProfileData()
        {
            string selected = SelectedEffectsProfileEntryName;
            foreach (EffectsProfileData entry in EffectsProfileEntriesData)
            {
                if (entry.EffectsProfileDataEntryName == selected)
                {
                    return Cfg.SetString(ImagingPreferencesKey, EffectsProfileFolderValue, entry.EffectsProfileDataFolderPath);
                }
            }
            return false;
        }

        /// <summary>
        /// Adds the automatic red eye correction (the edit AutoRedeyeSelector AutoRedeyeEditName names) to an image's
        /// edits the customer asked red eye correction for, unless it is in their chain already.
        /// </summary>
        public void ApplyAutoRedEyeCorrectionEdit(ImageEdits edits)
        {
            string editName = Velneto.PM.AppObjects.ImagingPrefsHelper.AutoRedeyeEditName;
            if (edits == null || edits.EditIsInChain(editName))
                return;
            edits.BeginEdit(editName, false);
            edits.AddEdit();
            edits.EndEdit(true);
        }
    }
}
