/*
 * Declares the event sink interface for the COM web browser control's outgoing events, with one
 * method per event bound to its dispatch ID, plus a companion interface that turns subscription
 * into ordinary .NET events. A COM source calls the first interface through IDispatch, so each
 * DispId, not member order, decides which method receives a call. Parameters marked ref or Out
 * pass values back to the caller, which lets handlers cancel navigations or replace the target
 * window. The second interface, tied to the first by the same GUID, exposes just NavigateError for
 * subscription with +=.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security.Permissions;
using System.Windows.Forms;

namespace SHDocVw
{
	/// <summary>
	/// Dispatch-only interface, so events arrive through IDispatch::Invoke and are matched by
	/// DispId; a wrong DispId routes an event to the wrong method or drops it.
	/// </summary>
	[ComImport, TypeIdentifier, Guid("34A715A0-6587-11D0-924A-0020AFC7AC4D")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface DWebBrowserEvents2
	{
		/// <summary>
		/// PreserveSig keeps the raw COM signature, so no HRESULT is turned into an exception and
		/// each method returns void.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig), DispId(102)]
		void StatusTextChange([In, MarshalAs(UnmanagedType.BStr)] string Text);

		[DispId(108), MethodImpl(MethodImplOptions.PreserveSig)]
		void ProgressChange([In] int Progress, [In] int ProgressMax);

		[DispId(105), MethodImpl(MethodImplOptions.PreserveSig)]
		void CommandStateChange([In] int Command, [In] bool Enable);

		[MethodImpl(MethodImplOptions.PreserveSig), DispId(106)]
		void DownloadBegin();

		[MethodImpl(MethodImplOptions.PreserveSig), DispId(104)]
		void DownloadComplete();

		[MethodImpl(MethodImplOptions.PreserveSig), DispId(113)]
		void TitleChange([In, MarshalAs(UnmanagedType.BStr)] string Text);

		[DispId(112), MethodImpl(MethodImplOptions.PreserveSig)]
		void PropertyChange([In, MarshalAs(UnmanagedType.BStr)] string szProperty);

		/// <summary>
		/// Each ref object marked UnmanagedType.Struct is a VARIANT, so URL, Flags, PostData and
		/// the rest arrive boxed and must be cast by the handler; Cancel is in/out, so a value set
		/// here goes back to the control.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig), DispId(250)]
		void BeforeNavigate2([In, MarshalAs(UnmanagedType.IDispatch)] object pDisp, [In, MarshalAs(UnmanagedType.Struct)] ref object URL, [In, MarshalAs(UnmanagedType.Struct)] ref object Flags, [In, MarshalAs(UnmanagedType.Struct)] ref object TargetFrameName, [In, MarshalAs(UnmanagedType.Struct)] ref object PostData, [In, MarshalAs(UnmanagedType.Struct)] ref object Headers, [In, Out] ref bool Cancel);

		/// <summary>
		/// ppDisp is in/out, so a handler can hand back a dispatch object to host the new window.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig), DispId(251)]
		void NewWindow2([In, Out, MarshalAs(UnmanagedType.IDispatch)] ref object ppDisp, [In, Out] ref bool Cancel);

		[DispId(252), MethodImpl(MethodImplOptions.PreserveSig)]
		void NavigateComplete2([In, MarshalAs(UnmanagedType.IDispatch)] object pDisp, [In, MarshalAs(UnmanagedType.Struct)] ref object URL);

		[DispId(259), MethodImpl(MethodImplOptions.PreserveSig)]
		void DocumentComplete([In, MarshalAs(UnmanagedType.IDispatch)] object pDisp, [In, MarshalAs(UnmanagedType.Struct)] ref object URL);

		[DispId(253), MethodImpl(MethodImplOptions.PreserveSig)]
		void OnQuit();

		[MethodImpl(MethodImplOptions.PreserveSig), DispId(254)]
		void OnVisible([In] bool Visible);

		[MethodImpl(MethodImplOptions.PreserveSig), DispId(255)]
		void OnToolBar([In] bool ToolBar);

		[MethodImpl(MethodImplOptions.PreserveSig), DispId(256)]
		void OnMenuBar([In] bool MenuBar);

		[MethodImpl(MethodImplOptions.PreserveSig), DispId(257)]
		void OnStatusBar([In] bool StatusBar);

		[DispId(258), MethodImpl(MethodImplOptions.PreserveSig)]
		void OnFullScreen([In] bool FullScreen);

		[DispId(260), MethodImpl(MethodImplOptions.PreserveSig)]
		void OnTheaterMode([In] bool TheaterMode);

		[MethodImpl(MethodImplOptions.PreserveSig), DispId(262)]
		void WindowSetResizable([In] bool Resizable);

		[MethodImpl(MethodImplOptions.PreserveSig), DispId(264)]
		void WindowSetLeft([In] int Left);

		[DispId(265), MethodImpl(MethodImplOptions.PreserveSig)]
		void WindowSetTop([In] int Top);

		[MethodImpl(MethodImplOptions.PreserveSig), DispId(266)]
		void WindowSetWidth([In] int Width);

		[MethodImpl(MethodImplOptions.PreserveSig), DispId(267)]
		void WindowSetHeight([In] int Height);

		[MethodImpl(MethodImplOptions.PreserveSig), DispId(263)]
		void WindowClosing([In] bool IsChildWindow, [In, Out] ref bool Cancel);

		/// <summary>
		/// CX and CY are in/out, so a handler can change the proposed size before the control uses
		/// it.
		/// </summary>
		[DispId(268), MethodImpl(MethodImplOptions.PreserveSig)]
		void ClientToHostWindow([In, Out] ref int CX, [In, Out] ref int CY);

		[MethodImpl(MethodImplOptions.PreserveSig), DispId(269)]
		void SetSecureLockIcon([In] int SecureLockIcon);

		[DispId(270), MethodImpl(MethodImplOptions.PreserveSig)]
		void FileDownload([In, Out] ref bool Cancel);

		/// <summary>
		/// StatusCode comes as a VARIANT, like URL and Frame, and must be unboxed by the handler.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig), DispId(271)]
		void NavigateError([In, MarshalAs(UnmanagedType.IDispatch)] object pDisp, [In, MarshalAs(UnmanagedType.Struct)] ref object URL, [In, MarshalAs(UnmanagedType.Struct)] ref object Frame, [In, MarshalAs(UnmanagedType.Struct)] ref object StatusCode, [In, Out] ref bool Cancel);

		[DispId(225), MethodImpl(MethodImplOptions.PreserveSig)]
		void PrintTemplateInstantiation([In, MarshalAs(UnmanagedType.IDispatch)] object pDisp);

		[DispId(226), MethodImpl(MethodImplOptions.PreserveSig)]
		void PrintTemplateTeardown([In, MarshalAs(UnmanagedType.IDispatch)] object pDisp);

		[DispId(227), MethodImpl(MethodImplOptions.PreserveSig)]
		void UpdatePageStatus([In, MarshalAs(UnmanagedType.IDispatch)] object pDisp, [In, MarshalAs(UnmanagedType.Struct)] ref object nPage, [In, MarshalAs(UnmanagedType.Struct)] ref object fDone);

		[MethodImpl(MethodImplOptions.PreserveSig), DispId(272)]
		void PrivacyImpactedStateChange([In] bool bImpacted);

		/// <summary>
		/// Extends NewWindow2 with flags and two BStr strings; ppDisp and Cancel are in/out, as
		/// before.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig), DispId(273)]
		void NewWindow3([In, Out, MarshalAs(UnmanagedType.IDispatch)] ref object ppDisp, [In, Out] ref bool Cancel, [In] uint dwFlags, [In, MarshalAs(UnmanagedType.BStr)] string bstrUrlContext, [In, MarshalAs(UnmanagedType.BStr)] string bstrUrl);
	}

	/// <summary>
	/// ComEventInterface links this event interface to the dispatch interface above, so subscribing
	/// to an event here connects a sink built on that interface.
	/// </summary>
	[ComImport, Guid("34A715A0-6587-11D0-924A-0020AFC7AC4D"), TypeIdentifier("eab22ac0-30c1-11cf-a7eb-0000c05bae0b", "SHDocVw.DWebBrowserEvents2_Event"), ComEventInterface(typeof(DWebBrowserEvents2), typeof(DWebBrowserEvents2))]
	public interface DWebBrowserEvents2_Event
	{
		/// <summary>
		/// The handler delegate must take the same parameters as NavigateError in the dispatch
		/// interface.
		/// </summary>
		event DWebBrowserEvents2_NavigateErrorEventHandler NavigateError;
	}
}
