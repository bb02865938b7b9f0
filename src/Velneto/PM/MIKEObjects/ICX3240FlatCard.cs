using _840Obj = Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Imaging.ImageObjects;

namespace Velneto.PM.MIKEObjects
{
    /// <summary>
    /// This interface provides product adjustment support for flat card items.
    /// </summary>
    public interface ICX3240FlatCard
    {
        void AdjustProduct(string productId);
    }

}
