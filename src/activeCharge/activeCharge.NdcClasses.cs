/*
 * Declares managed wrappers for four COM classes so that managed code can create them and call
 * their members through COM interop; no member has a managed body. Each class is marked ComImport
 * with a fixed Guid, so constructing one with new asks COM for an instance of that registered
 * class, and each extern InternalCall method is carried by the runtime to the matching member of
 * the COM object. Three classes offer Show, Save and Load calls, one of them with many card and
 * transaction helpers, and the fourth offers connection properties with socket send and read
 * calls. Strings cross as BSTRs and object results as VARIANTs.
 */
namespace activeCharge
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using System.Security;

	/// <summary>
	/// The Guid is the class identifier used when an instance is created, so changing it targets a
	/// different COM class, and creation throws if nothing is registered under it.
	/// ClassInterfaceType.None means no class interface is generated, and the object is reached
	/// through the two interfaces the class lists.
	/// </summary>
	[
		// Type Library Attributes
		ComImport,
		TypeLibType(2),
		Guid("E49351C7-D957-4A0F-9216-68F41560F9B6"),
		ClassInterface(ClassInterfaceType.None)
	]
	public class PccNBSSetupClass : _PccNBSSetup, PccNBSSetup
	{
		/// <summary>
		/// Modal is passed by reference and marked Optional without a default, so a caller that
		/// leaves it out has the default value of short, 0, passed in its place. The bool result is
		/// whatever the COM method returns.
		/// </summary>
		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			DispId(1610809366)
		]
		public virtual extern bool Show([In, Out, Optional] ref short Modal);

		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			DispId(1610809367)
		]
		public virtual extern bool ShowAdvanced([In, Out, Optional] ref short Modal);

		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			DispId(1610809368)
		]
		public virtual extern bool ShowDebit([In, Out, Optional] ref short Modal);

		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			DispId(1610809369)
		]
		public virtual extern bool Save();

		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			DispId(1610809370)
		]
		public virtual extern bool Load();

		/// <summary>
		/// Both arguments are in/out by reference, so the COM side can overwrite the caller's
		/// string and flag. The VARIANT result is unwrapped into an object whose runtime type
		/// depends on what the COM method puts in it.
		/// </summary>
		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			DispId(1610809371)
		]
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object SetTextBoxes([In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szAction, [In, Out] ref bool i_blnFirst);

		/// <summary>
		/// Only the first two parameters are required; the five trailing optional ones carry no
		/// explicit default, so each one left out is passed as its type's default value (false or
		/// 0).
		/// </summary>
		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			DispId(1610809372)
		]
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object SetTabs([In, Out] ref bool i_blnFirst, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szAction, [In, Out, Optional] ref bool i_blnReadingKBSwipe, [In, Out, Optional] ref short i_intTrack, [In, Out, Optional] ref bool i_blnStart, [In, Out, Optional] ref short i_intReaderType, [In, Out, Optional] ref bool i_blnClearInfo);

		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			DispId(1610809373)
		]
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object SetFleetTextBoxes([In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szIssuer, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szCardNumber, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szAction, [In, Out, Optional, MarshalAs(UnmanagedType.BStr)] ref string i_szRestrictionCode, [In, Out, Optional, MarshalAs(UnmanagedType.BStr)] ref string i_szVehicleNumber);

		/// <summary>
		/// A System.Array crosses COM as a SAFEARRAY, and because it is passed by reference, the
		/// COM side may hand back a different array in i_szMsg.
		/// </summary>
		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			DispId(1610809374)
		]
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object BuildSettleRecords([In, Out] ref Array i_szMsg, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szFileName);

		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			DispId(1610809375)
		]
		public virtual extern bool RestoreStoreTransFile([In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szIndex);

		/// <summary>
		/// blnReprint declares an explicit default of false, unlike the other optional parameters
		/// in this class. A call such as PrintReceipt(ref a, ref n) therefore passes false for it.
		/// </summary>
		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			DispId(1610809376)
		]
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object PrintReceipt([In, Out] ref short Add, [In, Out] ref short ReceiptNum, [In, Out, Optional, DefaultParameterValue(false)] ref bool blnReprint);

		/// <summary>
		/// The card string goes in by reference like the other string inputs here, so the caller's
		/// variable may come back changed.
		/// </summary>
		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			DispId(1610809377)
		]
		public virtual extern bool IsFleetCard([In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szCard);

		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			DispId(1610809378)
		]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string ValidVGERInfo([In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szRestrictionCode, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szIDNumber, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szOdometer);

		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			DispId(1610809379)
		]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string ParseTransKey([In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szMsg);

		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			DispId(1610809380)
		]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string TrimProductDetailCode([In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szPCode);

		/// <summary>
		/// Both strings travel as BSTRs by reference, and the result comes back as a new managed
		/// string.
		/// </summary>
		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			DispId(1610809381)
		]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string EncryptDriverPin([In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szPin, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szTransactionNum);

		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			DispId(1610809382)
		]
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object ConvertVerbiage([In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szVerbiage);

		/// <summary>
		/// Takes no arguments, so it works entirely from state held inside the COM object, such as
		/// state set by earlier calls on the same instance.
		/// </summary>
		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			DispId(1610809383)
		]
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object AdjustProductRecords();

		/// <summary>
		/// CheckDuplicate and ValidTransactionInfo take no arguments and report only a bool, so
		/// they depend on whatever state the COM instance already holds.
		/// </summary>
		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			DispId(1610809384)
		]
		public virtual extern bool CheckDuplicate();

		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			DispId(1610809385)
		]
		public virtual extern bool ValidTransactionInfo();

		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			DispId(1610809386)
		]
		public virtual extern bool ValidDriverPIN([In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szPin);

		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			DispId(1610809387)
		]
		public virtual extern bool ValidNumericField([In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szField);
	}

	/// <summary>
	/// Follows the same wrapping pattern as the class above. The Guid identifies a separate COM
	/// class, so an instance of one cannot stand in for the other.
	/// </summary>
	[
		// Type Library Attributes
		ComImport,
		Guid("60215DED-AE48-4362-BB8E-9508744C687A"),
		ClassInterface(ClassInterfaceType.None)
	]
	public class PccNBSetupClass : _PccNBSetup, PccNBSetup
	{
		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			DispId(1610809389)
		]
		public virtual extern bool Show([In, Out, Optional] ref short Modal);

		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			DispId(1610809390)
		]
		public virtual extern bool ShowDebit([In, Out, Optional] ref short Modal);

		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			DispId(1610809391)
		]
		public virtual extern bool Save();

		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			DispId(1610809392)
		]
		public virtual extern bool Load();

		/// <summary>
		/// The VARIANT result is returned as object, and its runtime type is set by the COM side.
		/// </summary>
		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			DispId(1610809397)
		]
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object CreateNBExtFile();
	}

	/// <summary>
	/// Wraps a COM object that exposes connection settings as properties, along with socket
	/// operations. A setting changed through a set_ method lives inside that COM instance, so it
	/// applies only to calls made on the same instance.
	/// </summary>
	[
		// Type Library Attributes
		ComImport,
		TypeLibType(2),
		Guid("D77C8C92-6B0E-497A-AB83-481A570C23EB"),
		ClassInterface(ClassInterfaceType.None)
	]
	public class PccNDCSSLAuthClass : _PccNDCSSLAuth, PccNDCSSLAuth
	{
		/// <summary>
		/// The get_ and set_ methods marked SpecialName share one DispId per pair, which makes each
		/// pair the read and write accessors of a single COM property; Protocol, URL, Port, TimeOut
		/// and UseParity follow this pattern.
		/// </summary>
		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			SpecialName,
			DispId(1745027084)
		]
		public virtual extern SSLTCPTxnProtocolType get_Protocol();

		/// <summary>
		/// Setters take the new value by reference, so the caller must supply a variable rather
		/// than a literal.
		/// </summary>
		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			SpecialName,
			DispId(1745027084)
		]
		public virtual extern void set_Protocol([In, Out] ref SSLTCPTxnProtocolType p0);

		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			SpecialName,
			DispId(1745027081)
		]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string get_URL();

		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			SpecialName,
			DispId(1745027081)
		]
		public virtual extern void set_URL([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			SpecialName,
			DispId(1745027080)
		]
		public virtual extern int get_Port();

		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			SpecialName,
			DispId(1745027080)
		]
		public virtual extern void set_Port([In, Out] ref int p0);

		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			SpecialName,
			DispId(1745027078)
		]
		public virtual extern int get_TimeOut();

		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			SpecialName,
			DispId(1745027078)
		]
		public virtual extern void set_TimeOut([In, Out] ref int p0);

		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			SpecialName,
			DispId(1745027074)
		]
		public virtual extern bool get_UseParity();

		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			SpecialName,
			DispId(1745027074)
		]
		public virtual extern void set_UseParity([In, Out] ref bool p0);

		/// <summary>
		/// Send takes its string by value and has no parity argument, whereas SendPacket lets the
		/// caller choose one.
		/// </summary>
		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			DispId(1610809358)
		]
		public virtual extern bool Send([In, MarshalAs(UnmanagedType.BStr)] string strMsg);

		/// <summary>
		/// The defaults for blocking, parity removal, start position and byte count are compiled
		/// into each calling assembly. Changing a default here has no effect on existing callers
		/// until they are rebuilt.
		/// </summary>
		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			DispId(1610809359)
		]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string ReadBuffer([In] bool blnBlocking = false, [In] bool blnRemoveParity = true, [In] short intStartPos = 1, [In] short intNumBytes = 0);

		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			DispId(1610809360)
		]
		public virtual extern bool OpenSocket();

		/// <summary>
		/// strCloseMsg has a default, so CloseSocket() can be called with no arguments.
		/// </summary>
		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			DispId(1610809361)
		]
		public virtual extern bool CloseSocket([In, MarshalAs(UnmanagedType.BStr)] string strCloseMsg = "");

		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			DispId(1610809362)
		]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string ClearReadBuffer();

		/// <summary>
		/// Reports through a bool only; any detail about why the connection was lost stays inside
		/// the COM object.
		/// </summary>
		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			DispId(1610809363)
		]
		public virtual extern bool LostConnection();

		/// <summary>
		/// blnParity defaults to true, which matches ReadBuffer's default of blnRemoveParity =
		/// true, so code that relies on both defaults writes and reads with the same parity
		/// handling.
		/// </summary>
		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			DispId(1610809376)
		]
		public virtual extern bool SendPacket([In, MarshalAs(UnmanagedType.BStr)] string strInput, [In] bool blnParity = true);
	}

	/// <summary>
	/// Like the first class, this one offers Show, ShowDebit, ShowAdvanced, Save and Load, and adds
	/// string properties for debit totals and location plus CreateNDCExtFile. Its DispId values
	/// overlap numerically with those in the other classes, but each DispId is scoped to its own
	/// interface.
	/// </summary>
	[
		// Type Library Attributes
		ComImport,
		Guid("3F0871B1-3746-4532-95E1-84AC19FD3724"),
		ClassInterface(ClassInterfaceType.None)
	]
	public class PccNDCSetupClass : _PccNDCSetup, PccNDCSetup
	{
		/// <summary>
		/// The debit amount and count properties are typed as BSTR strings rather than as numbers,
		/// so callers have to parse or format the values themselves.
		/// </summary>
		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			SpecialName,
			DispId(1745027113)
		]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string get_DebitReturnAmount();

		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			SpecialName,
			DispId(1745027113)
		]
		public virtual extern void set_DebitReturnAmount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			SpecialName,
			DispId(1745027112)
		]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string get_DebitReturnCount();

		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			SpecialName,
			DispId(1745027112)
		]
		public virtual extern void set_DebitReturnCount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			SpecialName,
			DispId(1745027111)
		]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string get_DebitPurchaseAmount();

		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			SpecialName,
			DispId(1745027111)
		]
		public virtual extern void set_DebitPurchaseAmount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			SpecialName,
			DispId(1745027110)
		]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string get_DebitPurchaseCount();

		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			SpecialName,
			DispId(1745027110)
		]
		public virtual extern void set_DebitPurchaseCount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

		/// <summary>
		/// Location follows the same get_/set_ pattern, with the setter taking its string by
		/// reference.
		/// </summary>
		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			SpecialName,
			DispId(1745027109)
		]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string get_Location();

		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			SpecialName,
			DispId(1745027109)
		]
		public virtual extern void set_Location([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			DispId(1610809387)
		]
		public virtual extern bool Show([In, Out, Optional] ref short Modal);

		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			DispId(1610809388)
		]
		public virtual extern bool Save();

		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			DispId(1610809389)
		]
		public virtual extern bool Load();

		/// <summary>
		/// Takes no arguments and returns a VARIANT as object, so any file name or content it uses
		/// comes from the settings held in this COM instance.
		/// </summary>
		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			DispId(1610809390)
		]
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object CreateNDCExtFile();

		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			DispId(1610809391)
		]
		public virtual extern bool ShowDebit([In, Out, Optional] ref short Modal);

		/// <summary>
		/// ShowAdvanced has the same optional Modal parameter as Show, so omitting it passes 0.
		/// </summary>
		[
			// Function Attributes
			MethodImpl(MethodImplOptions.InternalCall),
			DispId(1610809392)
		]
		public virtual extern bool ShowAdvanced([In, Out, Optional] ref short Modal);
	}
}
