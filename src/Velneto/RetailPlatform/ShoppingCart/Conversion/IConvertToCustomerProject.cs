namespace Velneto.RetailPlatform.ShoppingCart.Conversion
{
    /// <summary>
    /// An object of the order that puts itself into the customer's project (the story document the customer takes
    /// home): an asset, a segment or a reference to them.
    /// </summary>
    public interface IConvertToCustomerProject
    {
        /// <summary>Adds the object below <paramref name="segment"/> and returns what it added.</summary>
        StoryDocComLib.ISdkObject AddObjectToCustomerProject(StoryDocComLib.IStorySegment segment, ICustomerProjectContext context);
    }
}
