using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.Views.InstallBorders
{
    /// <summary>
    /// What the border installation screens share: the borders of the border CD being installed (handed from the
    /// selection screen to the install progress and disk space check) and the border CD settings, kept where the border
    /// module reads them (Borders\BorderCDSetting): the files a border CD holds, where its borders go and how much of the
    /// drive they may fill.
    /// </summary>
    public class BorderInstanceObject
    {
        private const string SettingsKey = @"Borders\BorderCDSetting";

        private static BorderCollection _borderCollection;

        public static BorderCollection GetBorderCollections()
        {
            return _borderCollection;
        }

        public static void SetBorderCollections(BorderCollection borders)
        {
            _borderCollection = borders;
        }

        /// <summary>The folder the borders' product XML files (SpecFileName) link into: the one they are installed into.</summary>
        public static string getPathString() { return Path("ProductPath", @"{content-root}\borders"); }

        /// <summary>The folder the borders' creatives are installed into.</summary>
        public static string getBorderDestination() { return Path("BorderDestination", @"{content-root}\borders"); }

        /// <summary>The kiosk's text database that border names and descriptions are added to.</summary>
        public static string getTextDBFile() { return Path("TextDBFile", "{apptext-database}"); }

        // the files on a border CD (relative to its root; '\' is this machine's separator, as in the paths above)
        public static string getBorderCDFile() { return Path("BorderCDFileKey", @"\Borders.txt"); }
        public static string getBorderCDFileID() { return Cfg.GetString(SettingsKey, "BorderCDFileID", "[BorderCD]"); }
        public static string getBorderContentFileID() { return Cfg.GetString(SettingsKey, "BorderContentFileID", "[Content]"); }
        public static string getBorderThermalCDDbFile() { return Path("ThermalCDDbFile", @"\VelnetoCreatives.mdb"); }
        public static string getBorderThermalCDTextDbFile() { return Path("ThermalCDTextDbFile", @"\VelnetoText.mdb"); }
        public static string getBorderDLSCDDbFile() { return Path("DLSCDDbFile", @"\DLSCreatives.mdb"); }
        public static string getBorderDLSCDTextDbFile() { return Path("DLSCDTextDbFile", @"\DLSText.mdb"); }
        public static string getBorderContentDBFile() { return Path("ContentDbFile", @"\Content.mdb"); }
        public static string getBorderContentDeleteFile() { return Path("ContentDeleteFile", @"\Content.dlt"); }

        // how much of the drive the installed borders may take: a percentage of it, at most so many gigabytes
        public static int getBorderPercentOfDrive() { return Cfg.GetInt(SettingsKey, "PercentOfDrive", getBorderDefaultPercentOfDrive()); }
        public static int getBorderMaxSizeInGig() { return Cfg.GetInt(SettingsKey, "MaxSizeInGig", getBorderDefaultMaxSizeInGig()); }
        public static int getBorderDefaultPercentOfDrive() { return Cfg.GetInt(SettingsKey, "DefaultPercentOfDrive", 10); }
        public static int getBorderDefaultMaxSizeInGig() { return Cfg.GetInt(SettingsKey, "DefaultMaxSizeInGig", 4); }

        private static string Path(string name, string defaultPath)
        {
            return PathAccessor.Qualify(Cfg.GetString(SettingsKey, name, defaultPath));
        }
    }
}
