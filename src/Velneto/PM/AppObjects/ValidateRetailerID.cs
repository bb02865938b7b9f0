using System;

namespace Velneto.PM.AppObjects
{
	/// <summary>
	/// This class defines the validation methods for a Retailer ID.
	/// </summary>
	public class ValidateRetailerID : IValidateData
	{
		/// <summary>
		/// The set of valid characters for the Retailer ID.
		/// </summary>
        public string validLetters = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789-'_";
		/// <summary>
		/// Default Constructor
		/// </summary>
		public ValidateRetailerID()
		{
		}
		#region IValidateData Members

		/// <summary>
		/// Validate that the provided string matches the expected pattern for a Retailer ID. 
		/// </summary>
		/// <param name="value">The string containing the Retailer ID.</param>
		/// <param name="required">Indicates whether the Retailer ID must be supplied.</param>
		/// <returns>True if the Retailer ID is valid.</returns>
		public bool isValid(string value, bool required)
		{
			bool valid = true;
			if (value == null || value.Length == 0)
			{
				valid = !required;
			}
			else
			{
				// I'm not doing to much error checking since this field is never
				// displayed until after the CD is detected.
				for (int i = 0; valid && i < value.Length; i++)
				{
					// Verify all the characters are valid.
					valid = validLetters.IndexOf(value[i]) >= 0;
				}

				// Since we don't know what else is on the CD, just ignore the field if it is not valid.
				// This may caused the application to fall back on a default value.
			}
			return valid;
		}
		/// <summary>
		/// Retrieve the error text associated with a Retailer ID validation error.
		/// </summary>
		/// <returns>The string contained in the language resource file associated with this error.</returns>
		public string getErrorText()
		{
			return "Validate.RetailerIDError";
		}
		#endregion
	}
}
