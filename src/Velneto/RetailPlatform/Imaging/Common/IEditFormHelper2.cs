namespace Velneto.RetailPlatform.Imaging.Common
{
	/// <summary>
	/// Provides an interface by which the edit forms may read and write custom
	/// named parameter values on a tool.
	/// The actual mechanism by which this is accomplished is left to the implementor.
	/// </summary>
	public interface IEditFormHelper2
	{
		/// <summary>
		/// Should be read operation returning a custom IEditParameter parameter
		/// </summary>
		/// <param name="parmName">Name of the parameter</param>
		/// <returns>The IEditParameter parameter value</returns>
		IEditParameter ReadNamedEditParameter(string parmName);

		/// <summary>
		/// Should be write operation accepting a custom IEditParameter parameter
		/// </summary>
		/// <param name="parmName">Name of the parameter</param>
		/// <param name="parmValue">The custom IEditParameter parameter value</param>
		void WriteNamedEditParameter(string parmName, IEditParameter parmValue);
	}
}
