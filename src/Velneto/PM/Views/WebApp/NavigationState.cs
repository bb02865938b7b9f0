namespace Velneto.PM.Views.WebApp
{
    /// <summary>
    /// The result of a browser navigation.
    /// </summary>
    public enum NavigationState
    {
        OK = 0,
        TimedOut = 1,
        ProtocolError = 2,
    }
}
