/*
 * Declares managed views of two native COM interfaces so .NET code can call a native product
 * object and a rendition object through the runtime's COM interop. IEKCProdRenditionDisp is a
 * dual, dispatchable interface, so its DispIds identify members for late-bound callers.
 * IEKCProduct derives straight from IUnknown, so a managed call reaches the native method by
 * vtable slot in declaration order, and its DispIds do not pick the target. Every member is
 * InternalCall with no body: the runtime wrapper forwards each call, turns a failing HRESULT into
 * an exception, and marshals strings as BSTRs and VARIANT results as objects. CreateRendition
 * hands back a bare IUnknown object, and using it as one of these interfaces needs a cast, which
 * the runtime performs through QueryInterface.
 */
namespace EvvaRia
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// IEKCProdRenditionDisp
    /// </summary>
    [System.Runtime.InteropServices.Guid("8F45905E-C9FC-11D3-BF90-0004AC962330")]
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface IEKCProdRenditionDisp
    {
        /// <summary>
        /// ControlName
        /// </summary>
        [System.Runtime.InteropServices.DispId(0)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string ControlName();

        /// <summary>
        /// SetImageInHoleById
        /// </summary>
        /// <param name="pUnk">[in] object pUnk</param>
        /// <param name="dwImageHoleId">[in] int dwImageHoleId</param>
        [System.Runtime.InteropServices.DispId(1)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetImageInHoleById([In] [MarshalAs(UnmanagedType.IUnknown)] 
            object pUnk, 
            [In] int dwImageHoleId);

        /// <summary>
        /// SetTextInHoleById
        /// </summary>
        /// <param name="Text">[in] string Text</param>
        /// <param name="dwTextHoleId">[in] int dwTextHoleId</param>
        [System.Runtime.InteropServices.DispId(2)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetTextInHoleById([In] [MarshalAs(UnmanagedType.BStr)] 
            string Text, 
            [In] int dwTextHoleId);

        /// <summary>
        /// SetImageInHoleByName
        /// </summary>
        /// <param name="pUnk">[in] object pUnk</param>
        /// <param name="HoleName">[in] string HoleName</param>
        [System.Runtime.InteropServices.DispId(3)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetImageInHoleByName([In] [MarshalAs(UnmanagedType.IUnknown)] 
            object pUnk, 
            [In] [MarshalAs(UnmanagedType.BStr)] 
            string HoleName);

        /// <summary>
        /// SetTextInHoleByName
        /// </summary>
        /// <param name="Text">[in] string Text</param>
        /// <param name="HoleName">[in] string HoleName</param>
        [System.Runtime.InteropServices.DispId(4)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetTextInHoleByName([In] [MarshalAs(UnmanagedType.BStr)] 
            string Text, 
            [In] [MarshalAs(UnmanagedType.BStr)] 
            string HoleName);

        /// <summary>
        /// EndTheProduct
        /// </summary>
        [System.Runtime.InteropServices.DispId(6)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int EndTheProduct();

        /// <summary>
        /// GetImageHoleXOrigin
        /// </summary>
        /// <param name="nImageHoleId">[in] int nImageHoleId</param>
        [System.Runtime.InteropServices.DispId(9)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        float GetImageHoleXOrigin([In] int nImageHoleId);

        /// <summary>
        /// GetImageHoleYOrigin
        /// </summary>
        /// <param name="nImageHoleId">[in] int nImageHoleId</param>
        [System.Runtime.InteropServices.DispId(10)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        float GetImageHoleYOrigin([In] int nImageHoleId);

        /// <summary>
        /// GetImageHoleWidth
        /// </summary>
        /// <param name="nImageHoleId">[in] int nImageHoleId</param>
        [System.Runtime.InteropServices.DispId(11)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        float GetImageHoleWidth([In] int nImageHoleId);

        /// <summary>
        /// GetImageHoleHeight
        /// </summary>
        /// <param name="nImageHoleId">[in] int nImageHoleId</param>
        [System.Runtime.InteropServices.DispId(12)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        float GetImageHoleHeight([In] int nImageHoleId);

        /// <summary>
        /// SetToOriginalTALNORIOClassId
        /// </summary>
        [System.Runtime.InteropServices.DispId(32)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetToOriginalTALNORIOClassId();

        /// <summary>
        /// SetToOriginalHostName
        /// </summary>
        [System.Runtime.InteropServices.DispId(33)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetToOriginalHostName();

        /// <summary>
        /// SetToOriginalExportPath
        /// </summary>
        [System.Runtime.InteropServices.DispId(34)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetToOriginalExportPath();

        /// <summary>
        /// GetNumImagesInHole
        /// </summary>
        /// <param name="nImageHoleId">[in] int nImageHoleId</param>
        [System.Runtime.InteropServices.DispId(42)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int GetNumImagesInHole([In] int nImageHoleId);

        /// <summary>
        /// GetAllImageHoles
        /// </summary>
        /// <returns>VARIANT</returns>
        [System.Runtime.InteropServices.DispId(43)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object GetAllImageHoles();

        /// <summary>
        /// GetAllTextHoles
        /// </summary>
        /// <returns>VARIANT</returns>
        [System.Runtime.InteropServices.DispId(44)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object GetAllTextHoles();

        /// <summary>
        /// AddQuantTableViaFile
        /// </summary>
        /// <param name="tableNo">[in] short tableNo</param>
        /// <param name="FileName">[in] string FileName</param>
        [System.Runtime.InteropServices.DispId(55)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AddQuantTableViaFile([In] short tableNo, [In] [MarshalAs(UnmanagedType.BStr)] 
            string FileName);

        /// <summary>
        /// AddQuantTableViaMemory
        /// </summary>
        /// <param name="tableNo">[in] short tableNo</param>
        /// <param name="QuantSafeArray">[in] object QuantSafeArray</param>
        /// <param name="quality">[in] short quality</param>
        /// <param name="bForceBaseline">[in] boolean bForceBaseline</param>
        [System.Runtime.InteropServices.DispId(56)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AddQuantTableViaMemory(
            [In] short tableNo, [In] [MarshalAs(UnmanagedType.Struct)] 
            object QuantSafeArray, 
            [In] short quality, 
            [In] bool bForceBaseline);

        /// <summary>
        /// GetImageName
        /// </summary>
        /// <param name="nImageId">[in] int nImageId</param>
        [System.Runtime.InteropServices.DispId(62)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string GetImageName([In] int nImageId);

        /// <summary>
        /// GetAllImageNames
        /// </summary>
        /// <returns>VARIANT</returns>
        [System.Runtime.InteropServices.DispId(63)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object GetAllImageNames();

        /// <summary>
        /// GetImageId
        /// </summary>
        /// <param name="Name">[in] string Name</param>
        [System.Runtime.InteropServices.DispId(64)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int GetImageId([In] [MarshalAs(UnmanagedType.BStr)] 
            string Name);

        /// <summary>
        /// QueueFulfill
        /// </summary>
        /// <param name="pUnk">[in] object pUnk</param>
        /// <param name="refiid">[in] string refiid</param>
        /// <param name="OrderId">[in] string OrderId</param>
        [System.Runtime.InteropServices.DispId(65)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void QueueFulfill([In] [MarshalAs(UnmanagedType.IUnknown)] 
            object pUnk, 
            [In] [MarshalAs(UnmanagedType.BStr)] 
            string refiid, 
            [In] [MarshalAs(UnmanagedType.BStr)] 
            string OrderId);

        /// <summary>
        /// CompleteFulfill
        /// </summary>
        [System.Runtime.InteropServices.DispId(66)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void CompleteFulfill();

        /// <summary>
        /// PersistRenditionToStream
        /// </summary>
        /// <param name="bIncludeClsid">[in] boolean bIncludeClsid</param>
        /// <param name="bCloneAnyImgChains">[in] boolean bCloneAnyImgChains</param>
        /// <returns>IStream*</returns>
        [System.Runtime.InteropServices.DispId(67)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        IStream PersistRenditionToStream([In] bool bIncludeClsid, [In] bool bCloneAnyImgChains);

        /// <summary>
        /// GetImageInHoleById
        /// </summary>
        /// <param name="dwImageHoleId">[in] int dwImageHoleId</param>
        [System.Runtime.InteropServices.DispId(68)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object GetImageInHoleById([In] int dwImageHoleId);

        /// <summary>
        /// GetTextInHoleById
        /// </summary>
        /// <param name="dwTextHoleId">[in] int dwTextHoleId</param>
        [System.Runtime.InteropServices.DispId(69)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string GetTextInHoleById([In] int dwTextHoleId);

        /// <summary>
        /// GetImageInHoleByName
        /// </summary>
        /// <param name="HoleName">[in] string HoleName</param>
        [System.Runtime.InteropServices.DispId(70)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object GetImageInHoleByName([In] [MarshalAs(UnmanagedType.BStr)] 
            string HoleName);

        /// <summary>
        /// GetTextInHoleByName
        /// </summary>
        /// <param name="HoleName">[in] string HoleName</param>
        [System.Runtime.InteropServices.DispId(71)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string GetTextInHoleByName([In] [MarshalAs(UnmanagedType.BStr)] 
            string HoleName);

        /// <summary>
        /// InitTemplateFromFile
        /// </summary>
        /// <param name="sFullPath">[in] string sFullPath</param>
        [System.Runtime.InteropServices.DispId(77)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void InitTemplateFromFile([In] [MarshalAs(UnmanagedType.BStr)] 
            string sFullPath);

        /// <summary>
        /// GetTemplateFilePath
        /// </summary>
        [System.Runtime.InteropServices.DispId(78)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string GetTemplateFilePath();

        /// <summary>
        /// GetTextHoleXOrigin
        /// </summary>
        /// <param name="nTextHoleId">[in] int nTextHoleId</param>
        [System.Runtime.InteropServices.DispId(80)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        float GetTextHoleXOrigin([In] int nTextHoleId);

        /// <summary>
        /// GetTextHoleYOrigin
        /// </summary>
        /// <param name="nTextHoleId">[in] int nTextHoleId</param>
        [System.Runtime.InteropServices.DispId(81)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        float GetTextHoleYOrigin([In] int nTextHoleId);

        /// <summary>
        /// GetTextHoleWidth
        /// </summary>
        /// <param name="nTextHoleId">[in] int nTextHoleId</param>
        [System.Runtime.InteropServices.DispId(82)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        float GetTextHoleWidth([In] int nTextHoleId);

        /// <summary>
        /// GetTextHoleHeight
        /// </summary>
        /// <param name="nTextHoleId">[in] int nTextHoleId</param>
        [System.Runtime.InteropServices.DispId(83)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        float GetTextHoleHeight([In] int nTextHoleId);

        /// <summary>
        /// GetTextHoleName
        /// </summary>
        /// <param name="nTextHoleId">[in] int nTextHoleId</param>
        [System.Runtime.InteropServices.DispId(84)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string GetTextHoleName([In] int nTextHoleId);

        /// <summary>
        /// GetAllTextHoleNames
        /// </summary>
        /// <returns>VARIANT</returns>
        [System.Runtime.InteropServices.DispId(85)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object GetAllTextHoleNames();

        /// <summary>
        /// GetTextHoleFgRed
        /// </summary>
        /// <param name="nTextHoleId">[in] int nTextHoleId</param>
        [System.Runtime.InteropServices.DispId(86)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int GetTextHoleFgRed([In] int nTextHoleId);

        /// <summary>
        /// GetTextHoleFgBlue
        /// </summary>
        /// <param name="nTextHoleId">[in] int nTextHoleId</param>
        [System.Runtime.InteropServices.DispId(87)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int GetTextHoleFgBlue([In] int nTextHoleId);

        /// <summary>
        /// GetTextHoleFgGreen
        /// </summary>
        /// <param name="nTextHoleId">[in] int nTextHoleId</param>
        [System.Runtime.InteropServices.DispId(88)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int GetTextHoleFgGreen([In] int nTextHoleId);

        /// <summary>
        /// GetTextHoleBgRed
        /// </summary>
        /// <param name="nTextHoleId">[in] int nTextHoleId</param>
        [System.Runtime.InteropServices.DispId(89)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int GetTextHoleBgRed([In] int nTextHoleId);

        /// <summary>
        /// GetTextHoleBgBlue
        /// </summary>
        /// <param name="nTextHoleId">[in] int nTextHoleId</param>
        [System.Runtime.InteropServices.DispId(90)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int GetTextHoleBgBlue([In] int nTextHoleId);

        /// <summary>
        /// GetTextHoleBgGreen
        /// </summary>
        /// <param name="nTextHoleId">[in] int nTextHoleId</param>
        [System.Runtime.InteropServices.DispId(91)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int GetTextHoleBgGreen([In] int nTextHoleId);

        /// <summary>
        /// GetTextHoleFontName
        /// </summary>
        /// <param name="nTextHoleId">[in] int nTextHoleId</param>
        [System.Runtime.InteropServices.DispId(92)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string GetTextHoleFontName([In] int nTextHoleId);

        /// <summary>
        /// GetTextHoleJustification
        /// </summary>
        /// <param name="nTextHoleId">[in] int nTextHoleId</param>
        [System.Runtime.InteropServices.DispId(93)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        float GetTextHoleJustification([In] int nTextHoleId);

        /// <summary>
        /// GetTextItalic
        /// </summary>
        /// <param name="nTextHoleId">[in] int nTextHoleId</param>
        [System.Runtime.InteropServices.DispId(94)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool GetTextItalic([In] int nTextHoleId);

        /// <summary>
        /// GetTextBold
        /// </summary>
        /// <param name="nTextHoleId">[in] int nTextHoleId</param>
        [System.Runtime.InteropServices.DispId(95)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool GetTextBold([In] int nTextHoleId);

        /// <summary>
        /// GetTextUnderline
        /// </summary>
        /// <param name="nTextHoleId">[in] int nTextHoleId</param>
        [System.Runtime.InteropServices.DispId(96)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool GetTextUnderline([In] int nTextHoleId);

        /// <summary>
        /// GetTextOrientation
        /// </summary>
        /// <param name="nTextHoleId">[in] int nTextHoleId</param>
        [System.Runtime.InteropServices.DispId(97)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        ImxOrientation GetTextOrientation([In] int nTextHoleId);

        /// <summary>
        /// GetCurrentText
        /// </summary>
        /// <param name="nTextHoleId">[in] int nTextHoleId</param>
        [System.Runtime.InteropServices.DispId(98)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string GetCurrentText([In] int nTextHoleId);

        /// <summary>
        /// GetTextHoleId
        /// </summary>
        /// <param name="Name">[in] string Name</param>
        [System.Runtime.InteropServices.DispId(99)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int GetTextHoleId([In] [MarshalAs(UnmanagedType.BStr)] 
            string Name);

        /// <summary>
        /// Fulfill
        /// </summary>
        /// <param name="pUnk">[in] object pUnk</param>
        /// <param name="refiid">[in] string refiid</param>
        /// <param name="OrderId">[in] string OrderId</param>
        [System.Runtime.InteropServices.DispId(100)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Fulfill([In] [MarshalAs(UnmanagedType.IUnknown)] 
            object pUnk, 
            [In] [MarshalAs(UnmanagedType.BStr)] 
            string refiid, 
            [In] [MarshalAs(UnmanagedType.BStr)] 
            string OrderId);

        /// <summary>
        /// Cancel
        /// </summary>
        [System.Runtime.InteropServices.DispId(101)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Cancel();
    }

    /// <summary>
    /// IEKCProduct
    /// </summary>
    [System.Runtime.InteropServices.Guid("378004E0-C585-11D1-801E-006008AEC83C")]
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FOleAutomation)]
    public interface IEKCProduct
    {
        /// <summary>
        /// CreateRendition
        /// </summary>
        [return: MarshalAs(UnmanagedType.IUnknown)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object CreateRendition();

        /// <summary>
        /// GetAllImageHoles
        /// </summary>
        /// <returns>VARIANT</returns>
        [return: MarshalAs(UnmanagedType.Struct)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object GetAllImageHoles();

        /// <summary>
        /// GetAllTextHoles
        /// </summary>
        /// <returns>VARIANT</returns>
        [return: MarshalAs(UnmanagedType.Struct)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object GetAllTextHoles();

        /// <summary>
        /// NumImageHoles
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610678275)]
        int NumImageHoles
        {
            // The only accessor is a getter, so this property takes one vtable slot, placed after
            // GetAllTextHoles. The runtime calls it as an HRESULT-returning method with the int
            // written through a retval pointer, and a failing HRESULT surfaces as an exception
            // rather than as a count. Adding a setter here would insert a slot and shift every
            // later member.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// NumTextHoles
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610678276)]
        int NumTextHoles
        {
            // Mirrors NumImageHoles for text holes and sits in the next slot. Because the
            // interface is IUnknown-based, the DispId above does not select this getter for an
            // early-bound call; only declaration order does. Both counts are int, so moving this
            // property above NumImageHoles would swap the two values without any error.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// GetImageHoleXOrigin
        /// </summary>
        /// <param name="nImageHoleId">[in] int nImageHoleId</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        float GetImageHoleXOrigin([In] int nImageHoleId);

        /// <summary>
        /// GetImageHoleYOrigin
        /// </summary>
        /// <param name="nImageHoleId">[in] int nImageHoleId</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        float GetImageHoleYOrigin([In] int nImageHoleId);

        /// <summary>
        /// GetImageHoleWidth
        /// </summary>
        /// <param name="nImageHoleId">[in] int nImageHoleId</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        float GetImageHoleWidth([In] int nImageHoleId);

        /// <summary>
        /// GetImageHoleHeight
        /// </summary>
        /// <param name="nImageHoleId">[in] int nImageHoleId</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        float GetImageHoleHeight([In] int nImageHoleId);

        /// <summary>
        /// OverSpray
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610678281)]
        bool OverSpray
        {
            // Returned as a bool. For COM interface members, the default marshaling reads a
            // two-byte VARIANT_BOOL, where zero becomes false and any nonzero value, such as -1,
            // becomes true. A different MarshalAs on this getter would change the width the
            // runtime expects and misread the value.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// MediaId
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610678282)]
        int MediaId
        {
            // Read as a plain 32-bit int copied from the retval slot with no conversion. Several
            // int and float getters follow, so slot order rather than names keeps each read
            // matched to its native method.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// DefaultCropBoxRatio
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610678283)]
        float DefaultCropBoxRatio
        {
            // Returned as a 32-bit float. The neighbouring getters also return float, so a slot
            // shift among them would raise no error: a caller would simply receive, for example,
            // OutputResolution's value here. Keep the accessor order exactly as it is when
            // editing.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// OutputResolution
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610678284)]
        float OutputResolution
        {
            // Each read crosses into the native object, so a loop that reads this property
            // repeatedly pays one interop call per read. Caching the value in a local gives the
            // same result only while nothing else changes the product in between.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// NumImages
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610678285)]
        int NumImages
        {
            // Differs from GetNumImagesInHole at the end of this interface: this getter takes no
            // hole id, so it reports one figure for the whole product, while GetNumImagesInHole is
            // asked per hole. These declarations do not tie the two together, so don't assume the
            // per-hole results add up to this number.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// PageWidth
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610678286)]
        float PageWidth
        {
            // Float getter paired with PageHeight in the next slot. Both return the same type, so
            // swapping their declaration order would compile and run while transposing width and
            // height.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// PageHeight
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610678287)]
        float PageHeight
        {
            // Second of the page-size pair. Like every member here, it has no PreserveSig, so the
            // managed signature hides the HRESULT and the float comes from the native out
            // parameter. Any failure is thrown before a value is returned.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// OutputType
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610678288)]
        string OutputType
        {
            // The return is marshalled as a BSTR: the marshaller copies the BSTR allocated by the
            // native getter into a new managed string and then frees the BSTR, so the caller owns
            // only the managed copy. A null BSTR comes back as null, so callers comparing this
            // value should allow for null.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// ExportType
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610678289)]
        string ExportType
        {
            // Read-only string, like OutputType. The order of the attributes inside the accessor
            // makes no difference. What interop depends on is that this getter keeps its position
            // between OutputType and ExportPath in the declaration sequence.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// ExportPath
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610678290)]
        string ExportPath
        {
            // First of ExportPath's two accessors. The getter must stay before the setter because
            // each accessor takes its own vtable slot in the order written; swapping them would
            // send reads to the write slot. Each read returns a fresh managed copy of the path.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // The value is passed in as a BSTR that the marshaller builds for the call and
            // releases when the call returns, so the native side cannot keep that buffer
            // afterwards. Passing null sends a null BSTR. SetToOriginalExportPath, declared
            // further down, is a separate parameterless call on the same object.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// TALNORIOClassId
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610678292)]
        string TALNORIOClassId
        {
            // Same get-then-set layout as ExportPath: two slots, getter first. Each read arrives
            // as a newly allocated managed string, so comparing two reads needs string equality,
            // not reference equality.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // Sends a BSTR copy of the managed string to the native object; the managed string
            // itself is never shared with native code. SetToOriginalTALNORIOClassId, declared
            // later here and also on IEKCProdRenditionDisp, is a separate parameterless method and
            // takes no value.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// PrinterType
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610678294)]
        string PrinterType
        {
            // Read-only string getter with no setter, so unlike HostName right after it this
            // property fills one slot. Turning it into a get/set pair would push HostName's getter
            // down one slot and break every later call.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// HostName
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610678295)]
        string HostName
        {
            // Getter of the third writable string property. As with the other BSTR getters, a
            // failing HRESULT throws, so a native failure shows up as an exception, not as an
            // empty or null result.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // Marshalled the same way as the ExportPath setter: an [In] BSTR allocated for the
            // call and freed after it. The [param: In] target applies the attribute to the
            // setter's implicit value parameter, which is how C# lets a property setter carry
            // parameter marshaling attributes.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// SortValue
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610678297)]
        int SortValue
        {
            // Read-only int returned through the retval slot with no conversion. It sits between
            // HostName's setter and PadSize, and that position, not its DispId, decides which
            // native method answers this read.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// PadSize
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610678298)]
        int PadSize
        {
            // Another plain int getter. It shares a type with SortValue just above, so a
            // misordered declaration would not fail; it would silently return the other value.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// MirrorFlag
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610678299)]
        bool MirrorFlag
        {
            // The only bool property with a setter, so it spans two slots with the getter first.
            // The getter converts the native VARIANT_BOOL to bool, treating any nonzero value as
            // true.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The bool is passed with the default COM marshaling as a VARIANT_BOOL, so true goes
            // across as -1 and false as 0. [param: In] marks the implicit value parameter as
            // input-only.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }

        /// <summary>
        /// LaminateFlag
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610678301)]
        bool LaminateFlag
        {
            // Read-only bool in one slot, using the same VARIANT_BOOL conversion as OverSpray and
            // the MirrorFlag getter.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// MediaType
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610678302)]
        HOP_MEDIA_TYPE MediaType
        {
            // Returns HOP_MEDIA_TYPE with no MarshalAs, so the marshaller reads whatever the
            // native getter writes into its retval slot using that type's default marshaling. Its
            // managed definition must match the native size, or reads here will be misinterpreted.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// MediaSize
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610678303)]
        MEDIA_SIZE MediaSize
        {
            // Returns MEDIA_SIZE through the retval slot with no MarshalAs on the return, so the
            // default marshaling for that type applies. Changing MEDIA_SIZE's managed definition
            // changes how the returned bytes are read.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// SetToOriginalTALNORIOClassId
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetToOriginalTALNORIOClassId();

        /// <summary>
        /// SetToOriginalHostName
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetToOriginalHostName();

        /// <summary>
        /// SetToOriginalExportPath
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetToOriginalExportPath();

        /// <summary>
        /// Name
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610678307)]
        string Name
        {
            // Read-only BSTR string declared after the three SetToOriginal methods. Those methods
            // are ordinary vtable slots in this interface too, so their place before Name is part
            // of the slot sequence this property relies on.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Id
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610678308)]
        string Id
        {
            // Returned as a string, not an int. It is therefore a different kind of value from the
            // int ids used by GetImageId, GetTextHoleId and the other hole methods on
            // IEKCProdRenditionDisp.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// BMPPath
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610678309)]
        string BMPPath
        {
            // Read-only path string, returned as a managed copy of a native BSTR. Nothing in the
            // call checks that the path exists, so code that opens it should be ready for the file
            // to be missing.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// LargeBMPPath
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610678310)]
        string LargeBMPPath
        {
            // A separate getter from BMPPath, in the next slot. Both return string, so if their
            // order changed, the two paths would be swapped without any error.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// InterleaveDirection
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610678311)]
        ImxInterleaveDirection InterleaveDirection
        {
            // Returns ImxInterleaveDirection with no MarshalAs, so the retval value is read with
            // that type's default marshaling. The managed type's underlying size must match what
            // the native getter writes.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// LenticularResolution
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610678312)]
        float LenticularResolution
        {
            // Float getter followed by LenticularPitch, another float, so these two also rely on
            // declaration order to avoid silently swapped values.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// LenticularPitch
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610678313)]
        float LenticularPitch
        {
            // Last property before GetNumImagesInHole, which is the final slot. Inserting a new
            // member here instead of after that method would move GetNumImagesInHole to a
            // different slot and misroute its calls.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// GetNumImagesInHole
        /// </summary>
        /// <param name="nImageHoleId">[in] int nImageHoleId</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int GetNumImagesInHole([In] int nImageHoleId);
    }
}
