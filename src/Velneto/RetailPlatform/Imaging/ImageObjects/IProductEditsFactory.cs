/*
 * Contract for building product compound inputs from one URI with optional width, height and EXIF
 * orientation, from a list of such tuples, or from long-term storage data.
 */
using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.CommonDefs;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	public interface IProductEditsFactory
	{
		IProductCompoundInput CreateProductEdits(string uri, int? width, int? height, int? exifOrientation);
		List<IProductCompoundInput> CreateProductEdits(List<Tuple<string, int?, int?, int?>> uriAndAssetSizeList);
		IProductCompoundInput CreateProductEditsFromLongTermStorage(ImageEditingResourceLTSData ltsData);
	}
}
