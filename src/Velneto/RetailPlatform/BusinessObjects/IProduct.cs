using System;
using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.BusinessObjects
{
	[Guid("99CD7B00-329D-494f-ABF4-2F708D7E8976"),]	// This GUID is generated using GuidMaker -> under Microsoft Visual Studio>Tools
	public interface IProduct : IRow, IHaveMetadataOnImageChildren
	{
		#region Product input management

		// This method will move the specified image node from the source collection into this product
		void MoveImageNodes(IProductInputCollection sourceCollection, IRow[] imageNodes);

		// This method will move a range of image nodes from the source collection into this product
		// UI code possibly uses this because could be easier to manage and less copying overhead.
		void MoveImageNodes(IProductInputCollection sourceCollection, int firstImageNodeIndex, int numImageNodes);

		#endregion
	}
}
