/*
 * Declares one writable-design render call that returns the service response and reports a
 * ContentAccessorError through an out parameter.
 */
using System;
using Velneto.RetailPlatform.ContentService.ServiceRef;
using Velneto.RetailPlatform.ContentAccessor.WritableDesignsService;

namespace Velneto.RetailPlatform.ContentAccessor
{
    public interface IWritableDesignsServiceWrapper
    {
        /// <summary>
        /// Language arrives here as a String, whereas the generated service contract takes the
        /// Language enum, so implementations must convert it.
        /// </summary>
        RenderWritableDesignResponse RenderWritableDesign(
            String submitterId,
            String contentID,
            Int32 assetGroup,
            String language,
            String[] captions,
            Single dpi,
            String copiedFile,            
            out ContentAccessorError err);
    }
}
