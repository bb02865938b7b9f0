/*
 * Import-only variant that delegates import to the base class while its export does nothing and
 * returns null, so this kind of setting can be loaded but never written.
 */
using System;
using Velneto.RetailPlatform.Logging;
using System.Xml;

namespace Velneto.PM.SaveLoadSettings
{
    internal class CfgImportOnly : CfgImportExport
    {
        public override XmlDocument ExportConfig(string dir, SettingType settingToBeSaved)
        {
            return null;
        }

        public override XmlDocument ImportConfig(string filename, SettingType setting)
        {
            XmlDocument errorDoc = null;
            try
            {
                // call base to import the CfgImportExport file
                errorDoc = base.ImportConfig(filename, setting);
            }
            catch (Exception)
            {
                throw;
            }
            return errorDoc;
        }
    }
}
