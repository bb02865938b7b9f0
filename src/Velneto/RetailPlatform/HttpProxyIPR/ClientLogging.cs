namespace Velneto.RetailPlatform.HttpProxyIPR
{
    /// <summary>
    /// The client whose traffic a log entry is about; HttpServer.Log writes an entry when the settings
    /// turn on logging for that client (IsIPRGetLogging, IsIPRPostLogging, ...), or when it is forced.
    /// </summary>
    public enum ClientLogging
    {
        IPRGet,
        IPRPost,
        MobileGet,
        MobilePost,
        MobileGetVerbose
    }
}
