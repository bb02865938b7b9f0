using System;
using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.BusinessObjects
{
	[Guid("DEADDB51-C77B-4851-8091-E47B7FA16A40"),]	// This GUID is generated using GuidMaker -> under Microsoft Visual Studio>Tools
	public interface INameValueCollection : IValueCollectionBase
	{
		#region Public methods

		/// <summary>
		/// Adds a new name/value pair to the collection.
		/// </summary>
		/// <param name="name">The name or key of the new pair to add.</param>
		/// <param name="value">The value of the new pair being added.  Note that a corresponding
		/// name must exist for this value to be visible.</param>
		/// <returns>The index of the added pair</returns>
		/// <exception cref="ArgumentException">One or more invalid arguments in excecution.
		/// A common cause is that the name exists already in the collection.</exception>
		int AddValue(string name, object value);

		/// <summary>
		/// Checks for the existence of a given name in the collection.
		/// </summary>
		/// <param name="name">Name to be checked for.</param>
		/// <returns>True if the name exists, false otherwise.</returns>
		bool ContainsName(string name);

		/// <summary>
		/// Deletes a name/value pair from the collection.
		/// </summary>
		/// <param name="name">The name or key of the pair to be deleted.</param>
		/// <exception cref="ArgumentException">One or more invalid arguments in excecution.
		/// A common cause is that the name does not exist in the collection.</exception>
		void DeleteValue(string name);

		/// <summary>
		/// Grabs the index position of a desired name.
		/// </summary>
		/// <param name="name">The desired name or key pair.</param>
		/// <returns>The integer position of the name if found, -1 otherwise.</returns>
		int GetIndex(string name);

		/// <summary>
		/// Returns the name at a specified index.
		/// </summary>
		/// <param name="index">The index to check for the name.</param>
		/// <returns>The name that exists at the given index.</returns>
		/// <exception cref="ArgumentException">Most likely, the index to access is out of bounds.</exception>
		string GetName(int index);

		/// <summary>
		/// Returns the value corresponding to a given name.
		/// </summary>
		/// <param name="name">The name of the value to be returned.</param>
		/// <returns>The value in the name/value pair.</returns>
		/// <exception cref="ArgumentException">One or more invalid arguments in excecution.
		/// A common cause is that the name does not exist in the collection.</exception>
		object GetValue(string name);

		/// <summary>
		/// Sets the value of a given name in the collection.
		/// </summary>
		/// <param name="name">The name in the pair to have set.</param>
		/// <param name="value">The value for the specified name.</param>
		/// <exception cref="ArgumentException">One or more invalid arguments in excecution.
		/// A common cause is that the name does not exist in the collection.</exception>
		void SetValue(string name, object value);

		#endregion
	}
}
