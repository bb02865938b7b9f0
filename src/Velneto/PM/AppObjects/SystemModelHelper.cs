using System;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// Tells whether the kiosk's system model (Sysver.SysModel) is one of a list of model names.
    /// A name is either a model itself or a model group ("BrainiacDVDSet", "NoDVDSet", "WakeUpOnAlarm")
    /// whose models the "SystemModelHelper" settings list, comma separated, under the group's name.
    /// </summary>
    public class SystemModelHelper
    {
        private const string ConfigSet = "SystemModelHelper";

        public bool IsModelCompatible(string[] modelNames)
        {
            return IsModelInList(Sysver.SysModel, modelNames);
        }

        public bool IsModelCompatible(string modelName)
        {
            return IsModelCompatible(new string[] { modelName });
        }

        public bool IsModelIncompatible(string[] modelNames)
        {
            return IsModelInList(Sysver.SysModel, modelNames);
        }

        public bool IsModelIncompatible(string modelName)
        {
            return IsModelIncompatible(new string[] { modelName });
        }

        public bool IsModelIncompatible(string model, string[] modelNames)
        {
            return IsModelInList(model, modelNames);
        }

        private static bool IsModelInList(string model, string[] modelNames)
        {
            if (string.IsNullOrEmpty(model) || modelNames == null)
                return false;
            foreach (string name in modelNames)
            {
                string entry = name.Trim();
                if (string.Equals(entry, model, StringComparison.OrdinalIgnoreCase))
                    return true;
                string group = Cfg.GetString(ConfigSet, entry);
                if (group == null)
                    continue;
                foreach (string member in group.Split(','))
                {
                    if (string.Equals(member.Trim(), model, StringComparison.OrdinalIgnoreCase))
                        return true;
                }
            }
            return false;
        }
    }
}
