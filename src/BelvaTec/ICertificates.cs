/*
 * Declares a COM collection of certificates that can be counted, indexed through Item and walked
 * with foreach.
 */
namespace BelvaTec
{
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Reflection;

    [ComImport, DefaultMember("Item"), Guid("93d50101-c927-11d3-912c-00105a17b608"), TypeLibType(0x1050)]
    public interface ICertificates : IEnumerable
    {
        [DispId(1)]
        int Count
        {
            [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        /// <summary>
        /// DispId 0 makes Item the default member, matching DefaultMember("Item"). In C# it stays
        /// an ordinary method call, such as Item(i).
        /// </summary>
        [DispId(0), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.Interface)]
        Certificate Item(int Index);
        /// <summary>
        /// DispId -4 marks the COM enumerator. The custom marshaler wraps the returned IEnumVARIANT
        /// as an IEnumerator so that foreach works.
        /// </summary>
        [TypeLibFunc(1), DispId(-4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
    }
}
