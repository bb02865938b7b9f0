using System;
using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.BusinessObjects
{
	[Guid("459F8ABC-B2A9-45e8-BC32-3FF537BF93E5"),]	// This GUID is generated using GuidMaker -> under Microsoft Visual Studio>Tools
	public interface IExternalFileRefCollection : IRowCollectionBase
	{
		/// <summary>
		/// Add an ExternalFileRef row with the given owner ID and owner BO name.
		/// </summary>
		/// <param name="ownerId">The id of the external file BO's owner row</param>
		/// <param name="ownerBOName">The BO name of the external file BO's owner row</param>
		/// <returns>The external file row next in line to be populated with the actual external
		/// file specification</returns>
		IRow AddExternalFileRef(object ownerId, string ownerBOName);

		/// <summary>
		/// This method scans the external references in the rows in the collection and deletes all external 
		/// resources that no longer have owners.  It also removes the external file ref row from the collection.
		/// </summary>
		void CleanupExternalReferences();
	}
}
