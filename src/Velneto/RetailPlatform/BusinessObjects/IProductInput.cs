namespace Velneto.RetailPlatform.BusinessObjects
{
	/// <summary>A product's input (a ProductInput row of the order): what adding an input to a product returns.</summary>
	public interface IProductInput : IRow
	{
	}
}
