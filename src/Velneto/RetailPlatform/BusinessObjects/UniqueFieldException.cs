/*
 * A business objects error for a unique-field clash, with a message built from the BO name, field
 * name and value.
 */
namespace Velneto.RetailPlatform.BusinessObjects
{
	public class UniqueFieldException : BusinessObjectsException
	{
		#region Public methods

		public UniqueFieldException(string boName, string fieldName, object fieldValue)
			: base(string.Format(mExceptionFormat, boName, fieldName, fieldValue))
		{
		}

		public UniqueFieldException(string boName, string fieldName, object fieldValue, string message)
			: base(string.Format(mExceptionWithAdditionalMessageFormat, boName, fieldName, fieldValue, message))
		{
		}
		#endregion

		#region Private members

		private static string mExceptionFormat = "There exists a field with the same value (\"{0}\"[\"{1}\"] = {2}), but this field must be unique.";
		/// <summary>
		/// Extends the base format with a {3} slot, so " Message = text" is appended after the
		/// clash text.
		/// </summary>
		private static string mExceptionWithAdditionalMessageFormat = mExceptionFormat + " Message = {3}";

		#endregion
	}
}
