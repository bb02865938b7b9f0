namespace Velneto.PM.MIKEObjects
{
    public interface IProductMgmt3 : IProductMgmt2, IProductMgmt
    {
        /// <summary>
        /// This is the management interface for the ProductInstance used by IProductInstance
        /// </summary>
        /// <param name="instance">The product instance.</param>
        /// <param name="reroutingProduct">True if this method is called from a product reroute, false is called during product setup</param>
        void AdjustProductPricing(IProductInstance instance, bool reroutingProduct = false);
    }
}
