using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;

namespace Velneto.RetailPlatform.MelneLia
{
    /// <summary>
    /// Small helpers of the Wi-Fi manager service: empty addresses, MAC text, C strings for the adapter library.
    /// </summary>
    static class Misc
    {
        public static PhysicalAddress zeroPhysicalAddress()
        {
            return new PhysicalAddress(new byte[6]);
        }

        public static IPAddress zeroIPAddress()
        {
            return new IPAddress(new byte[4]);
        }

        public static string stringFromPhysicalAddress(PhysicalAddress address)
        {
            byte[] bytes = address.GetAddressBytes();
            string[] parts = new string[bytes.Length];
            for (int i = 0; i < bytes.Length; i++)
            {
                parts[i] = string.Format("{0:x2}", bytes[i]);
            }
            return string.Join(":", parts);
        }

        // true on Windows 7 and later (hosted network, advfirewall); false on Windows XP
        public static bool Win7()
        {
            OperatingSystem os = Environment.OSVersion;
            return os.Platform == PlatformID.Win32NT && os.Version >= new Version(6, 1);
        }

        // a zero-terminated ANSI string for the adapter library
        public static byte[] cstringFromString(string text)
        {
            return Encoding.Default.GetBytes((text ?? string.Empty) + "\0");
        }
    }
}
