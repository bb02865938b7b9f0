/*
 * Forwards events from two event interfaces to optional .NET delegates, one class per interface:
 * one for a single connection and one for a server whose callbacks also pass the SecureTcp
 * involved. Each interface method checks its matching delegate field and calls it with the same
 * arguments. If a field is null, the event is dropped. Outside code assigns the public delegate
 * fields and the cookie, since the constructors set them all to null or zero.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace BelvaTec
{
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class _ISecureTcpEvents_SinkHelper : _ISecureTcpEvents
	{
		/// <summary>
		/// Only set to zero here and never read by this class, so whoever registers the sink keeps
		/// its value.
		/// </summary>
		public int m_dwCookie;

		public _ISecureTcpEvents_StateEventHandler m_StateDelegate;

		public _ISecureTcpEvents_ErrorEventHandler m_ErrorDelegate;

		public _ISecureTcpEvents_ReceiveEventHandler m_ReceiveDelegate;

		public _ISecureTcpEvents_SendEventHandler m_SendDelegate;

		public _ISecureTcpEvents_CertificateEventHandler m_CertificateDelegate;

		public _ISecureTcpEvents_AuthenticateEventHandler m_AuthenticateDelegate;

		internal _ISecureTcpEvents_SinkHelper()
		{
			this.m_dwCookie = 0;
			this.m_StateDelegate = null;
			this.m_ErrorDelegate = null;
			this.m_ReceiveDelegate = null;
			this.m_SendDelegate = null;
			this.m_CertificateDelegate = null;
			this.m_AuthenticateDelegate = null;
		}

		public void State()
		{
			// No handler means the State event is silently ignored rather than throwing.
			if (this.m_StateDelegate != null)
			{
				this.m_StateDelegate();
			}
		}

		public void Error(ErrorConstants ErrorCode, string Description)
		{
			if (this.m_ErrorDelegate != null)
			{
				this.m_ErrorDelegate(ErrorCode, Description);
			}
		}

		public void Receive()
		{
			if (this.m_ReceiveDelegate != null)
			{
				this.m_ReceiveDelegate();
			}
		}

		public void Send()
		{
			if (this.m_SendDelegate != null)
			{
				this.m_SendDelegate();
			}
		}

		public void Certificate()
		{
			if (this.m_CertificateDelegate != null)
			{
				this.m_CertificateDelegate();
			}
		}

		/// <summary>
		/// Reject is passed by reference so the handler's choice reaches the caller; with no
		/// handler it keeps whatever value the caller passed in.
		/// </summary>
		public void Authenticate(Certificate Cert, bool VerifiedOK, bool SelfSigned, bool SignatureOK, ref bool Reject)
		{
			if (this.m_AuthenticateDelegate != null)
			{
				this.m_AuthenticateDelegate(Cert, VerifiedOK, SelfSigned, SignatureOK, ref Reject);
			}
		}
	}


	/// <summary>
	/// Same forwarding pattern as the client sink, but every event except Count carries the
	/// SecureTcp it concerns.
	/// </summary>
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class _ISecureServerEvents_SinkHelper : _ISecureServerEvents
	{
		public int m_dwCookie;

		public _ISecureServerEvents_CountEventHandler m_CountDelegate;

		public _ISecureServerEvents_ErrorEventHandler m_ErrorDelegate;

		public _ISecureServerEvents_ReceiveEventHandler m_ReceiveDelegate;

		public _ISecureServerEvents_SendEventHandler m_SendDelegate;

		public _ISecureServerEvents_StateEventHandler m_StateDelegate;

		public _ISecureServerEvents_AuthenticateEventHandler m_AuthenticateDelegate;

		internal _ISecureServerEvents_SinkHelper()
		{
			this.m_dwCookie = 0;
			this.m_CountDelegate = null;
			this.m_ErrorDelegate = null;
			this.m_ReceiveDelegate = null;
			this.m_SendDelegate = null;
			this.m_StateDelegate = null;
			this.m_AuthenticateDelegate = null;
		}

		public void Count()
		{
			if (this.m_CountDelegate != null)
			{
				this.m_CountDelegate();
			}
		}

		public void Error(SecureTcp Socket, ErrorConstants ErrorCode, string Description)
		{
			if (this.m_ErrorDelegate != null)
			{
				this.m_ErrorDelegate(Socket, ErrorCode, Description);
			}
		}

		public void Receive(SecureTcp Socket)
		{
			if (this.m_ReceiveDelegate != null)
			{
				this.m_ReceiveDelegate(Socket);
			}
		}

		public void Send(SecureTcp Socket)
		{
			if (this.m_SendDelegate != null)
			{
				this.m_SendDelegate(Socket);
			}
		}

		public void State(SecureTcp Socket)
		{
			if (this.m_StateDelegate != null)
			{
				this.m_StateDelegate(Socket);
			}
		}

		/// <summary>
		/// As in the client sink, Reject is only changed if an Authenticate handler is assigned.
		/// </summary>
		public void Authenticate(SecureTcp Socket, Certificate Cert, bool VerifiedOK, bool SelfSigned, bool SignatureOK, ref bool Reject)
		{
			if (this.m_AuthenticateDelegate != null)
			{
				this.m_AuthenticateDelegate(Socket, Cert, VerifiedOK, SelfSigned, SignatureOK, ref Reject);
			}
		}
	}

	/// <summary>
	/// Values act as bit flags, and the larger ones are combinations: atImplicitNormal 3 is
	/// atSecureData plus atImplicitControl (1+2), atExplicitNormal 5 is 1+4, atFirewallReady 9 is
	/// 1+8, and atImplicitLogin 0x21 is atSecureData plus bit 0x20, which has no member of its own.
	/// </summary>
	[Guid("790C4482-66E2-11D3-90F0-10105A17B608")]
	public enum AuthenticationTypeConstants
	{
		atNone = 0,
		atSecureData = 1,
		atImplicitControl = 2,
		atExplicitControl = 4,
		atHashLogin = 8,
		atExplicitAutoControl = 0x10,
		atImplicitNormal = 3,
		atExplicitNormal = 5,
		atFirewallReady = 9,
		atImplicitLogin = 0x21
	}
}
