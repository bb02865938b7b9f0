namespace Velneto.RetailPlatform.Input
{
    /// <summary>
    /// A named trait an input (or its medium) carries, such as the chroma-key mask generator of a green-screen capture.
    /// </summary>
    public interface ITrait
    {
        /// <summary>The name the trait is kept under in a trait collection.</summary>
        string Name { get; }
    }
}
