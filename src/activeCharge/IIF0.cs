/*
 * Declares a managed view of an existing COM dual interface, _PccNBSSetup, so the runtime can
 * route each call to the COM object that implements it; nothing here runs logic of its own.
 * Because the interface is dual, calls bind either by vtable slot, taken from the order of the
 * members, or by the DispId on each member, so both must keep matching the registered type
 * library. Strings travel as BSTRs and several results come back as VARIANTs surfaced as object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace activeCharge
{
	/// <summary>
	/// The Guid is the interface ID the runtime asks the COM object for, so changing it makes the
	/// cast from that object fail. FNonExtensible says the dispatch surface holds only these
	/// members, and FHidden keeps the interface out of type browsers.
	/// </summary>
	[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	[Guid("E11619D9-D40E-48A5-9274-519669446952")]
	[ComImport]
	public interface _PccNBSSetup
	{
		/// <summary>
		/// Member order here fixes the vtable slots, so inserting, removing or reordering members
		/// shifts every later call onto the wrong native function.
		/// </summary>
		[DispId(1610809366)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		bool Show([In][Out][Optional] ref short Modal);

		[DispId(1610809367)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		bool ShowAdvanced([In][Out][Optional] ref short Modal);

		[DispId(1610809368)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		bool ShowDebit([In][Out][Optional] ref short Modal);

		[DispId(1610809369)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		bool Save();

		[DispId(1610809370)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		bool Load();

		/// <summary>
		/// The Struct return is a VARIANT, so callers must inspect or cast the object at run time.
		/// The [In][Out] ref arguments may be rewritten by the callee, and the caller then sees the
		/// new values.
		/// </summary>
		[DispId(1610809371)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object SetTextBoxes([In][Out][MarshalAs(UnmanagedType.BStr)] ref string i_szAction, [In][Out] ref bool i_blnFirst);

		/// <summary>
		/// Only the first two arguments are required. The five Optional ones follow them because
		/// COM needs optional parameters to come last.
		/// </summary>
		[DispId(1610809372)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object SetTabs([In][Out] ref bool i_blnFirst, [In][Out][MarshalAs(UnmanagedType.BStr)] ref string i_szAction, [In][Out][Optional] ref bool i_blnReadingKBSwipe, [In][Out][Optional] ref short i_intTrack, [In][Out][Optional] ref bool i_blnStart, [In][Out][Optional] ref short i_intReaderType, [In][Out][Optional] ref bool i_blnClearInfo);

		[DispId(1610809373)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object SetFleetTextBoxes([In][Out][MarshalAs(UnmanagedType.BStr)] ref string i_szIssuer, [In][Out][MarshalAs(UnmanagedType.BStr)] ref string i_szCardNumber, [In][Out][MarshalAs(UnmanagedType.BStr)] ref string i_szAction, [In][Out][Optional][MarshalAs(UnmanagedType.BStr)] ref string i_szRestrictionCode, [In][Out][Optional][MarshalAs(UnmanagedType.BStr)] ref string i_szVehicleNumber);

		/// <summary>
		/// The first argument is a SAFEARRAY marshaled as System.Array and passed by reference, so
		/// the callee may replace the array the caller holds.
		/// </summary>
		[DispId(1610809374)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object BuildSettleRecords([In][Out] ref Array i_szMsg, [In][Out][MarshalAs(UnmanagedType.BStr)] ref string i_szFileName);

		[DispId(1610809375)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		bool RestoreStoreTransFile([In][Out][MarshalAs(UnmanagedType.BStr)] ref string i_szIndex);

		/// <summary>
		/// blnReprint is false when a C# caller omits it. That default is compiled into the calling
		/// code and is not supplied by the COM object.
		/// </summary>
		[DispId(1610809376)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object PrintReceipt([In][Out] ref short Add, [In][Out] ref short ReceiptNum, [In][Out][Optional][DefaultParameterValue(false)] ref bool blnReprint);

		[DispId(1610809377)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		bool IsFleetCard([In][Out][MarshalAs(UnmanagedType.BStr)] ref string i_szCard);

		[DispId(1610809378)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string ValidVGERInfo([In][Out][MarshalAs(UnmanagedType.BStr)] ref string i_szRestrictionCode, [In][Out][MarshalAs(UnmanagedType.BStr)] ref string i_szIDNumber, [In][Out][MarshalAs(UnmanagedType.BStr)] ref string i_szOdometer);

		[DispId(1610809379)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string ParseTransKey([In][Out][MarshalAs(UnmanagedType.BStr)] ref string i_szMsg);

		[DispId(1610809380)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string TrimProductDetailCode([In][Out][MarshalAs(UnmanagedType.BStr)] ref string i_szPCode);

		[DispId(1610809381)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string EncryptDriverPin([In][Out][MarshalAs(UnmanagedType.BStr)] ref string i_szPin, [In][Out][MarshalAs(UnmanagedType.BStr)] ref string i_szTransactionNum);

		[DispId(1610809382)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object ConvertVerbiage([In][Out][MarshalAs(UnmanagedType.BStr)] ref string i_szVerbiage);

		[DispId(1610809383)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object AdjustProductRecords();

		[DispId(1610809384)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		bool CheckDuplicate();

		[DispId(1610809385)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		bool ValidTransactionInfo();

		[DispId(1610809386)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		bool ValidDriverPIN([In][Out][MarshalAs(UnmanagedType.BStr)] ref string i_szPin);

		[DispId(1610809387)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		bool ValidNumericField([In][Out][MarshalAs(UnmanagedType.BStr)] ref string i_szField);
	}
}
