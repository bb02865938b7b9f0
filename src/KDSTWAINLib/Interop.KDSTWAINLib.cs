/*
 * Declares the managed view of a COM component: two call interfaces, a creatable class that
 * implements them, and a dispatch-only event interface with matching delegates. Calls on
 * KDSi1220Class go straight to the COM object through runtime interop, with strings marshalled as
 * BSTRs. Events flow the other way. The COM object calls TaskStarted, TaskEnded, TaskError and
 * PageEnded on a _IKDSi1220Events_SinkHelper, which hands each call to the delegate stored in its
 * matching field.
 */
namespace KDSTWAINLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Receives the COM object's events through the _IKDSi1220Events dispatch interface. It is
    /// hidden from type-library browsers and gets no automatic class interface, so only the event
    /// interface is exposed to COM.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden), ClassInterface(ClassInterfaceType.None)]
    public sealed class _IKDSi1220Events_SinkHelper : _IKDSi1220Events
    {
        /// <summary>
        /// There is one delegate field per event, and a null field means that event is dropped
        /// without error. Because the fields are public, assigning one replaces any handler already
        /// stored rather than adding to it.
        /// </summary>
        public _IKDSi1220Events_TaskStartedEventHandler m_TaskStartedDelegate;
        public _IKDSi1220Events_TaskEndedEventHandler m_TaskEndedDelegate;
        public _IKDSi1220Events_TaskErrorEventHandler m_TaskErrorDelegate;
        public _IKDSi1220Events_PageEndedEventHandler m_PageEndedDelegate;
        /// <summary>
        /// Set to 0 by the constructor; none of the event methods read or change it.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Each event method checks its delegate for null first, so an event that arrives before a
        /// handler is assigned does nothing. Exceptions thrown by the delegate are not caught here.
        /// </summary>
        public void TaskStarted()
        {
            if (this.m_TaskStartedDelegate != null)
            {
                this.m_TaskStartedDelegate();
                return;
            }
        }

        public void TaskEnded()
        {
            if (this.m_TaskEndedDelegate != null)
            {
                this.m_TaskEndedDelegate();
                return;
            }
        }

        /// <summary>
        /// Passes the server's error code through unchanged; its meaning is defined by the server
        /// and is not checked here.
        /// </summary>
        public void TaskError(int a)
        {
            if (this.m_TaskErrorDelegate != null)
            {
                this.m_TaskErrorDelegate(a);
                return;
            }
        }

        /// <summary>
        /// The file name arrives as a BSTR, as the event interface declares, and is forwarded
        /// as-is, whether null or empty.
        /// </summary>
        public void PageEnded(string a)
        {
            if (this.m_PageEndedDelegate != null)
            {
                this.m_PageEndedDelegate(a);
                return;
            }
        }

        /// <summary>
        /// Internal, so only code in this assembly can create a sink. All delegates start null, so
        /// every event is ignored until a handler is set.
        /// </summary>
        internal _IKDSi1220Events_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_TaskStartedDelegate = null;
            this.m_TaskEndedDelegate = null;
            this.m_TaskErrorDelegate = null;
            this.m_PageEndedDelegate = null;
        }
    }

    /// <summary>
    /// TypeLibType 4160 is FDual plus FDispatchable, so the interface can be called through its
    /// vtable or through IDispatch using the DispIds below. Member order and DispIds must match the
    /// COM server's definition, or calls reach the wrong method.
    /// </summary>
    [ComImport, Guid("719A4AE3-D58F-4825-8121-C723BB0C2BCC"), TypeLibType(4160)]
    public interface IKDSi1220
    {
        /// <summary>
        /// Methods return void, so a failure HRESULT from the server surfaces as a COMException
        /// thrown by the interop layer rather than as a return value.
        /// </summary>
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void IsHealthy();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)]
        void InitializeDevice();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)]
        void CleanupDevice();
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void WarmUpDevice();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(5)]
        void CoolDownDevice();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(6)]
        void StartScanning();
        [DispId(7), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void StopScanning();
        /// <summary>
        /// The path crosses to COM as a BSTR; [In] means any changes the server makes to it are not
        /// copied back.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(8)]
        void SetWorkingFolder([In, MarshalAs(UnmanagedType.BStr)] string path);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(9)]
        void SetColorCameraSide(int side);
        [DispId(10), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetDocumentType(int dt);
        [DispId(11), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetMediaType(int mt);
        [DispId(12), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetPixelType(int pt);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(13)]
        void SetResolution(int rs);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(14)]
        void SetJpgQuality(int quality);
        [DispId(15), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void WarmupLamp();
        [DispId(0x10), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetAuthor([In, MarshalAs(UnmanagedType.BStr)] string author);
        /// <summary>
        /// The result comes back as a BSTR, and the marshaller converts it to a managed string.
        /// </summary>
        [DispId(0x11), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAuthor();
        [DispId(0x12), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetImageRotation(float rotation);
        [DispId(0x13), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetStreakFilter(int enabled);
        [DispId(20), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetStreakAggressiveness(int aggressiveness);
    }

    /// <summary>
    /// A second interface implemented by the same class, adding an extended initializer. Its
    /// DispIds restart at 1 because dispatch ids are scoped to each interface.
    /// </summary>
    [ComImport, Guid("35920F98-0E94-4394-93E4-BA5ECF72A31D"), TypeLibType(4160)]
    public interface IKDSi1220_2
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void InitializeDeviceEx([In, MarshalAs(UnmanagedType.BStr)] string KDSName, [In, MarshalAs(UnmanagedType.BStr)] string productFamily, [MarshalAs(UnmanagedType.BStr), In] string profilePath);
    }

    [ComImport, TypeLibType(2), Guid("FCBA1E2A-041D-4A28-B077-FBD77F3BD6B1"), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("KDSTWAINLib._IKDSi1220Events\0\0")]
    public partial class KDSi1220Class : IKDSi1220, KDSi1220, _IKDSi1220Events_Event, IKDSi1220_2
    {
        /// <summary>
        /// Every member is extern with a runtime-provided body, so each call is forwarded to the
        /// underlying COM object through the matching interface. TypeLibType 2 marks the class
        /// creatable, and ComSourceInterfaces names _IKDSi1220Events as the interface its events
        /// arrive on.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)]
        public virtual extern void IsHealthy();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)]
        public virtual extern void InitializeDevice();
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void CleanupDevice();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(4)]
        public virtual extern void WarmUpDevice();
        [DispId(5), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void CoolDownDevice();
        [DispId(6), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void StartScanning();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(7)]
        public virtual extern void StopScanning();
        [DispId(8), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetWorkingFolder([In, MarshalAs(UnmanagedType.BStr)] string path);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(9)]
        public virtual extern void SetColorCameraSide(int side);
        [DispId(10), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetDocumentType(int dt);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(11)]
        public virtual extern void SetMediaType(int mt);
        [DispId(12), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetPixelType(int pt);
        [DispId(13), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetResolution(int rs);
        [DispId(14), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetJpgQuality(int quality);
        [DispId(15), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void WarmupLamp();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x10)]
        public virtual extern void SetAuthor([In, MarshalAs(UnmanagedType.BStr)] string author);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x11), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern string GetAuthor();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x12)]
        public virtual extern void SetImageRotation(float rotation);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x13)]
        public virtual extern void SetStreakFilter(int enabled);
        [DispId(20), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetStreakAggressiveness(int aggressiveness);
        /// <summary>
        /// Implements the only member of IKDSi1220_2; all three strings go in as BSTRs, and nothing
        /// is copied back.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void InitializeDeviceEx([In, MarshalAs(UnmanagedType.BStr)] string KDSName, [In, MarshalAs(UnmanagedType.BStr)] string productFamily, [MarshalAs(UnmanagedType.BStr), In] string profilePath);
    }

    /// <summary>
    /// Dispatch-only through InterfaceIsIDispatch and FDispatchable, so the server raises events by
    /// IDispatch.Invoke with DispIds 1 to 4. Those ids, not names or member order, select the sink
    /// method.
    /// </summary>
    [ComImport, Guid("AB23DEF7-E3E8-4419-9A55-1D4C00554F5C"), TypeLibType(0x1000), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _IKDSi1220Events
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void TaskStarted();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)]
        void TaskEnded();
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void TaskError(int errCode);
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void PageEnded([In, MarshalAs(UnmanagedType.BStr)] string fileName);
    }

    /// <summary>
    /// ComVisible(false) keeps these delegate types out of the COM-exported type library. Each
    /// signature mirrors one event method, so the sink forwards its arguments directly.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IKDSi1220Events_PageEndedEventHandler([MarshalAs(UnmanagedType.BStr), In] string fileName);

    [ComVisible(false)]
    public delegate void _IKDSi1220Events_TaskEndedEventHandler();

    [ComVisible(false)]
    public delegate void _IKDSi1220Events_TaskErrorEventHandler(int errCode);

    [ComVisible(false)]
    public delegate void _IKDSi1220Events_TaskStartedEventHandler();
}
