namespace Velneto.RetailPlatform.ShoppingCart.Conversion
{
    /// <summary>
    /// How the objects of an order go into the customer's project.
    /// </summary>
    public enum CustomerProjectConversionInstructionEnum
    {
        /// <summary>Each object makes its own segment and assets.</summary>
        CreateSeparateWorkAssets,
        /// <summary>Only the assets generated below the object (its grandchildren and their siblings) are made.</summary>
        GeneratedGrandChildrenAndSiblingsOnly
    }
}
