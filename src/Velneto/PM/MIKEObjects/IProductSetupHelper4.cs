namespace Velneto.PM.MIKEObjects
{
    public interface IProductSetupHelper4: IProductSetupHelper3
    {
        /// <summary>
        /// This is the management interface for the ProductInstance used by IProductInstance
        /// </summary>
        /// <param name="instance">The product instance.</param>
        /// <param name="reroutingProduct">True if this method is called from a product reroute, false is called during product setup</param>
        void AdjustProductPricing(IProductInstance instance, bool reroutingProduct = false);
    }
}
