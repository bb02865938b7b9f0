namespace Velneto.PM.MIKEObjects
{
	/// <summary>
	/// interface ICDProductInstance
	/// </summary>
	public interface ICDProductInstance
    {
		/// <summary>
		/// Get the number of CDs that will be created for this CD product.
		/// </summary>
		int NumberOfCDsToBeCreated { get; }
        CanItemBeAddedResult CanItemBeAdded(IProductItem item);
    }
}
