/*
 * A plain value struct holding three public string fields for one effects profile entry.
 */
namespace Velneto.DPS.AppObjects
{
    public struct EffectsProfileData
    {
        public string EffectsProfileDataEntryName;
        public string EffectsProfileNameTextDBKey;
        public string EffectsProfileDataFolderPath;
    }
}
