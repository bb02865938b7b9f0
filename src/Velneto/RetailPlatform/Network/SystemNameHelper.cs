/*
 * Reads and sets the Windows computer name through kernel32 and the registry. Name caches the
 * physical DNS host name, uppercased, in a static field on the first successful read. It falls
 * back to Environment.MachineName when the native call throws, and its setter updates the cache
 * only when SetComputerNameEx succeeds. PendingName reads the ComputerName registry value under
 * HKLM and returns an empty string when the key, value or access is unavailable.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace Velneto.RetailPlatform.Network
{
    public class SystemNameHelper
    {
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        static extern bool SetComputerNameEx(COMPUTER_NAME_FORMAT NameType, string lpBuffer);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern bool GetComputerNameEx(COMPUTER_NAME_FORMAT NameType, [Out] StringBuilder lpBuffer, ref UInt32 lpnSize);

        /// <summary>Name that will be used next after a System Restart. </summary>
        /// <remarks>When the PendingName and the Currentname match the system is up-to-date and ready to join the domain</remarks>
        public static string PendingName
        {
            get
            {
                string retVal = "";
                try
                {
                    string CPNAME = @"SYSTEM\CurrentControlSet\Control\ComputerName\ComputerName";
                    string registryKey = "ComputerName";
                    RegistryKey regKey = Registry.LocalMachine.OpenSubKey(CPNAME);
                    if (regKey != null)
                    {
                        string pending = regKey.GetValue(registryKey) as string;
                        if (pending != null && pending.Length > 0)
                        {
                            retVal = pending;
                        }
                    }
                }
                catch (Exception e)
                {
                    System.Diagnostics.Debug.WriteLine(e.Message);
                }
                return retVal;
            }
        }
        /// <summary>
        /// Process-wide cache shared by all callers of Name.
        /// </summary>
        static string myname;

        public static string Name
        {
            get
            {
                // If GetComputerNameEx returns false, myname stays null and the next read tries
                // again; the buffer and its size both hold 260 characters.
                if (myname == null) 
                {
                    StringBuilder nameBldr = new StringBuilder(260);
                    uint size = 260;
                    try
                    {
                    if (GetComputerNameEx(COMPUTER_NAME_FORMAT.ComputerNamePhysicalDnsHostname, nameBldr, ref size)) myname = nameBldr.ToString().ToUpper();
                    }
                    catch (Exception) { myname = Environment.MachineName.ToUpper(); }   // no kernel32 (Mono): the host's own name
                }
                return myname;
            }
            // The value is cached as given, not uppercased, so its case may differ from a later
            // fresh read.
            set { if (SetComputerNameEx(COMPUTER_NAME_FORMAT.ComputerNamePhysicalDnsHostname, value)) myname = value; }
        }

        /// <summary>
        /// Declaration order gives values 0 to 7, which must match the native enum; reordering
        /// would change the name type passed to kernel32.
        /// </summary>
        enum COMPUTER_NAME_FORMAT
        {
            ComputerNameNetBIOS,
            ComputerNameDnsHostname,
            ComputerNameDnsDomain,
            ComputerNameDnsFullyQualified,
            ComputerNamePhysicalNetBIOS,
            ComputerNamePhysicalDnsHostname,
            ComputerNamePhysicalDnsDomain,
            ComputerNamePhysicalDnsFullyQualified
        }
    }
}
