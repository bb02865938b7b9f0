/*
 * Exception carrying an EIAError code and an optional HybridDictionary of extra detail, with
 * constructors pairing those with the usual message and inner exception. The serialization
 * constructor and GetObjectData together carry both extra fields across serialization.
 */
using System;
using System.Collections.Specialized;
using System.Runtime.Serialization;

namespace Velneto.RetailPlatform.ExternalInterfaceAgent
{
	/// <summary>
	/// EIAException - EIA error exceptions should derive from this class. A caller catching it
	/// can access the Error property to determine if the error caught is something that was expected and can be handled.
	/// </summary>
	[Serializable]
	public class EIAException : Exception
	{
		/// <summary>
		/// Reads the "Error" and "Dictionary" entries that GetObjectData writes; the key names in
		/// both methods must stay identical.
		/// </summary>
		public EIAException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			m_EIAError = (EIAError) info.GetValue("Error", typeof (EIAError));
			m_errorDictionary = (HybridDictionary) info.GetValue("Dictionary", typeof (HybridDictionary));
		}

		/// <summary>
		/// Constructors without a dictionary leave it null, so readers of errorDictionary must
		/// check for null.
		/// </summary>
		public EIAException(EIAError error)
		{
			m_EIAError = error;
			m_errorDictionary = null;
		}

		public EIAException(EIAError error, string message) : base(message)
		{
			m_EIAError = error;
			m_errorDictionary = null;
		}

		public EIAException(EIAError error, string message, Exception innerException) : base(message, innerException)
		{
			m_EIAError = error;
			m_errorDictionary = null;
		}

		public EIAException(EIAError error, HybridDictionary errorDictionary)
		{
			m_EIAError = error;
			m_errorDictionary = errorDictionary;
		}

		public EIAException(EIAError error, HybridDictionary errorDictionary, string message) : base(message)
		{
			m_EIAError = error;
			m_errorDictionary = errorDictionary;
		}

		public EIAException(EIAError error, HybridDictionary errorDictionary, string message, Exception innerException)
			: base(message, innerException)
		{
			m_EIAError = error;
			m_errorDictionary = errorDictionary;
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("Error", m_EIAError);
			info.AddValue("Dictionary", m_errorDictionary);
		}

		/// <summary>
		/// Settable after construction; catchers compare it against EIAError values to decide
		/// whether the failure is one they expect.
		/// </summary>
		public EIAError Error
		{
			get { return m_EIAError; }
			set { m_EIAError = value; }
		}

		public HybridDictionary errorDictionary
		{
			get { return m_errorDictionary; }
			set { m_errorDictionary = value; }
		}

		/// <summary>
		/// Prefixes the code's name, e.g. EIAError = 'FATAL', to the base text; for a value several
		/// EIAError names share, .NET does not fix which name appears.
		/// </summary>
		public override string ToString()
		{
			return "EIAError = '" + m_EIAError + "' " + base.ToString();
		}

		private EIAError m_EIAError;
		private HybridDictionary m_errorDictionary;
	}
}
