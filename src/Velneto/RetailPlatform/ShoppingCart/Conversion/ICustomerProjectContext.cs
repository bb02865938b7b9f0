namespace Velneto.RetailPlatform.ShoppingCart.Conversion
{
    /// <summary>
    /// What the objects of an order use to put themselves into the customer's project: it makes the project's
    /// assets, segments and references, and remembers which object made which.
    /// </summary>
    public interface ICustomerProjectContext
    {
        /// <summary>The id of the order the project is made for; none when there is no order.</summary>
        int? OrderId { get; }

        /// <summary>How the objects go into the project.</summary>
        CustomerProjectConversionInstructionEnum CustomerProjectConversionInstruction { get; set; }

        /// <summary>Makes the asset for <paramref name="obj"/>'s file (<paramref name="lastPath"/>: where it was found, or null).</summary>
        StoryDocComLib.IStoryAsset MakeAsset(object obj, string fileName, string lastPath);

        /// <summary>Sets the pixel size of <paramref name="asset"/>.</summary>
        void SetAssetPixelDimensions(StoryDocComLib.IStoryAsset asset, int width, int height);

        /// <summary>Sets whether <paramref name="asset"/> carries metadata.</summary>
        void SetAssetSupportsMetaData(StoryDocComLib.IStoryAsset asset, bool supportsMetaData);

        /// <summary>Gives <paramref name="asset"/> a caption; returns the text to find it by.</summary>
        string SetAssetCaption(StoryDocComLib.IStoryAsset asset, string caption);

        /// <summary>Makes a segment for <paramref name="obj"/> (<paramref name="textOnly"/>: a segment that only holds text).</summary>
        StoryDocComLib.IStorySegment MakeSegment(object obj, bool textOnly);

        /// <summary>Makes a reference to <paramref name="asset"/> for <paramref name="obj"/> (null: no object of its own).</summary>
        StoryDocComLib.ISegmentAssetRef MakeAssetRef(object obj, StoryDocComLib.IStoryAsset asset);

        /// <summary>Makes a reference to the text metadata of <paramref name="asset"/> that <paramref name="searchText"/> finds.</summary>
        StoryDocComLib.ISegmentAssetTextMetadataRef MakeAssetTextMetaDataRef(object obj, StoryDocComLib.IStoryAsset asset, string searchText, object clientData);

        /// <summary>Makes the project object for a product given by its ROX session <paramref name="roxString"/>.</summary>
        StoryDocComLib.ISdkObject MakeROXProduct(string roxString, object obj, string kindOfProduct, string bundleIdentifier);

        /// <summary>Remembers that <paramref name="obj"/> made <paramref name="sdkObject"/>.</summary>
        void AddSdkObjectForObj(object obj, StoryDocComLib.ISdkObject sdkObject);
    }
}
