/*
 * Accepts a string as valid when, after dropping a leading K and its first dash, exactly eight
 * digits remain.
 */
using System;

namespace Velneto.PM.AppObjects
{
	/// <summary>
	/// Validator implementations
	/// </summary>
	public class ValidateKnumber : IValidateData
	{
		public string validNumbers = "0123456789";

		public ValidateKnumber(  )
		{
		}

		#region implement validate function

		/// <summary>
		/// Validate Knumber
		/// </summary>
		/// <param name="value">Value to validate</param>
		/// <param name="required">Require value</param>
		public bool isValid( string value, bool required )
		{
			bool isValidKnumber = true;
			// Null or empty input passes only when the value is not required.
			if ( value == null || value.Length == 0 )
				isValidKnumber = required ? false : true;
			else
			{
				int indexOfK = value.IndexOf( "K" );
				// Only a K at position zero is removed; a K anywhere else fails the digit check.
				if ( indexOfK != -1 && indexOfK == 0 )
					value = value.Substring( indexOfK + 1, value.Length - 1 );

				int indexOfDash = value.IndexOf( "-" );
				// Only the first dash is removed, so "K1234-5678" becomes "12345678" and passes,
				// while a second dash still fails.
				if ( indexOfDash != -1 )
					value = value.Substring( 0, indexOfDash ) + 
					  value.Substring( indexOfDash + 1, 
					  value.Length - ( indexOfDash + 1 ) );

				// KNumber must be 8 digits.
				if ( value.Length != 8 )
					isValidKnumber = false; 
				else
				{
					for ( int i = 0; i < value.Length; i++ )
					if ( this.validNumbers.IndexOf(value[i]) < 0 )
					{
						isValidKnumber = false;
						break;
					}
				}
			}

			return isValidKnumber;
		}

		public string getErrorText()
		{
			// The same text is returned whichever check failed.
			return "Validate.KnumberError";
		}

		#endregion
	}

}
