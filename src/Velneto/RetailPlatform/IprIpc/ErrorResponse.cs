using System;

namespace Velneto.RetailPlatform.IprIpc
{
    /// <summary>
    /// Defines the contents of an error returned in a response message
    /// </summary>
    [Serializable]
    public class ErrorResponse
    {
    }
}
