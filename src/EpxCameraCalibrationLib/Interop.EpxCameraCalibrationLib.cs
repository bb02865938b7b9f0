/*
 * Declares the managed COM interop surface for an unmanaged camera-calibration component.
 * IEpxCameraCalibration lists five methods, and EpxCameraCalibrationClass declares the same five
 * as extern InternalCall members with no managed bodies, so each call goes through the runtime to
 * the COM object. _IEpxCameraCalibrationEvents_SinkHelper is a hidden class for the component's
 * event source interface, and it carries one cookie field.
 */
using System;
using System.Runtime.InteropServices;

namespace EpxCameraCalibrationLib
{
    /// <summary>
    /// Hidden from type-library browsers and exposes no class interface of its own, so COM sees
    /// only the event interface it implements.
    /// </summary>
    [global::System.Runtime.InteropServices.TypeLibType(global::System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [global::System.Runtime.InteropServices.ClassInterface(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class _IEpxCameraCalibrationEvents_SinkHelper : _IEpxCameraCalibrationEvents
    {
        /// <summary>
        /// Starts at 0 in the constructor and holds the connection cookie used to identify this
        /// sink's event subscription.
        /// </summary>
        public int m_dwCookie;

        internal _IEpxCameraCalibrationEvents_SinkHelper() { m_dwCookie = 0; }
    }

    /// <summary>
    /// Because of ComImport, creating this class activates the COM object registered under this
    /// GUID. The source-interface string is a list of type names ended by a double null.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport]
    [global::System.Runtime.InteropServices.Guid("96C0539E-15FA-4508-BF2E-FDDC462410DE")]
    [global::System.Runtime.InteropServices.ClassInterface(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    [global::System.Runtime.InteropServices.ComSourceInterfaces("EpxCameraCalibrationLib._IEpxCameraCalibrationEvents\0\0")]
    [global::System.Runtime.InteropServices.TypeLibType(global::System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    public class EpxCameraCalibrationClass : IEpxCameraCalibration, EpxCameraCalibration, _IEpxCameraCalibrationEvents_Event
    {
        /// <summary>
        /// UnmanagedType.Struct on an object parameter marshals it as a VARIANT, so a managed array
        /// is passed as a SAFEARRAY. The In attribute means nothing is copied back after the call.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SetNeutralPatchValues([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object arrPatchValues);
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SetNeutralPatchReflectances([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object arrPatchReflectances);
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void CalibrateCamera();
        /// <summary>
        /// No PreserveSig is applied, so a failing HRESULT from the COM object surfaces as an
        /// exception instead of a return value.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern double GetExposureOverUnder();
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern double GetColorTemperatureDelta();
    }

    /// <summary>
    /// Because the interface is IUnknown-based, calls go through the vtable in declaration order.
    /// Reordering, adding or removing members would call the wrong native slots.
    /// </summary>
    [global::System.Runtime.InteropServices.Guid("06281F20-1520-4B79-A9A7-29C684026649")]
    [global::System.Runtime.InteropServices.TypeLibType(global::System.Runtime.InteropServices.TypeLibTypeFlags.FOleAutomation)]
    [global::System.Runtime.InteropServices.ComImport]
    [global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEpxCameraCalibration
    {
        /// <summary>
        /// The declarations must match the coclass members one for one, since the class implements
        /// this interface.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetNeutralPatchValues([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object arrPatchValues);
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetNeutralPatchReflectances([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object arrPatchReflectances);
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void CalibrateCamera();
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        double GetExposureOverUnder();
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        double GetColorTemperatureDelta();
    }
}
