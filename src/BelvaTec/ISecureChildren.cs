/*
 * Declares a COM collection of SecureTcp objects that is indexed through Item and enumerable with
 * foreach.
 */
namespace BelvaTec
{
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Reflection;

    [ComImport, DefaultMember("Item"), TypeLibType(0x1040), Guid("FCCB2C09-8305-11D3-B327-00C04F79563A")]
    public interface ISecureChildren : IEnumerable
    {
        /// <summary>
        /// Index crosses as a VARIANT, so any value that marshals to one can be passed. Which kinds
        /// of index are accepted is decided by the COM object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0)][return: MarshalAs(UnmanagedType.Interface)]
        SecureTcp Item([MarshalAs(UnmanagedType.Struct)] object Index);
        [TypeLibFunc(1), DispId(-4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
    }
}
