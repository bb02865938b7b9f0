using System;

namespace Velneto.RetailPlatform.Imaging.Common
{
	/// <summary>
	/// Provides a mechanism for generating URL encoded custom parameter values.
	/// </summary>
	public interface IEditParameter
	{
		/// <summary>
		/// Provides the type of the object that this parameter represents.
		/// </summary>
		/// <remarks>
		/// One example of what Type might be for a custom parameter is when the parameter
		/// is a vector.
		/// </remarks>
		Type DataType { get; }

		/// <summary>
		/// A short description of the Type property.
		/// </summary>
		string DataTypeDesc { get; }

		/// <summary>
		/// The format of the parameter for use with, for example, String.Format().
		/// </summary>
		string Format { get; }

		/// <summary>
		/// Comparable to MyType.Parse method except that it returns an IEditParameter.
		/// </summary>
		IEditParameter Parse(string text);
	}
}
