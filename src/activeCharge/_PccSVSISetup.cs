/*
 * Declares a COM interface for a setup component: dialogs, an advanced-file creator, save and
 * load, and loading and saving TCP/IP settings. Declaration order fixes the vtable slots.
 */
using System;
using System.Runtime.InteropServices;

namespace activeCharge
{
    [Guid("2DB1D15A-3757-4F34-A420-1ABC16E8A55F")]
    [ComImport]
    [TypeLibType(4304)]
    public interface _PccSVSISetup
    {
        /// <summary>
        /// Show returns a short while ShowAdvanced returns a bool, so the two results need
        /// different checks.
        /// </summary>
        [DispId(1610809372)]
        short Show([In][Out][Optional] ref short Modal);

        [DispId(1610809373)]
        void CreateSVSIAdvanceFile();

        [DispId(1610809374)]
        bool ShowAdvanced([In][Out][Optional] ref short Modal);

        [DispId(1610809377)]
        bool Save();

        [DispId(1610809378)]
        bool Load();

        [DispId(1610809381)]
        bool LoadTCPIPSettings();

        /// <summary>
        /// The result is marshaled as a VARIANT and comes back as an untyped object.
        /// </summary>
        [DispId(1610809382)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object SaveTCPIPSettings();
    }
}
