/*
 * Declares a further COM dual interface that pairs setters and getters for two per-picture values,
 * each addressed by picture index.
 */
namespace TLXLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("E12FC74C-28DF-4855-BE5E-DE7E7F3FE826")]
    [ComImport]
    [TypeLibType((short) 0x1040)]
    public interface ISavePictures2
    {
        /// <summary>
        /// Setters and getters alternate in declaration order, which fixes their vtable slots, so
        /// that order must be kept when editing.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void PutPictureBnWEffect([In] int iIndex, [In] int iBnWEffect);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        void GetPictureBnWEffect([In] int iIndex, [In, Out] ref int piBnWEffect);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        void PutPictureSaturation([In] int iIndex, [In] int iSaturation);
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetPictureSaturation([In] int iIndex, [In, Out] ref int piSaturation);
    }
}
