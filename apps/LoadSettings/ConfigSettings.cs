/*
 * Plain container of public fields, all arrays or string-keyed dictionaries, with no logic of its
 * own; each field stays null until some caller assigns it.
 */
using System.Collections.Generic;

using Velneto.PM.SaveLoadSettings;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.PM.SettingsSpecification;

namespace LoadSettings
{
    internal class PayloadConfigSettings
    {
        public Dictionary<string, string[]> Types;
        public string ConfigurationTabName;
        public string[] SettingsTabNames;
        public Dictionary<string, string> Columns;
        public string[] SpecHeadingNumbers;
        public string[] IgnorableSpecTypes;
    }
}
