namespace Velneto.RetailPlatform.Pricing
{
	/// <summary>
	/// Access to the kiosk's pricing data (the PricingData singleton) for the screens that change the products the
	/// prices are read for: the border installation reads the pricing data again once new border products are in.
	/// </summary>
	public class PricingDataAccessor
	{
		/// <summary>Reads the pricing data again from the database.</summary>
		public void Refresh()
		{
			PricingData.GetSingleton().Refresh();
		}
	}
}
