using System;
using System.IO;

namespace MhuLib
{
    public class MultiHeadUpgradeManager
    {
        private const string CONFIG_FILE = "MhuLauncherSettings.xml";

        // Method:      isPersistentModeOn

        // Description: Persistent mode keeps the MHU schedule and its temp files in place after a failure so
        //              the upgrade is tried again; it is the "PersistentMode" value of the "Private" key in
        //              MhuLauncherSettings.xml beside the program (default false).

        // *****************************************************************
        public static bool isPersistentModeOn()
        {
            try
            {
                return ConfigHelper.GetBool(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, CONFIG_FILE), "Private", "PersistentMode", "false");
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
