/*
 * Base exception for business object errors; UniqueFieldException derives from it, and each
 * constructor only passes its arguments on to Exception.
 */
using System;

namespace Velneto.RetailPlatform.BusinessObjects
{
	public class BusinessObjectsException : Exception
	{
		public BusinessObjectsException()
			: base()
		{
			return;
		}

		public BusinessObjectsException(string message)
			: base(message)
		{
			return;
		}

		public BusinessObjectsException(string message, Exception innerException)
			: base(message, innerException)
		{
			return;
		}
	}
}
