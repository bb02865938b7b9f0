/*
 * Declares the two dispatch interfaces through which managed code talks to a COM EFT component:
 * one holds commands the host calls, and the other holds callbacks that carry results, display
 * text, print lines and data requests back to the host. Both bind by DispId through IDispatch
 * rather than by vtable slot. Every member's DispId, parameter order and types must therefore
 * match the component's type library exactly, while member names can change freely. The interface
 * GUIDs identify which interface is requested from the component.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace PosEftLib
{
	/// <summary>
	/// Command interface; FHidden keeps it out of type-library browsers. Each member returns an int
	/// that nothing here interprets, so callers must check it themselves.
	/// </summary>
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("25C396E4-1926-11D2-B287-000000000000")]
	public interface _SoldeDexEftMethods
	{
		/// <summary>
		/// Takes no arguments, so no transaction details travel with this call.
		/// </summary>
		[DispId(33)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int StartTransaction();
		[DispId(34)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int StartLogon();
		/// <summary>
		/// ServiceType is passed through unchanged as a plain int; nothing here restricts its
		/// range.
		/// </summary>
		[DispId(35)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int StartSettlement(int ServiceType);
		[DispId(36)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int ReadCard();
		[DispId(37)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int StatusEnquiry();
		[DispId(38)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int CancelTransaction();
		[DispId(39)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int KillTenderApp();
		[DispId(40)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int TransactionComplete();
		[DispId(41)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int PldTransComplete();
		/// <summary>
		/// Its two ints have the same shape as ConfirmActionEvent's ActionType and Result.
		/// </summary>
		[DispId(42)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int SendActionResponse(int lActionType, int lResult);
		[DispId(51)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int ManualEntry();
		/// <summary>
		/// Parallels GetDataEvent's DataType, Result and output string; lpszOutputData is
		/// marshalled as a BSTR.
		/// </summary>
		[DispId(52)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int SendGetDataResponse(int lDataType, int lResult, [MarshalAs(UnmanagedType.BStr)] string lpszOutputData);
		[DispId(54)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int LastTxStatus();
		[DispId(58)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int ReprintReceipt();
	}
	/// <summary>
	/// Callback interface the component calls through IDispatch using DispIds 1 to 13, so a sink
	/// implementing it must keep these numbers. Every member returns void, so data flows back only
	/// through ref parameters.
	/// </summary>
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FDispatchable)]
	[Guid("25C396E5-1926-11D2-B287-000000000000")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface _SoldeDexEftEvents
	{
		[DispId(1)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void TransactionResponseEvent(int Status, [MarshalAs(UnmanagedType.BStr)] string ErrorCode, [MarshalAs(UnmanagedType.BStr)] string ErrorText);
		[DispId(2)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void LogonResponseEvent(int Status, [MarshalAs(UnmanagedType.BStr)] string ErrorCode, [MarshalAs(UnmanagedType.BStr)] string ErrorText);
		/// <summary>
		/// Carries a single TrackData string instead of the error code and text pair the other
		/// response events use.
		/// </summary>
		[DispId(3)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void ReadCardResponseEvent(int Status, [MarshalAs(UnmanagedType.BStr)] string TrackData);
		[DispId(4)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void SettlementResponseEvent(int Status, [MarshalAs(UnmanagedType.BStr)] string ErrorCode, [MarshalAs(UnmanagedType.BStr)] string ErrorText);
		/// <summary>
		/// Result is passed by reference, so the component reads back whatever value the handler
		/// assigns.
		/// </summary>
		[DispId(5)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void PrintLineEvent(int Device, int Mode, [MarshalAs(UnmanagedType.BStr)] string Line, ref int Result);
		[DispId(6)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void DisplayDataEvent(int Device, [MarshalAs(UnmanagedType.BStr)] string DisplayData);
		/// <summary>
		/// As with PrintLineEvent, the handler answers through the ref Result.
		/// </summary>
		[DispId(7)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void ConfirmActionEvent(int ActionType, ref int Result);
		[DispId(8)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void StatusResponseEvent(int Status, [MarshalAs(UnmanagedType.BStr)] string ErrorCode, [MarshalAs(UnmanagedType.BStr)] string ErrorText);
		[DispId(9)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void ManualEntryResponseEvent(int Status, [MarshalAs(UnmanagedType.BStr)] string ErrorCode, [MarshalAs(UnmanagedType.BStr)] string ErrorText);
		/// <summary>
		/// Both Result and pOutputData are by reference; assigning a new string to pOutputData
		/// replaces the BSTR the component passed in.
		/// </summary>
		[DispId(10)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void GetDataEvent(int DataType, [MarshalAs(UnmanagedType.BStr)] string InputData, ref int Result, [MarshalAs(UnmanagedType.BStr)] ref string pOutputData);
		[DispId(11)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void LastTxStatusResponseEvent(int Status, [MarshalAs(UnmanagedType.BStr)] string ErrorCode, [MarshalAs(UnmanagedType.BStr)] string ErrorText);
		/// <summary>
		/// Reports only an integer status, with no error code or text.
		/// </summary>
		[DispId(12)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void StatusUpdateEvent(int Status);
		[DispId(13)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void ReprintReceiptResponseEvent(int Status, [MarshalAs(UnmanagedType.BStr)] string ErrorCode, [MarshalAs(UnmanagedType.BStr)] string ErrorText);
	}
}
