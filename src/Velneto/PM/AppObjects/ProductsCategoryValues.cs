namespace Velneto.PM.AppObjects
{
    public enum ProductsCategory : int
    {
        Standard = 0,               // Standard Products
        Multiup,                    // Multiup Products
        Special,                    // Special Products
        PhotoID,                    // Physical Photo Identification Card
        Package,                    // Print package
        Mini,                       // Mini-sized picture(s), (present for back compatibility)
        APS,                        // Advance Photo System
        Canvas                      // Package Canvas
    }
}
