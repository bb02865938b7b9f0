namespace Velneto.RetailPlatform.Network
{
	/// <summary>
	/// This is the interface for the Pinger class
	/// </summary>
	/// <remarks>This class is used to ping a server to determine its availability.</remarks>
	public interface IPinger
	{
        #region Methods
        #region PingServer 
        /// <summary>
        /// Pings the supplied server name or server address (based on the constructor used to instantiate this class.)
        /// </summary>
        /// <returns>A value indicating whether or not the server responded.</returns>
        bool PingServer();
        #endregion
        #endregion

        #region Properties
        #region Timeout
        /// <summary>
        /// This method is used to provide the timeout info to the PingServer method.
        /// </summary>
        /// <remarks>If the value is never set the internal default will take precidence (1000 milliseconds)</remarks>
        int TimeoutInMilliseconds { set; }
        #endregion
        #endregion
	}
}
