namespace Velneto.RetailPlatform.HttpProxyIPR
{
    /// <summary>
    /// The errors found while reading a phone's POST, kept on its command; HttpServer.ResponseError
    /// answers the phone with the matching status description.
    /// </summary>
    public enum ServerError
    {
        MobileContentLengthError,
        MobileContentTypeError,
        MobileKioskGUIDError,
        MobileStreamReadTimeoutError,
        MobileStreamReadException
    }
}
