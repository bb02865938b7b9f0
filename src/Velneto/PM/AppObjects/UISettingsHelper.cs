/*
 * Reads a comma-separated list of source names once, when the object is built, and
 * ShowFilenameUIForSource returns false for any source on that list and true for all others.
 */
using System;
using System.Text;

using Velneto.RetailPlatform.Config;

namespace Velneto.PM.AppObjects
{
    public class UISettingsHelper
    {
        private const string BasePath = "AppObjectsSettings\\UISettingsHelper";
        private string[] _sourceNameList;
        public UISettingsHelper()
        {
            try
            {
                string strList = Cfg.GetString(BasePath, "DisableUIFilenameForSource", null);
                if (strList != null)
                {
                    // Split does not trim, so a stored "A, B" gives " B", which will not match
                    // "B".
                    _sourceNameList = strList.Split(',');
                }
            }
            catch (Exception ex)
            {
            }
        }

        public bool ShowFilenameUIForSource(string sourceName)
        {
            bool ret = true;
            try
            {
                // If the setting was absent the list is null, the loop throws, and the catch
                // leaves the result true.
                foreach (string name in _sourceNameList)
                {
                    // Exact, case-sensitive comparison.
                    if( name == sourceName )
                    {
                        ret = false;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return ret;
        }
    }
}
