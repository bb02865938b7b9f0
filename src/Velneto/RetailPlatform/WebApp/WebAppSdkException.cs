namespace Velneto.RetailPlatform.WebApp
{
    using System;

    /// <summary>
    /// Used to throw SDK Exceptions. Uses Error enumeration as
    /// a discreet resolution.
    /// </summary>
    public class WebAppSdkException : Exception
    {
        /// <summary>
        /// WebAppSdkException Constructor.
        /// </summary>
        /// <param name="message"> error message text </param>
        /// <param name="sdkError"> an <see cref="WebAppSdkException.Error"/> value</param>
        public WebAppSdkException(string message, Error sdkError)
            : base(message)
        {
            this.SdkError = sdkError;
        }

        /// <summary>
        /// WebAppSdkException Constructor.
        /// </summary>
        /// <param name="message"> error message text </param>
        /// <param name="sdkError"> an <see cref="WebAppSdkException.Error"/> value</param>
        /// <param name="innerException">The inner exception causing the problem.</param>
        public WebAppSdkException(string message, Error sdkError, Exception innerException)
            : base(message, innerException)
        {
            this.SdkError = sdkError;
        }

        public Error SdkError { get; private set; }

        /// <summary>
        /// Enumeration for specific Exceptions.
        /// </summary>
        public enum Error
        {
            /// <summary> Exception because of invalid URL parameters. </summary>
            ParamUrlInvalid,

            /// <summary> Exception because of invalid redirect parameters. </summary>
            ParamRedirectInvalid,
        }
    }
}
