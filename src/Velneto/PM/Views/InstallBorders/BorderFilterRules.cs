using Velneto.RetailPlatform.Config;

namespace Velneto.PM.Views.InstallBorders
{
    /// <summary>
    /// The retailer's rules of which borders of a border CD may be installed: a condition on the CD's border table
    /// (setting Borders\BorderFilterRules InstallFilter, e.g. "[Category] &lt;&gt; 'Sports'") that BorderCDAccessor
    /// adds to the where clause of its border lists; none set, every border of the CD is offered.
    /// </summary>
    public class BorderFilterRules
    {
        private const string SettingsKey = @"Borders\BorderFilterRules";
        private static readonly BorderFilterRules _instance = new BorderFilterRules();

        public static BorderFilterRules Instance
        {
            get { return _instance; }
        }

        /// <summary>The condition on the CD's border table, or "" when there is none.</summary>
        public string GetBorderInstallFilterString()
        {
            return Cfg.GetString(SettingsKey, "InstallFilter", "").Trim();
        }
    }
}
