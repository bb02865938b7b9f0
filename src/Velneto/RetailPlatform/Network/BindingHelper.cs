using System;
using System.Runtime.InteropServices;
using System.Threading;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Network
{
    /// <summary>
    /// Applies and clears the binding of the file and printer sharing service
    /// to the workstation's network interface.
    /// </summary>
    public class BindingHelper
    {
        #region Private Member Variables

        private const string ConfigSet = "AutoNetwork";
        private const string NetcfgLockTimeoutKey = "NetcfgLockTimeout";
        private const string FileAndPrinterSharingServiceName = "ms_server";

        private static LoggingHelper _logger;

        private static int _lockTimeoutInMs;

        #endregion Private Member Variables

        #region External Methods

        /// <summary>
        /// Initializes the NetCfg engine for subsequent method calls
        /// </summary>
        /// <returns>
        /// no return value
        /// </returns>
        [DllImport("NetcfgWrapper.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern void Initialize();

        /// <summary>
        /// Obtains a read - write lock on NetCfg and registers the caller as the current holder
        /// </summary>
        /// <returns>
        ///  TRUE if successful
        ///  FALSE if some other caller has locked NetCfg.
        ///  A valid holder sting is returned in the second parameter on failure.
        /// </returns>
        [DllImport("NetcfgWrapper.dll", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall, SetLastError = true)]
        private static extern bool Lock(
            [In] int timeout,
            [In] [MarshalAs(UnmanagedType.LPWStr)] string clientName,
            [Out] [MarshalAs(UnmanagedType.LPWStr)] out string holder);

        /// <summary>
        /// Releases the NetCfg lock and unregisters the caller
        /// </summary>
        /// <remarks>
        /// Nothing is done unless previous call to Lock was successful
        /// </remarks>
        /// <returns>
        /// no return value
        /// </returns>
        [DllImport("NetcfgWrapper.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern void Unlock();

        /// <summary>
        /// Unbinds a service from a network interface
        /// </summary>
        /// <remarks>
        /// Caller must obtain the NetCfg lock via Lock prior to this call
        /// Changes made to NetCfg are saved to disk via the Apply call
        /// Service must exist
        /// </remarks>
        /// <returns>
        /// no return value
        /// </returns>
        [DllImport("NetcfgWrapper.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        private static extern void RemoveServiceForInterface(
            [In] [MarshalAs(UnmanagedType.LPWStr)] string interfaceName,
            [In] [MarshalAs(UnmanagedType.LPWStr)] string serviceName);

        /// <summary>
        /// Binds a service to a network interface
        /// </summary>
        /// <remarks>
        /// Caller must obtain the NetCfg lock via Lock prior to this call
        /// Changes made to NetCfg are saved to disk via the Apply call
        /// Service must exist
        /// </remarks>
        /// <returns>
        /// no return value
        /// </returns>
        [DllImport("NetcfgWrapper.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        private static extern void AddServiceForInterface(
            [In] [MarshalAs(UnmanagedType.LPWStr)] string interfaceName,
            [In] [MarshalAs(UnmanagedType.LPWStr)] string serviceName);

        /// <summary>
        /// Gets whether a service is bound to a network interface
        /// </summary>
        /// <returns>
        /// True if the service is bound to the interface
        /// </returns>
        [DllImport("NetcfgWrapper.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        private static extern System.Boolean IsBoundTo(
            [In] [MarshalAs(UnmanagedType.LPWStr)] string interfaceName,
            [In] [MarshalAs(UnmanagedType.LPWStr)] string serviceName);

        /// <summary>
        /// Makes changes to NetCfg persistent on disk
        /// </summary>
        /// <remarks>
        /// Caller must obtain the NetCfg lock via Lock prior to calling Apply
        /// Changes are not saved if Lock was not called or was not successful
        /// </remarks>
        /// <returns>
        /// no return value
        /// </returns>
        [DllImport("NetcfgWrapper.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern void Apply();

        /// <summary>
        /// Discards any changes to NetCfg that have not been Applied via the Apply call
        /// </summary>
        /// <remarks>
        /// If Lock() has been called this call ensures any unsaved changes are discarded
        /// </remarks>
        /// <returns>
        /// no return value
        /// </returns>
        [DllImport("NetcfgWrapper.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern void Cancel();

        /// <summary>
        /// Releases resources allocated in the Initialize() call and reinitializes state variables to prepare for a
        /// subsequent Initialize call
        /// Must be called after changing devices, services or clients in NetCfg
        /// </summary>
        /// <remarks>
        /// Changes are not persistent on disk unless Appled via Apply()
        /// </remarks>
        /// <returns>
        /// no return value
        /// </returns>
        [DllImport("NetcfgWrapper.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern void Uninitialize();
        #endregion External Methods

        #region Constructor

        public BindingHelper()
        {
            _lockTimeoutInMs = Cfg.GetInt(ConfigSet, NetcfgLockTimeoutKey, 5000);
        }

        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Acquires the lock for this object, requested from a given client name. If the lock is unsuccessful then the client
        /// holding the lock is logged.
        /// </summary>
        /// <param name="timeout">The time to wait for the lock.</param>
        /// <param name="clientName">The name of the client requesting the lock.</param>
        /// <returns>True if the lock was successful. False otherwise.</returns>
        public bool GetLock(int timeout, string clientName)
        {
            bool bRet = true;
            string clientThatLockedTheObject = null;
            if (!Lock(timeout, clientName, out clientThatLockedTheObject))
            {
                bRet = false;
                Logger.LogErr("GetLock failing: NetCfg already locked by: {0}", clientThatLockedTheObject);
            }
            else
            {
                Initialize();
            }
            return bRet;
        }

        /// <summary>
        /// Releases the lock for this instance.
        /// </summary>
        public void ReleaseLock()
        {
            Unlock();
            Uninitialize();
        }

        #endregion Public Methods

        #region Public Static Properties

        /// <summary>
        /// The state in which the file and printer sharing service is bound to the network interface
        /// Getting the property checks for binding.
        /// Setting the property calls out for adding or removing the service.
        /// </summary>
        public static bool FileAndPrinterSharing
        {
            get
            {
                bool bRet = true;
                string interfaceName = IPHelper.FindNetworkInterface(false).Name;
                Initialize();
                bRet = IsBoundTo(interfaceName, FileAndPrinterSharingServiceName);
                Uninitialize();
                return bRet;
            }

            set
            {
                // this is the first and only static call. so instantiate.
                var bindingInstance = new BindingHelper();

                // get lock, to start the binding process.
                if (bindingInstance.GetLock(_lockTimeoutInMs, "BindingHelper.FileAndPrinterSharing"))
                {
                    try
                    {
                    // get the interface.
                    string interfaceName = IPHelper.FindNetworkInterface(false).Name;

                    // see what the user wants.
                    if (value)
                    {
                        // the user wants the service to be Added.
                        AddServiceForInterface(interfaceName, FileAndPrinterSharingServiceName);
                    }
                    else
                    {
                        // the user wants the service to be removed.
                        RemoveServiceForInterface(interfaceName, FileAndPrinterSharingServiceName);
                    }

                    // apply the changes.
                    Apply();
                    }
                    finally
                    {
                        bindingInstance.ReleaseLock();
                    }
                }
                else
                {
                    // failed to get the lock. there may be other people doing a binding change or something
                    // like that. throw up.
                    throw new Exception("BindingHelper.FileAndPrinterSharing: NetCfg object locked by someone else");
                }
            }
        }
        #endregion Public Static Properties

        #region Protected Static Properties

        protected static LoggingHelper Logger
        {
            get
            {
                if (_logger == null)
                {
                    _logger = new LoggingHelper("BindingHelper");
                }
                return _logger;
            }
        }   

        #endregion Protected Static Properties
    }
}
