namespace Velneto.PM.AppObjects
{
    public enum InstallMediaType : int
    {
        UNKNOWN = 0,
        SOFTWARE,
        BORDER,
        MODULE,
        // the spellings of the setup's install software screen (208 FormInstallSoftwareController)
        Unknown = UNKNOWN, Software = SOFTWARE, Border = BORDER, SystemModule = MODULE
    }
}
