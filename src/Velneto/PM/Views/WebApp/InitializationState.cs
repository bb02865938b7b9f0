namespace Velneto.PM.Views.WebApp
{
    /// <summary>
    /// The result of initializing the web app.
    /// </summary>
    public enum InitializationState
    {
        Initialized = 0,
        NetworkFailure = 1,
        ProtocolFailure = 2,
        AuthenticationFailure = 3,
        OK = Initialized,
    }
}
