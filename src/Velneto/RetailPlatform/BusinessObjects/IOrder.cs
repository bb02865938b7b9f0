/*
 * An order row that can set a named attribute and delete a bundle together with its parts.
 */
using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.BusinessObjects
{
	[ComVisible(false)]
	public interface IOrder : IRow
	{
		void SetAttribute(string name, object value);
		void DeleteBundleAndParts(IBundleSpecProduct bundleSpecProduct);
	}
}
