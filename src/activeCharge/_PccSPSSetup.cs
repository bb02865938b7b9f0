/*
 * Declares a COM interface for a setup component with connection, dial-backup, timeout, URL and
 * port settings, dialogs to edit them, and calls to save, load and create an extension file. Each
 * setting is exposed as a get_/set_ method pair that shares one DispId, so late-bound callers see
 * one property per pair. Because the interface is imported rather than implemented here, the
 * declaration order must match the component's vtable. Any reordering would send early-bound calls
 * to the wrong slot.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace activeCharge
{
    [Guid("C7CBE2EE-26C1-4BDF-9DDC-A84D7CE42639")]
    [ComImport]
    [TypeLibType(4304)]
    public interface _PccSPSSetup
    {
        [DispId(1745027084)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        short get_Connect();

        [DispId(1745027084)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_Connect([In][Out] ref short value);

        /// <summary>
        /// The setter comes before the getter for DialBackup, unlike the other pairs, and this
        /// order is part of the vtable layout.
        /// </summary>
        [DispId(1745027083)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_DialBackup([In][Out] ref bool value);

        [DispId(1745027083)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool get_DialBackup();

        /// <summary>
        /// TimeOut and Port are strings here, not numbers, so any numeric value has to be formatted
        /// by the caller.
        /// </summary>
        [DispId(1745027082)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_TimeOut([In][Out][MarshalAs(UnmanagedType.BStr)] ref string value);

        [DispId(1745027082)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_TimeOut();

        [DispId(1745027081)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_URL([In][Out][MarshalAs(UnmanagedType.BStr)] ref string value);

        [DispId(1745027081)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_URL();

        [DispId(1745027080)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_Port([In][Out][MarshalAs(UnmanagedType.BStr)] ref string value);

        [DispId(1745027080)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Port();

        /// <summary>
        /// Modal is an optional by-reference short; the component may write back to it, so a
        /// variable rather than a literal must be supplied when it is passed.
        /// </summary>
        [DispId(1610809362)]
        bool Show([In][Out][Optional] ref short Modal);

        [DispId(1610809363)]
        bool ShowAdvanced([In][Out][Optional] ref short Modal);

        [DispId(1610809364)]
        bool Save();

        [DispId(1610809365)]
        bool Load();

        /// <summary>
        /// The return value is marshaled as a VARIANT, so callers receive an untyped object.
        /// </summary>
        [DispId(1610809366)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object CreateSPSExtFile();
    }
}
