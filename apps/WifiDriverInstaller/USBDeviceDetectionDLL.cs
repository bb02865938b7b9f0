/*
 * Declares P/Invoke entry points into the native USBDeviceDetection library. Each entry uses the
 * cdecl calling convention, the exact export name, and ANSI strings. Callers get each native
 * call's success flag back as a bool.
 */
using System.Runtime.InteropServices;

namespace RallaNex.WifiDriverInstaller
{
    class USBDeviceDetection_Dll
    {
        /// <summary>
        /// The string is marshalled as a null-terminated ANSI char pointer; dosName is the device
        /// name passed to the native open call.
        /// </summary>
        [DllImport("USBDeviceDetection", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, ExactSpelling = true)]
        public static extern bool OpenPort([MarshalAs(UnmanagedType.LPStr)]string dosName);

        [DllImport("USBDeviceDetection", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, ExactSpelling = true)]
        public static extern bool ClosePort();

        /// <summary>
        /// length is passed separately from text, so the native side receives a count that may
        /// differ from the string's own length.
        /// </summary>
        [DllImport("USBDeviceDetection", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, ExactSpelling = true)]
        public static extern bool WriteChars([MarshalAs(UnmanagedType.LPStr)]string text, int length);

        /// <summary>
        /// The byte is marshalled as a single one-byte value.
        /// </summary>
        [DllImport("USBDeviceDetection", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, ExactSpelling = true)]
        public static extern bool WriteByte([MarshalAs(UnmanagedType.I1)]byte b);

        /// <summary>
        /// vid and pid are both sent as ANSI strings, not as numbers.
        /// </summary>
        [DllImport("USBDeviceDetection", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, ExactSpelling = true)]
        public static extern bool SetDosDevice([MarshalAs(UnmanagedType.LPStr)]string vid, [MarshalAs(UnmanagedType.LPStr)]string pid);

        [DllImport("USBDeviceDetection", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, ExactSpelling = true)]
        public static extern bool OpenPortInternal();

        [DllImport("USBDeviceDetection", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, ExactSpelling = true)]
        public static extern bool IsHung();
    }
}
