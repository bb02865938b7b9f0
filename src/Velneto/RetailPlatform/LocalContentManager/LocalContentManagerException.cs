using System;

namespace Velneto.RetailPlatform.LocalContentManager
{
    /// <summary>
    /// A content install that the local content manager refuses or cannot finish; ErrorCode says why.
    /// </summary>
    public class LocalContentManagerException : Exception
    {
        public LocalContentManagerException(LocalContentManagerError errorCode, string message)
            : base(message)
        {
            ErrorCode = errorCode;
        }

        public LocalContentManagerError ErrorCode { get; private set; }
    }
}
