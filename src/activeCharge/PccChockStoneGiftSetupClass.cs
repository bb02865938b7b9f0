/*
 * Wraps a creatable COM setup class with Load and Save, each returning bool, and with two display
 * methods. All four members are extern stubs forwarded to the COM object.
 */
namespace activeCharge
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("D6FC1AA7-25AB-41E3-90F6-1B9ECAC1A0B1")]
    public class PccChockStoneGiftSetupClass : _PccChockStoneGiftSetup, PccChockStoneGiftSetup
    {
        [DispId(0x60030012), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool Load();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030013)]
        public virtual extern bool Save();
        /// <summary>
        /// Modal defaults to 0 when omitted, and blnWizard defaults to false through
        /// DefaultParameterValue. Both are by-reference parameters that the COM side may write
        /// back.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030014)]
        public virtual extern bool Show([In, Out, Optional] ref short Modal, [In, Out, DefaultParameterValue(false), Optional] ref bool blnWizard);
        /// <summary>
        /// ShowAdvanced takes only the optional Modal flag. If it is omitted, the value is 0, the
        /// same default as in Show.
        /// </summary>
        [DispId(0x60030015), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool ShowAdvanced([In, Out, Optional] ref short Modal);
    }
}
