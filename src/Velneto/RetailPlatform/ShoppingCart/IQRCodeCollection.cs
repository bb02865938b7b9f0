/*
 * Declares a COM-visible collection of QRCode entries, with lookup by index or name and typed or
 * untyped population.
 */
using System;
using System.Runtime.InteropServices;
using Velneto.RetailPlatform.ProductDefinitions;
using Velneto.RetailPlatform.Imaging.Transforms;

namespace Velneto.RetailPlatform.ShoppingCart
{
	/// <summary>
	/// COM clients bind by this GUID and member order, so changing either breaks them.
	/// </summary>
	[ComVisible(true)]
	[Guid("D02ACE44-DAC8-4FD4-8315-F6B894DFB570")]
    public interface IQRCodeCollection : IComplexProductAttributeCollection
    {
		QRCode this[int index] { get;}
		int FindQRCode(object QRCodeIndexOrName);
		bool AddQRCode(QRCode newQRCode);
		bool PopulateProductQRCodeInfo(ProductCtsTransform ctsXform);
		bool PopulateProductQRCodeInfo2(object ctsProduct);
    }
}
