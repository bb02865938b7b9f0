/*
 * Carries an unrecognized product identifier and repeats it in the message.
 */
using System;
using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.BusinessObjects
{
	[ComVisible(false)]
	public class UnrecognizedProductIdentifierException : Exception
	{
		#region Public methods

		/// <summary>
		/// A null identifier prints as the bare word null, while any other value is wrapped in
		/// quotes, so the two can be told apart.
		/// </summary>
		public UnrecognizedProductIdentifierException(string productIdentifier)
			:
			base(string.Format("Unrecognized ProductIdentifier: {0}", 
				((productIdentifier != null) ? "\"" + productIdentifier + "\"" : "null")))
		{
			this.ProductIdentifier = productIdentifier;
		}

		#endregion

		#region Public properties

		public string ProductIdentifier { get; set; }

		#endregion
	}
}
