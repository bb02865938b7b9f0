using System;
using System.Runtime.InteropServices;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Network
{
    public class WorkgroupHelper
    {
        #region Private Member Variables

        private static LoggingHelper _logger;

        #endregion Private Member Variables

        #region External Methods

        /// <summary>
        /// Frees the memory that the NetApiBufferAllocate function allocates.
        /// Call NetApiBufferFree to free the memory that other network management functions return.
        /// </summary>
        /// <returns>If the function succeeds, the return value is NERR_Success.</returns>
        [DllImport("Netapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int NetApiBufferFree(IntPtr Buffer);

        /// <summary>
        /// Retrieves information about the Windows Server domain or workgroup that a particular computer is joined to. It is recommended that you call this function before you call other network management functions such as setting or getting domain information.
        /// </summary>
        [DllImport("Netapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern int NetGetJoinInformation(
            [MarshalAs(UnmanagedType.LPWStr), In] string server,
            out IntPtr domain,
            out NetJoinStatus status);

        /// <summary>
        /// Joins a computer to the specified domain, creating the domain account or using an existing domain account.
        /// The initial domain controller is not locked when the operation starts. The domain controller lock protects computers
        /// against a concurrent directory delete operation. 
        /// </summary>
        /// <param name="lpServer">A pointer to a null-terminated string that specifies the DNS or NetBIOS name of the domain controller
        /// to connect to when joining the domain. If this parameter is NULL the name is determined from the domain name.</param>
        /// <param name="lpDomain">A pointer to a null-terminated string that specifies the name of the domain to join. If lpServer is NULL,
        /// the function uses the DNS style name to locate an appropriate domain controller; otherwise, if the server name is specified, this parameter is
        /// required and can either be a NetBIOS-style name (if the domain controller is specified by a NetBIOS name) or a DNS-style name (if
        /// the domain controller is specified by a DNS name).
        /// </param>
        /// <param name="lpAccountOU">A pointer to a null-terminated string that specifies the X.500 path of the Organization Unit(OU) in
        /// which the domain account is created. This string uses the following Lightweight Directory Access Protocol (LDAP) format: "LDAP://CN=Computers,DC=*DomainName*, DC=*com*". If this parameter is NULL,
        /// the account is created in the default location. On a Windows 2000 operating system, this parameter must be specified if the account is created by
        /// callers other than administrators. The locale of the string must be OS-specific (not user-specific).</param>
        /// <param name="lpAccount">A pointer to a null-terminated string that specifies the domain account to use when joining the domain.
        /// If this parameter is NULL, the computer account is created in the domain, but the join operation uses the machine account of the
        /// specified computer. For a secure operation, callers must supply both the account and the password (lpPassword parameter); otherwise,
        /// the operation is insecure and the domain might not recognize the operation.</param>
        /// <param name="lpPassword">A pointer to a null-terminated string that specifies the password to use when joining the domain. The caller,
        /// as often as possible, should supply both the account and the password. If the account is specified but the lpPassword parameter is NULL,
        /// a random password is used.</param>
        /// <param name="NameType">A DWORD value that specifies the requested join options.</param>
        /// <returns>If the function succeeds, the return value is zero and the computer has joined the domain.</returns>
        [DllImport("netapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int NetJoinDomain(
            string lpServer,
            string lpDomain,
            string lpAccountOU,
            string lpAccount,
            string lpPassword,
            JoinOptions NameType);

        #endregion External Methods

        #region Constructor

        public WorkgroupHelper()
        {
        }    

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Gets / Sets the workgroup.
        /// </summary>
        public static string Workgroup
        {
            get
            {
                // The workgroup to return.
                String workGroup = null;

                // The return value of the external tool.
                int returnValue = 0;
                String temp = null;
                IntPtr bufPtr = IntPtr.Zero;
                NetJoinStatus joinStatus = NetJoinStatus.NetSetupUnknownStatus;

                // Get the domain information.
                try
                {
                    returnValue = NetGetJoinInformation(null, out bufPtr, out joinStatus);

                    if (returnValue == 0)
                    {
                        // If the domain is unjoined or in a non-Microsoft domain, we'll check the workgroup info.
                        if (joinStatus == NetJoinStatus.NetSetupUnjoined || joinStatus == NetJoinStatus.NetSetupWorkgroupName)
                        {
                            temp = Marshal.PtrToStringUni(bufPtr);
                            workGroup = temp;
                        }
                    }
                    else
                    {
                        Logger.LogErr("Failed to retrieve workgroup info, NetGetJoinInformation rc={0}", returnValue);
                    }
                }
                finally
                {
                    //free the buffer.
                    if (bufPtr != IntPtr.Zero)
                    {
                        NetApiBufferFree(bufPtr);
                    }
                }

                Logger.LogDebug("Returning workgroup '{0}'", workGroup);
                return workGroup;
            }

            set
            {
                Logger.LogDebug("Setting workgroup to '{0}'", value);
                int returnValue = NetJoinDomain(null, value, null, null, null, JoinOptions.NETSETUP_DOMAIN_JOIN_IF_JOINED);
                if (returnValue != 0)
                {
                    Logger.LogErr("NetJoinDomain failed, return code {0}", returnValue);
                }
            }
        }

        protected static LoggingHelper Logger
        {
            get
            {
                if (_logger == null)
                {
                    _logger = new LoggingHelper("WorkgroupHelper");
                }
                return _logger;
            }
        }

        #endregion Properties

        #region Structures

        [Flags]
        public enum JoinOptions : int
        {
            /// <summary>
            /// Joins a computer to the domain. If this value is not specified, the join operation joins a computer to a workgroup.
            /// </summary>
            NETSETUP_JOIN_DOMAIN = 1,

            /// <summary>
            /// Creates an account on a domain. If this value is not specified, the join operation uses an existing account.
            /// </summary>
            NETSETUP_ACCT_CREATE = 2,

            /// <summary>
            /// Deletes the account when a domain join operation is in progress.
            /// </summary>
            NETSETUP_ACCT_DELETE = 4,

            /// <summary>
            /// The join operation is occurring as part of an upgrade.
            /// </summary>
            NETSETUP_WIN9X_UPGRADE = 16,

            /// <summary>
            /// Performs a domain join operation even if the computer is already joined to a domain.
            /// If this value is not set and the computer is already joined to a domain, an error is returned if the new domain
            /// is not the same as the current domain.
            /// </summary>
            NETSETUP_DOMAIN_JOIN_IF_JOINED = 32,

            /// <summary>
            /// Performs an unsecured join.
            /// </summary>
            NETSETUP_JOIN_UNSECURE = 64,

            /// <summary>
            /// The machine password is passed.
            /// </summary>
            NETSETUP_MACHINE_PWD_PASSED = 128,

            /// <summary>
            /// The service principal name (SPN) and the DnsHostName attribute on the computer object are deferred.
            /// Set this flag if the account information for a computer will be created first on a different domain controller and then replicated to the domain controller specified by the lpServer parameter, which must be running Windows 2000 Server with SP3 or later or Windows Server 2003.
            /// For more information, see NetJoinDomain.
            /// </summary>
            NETSETUP_DEFER_SPN_SET = 268435456
        }

        public enum NetJoinStatus : int
        {
            /// <summary>
            /// The status is not known.
            /// </summary>
            NetSetupUnknownStatus = 0,

            /// <summary>
            /// The computer is not joined to a domain or workgroup.
            /// </summary>
            NetSetupUnjoined = 1,

            /// <summary>
            /// The computer is joined to a workgroup.
            /// </summary>
            NetSetupWorkgroupName = 2,

            /// <summary>
            /// The computer is joined to a domain.
            /// </summary>
            NetSetupDomainName = 3,
        }
        #endregion
    }
}
