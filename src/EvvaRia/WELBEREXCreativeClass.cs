/*
 * Wraps a COM class so that new activates the CLSID in the Guid attribute and each extern member
 * forwards to that COM object. The rendition and hole methods are public and are also implemented
 * explicitly for IEKCCreative. Every property needs a cast to IEKCCreative.
 */
namespace EvvaRia {
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.Versioning;

    /// <summary>
    /// The imported type from the COM component containing the class
    /// </summary>
    [ComImport]
    [Guid("37B13D5F-86C5-11D1-A007-00609753E52B")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class WELBEREXCreativeClass : IEKCCreativeDisp, WELBEREXCreative, IEKCCreative, IEKCTemplateControl {
        
        // Methods
        [return: MarshalAs(UnmanagedType.IUnknown)]
        [DispId(1)]
        public extern virtual object CreateRendition();
        /// <summary>
        /// Both hole queries return a VARIANT surfaced as object, which callers must cast
        /// themselves.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(2)]
        public extern virtual object GetAllImageHoles();
        [DispId(3)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public extern virtual object GetAllTextHoles();
        /// <summary>
        /// CreateRendition yields a bare IUnknown as object, so its concrete interface must be
        /// obtained by casting.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IUnknown)]
        extern object IEKCCreative.CreateRendition();
        [return: MarshalAs(UnmanagedType.Struct)]
        extern object IEKCCreative.GetAllImageHoles();
        [return: MarshalAs(UnmanagedType.Struct)]
        extern object IEKCCreative.GetAllTextHoles();
        /// <summary>
        /// The path crosses as a BSTR; unlike the methods above, these two template methods carry
        /// no DispId.
        /// </summary>
        public extern virtual void InitTemplateFromFile([In] [MarshalAs(UnmanagedType.BStr)] string sFullPath);
        [return: MarshalAs(UnmanagedType.BStr)]
        public extern virtual string GetTemplateFilePath();
        
        // Properties
        extern string IEKCCreative.Name {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        extern string IEKCCreative.Id {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        extern int IEKCCreative.priority {
            get;
        }
        extern string IEKCCreative.BMPPath {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        extern string IEKCCreative.Type {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        extern int IEKCCreative.NumImageHoles {
            get;
        }
        extern int IEKCCreative.NumTextHoles {
            get;
        }
    }
}
