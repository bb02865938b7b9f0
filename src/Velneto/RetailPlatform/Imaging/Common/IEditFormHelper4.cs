using System;

namespace Velneto.RetailPlatform.Imaging.Common
{
	/// <summary>
	/// Provides an interface by which the edit forms may read and write their parameter values.
	/// The actual mechanism by which this is accomplished is left to the implementor.
	/// Each implementor of this interface should provide a constructor that takes the name of
	/// the tool currently being edited as its only parameter.  The constructor should not read
	/// any parameter values from the indicated tool.
	/// </summary>
	public interface IEditFormHelper4 : IEditFormHelper
	{
		/// <summary>
		/// Should be read operation returning a Single parameter
		/// </summary>
		/// <param name="parmName">Name of the parameter</param>
		/// <returns>The Single parameter value</returns>
		float ReadNamedFloatParameter(string parmName);

		/// <summary>
		/// Should be write operation accepting a Single parameter
		/// </summary>
		/// <param name="parmName">Name of the parameter</param>
		/// <param name="parmValue">The Single parameter value</param>
		void WriteNamedFloatParameter(string parmName, float parmValue);

		/// <summary>
		/// Should be a read operation returning a Short parameter
		/// </summary>
		/// <param name="parmName">Name of the parameter</param>
		/// <returns>The Short parameter value</returns>
		short ReadNamedShortParameter(string parmName);

		/// <summary>
		/// Should be a write operaion accepting a Short parameter
		/// </summary>
		/// <param name="parmName">Name of the parameter</param>
		/// <param name="parmValue">The Short parameter value</param>
		void WriteNamedShortParameter(string parmName, short parmValue);

		/// <summary>
		/// Should be a read operation returning an array of Short parameters
		/// </summary>
		/// <param name="parmName">Name of the parameter</param>
		/// <returns>The array of Short parameters</returns>
		Int16[] ReadNamedArrayOfShortsParameter(string parmName);

		/// <summary>
		/// Should be a write operaion accepting an array of Short parameters
		/// </summary>
		/// <param name="parmName">Name of the parameter</param>
		/// <param name="parmValue">The array of Short parameters</param>
		void WriteNamedArrayOfShortsParameter(string parmName, Int16[] parmValue);
	}
}
