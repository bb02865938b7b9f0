namespace Velneto.PM.AppObjects
{
    public enum InstallMediaType : int
    {
        UNKNOWN = 0,
        SOFTWARE,
        BORDER,
        MODULE
    }
}
