/*
 * Finds a present device of any setup class by hardware id and asks its class installer to disable
 * or enable it globally. DisableDevice lists every present device, reads each device's hardware-id
 * list, and acts on the first device whose list holds the given id, compared case-insensitively.
 * The two structs copy the setup API's native layouts. The device list is freed in finally on
 * every path once it has been obtained. The result is true only when both the install parameters
 * and the class-installer call succeed.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Velneto.RetailPlatform.MelneLia
{
    /// <summary>
    /// Disables or enables a device by its hardware id through the Windows setup API,
    /// used to restart the Wi-Fi adapter when it gives no MAC address.
    /// </summary>
    static class MelneLiaRestartHardware
    {
        const int DIGCF_PRESENT = 0x02;
        const int DIGCF_ALLCLASSES = 0x04;
        const int SPDRP_HARDWAREID = 0x01;
        const int DIF_PROPERTYCHANGE = 0x12;
        const int DICS_ENABLE = 1;
        const int DICS_DISABLE = 2;
        const int DICS_FLAG_GLOBAL = 1;

        /// <summary>
        /// Sequential layout keeps the fields in native order for marshalling; cbSize must hold the
        /// struct's own size before the first enumeration call.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        struct SP_DEVINFO_DATA
        {
            public int cbSize;
            public Guid ClassGuid;
            public int DevInst;
            public IntPtr Reserved;
        }

        /// <summary>
        /// The first two fields form the class-install header, so its cbSize is only the header's
        /// size, while the full struct size is passed separately as classInstallParamsSize.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        struct SP_PROPCHANGE_PARAMS
        {
            public int cbSize;
            public int InstallFunction;
            public int StateChange;
            public int Scope;
            public int HwProfile;
        }

        [DllImport("setupapi.dll", SetLastError = true)]
        static extern IntPtr SetupDiGetClassDevs(IntPtr classGuid, string enumerator, IntPtr hwndParent, int flags);

        [DllImport("setupapi.dll", SetLastError = true)]
        static extern bool SetupDiEnumDeviceInfo(IntPtr deviceInfoSet, int memberIndex, ref SP_DEVINFO_DATA deviceInfoData);

        [DllImport("setupapi.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        static extern bool SetupDiGetDeviceRegistryProperty(IntPtr deviceInfoSet, ref SP_DEVINFO_DATA deviceInfoData, int property,
            out int propertyRegDataType, byte[] propertyBuffer, int propertyBufferSize, out int requiredSize);

        [DllImport("setupapi.dll", SetLastError = true)]
        static extern bool SetupDiSetClassInstallParams(IntPtr deviceInfoSet, ref SP_DEVINFO_DATA deviceInfoData,
            ref SP_PROPCHANGE_PARAMS classInstallParams, int classInstallParamsSize);

        [DllImport("setupapi.dll", SetLastError = true)]
        static extern bool SetupDiCallClassInstaller(int installFunction, IntPtr deviceInfoSet, ref SP_DEVINFO_DATA deviceInfoData);

        [DllImport("setupapi.dll", SetLastError = true)]
        static extern bool SetupDiDestroyDeviceInfoList(IntPtr deviceInfoSet);

        public static bool DisableDevice(string deviceId, bool disable)
        {
            IntPtr devices = SetupDiGetClassDevs(IntPtr.Zero, null, IntPtr.Zero, DIGCF_ALLCLASSES | DIGCF_PRESENT);
            // The call signals failure with INVALID_HANDLE_VALUE (-1); zero is rejected too.
            if (devices == IntPtr.Zero || devices == new IntPtr(-1))
            {
                Log.logError("SetupDiGetClassDevs failed {0}", Marshal.GetLastWin32Error());
                return false;
            }
            try
            {
                SP_DEVINFO_DATA info = new SP_DEVINFO_DATA();
                // The same struct is reused for every index, and the setup API needs cbSize set
                // before each call.
                info.cbSize = Marshal.SizeOf(typeof(SP_DEVINFO_DATA));
                // Enumeration ends when SetupDiEnumDeviceInfo returns false, once the index passes
                // the last device.
                for (int i = 0; SetupDiEnumDeviceInfo(devices, i, ref info); i++)
                {
                    byte[] buffer = new byte[2048];
                    int regType, size;
                    // A device whose hardware ids do not fit in the 2048-byte buffer, or that has
                    // no such property, fails this call and is skipped.
                    if (!SetupDiGetDeviceRegistryProperty(devices, ref info, SPDRP_HARDWAREID, out regType, buffer, buffer.Length, out size))
                    {
                        continue;
                    }
                    // The property is a multi-string of UTF-16 strings, each ended by a NUL, plus
                    // a closing NUL. For example "A\0B\0\0" splits to "A", "B", "", "", and the
                    // empty parts never match a non-empty id.
                    foreach (string hardwareId in Encoding.Unicode.GetString(buffer, 0, size).Split('\0'))
                    {
                        if (string.Equals(hardwareId, deviceId, StringComparison.OrdinalIgnoreCase))
                        {
                            SP_PROPCHANGE_PARAMS change = new SP_PROPCHANGE_PARAMS();
                            // 8 is the header's size: two 4-byte ints.
                            change.cbSize = 8; // SP_CLASSINSTALL_HEADER
                            change.InstallFunction = DIF_PROPERTYCHANGE;
                            change.StateChange = disable ? DICS_DISABLE : DICS_ENABLE;
                            change.Scope = DICS_FLAG_GLOBAL;
                            // The && short-circuits, so the class installer is not called when
                            // setting the parameters fails.
                            bool done = SetupDiSetClassInstallParams(devices, ref info, ref change, Marshal.SizeOf(typeof(SP_PROPCHANGE_PARAMS)))
                                && SetupDiCallClassInstaller(DIF_PROPERTYCHANGE, devices, ref info);
                            if (!done)
                            {
                                Log.logError("Change of device {0} failed {1}", deviceId, Marshal.GetLastWin32Error());
                            }
                            // The method returns at the first match, so any later device listing
                            // the same id is left unchanged.
                            return done;
                        }
                    }
                }
                Log.logWarning("Device {0} not found", deviceId);
                return false;
            }
            finally
            {
                SetupDiDestroyDeviceInfoList(devices);
            }
        }
    }
}
