namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// This enum defines the list of available print channel types for
    /// media consumption tracking.
    /// </summary>
    public enum PrintChannelType : int
    {
        CT = 0,             // CT is 0
        CTDry               // CTDry is 1
    }
}
