using System;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace RpBiometricIDServiceImpl
{
	/// <summary>
	/// Fault exception carrying details about a Biometric ID Web service
	///  internal failure.
	/// </summary>
	[DataContract]
	public class BiometricIDImplFault
	{
		#region Public Properties

		/// <summary>
		/// Get/Set biometric I/D object associated with exception (if any).
		/// May be null.
		/// </summary>
		[DataMember]
		public string ObjectId { get; set; }

		/// <summary>
		/// Get/Set exception class enumerator. This indicates general classification
		/// of exception.
		/// </summary>
		[DataMember]
		public BiometricIDErrorClass ErrClass { get; set; }

		/// <summary>
		/// Get/Set exception code enumerator. This is the general error code for the exception.
		/// </summary>
		[DataMember]
		public BiometricIDImplError ErrCode { get; set; }

		/// <summary>
		/// Get/Set exception failure message
		/// </summary>
		[DataMember]
		public string Message { get; set; }
		#endregion

		#region CTORs

		/// <summary>
		/// Create <c>BiometricIDImplFault</c> instance using supplied format string
		///  and arguments to create Message property.
		/// </summary>
		/// <param name="id">Biometric I/D object ID associated with exception (may be null).</param>
		/// <param name="errclass">Exception class enumerator.</param>
		/// <param name="code">Exception code enumerator.</param>
		/// <param name="format">Format string for composing Message.</param>
		/// <param name="args">Array of runtime parameters needed to replace
		/// tokens in format string.</param>
		public BiometricIDImplFault(string id, BiometricIDErrorClass errclass, BiometricIDImplError code, string format, params object[] args)
		{
			ObjectId = id;
			ErrClass = errclass;
			ErrCode = code;
			if (args == null || args.Length == 0)
				Message = format;
			else
				Message = string.Format(format, args);
		}

		/// <summary>
		/// Create <c>BiometricIDImplFault</c> instance using supplied format string and
		///  arguments.
		/// </summary>
		/// <param name="errclass">Exception class enumerator.</param>
		/// <param name="code">Exception code enumerator.</param>
		/// <param name="format">Format string for composing Message.</param>
		/// <param name="args">Array of runtime parameters needed to replace
		/// tokens in format string.</param>
		public BiometricIDImplFault(BiometricIDErrorClass errclass, BiometricIDImplError code, string format, params object[] args)
			: this(null, errclass, code, format, args)
		{
		}
		#endregion

		#region Static methods

		/// <summary>
		/// Throw a <c>FaultException</c> carrying a <c>BiometricIDImplFault</c> instance
		///  composed from the supplied format string and arguments.
		/// </summary>
		/// <param name="id">Biometric I/D object ID associated with exception (may be null).</param>
		/// <param name="errclass">Exception class enumerator.</param>
		/// <param name="code">Exception code enumerator.</param>
		/// <param name="format">Format string for composing Message.</param>
		/// <param name="args">Array of runtime parameters needed to replace
		/// tokens in format string.</param>
		public static void Throw(string id, BiometricIDErrorClass errclass, BiometricIDImplError code, string format, params object[] args)
		{
			throw new FaultException<BiometricIDImplFault>(new BiometricIDImplFault(id, errclass, code, format, args));
		}

		/// <summary>
		/// Throw a <c>FaultException</c> carrying a <c>BiometricIDImplFault</c> instance
		///  composed from the supplied format string and arguments.
		/// </summary>
		/// <param name="errclass">Exception class enumerator.</param>
		/// <param name="code">Exception code enumerator.</param>
		/// <param name="format">Format string for composing Message.</param>
		/// <param name="args">Array of runtime parameters needed to replace
		/// tokens in format string.</param>
		public static void Throw(BiometricIDErrorClass errclass, BiometricIDImplError code, string format, params object[] args)
		{
			throw new FaultException<BiometricIDImplFault>(new BiometricIDImplFault(errclass, code, format, args));
		}
		#endregion
	}
}
