using System;
using System.Runtime.InteropServices;

namespace EvvaRia
{
    /// <summary>
    /// Class definition for the CLR implementation of the low level event
    /// interface for output.
    ///</summary>
    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class IEKCOutputEventSink_SinkHelper: IEKCOutputEventSink
    {
        /// <summary>
        /// delegate object to be called for OutputStart event.
        ///</summary>
        public IEKCOutputEventSink_OutputStartEventHandler m_OutputStartDelegate;
        /// <summary>
        /// Delegate object to be called for OutputProgress event.
        ///</summary>
        public IEKCOutputEventSink_OutputProgressEventHandler m_OutputProgressDelegate;
        /// <summary>
        /// Delegate object to be called for OutputEnd event.
        ///</summary>
        public IEKCOutputEventSink_OutputEndEventHandler m_OutputEndDelegate;
        /// <summary>
        /// Cookie value for maintaining the connection point.
        ///</summary>
        public int m_dwCookie;

        /// <summary>
        /// Calls the delegate object of type
        /// IEKCOutputEventSink_OutputStartEventHandler if one has been assigned.
        ///</summary>
        public void OutputStart(uint a)
        {
            if (m_OutputStartDelegate != null) m_OutputStartDelegate(a);
        }

        /// <summary>
        /// Calls the delegate object of type
        /// IEKCOutputEventSink_OutputProgressEventHandler if one has been
        /// assigned.
        /// </summary>
        public void OutputProgress(uint a, uint b)
        {
            if (m_OutputProgressDelegate != null) m_OutputProgressDelegate(a, b);
        }

        /// <summary>
        /// Calls the delegate object of type
        /// IEKCOutputEventSink_OutputEndEventHandler if one has been assigned.
        /// </summary>
        public void OutputEnd(uint a)
        {
            if (m_OutputEndDelegate != null) m_OutputEndDelegate(a);
        }

        internal IEKCOutputEventSink_SinkHelper()
        {
            m_dwCookie = 0;
            m_OutputStartDelegate = null;
            m_OutputProgressDelegate = null;
            m_OutputEndDelegate = null;
        }
    }

    public enum COM_HOP_EVENT_NOTIFICATION_LEVEL : int
    {
        JOB_LEVEL = 0,
        JOB_AND_PAGE_LEVEL = 1,
        JOB_AND_COPY_LEVEL = 2,
        JOB_AND_INTERPAGE_LEVEL = 3,
    }

    public enum COM_ROTATION : int
    {
        NOT_ROTATED = 0,
        ROTATE_90 = 1,
        ROTATE_180 = 2,
        ROTATE_270 = 3,
    }

    public enum COM_UNITOFMEASURE : int
    {
        TALNORIO_INCHES = 0,
        TALNORIO_CENTIMETERS = 1,
        TALNORIO_PIXELS = 2,
    }

    public enum HOP_MEDIA_TYPE : int
    {
        DEFAULT_PROFILE = 0,
        PLAIN_PAPER_DEF = 1,
        GLOSSY_PAPER_DEF = 2,
        TRANS_DEF = 3,
        CMY_PAPER_8650 = 4,
        CMY_TRANS_8650 = 5,
        CMYK_PAPER_8650 = 6,
        CMYK_TRANS_8650 = 7,
        GLOSSY_PHOTO = 8,
        STICKER_PAPER = 9,
        UNKNOWN_MEDIA_TYPE = 10,
    }

    public enum HOP_PAPER_CUT_TYPE : int
    {
        HOP_NO_PAPER_CUT = 0,
        HOP_CUT_BEFORE_PRINTING = 1,
        HOP_CUT_AFTER_PRINTING = 2,
    }

    public enum HOP_PRINT_JOB_COMPLETION_STATUS : int
    {
        PRINT_JOB_SUCCEEDED = 0,
        PRINT_JOB_ABORTED = 1,
        PRINT_JOB_CANCELLED = 2,
        PRINT_JOB_RESET = 3,
        PRINT_JOB_EXPOSED = 4,
    }

    [ComImport, TypeLibType(((short)0x0100)), Guid("D52EF130-6F07-11D5-A5BC-0006297770B2"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDummy
    {
        void XXXX([In,ComAliasName("EvvaRia.OUTPUT_RENDERER_DEVICE_CHARACTERISTICS")] OUTPUT_RENDERER_DEVICE_CHARACTERISTICS x);
    }

    [ComImport, TypeLibType(((short)0x0100)), Guid("EF28B211-95D8-11D3-B21F-0004ACC6F9E7"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEKCActiveViewEdit
    {
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object getActiveView([In] int nResWidth, [In] int nResHeight);
    }

    [ComImport, TypeLibType(((short)0x0100)), Guid("84F1E063-9B41-11D3-8A3B-9D3E762A494A"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEKCCategoryCollection
    {
        [DispId(0x60010000)]
        int Count
        {get;}
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Item([In] int index);
    }

    [ComImport, Guid("D874FEB2-C9FD-11D3-BF90-0004AC962330"), TypeLibType(((short)0x1040))]
    public interface IEKCCategoryCollectionDisp : System.Collections.IEnumerable
    {
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(2)]
        object Item([In] int index);
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [DispId(-4)]
        new System.Collections.IEnumerator GetEnumerator();
    }
}
