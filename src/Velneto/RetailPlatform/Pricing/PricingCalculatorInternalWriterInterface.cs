using System.Runtime.InteropServices;
using Velneto.RetailPlatform.ShoppingCart;

namespace Velneto.RetailPlatform.Pricing
{
	[Guid("E074A8B8-48DD-49fd-A634-5407DE5A750C")]
	public interface IPricingCalculatorWriter
	{
		void PutPricingInfo( [MarshalAs(UnmanagedType.IUnknown)] object pOrderPricingReadWriter, bool bWritePriceableItemIds );

		/// <summary>
		/// Write to the accessor object passed into the pricing calculator previously
		/// </summary>
		/// <param name="bWritePriceableItemIds">whether to write out the priceable item ids or not</param>
		void PutPricingInfo( bool bWritePriceableItemIds );
	}
}
