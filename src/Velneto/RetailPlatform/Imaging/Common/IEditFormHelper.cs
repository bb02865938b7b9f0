using System.Drawing;

namespace Velneto.RetailPlatform.Imaging.Common
{
	/// <summary>
	/// Provides an interface by which the edit forms may read and write their parameter values.
	/// The actual mechanism by which this is accomplished is left to the implementor.
	/// Each implementor of this interface should provide a constructor that takes the name of
	/// the tool currently being edited as its only parameter.  The constructor should not read
	/// any parameter values from the indicated tool.
	/// </summary>
	public interface IEditFormHelper
	{
		/// <summary>
		/// Should be read operation returning an Int32 parameter
		/// </summary>
		/// <param name="parmName">Name of the parameter</param>
		/// <returns>The Int32 parameter value</returns>
		int ReadNamedIntParameter(string parmName);

		/// <summary>
		/// Should be write operation accepting an Int32 parameter
		/// </summary>
		/// <param name="parmName">Name of the parameter</param>
		/// <param name="parmValue">The Int32 parameter value</param>
		void WriteNamedIntParameter(string parmName, int parmValue);

		/// <summary>
		/// Should be read operation returning a Double parameter
		/// </summary>
		/// <param name="parmName">Name of the parameter</param>
		/// <returns>The Double parameter value</returns>
		double ReadNamedDoubleParameter(string parmName);

		/// <summary>
		/// Should be write operation accepting a Double parameter
		/// </summary>
		/// <param name="parmName">Name of the parameter</param>
		/// <param name="parmValue">The Double parameter value</param>
		void WriteNamedDoubleParameter(string parmName, double parmValue);

		/// <summary>
		/// Should be read operation returning a Boolean parameter
		/// </summary>
		/// <param name="parmName">Name of the parameter</param>
		/// <returns>The Boolean parameter value</returns>
		bool ReadNamedBoolParameter(string parmName);

		/// <summary>
		/// Should be write operation accepting a Boolean parameter
		/// </summary>
		/// <param name="parmName">Name of the parameter</param>
		/// <param name="parmValue">The Boolean parameter value</param>
		void WriteNamedBoolParameter(string parmName, bool parmValue);

		/// <summary>
		/// Should be read operation returning a String parameter
		/// </summary>
		/// <param name="parmName">Name of the parameter</param>
		/// <returns>The String parameter value</returns>
		string ReadNamedStringParameter(string parmName);

		/// <summary>
		/// Should be a write operaion accepting a String parameter
		/// </summary>
		/// <param name="parmName">Name of the parameter</param>
		/// <param name="parmValue">The String parameter value</param>
		void WriteNamedStringParameter(string parmName, string parmValue);

		/// <summary>
		/// Should be a read operation returning a Roi parameter
		/// </summary>
		/// <param name="parmName">Name of the parameter</param>
		/// <returns>The Roi parameter</returns>
		Roi ReadNamedRoiParameter(string parmName);

		/// <summary>
		/// Should be a write operation accepting a Roi parameter
		/// </summary>
		/// <param name="parmName">Name of the parameter</param>
		/// <param name="parmValue">The Roi parameter</param>
		void WriteNamedRoiParameter(string parmName, Roi parmValue);

		/// <summary>
		/// Should be a read operation returning an Orientation parameter
		/// </summary>
		/// <param name="parmName">Name of the parameter</param>
		/// <returns>The Orientation parameter</returns>
		Orientation ReadNamedOrientationParameter(string parmName);

		/// <summary>
		/// Should be a write operation accepting an Orientation parameter
		/// </summary>
		/// <param name="parmName">Name of the parameter</param>
		/// <param name="parmValue">The Orientation parameter</param>
		void WriteNamedOrientationParameter(string parmName, Orientation parmValue);

		/// <summary>
		/// Should be a read operation returning a Color parameter
		/// </summary>
		/// <param name="parmName">Name of the parameter</param>
		/// <returns>The Color parameter</returns>
		Color ReadNamedColorParameter(string parmName);

		/// <summary>
		/// Should be a write operation accepting a Color parameter
		/// </summary>
		/// <param name="parmName">Name of the parameter</param>
		/// <param name="parmValue">The Color parameter</param>
		void WriteNamedColorParameter(string parmName, Color parmValue);

		/// <summary>
		/// Should be an operation that increments the named parameter value
		/// </summary>
		/// <param name="parmName">Name of the parameter</param>
		void IncrementParameter(string parmName);

		/// <summary>
		/// Should be an operation that decrements the named parameter value
		/// </summary>
		/// <param name="parmName">Name of the parameter</param>
		void DecrementParameter(string parmName);

		/// <summary>
		/// Should return a possibly empty array of parameter descriptions
		/// </summary>
		EditParameterDescription[] Parameters { get; }
	}
}
