/*
 * Declares a COM interface through which managed code reads and writes settings of an unmanaged
 * configuration component. It also asks the component to show its window, save, load, report
 * merchant information, create its config file and handle SSL settings. Each setting is a
 * get_/set_ method pair that shares one DispId. Every setting value travels as a BSTR, so any
 * number or flag crosses as text. Calls go straight to the COM object, which marshals strings and
 * shorts as the attributes set.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
namespace activeCharge {
/// <summary>
/// ComImport members are called by their slot order, so declarations must follow the COM
/// interface's order; inserting or reordering members would send calls to the wrong method.
/// </summary>
[ComImport, Guid("2B5B1B11-5586-4F9F-B838-41643A536061"), TypeLibType((short) 4304)]
public interface _PccConfig
{
    // Dispatch ID: 0x6803004D
    [DispId(0x6803004D)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return:MarshalAs(UnmanagedType.BStr)]
    [SpecialName]
    string get_CashierInactivityTimeout();
    /// <summary>
    /// The setter takes the value by ref with In and Out, so the component can rewrite it, and the
    /// caller's variable holds that text after the call.
    /// </summary>
    [DispId(0x6803004D)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    void set_CashierInactivityTimeout([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);

    
    // Dispatch ID: 0x6803004C
    [DispId(0x6803004C)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return:MarshalAs(UnmanagedType.BStr)]
    [SpecialName]
    string get_PreAuthViewListNumDays();
    [DispId(0x6803004C)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    void set_PreAuthViewListNumDays([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);

    
    // Dispatch ID: 0x6803003F
    [DispId(0x6803003F)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return:MarshalAs(UnmanagedType.BStr)]
    [SpecialName]
    string get_EnableTransTime();
    [DispId(0x6803003F)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    void set_EnableTransTime([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);

    
    // Dispatch ID: 0x6803003E
    [DispId(0x6803003E)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return:MarshalAs(UnmanagedType.BStr)]
    [SpecialName]
    string get_EnableTotTime();
    [DispId(0x6803003E)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    void set_EnableTotTime([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);

    
    // Dispatch ID: 0x6003004E
    [DispId(0x6003004E)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    bool Show([Optional, MarshalAs(UnmanagedType.I2), In, Out] ref short Modal);

    
    // Dispatch ID: 0x6003004F
    [DispId(0x6003004F)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    bool Save();

    
    // Dispatch ID: 0x60030050
    [DispId(0x60030050)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    bool Load();

    
    // Dispatch ID: 0x60030051
    [DispId(0x60030051)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetMerchantInfo();

    
    // Dispatch ID: 0x60030052
    [DispId(0x60030052)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void CreateConfigFile();

    
    // Dispatch ID: 0x60030054
    [DispId(0x60030054)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    bool SaveSSLSetting();

    
    // Dispatch ID: 0x60030055
    [DispId(0x60030055)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    bool LoadSSLSettings();

    
    // Dispatch ID: 0x68030000
    [DispId(0x68030000)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return:MarshalAs(UnmanagedType.BStr)]
    [SpecialName]
    string get_SettleReminder();
    /// <summary>
    /// Like the other setters, this one needs a variable rather than a literal, because the
    /// parameter is passed by ref.
    /// </summary>
    [DispId(0x68030000)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    void set_SettleReminder([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
}

}
