namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// This is the delegate that is needed for the handler.
    /// </summary>
    public delegate void StartupDone(bool success);
}
