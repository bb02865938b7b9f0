/*
 * Wraps a COM object so managed code can create it, call its Ping method and subscribe to its
 * events; the runtime creates the object through COM rather than running managed code.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EpxMovieCreatorLib {
  [ClassInterface(ClassInterfaceType.None)]
  [Guid("903FBC8A-4D65-4196-8A6A-CC59ABB1C319")]
  [ComSourceInterfaces("Velneto.RetailPlatform.RpMovieCreator.IRpMovieCreatorEvents\0\0")]
  [TypeLibType(TypeLibTypeFlags.FCanCreate)]
  [ComImport]
  public class EpxMovieCreatorClass : IEpxMovieCreator, EpxMovieCreator, IRpMovieCreatorEvents_Event {
    // Methods
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void Ping();
  }
}
