namespace Velneto.PM.AppObjects
{
	/// <summary>
	/// defines interface to provide data validation
	/// </summary>
	public interface IValidateData
	{
		/// <summary>
		/// checks if data is valid
		/// </summary>
		/// <param name="value">value to be checked</param>
		/// <param name="required">whether or not item is required.  required tells it to make sure it is set (not a blank value)</param>
		/// <returns></returns>
		bool isValid( string value, bool required );
        
		/// <summary>
		/// error text set when isValid fails
		/// </summary>
		/// <returns>Error message</returns>
		string getErrorText();
	}
}
