using System;

namespace Velneto.RetailPlatform.IprIpc
{
    /// <summary>
    /// Summary description for IprIpcClientTimeoutException.
    /// </summary>
    public class IprIpcClientTimeoutException : Exception
    {
	    public IprIpcClientTimeoutException(string message) : base(message)
	    {
	    }

    }
}
