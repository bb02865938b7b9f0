/*
 * Declares the IUnknown-based COM interface behind the creator class; its single method, Ping,
 * takes no arguments and returns nothing, and calls pass to the COM object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EpxMovieCreatorLib {
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [TypeLibType(TypeLibTypeFlags.FOleAutomation)]
  [Guid("7C2EEFA5-ABC3-4A0A-9B6B-1699CACD424F")]
  [ComImport]
  public interface IEpxMovieCreator {
    [MethodImpl(MethodImplOptions.InternalCall)]
    void Ping();
  }
}
