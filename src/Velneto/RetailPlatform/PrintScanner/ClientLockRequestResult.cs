namespace Velneto.RetailPlatform.PrintScanner
{
    /// <summary>
    /// This is a result of return through RequestLock function from Scanner Client
    /// </summary>
   public enum ClientLockRequestResult
    {
        /// <summary>
        /// This field is returned by a pending scan, which was requested.
        /// </summary>
        LockAcquired,
        /// <summary>
        /// This field is returned when the Lock cannot be acquired at that time.
        /// </summary>
        LockNotAcquired,
        /// <summary>
        /// This field is returned when the Lock cannot be acquired due to unknown Error, which could be a failure in the Scanner Client /Scanner Server or hardware.
        /// </summary>
        UnknownError,
        /// <summary>
        /// This field is returned when the Client fails to connect to the Server
        /// </summary>
        ServerConnectionFailed,
        // the spellings the screens use
        FAIL_LOCKEDTOOTHER = LockNotAcquired, FAIL_NOSERVICE = ServerConnectionFailed, FAIL_EXCEPTION = UnknownError
    }
}
