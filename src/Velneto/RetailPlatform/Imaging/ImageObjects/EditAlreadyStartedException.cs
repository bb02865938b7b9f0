/*
 * Signals a BeginEdit call on an object already between BeginEdit and EndEdit, naming its class in
 * the message.
 */
using System;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	public class EditAlreadyStartedException : Exception
	{
		public EditAlreadyStartedException(string className)
			: base(string.Format(mExceptionMessage, className))
		{ 
		}
		static string mExceptionMessage = "{0}.BeginEdit called, but the object is already " +
			"between calls to BeginEdit and EndEdit."; 
	}
}
