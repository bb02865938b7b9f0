using Velneto.RetailPlatform.ContentService.ServiceRef;

namespace Velneto.RetailPlatform.ContentAccessor
{
    /// <summary>
    /// Makes the creatives of a content item's asset groups (GetCreativesImpl): a writable design's asset group
    /// gives a WritableCreative, any other a Creative.
    /// </summary>
    internal class CreativeFactory : ICreativeFactory
    {
        public ICreative NewCreative(AssetGroup assetGroup, CreativeResolution resolution, string localFolder, string language)
        {
            return new Creative(assetGroup, resolution, localFolder, language);
        }

        public ICreative NewWritableCreative(string submitterId, string contentId, AssetGroup assetGroup,
                                             CreativeResolution resolution, string localFolder, string language)
        {
            return new WritableCreative(submitterId, contentId, assetGroup, resolution, localFolder, language);
        }
    }
}
