using System;
using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.BusinessObjects
{
	[Guid("331A79A3-BDAA-4087-B75E-5D9FB93FEF90"),]	// This GUID is generated using GuidMaker -> under Microsoft Visual Studio>Tools
	public interface IValueCollectionBase : IRowCollectionBase
	{
		#region Public methods

		/// <summary>
		/// Returns the value at the specified index.
		/// </summary>
		/// <param name="index">The index to check for the value.</param>
		/// <returns>The value that exists at the given index.</returns>
		/// <exception cref="ArgumentException">Most likely, the index to access is out of bounds</exception>
		object GetValue(int index);

		/// <summary>
		/// Sets the value of a given index in the collection.
		/// </summary>
		/// <param name="index">The name in the pair to have set.</param>
		/// <param name="value">The value for the specified name.</param>
		/// <exception cref="ArgumentException">Most likely, the index to access is out of bounds</exception>
		void SetValue(int index, object value);

		#endregion
	}
}
