namespace Velneto.PM.EnablerManagement
{
    /// <summary>
    /// Names the enabler code shares: the configuration sets and sections the EnablerManager keeps its
    /// state in, the proximity words of destinations, the files it writes and the names of the enablers
    /// other code asks about.
    /// </summary>
    public static class EnablerConstants
    {
        // configuration sets and sections
        public const string enablerManagerCS = "EnablerManager";
        public const string enablerRegistryCS = "EnablerRegistry";
        /// <summary>The names of the enabled components (EnablerManager\EnablerManager).</summary>
        public const string enablerListCS = @"EnablerManager\EnablerManager";
        public const string enablerSectionName = "Enablers";
        public const string appSection = "Applications";
        public const string categorySection = "Categories";
        public const string uninstallerSection = "Uninstallers";
        public const string launchersSection = "Launchers";
        public const string launchersCS = "Launchers";
        public const string utilities = "Utilities";

        // files
        public const string platformVerCS = @"{config}\PlatformVer.txt";
        public const string trainingTutorialTrueDefault = @"{config}\TrainingTutorialTrue.xml";
        public const string trainingTutorialFalseDefault = @"{config}\TrainingTutorialFalse.xml";
        public const string RPConfigEdit = @"{kiosk-dlls}\ConfigEdit.exe";

        // destination proximity, compared lower case
        public const string ProximityLocal = "local";
        public const string ProximityHost = "host";
        public const string ProximityAPEX = "apex";

        // enablers other code asks about
        public const string EnablerName_305 = "305";
        public const string EnablerName_CDVerificationBypass = "CDVerificationBypass";
        public const string EnablerName_CIS = "CIS";
        public const string EnablerName_CMS = "CMS";
        public const string EnablerName_D4000Simplex = "D4000Simplex";
        public const string EnablerName_RBMWanted = "RBMWanted";
        public const string EnablerName_ResetHC = "ResetHC";
    }
}
