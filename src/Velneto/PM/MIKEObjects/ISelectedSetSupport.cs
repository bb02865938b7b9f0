using System.Collections.Generic;

namespace Velneto.PM.MIKEObjects
{
	/// <summary>
	/// Interface supports getting the selected sets the manage.
	/// </summary>
	public interface ISelectedSetSupport
	{
		/// <summary>
		/// Creates a new empty selected set.
		/// </summary>
		/// <returns></returns>
		SelectedSetIdentifier CreateSelectedSet();

		/// <summary>
		/// Deletes the referenced set from the collection.
		/// </summary>		
		/// <param name="ssID"></param>
		void DeleteSelectedSet( SelectedSetIdentifier ssID );


		/// <summary>
		/// Returns a selected set that can be manipulated based on the ID passed.
		/// </summary>
		/// <param name="ssID"></param>
		/// <returns></returns>
		ISelectedSet GetSelectedSet( SelectedSetIdentifier ssID );

		/// <summary>
		/// Returns a complete list of selected sets in the collection.
		/// </summary>
		/// <returns></returns>
		List<SelectedSetIdentifier> EnumerateSelectedSets();
	}
}
