/*
 * Adds and loads metadata-on-image items on a row's children, each item a string name paired with
 * an object value.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.BusinessObjects
{
	[ComVisible(false)]
	public interface IHaveMetadataOnImageChildren
	{
		IRowCollectionBase AddMetadataOnImageItems(List<KeyValuePair<string, object>> metadataOnImageItems);
		List<KeyValuePair<string, object>> LoadMetadataOnImageItems();
	}
}
