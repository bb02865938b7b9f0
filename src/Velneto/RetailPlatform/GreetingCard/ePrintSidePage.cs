namespace Velneto.RetailPlatform.GreetingCard
{
    /// <summary>
    /// The faces (parts) of a greeting card in the order of its parts: the front, the two inside faces and the rear.
    /// A folded duplex card prints its front with its rear on one side of the sheet and the inside faces on the other
    /// (GreetingCard.SpecializedAddSpecialtyPartsToOrder swaps the rear and the first inside face for it).
    /// </summary>
    public enum ePrintSidePage
    {
        Front = 0,
        InteriorSideA = 1,
        InteriorSideB = 2,
        Rear = 3
    }
}
